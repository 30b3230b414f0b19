using System;
using kairo.unity.ui;

namespace main
{
	/// <summary>
	/// アプリ共通データ
	/// </summary>
	public class AppData
	{
		private static AppData instance_;

		public static AppData GetInstance()
		{
			if (instance_ == null) {
				instance_ = new AppData();
			}
			return instance_;
		}

		// システムセーブ
		public SaveData sysSave_ = new SaveData(32, 16);

		// ---- データテーブル ----

		// ---- 起動とセーブ ----

		// ---- リソース ----
		public ResourceManager resCom_ = new ResourceManager("com", 256, 16);
		public ResourceManager resInterface_ = new ResourceManager("interface", 160, 32);
		public ResourceManager resFormEditor_ = new ResourceManager("formeditor", 8, 16);

		// ---- 描画と数値 ----
	}
}
