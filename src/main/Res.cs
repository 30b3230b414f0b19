/*
 * Looks up the images of two resource managers by enum, using each enum value directly as an index
 * into that manager's image array.
 */
using kairo.unity.ui;

namespace main
{
	/// <summary>
	/// リソースの画像を名前で引く
	/// </summary>
	public static class Res
	{
		// resInterface_ の画像
		public enum RESINTERFACE_IMG {
			DIALOG,
		};

		// resFormEditor_ の画像
		public enum RESFORMEDITOR_IMG {
			CANCEL_BUTTON,
		};

		public static Image GetImage(RESINTERFACE_IMG id)
		{
			return AppData.GetInstance().resInterface_.img[(int)id];
		}

		public static Image GetImage(RESFORMEDITOR_IMG id)
		{
			return AppData.GetInstance().resFormEditor_.img[(int)id];
		}
	}
}
