/*
 * Performs the one-time startup load in the first Update: tables, then the system save, then a
 * fresh game that a stored game record overwrites. Later updates do nothing.
 */
using kairo.unity.form;
using kairo.unity.io;

namespace main
{
	/// <summary>
	/// 起動フォーム：最初の Update でデータテーブルとセーブを読み込む（Main.OnUpdate のエラー処理の中）
	/// </summary>
	public class BootForm : FormBase
	{
		private bool loaded_;

		public override bool Init()
		{
			loaded_ = false;
			return true;
		}

		public override bool Update()
		{
			if (loaded_) {
				return true;
			}
			// Set before loading, so if any step throws, later updates return at once instead of
			// loading again.
			loaded_ = true;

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
				// 読み終えるまで save_ は null（壊れたセーブではエラーのダイアログだけ出す）
				appData.save_ = null;
				System.IO.MemoryStream ms = new System.IO.MemoryStream(game);
				SaveData save = AppData.ReadSaveData(ms);
				appData.ReadTables(new java.io.InputStream(ms));
				appData.save_ = save;
			}
			return true;
		}
	}
}
