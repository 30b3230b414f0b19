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
		// セーブのレコード番号（1 はデータのアーカイブ）
		public const int RECORD_SYSTEM = 2;
		public const int RECORD_GAME = 3;

		// 起動フォーム
		public BootForm frmBoot_ = new BootForm();

		/// <summary>
		/// ゲームセーブ（数値と文字列、テーブルの状態）を書く
		/// </summary>
		public void SaveGame(bool flag1, bool flag2)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			WriteSaveData(ms, save_);
			WriteTables(new java.io.OutputStream(ms));
			kairo.unity.io.RecordStore.WriteRecord(RECORD_GAME, ms.ToArray());
		}

		/// <summary>
		/// システムセーブを書く
		/// </summary>
		public void SaveSystem()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			WriteSaveData(ms, sysSave_);
			kairo.unity.io.RecordStore.WriteRecord(RECORD_SYSTEM, ms.ToArray());
		}

		public static void WriteSaveData(System.IO.Stream stream, SaveData save)
		{
			System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);
			w.Write(save.ints.Length);
			foreach (int v in save.ints) {
				w.Write(v);
			}
			w.Write(save.strs.Length);
			foreach (string v in save.strs) {
				w.Write(v);
			}
			w.Flush();
		}

		public static SaveData ReadSaveData(System.IO.Stream stream)
		{
			System.IO.BinaryReader r = new System.IO.BinaryReader(stream);
			SaveData save = new SaveData(r.ReadInt32(), 0);
			for (int i = 0; i < save.ints.Length; i++) {
				save.ints[i] = r.ReadInt32();
			}
			save.strs = new string[r.ReadInt32()];
			for (int i = 0; i < save.strs.Length; i++) {
				save.strs[i] = r.ReadString();
			}
			return save;
		}

		// TEMP until the tables land
		public SaveData save_;
		public void LoadTables() { }
		public void NewGame() { save_ = new SaveData(68, 16); }
		public void WriteTables(java.io.OutputStream os) { }
		public void ReadTables(java.io.InputStream stream) { }

		// ---- リソース ----

		// ---- 描画と数値 ----
	}
}
