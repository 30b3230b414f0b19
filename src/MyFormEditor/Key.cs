/*
 * Two enums: key IDs, and the kinds of touch area that GameView.AddTouch receives and
 * SubForm.OnTouch compares as ints.
 */
namespace MyFormEditor
{
	/// <summary>
	/// フォームエディタのキー
	/// </summary>
	public class Key
	{
		// キーのID
		public enum ID {
			UP,
			DOWN,
		};

		// タッチ領域の種類
		public enum STATE {
			DLGCMD,
			BOX_ARC,
			GRADATION_PAGE,
			CAMERA,
			GRADATION_BOX,
			DLGPAGE2,
			KEYCLICK,
		};
	}
}
