using kairo.unity.form;
using kairo.unity.io;

namespace main
{
	/// <summary>
	/// 起動フォーム：データテーブルとセーブを読み込む
	/// </summary>
	public class BootForm : FormBase
	{
		public override bool Init()
		{
			AppData appData = AppData.GetInstance();
			appData.LoadTables();

			// システムセーブ（なければ初期値のまま）
			byte[] sys = RecordStore.ReadRecord(AppData.RECORD_SYSTEM, 0);
			if (sys != null) {
				appData.sysSave_ = AppData.ReadSaveData(new System.IO.MemoryStream(sys));
			}

			// ゲームセーブ（新規の状態をセーブがあれば上書き：町とヒューマンはセーブにない）
			appData.NewGame();
			byte[] game = RecordStore.ReadRecord(AppData.RECORD_GAME, 0);
			if (game != null) {
				System.IO.MemoryStream ms = new System.IO.MemoryStream(game);
				appData.save_ = AppData.ReadSaveData(ms);
				appData.ReadTables(new java.io.InputStream(ms));
			}
			return true;
		}
	}
}
