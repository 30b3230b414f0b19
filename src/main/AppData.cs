/*
 * Keeps the app's shared state in one lazily created instance: ID-indexed data tables read from
 * the archive in record 1, the system and game saves, the town, the player's human, resource
 * managers and drawing helpers. At startup BootForm calls LoadTables, then NewGame, then
 * ReadSaveData and ReadTables when the records exist; SaveSystem and SaveGame write the same
 * layouts back. Table entries carry their own game state, which is written and read entry by entry
 * in one fixed table order through ForEachData. CheckTermScript evaluates condition scripts
 * against the saves, the town, the friend count and the tables.
 */
using System;
using kairo.unity.ui;

namespace main
{
	/// <summary>
	/// アプリ共通データ
	/// </summary>
	public class AppData
	{
		/// <summary>
		/// Created on the first GetInstance call and shared by every later caller; nothing shown
		/// here replaces it.
		/// </summary>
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

		// 表（行の ID を添字に、ID の抜けは null）
		public data.JobData[] jobData_;
		public data.Character[] characters_;
		public data.EquipData[] equipData_;
		public data.ChipModel[] chipModels_;
		public data.SkillData[] skillData_;
		public data.SkillKaizouData[] skillKaizouData_;
		public data.TokutyouData[] tokutyouData_;
		public data.UranaiData[] uranaiData_;
		public data.ZissekiData[] zissekiData_;
		public data.YuudouTextData[] yuudouTextData_;
		public data.VisitAnimeData[] visitAnimeData_;
		public data.TakarabakoEquipData[] takarabakoEquipData_;

		// ゲームのセーブ
		public SaveData save_;
		// 町
		public TownScene scene_;
		// プレイヤーのヒューマン
		private game.Human myHuman_;

		/// <summary>
		/// 表を読む（レコード 1 のアーカイブの res/*.txt、タブ区切りで一行一件）
		/// </summary>
		public void LoadTables()
		{
			// Record 1 is opened as an archive, and every table file below is read out of it by
			// name.
			kairo.unity.util.JarInflater inflater = new kairo.unity.util.JarInflater(kairo.unity.io.RecordStore.ReadRecord(1, 0));
			// The finally block closes the archive even when a table fails to load, which leaves
			// the tables after the failing one unset.
			try {
				// Each lambda gets the row index and the raw row text; only some constructors take
				// the index.
				jobData_ = LoadTable(inflater, "job.txt", (i, row) => new data.JobData(row));
				characters_ = LoadTable(inflater, "character.txt", (i, row) => new data.Character(row));
				equipData_ = LoadTable(inflater, "equip.txt", (i, row) => new data.EquipData(row));
				chipModels_ = LoadTable(inflater, "chip_model.txt", (i, row) => new data.ChipModel(row));
				skillData_ = LoadTable(inflater, "skill.txt", (i, row) => new data.SkillData(i, row));
				skillKaizouData_ = LoadTable(inflater, "skill_kaizou.txt", (i, row) => new data.SkillKaizouData(row));
				tokutyouData_ = LoadTable(inflater, "tokutyou.txt", (i, row) => new data.TokutyouData(i, row));
				uranaiData_ = LoadTable(inflater, "uranai.txt", (i, row) => new data.UranaiData(i, row));
				zissekiData_ = LoadTable(inflater, "zisseki.txt", (i, row) => new data.ZissekiData(i, row));
				yuudouTextData_ = LoadTable(inflater, "yuudou_text.txt", (i, row) => new data.YuudouTextData(row));
				visitAnimeData_ = LoadTable(inflater, "visit_anime.txt", (i, row) => new data.VisitAnimeData(i, row));
				takarabakoEquipData_ = LoadTable(inflater, "takarabako_equip.txt", (i, row) => new data.TakarabakoEquipData(i, row));
				itemData_ = LoadTable(inflater, "item.txt", (i, row) => new data.ItemData(row));
				gatyaData_ = LoadTable(inflater, "gatya.txt", (i, row) => new data.GatyaData(row));
				bodyData_ = LoadTable(inflater, "body.txt", (i, row) => new data.BodyData(row));
				headData_ = LoadTable(inflater, "head.txt", (i, row) => new data.HeadData(row));
				hairData_ = LoadTable(inflater, "hair.txt", (i, row) => new data.HairData(row));
				boushiData_ = LoadTable(inflater, "boushi.txt", (i, row) => new data.BoushiData(row));
				shippoData_ = LoadTable(inflater, "shippo.txt", (i, row) => new data.ShippoData(row));
				machiTokutyouData_ = LoadTable(inflater, "machi_tokutyou.txt", (i, row) => new data.MachiTokutyouData(row));
				zissekiRankData_ = LoadTable(inflater, "zisseki_rank.txt", (i, row) => new data.ZissekiRankData(row));
				iraiData_ = LoadTable(inflater, "irai.txt", (i, row) => new data.IraiData(row));
			} finally {
				inflater.Close();
			}
		}

		/// <summary>
		/// 一つの表を読む（create は行番号と行から一件を作る）
		/// </summary>
		private static T[] LoadTable<T>(kairo.unity.util.JarInflater inflater, string name, Func<int, string, T> create) where T : data.BaseData
		{
			// Rows are first built in file order, then moved so that each entry sits at its own
			// id_.
			string[] rows = kairo.unity.util.StringUtil.LoadStringArray(inflater, name);
			T[] datas = new T[rows.Length];
			int num = 0;
			for (int i = 0; i < rows.Length; i++) {
				datas[i] = create(i, rows[i]);
				// num ends as the largest id_ plus one; e.g. ids 0, 2 and 5 give a table of length
				// 6 with null at 1, 3 and 4.
				num = Math.Max(num, datas[i].id_ + 1);
			}
			// An empty file gives num 0 and an empty table; when two rows share an id_ the later
			// row overwrites the earlier one.
			T[] table = new T[num];
			for (int i = 0; i < datas.Length; i++) {
				table[datas[i].id_] = datas[i];
			}
			return table;
		}

		/// <summary>
		/// Calls action on every non-null entry in index order, so ID gaps are skipped and the
		/// order stays the same between writing and reading saves.
		/// </summary>
		private static void ForEachData<T>(T[] table, Action<T> action) where T : data.BaseData
		{
			for (int i = 0; i < table.Length; i++) {
				if (table[i] != null) {
					action(table[i]);
				}
			}
		}

		/// <summary>
		/// ニューゲーム
		/// </summary>
		public void NewGame()
		{
			// Needs the tables loaded, because Human's constructor sizes its job levels from
			// jobData_ and every ForEachData below walks a loaded table. save_ becomes 68 ints and
			// one empty string.
			save_ = new SaveData(68, 1);
			scene_ = new TownScene();
			myHuman_ = new game.Human();
			// Each table entry resets its own game state here; BootForm keeps these resets when no
			// game record exists.
			ForEachData(characters_, d => d.NewGame());
			ForEachData(equipData_, d => d.NewGame());
			ForEachData(skillData_, d => d.NewGame());
			ForEachData(skillKaizouData_, d => d.NewGame());
			ForEachData(tokutyouData_, d => d.NewGame());
			ForEachData(uranaiData_, d => d.NewGame());
			ForEachData(zissekiData_, d => d.NewGame());
			ForEachData(yuudouTextData_, d => d.NewGame());
			ForEachData(visitAnimeData_, d => d.NewGame());
			ForEachData(takarabakoEquipData_, d => d.NewGame());
		}

		/// <summary>
		/// 表の状態を書く（ReadTables と同じ順）
		/// </summary>
		public void WriteTables(java.io.OutputStream os)
		{
			// Entries go out one after another with no count or ID, so ReadTables must walk the
			// same tables in the same order over the same non-null entries.
			ForEachData(characters_, d => d.Serialize(os));
			ForEachData(equipData_, d => d.Serialize(os));
			ForEachData(skillData_, d => d.Serialize(os));
			ForEachData(tokutyouData_, d => d.Serialize(os));
			ForEachData(uranaiData_, d => d.Serialize(os));
			ForEachData(zissekiData_, d => d.Serialize(os));
			ForEachData(yuudouTextData_, d => d.Serialize(os));
			ForEachData(visitAnimeData_, d => d.Serialize(os));
			ForEachData(takarabakoEquipData_, d => d.Serialize(os));
		}

		/// <summary>
		/// 表の状態を読む
		/// </summary>
		public void ReadTables(java.io.InputStream stream)
		{
			// Reads in exactly WriteTables' order; if a table's non-null entries differ from when
			// the save was written, every later read is shifted.
			ForEachData(characters_, d => d.Deserialize(stream));
			ForEachData(equipData_, d => d.Deserialize(stream));
			ForEachData(skillData_, d => d.Deserialize(stream));
			ForEachData(tokutyouData_, d => d.Deserialize(stream));
			ForEachData(uranaiData_, d => d.Deserialize(stream));
			ForEachData(zissekiData_, d => d.Deserialize(stream));
			ForEachData(yuudouTextData_, d => d.Deserialize(stream));
			ForEachData(visitAnimeData_, d => d.Deserialize(stream));
			ForEachData(takarabakoEquipData_, d => d.Deserialize(stream));
		}

		public game.Human GetMyHuman()
		{
			return myHuman_;
		}

		/// <summary>
		/// 数値の並び（"1,2,3"、空なら長さ 0）
		/// </summary>
		public static int[] GetIntArray(string src)
		{
			// Empty input returns a zero-length array before Split runs; otherwise each
			// comma-separated piece is parsed as an int.
			if (src.Length == 0) {
				return new int[0];
			}
			string[] param = kairo.unity.util.StringUtil.Split(src, ",");
			int[] ret = new int[param.Length];
			for (int i = 0; i < param.Length; i++) {
				ret[i] = java.lang.JInteger.ParseInt(param[i]);
			}
			return ret;
		}

		/// <summary>
		/// 数値の並びの並び（"0,3/4,4"、空なら長さ 0）
		/// </summary>
		public static int[][] GetInt2Array(string src)
		{
			if (src.Length == 0) {
				return new int[0][];
			}
			// Splits rows on "/" and then each row on ","; e.g. "1/2,3" gives {{1}, {2,3}}.
			string[] rows = kairo.unity.util.StringUtil.Split(src, "/");
			int[][] ret = new int[rows.Length][];
			for (int i = 0; i < rows.Length; i++) {
				ret[i] = GetIntArray(rows[i]);
			}
			return ret;
		}

		/// <summary>
		/// 3 桁ごとにカンマ（12345 → "12,345"）
		/// </summary>
		public static string CommaSeparate(int value)
		{
			// The invariant culture keeps the separator a comma whatever the device locale; e.g.
			// -1234567 gives "-1,234,567".
			return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 条件スクリプトの行がすべて満たされているか
		/// 行は [コマンド, 条件コード, 目標, …]。2 は実績 [2] の達成、50 は職業 [2] のレベル [3] 以上、
		/// 他は数（倒した敵、施設、人口、自然、フレンド、ログイン日数、図鑑、記録 53..62）が目標以上。
		/// </summary>
		public bool CheckTermScript(int[][] script)
		{
			// An empty script passes; the first failing term ends the check with false, and
			// term[0] is not read here.
			for (int i = 0; i < script.Length; i++) {
				int[] term = script[i];
				int value;
				switch (term[1]) {
				case 2:
					// The achievement index is term[2]; a state below STATE_CLEAR fails the whole
					// script at once.
					if (zissekiData_[term[2]].state_ < data.ZissekiData.STATE_CLEAR) {
						return false;
					}
					// continue skips the shared comparison at the end of the loop, since this case
					// has already checked its own condition.
					continue;
				// The counting cases read save_, sysSave_ or scene_, so NewGame or a loaded game
				// must have set them.
				case 40:
					value = save_.ints[38];
					break;
				case 41:
					value = scene_.GetBuildingNum();
					break;
				case 42:
					value = scene_.GetBuildParamAll(2);
					break;
				case 43:
					value = scene_.GetBuildParamAll(3);
					break;
				case 44:
					value = system.friend.MyFriend.GetInstance().GetFriendNum();
					break;
				case 45:
					value = sysSave_.ints[22];
					break;
				case 50:
					// Here term[2] is a job index and term[3] the required level, unlike the
					// counting cases, which use term[2] as the target.
					if (GetMyHuman().GetJobLevel(term[2]) < term[3]) {
						return false;
					}
					continue;
				case 51:
					value = data.Character.GetZitenNum();
					break;
				case 52:
					value = data.EquipData.GetZitenNum();
					break;
				default:
					// 53..62 は記録 save_.ints[58..67]
					if (term[1] < 53 || term[1] > 62) {
						// Any code not listed above and outside 53..62 makes the whole script
						// fail.
						return false;
					}
					// E.g. code 53 reads ints[58] and code 62 reads ints[67], the last of the 68
					// ints NewGame allocates.
					value = save_.ints[term[1] + 5];
					break;
				}
				// All counting cases meet here with the target in term[2]; e.g. {0, 41, 3} passes
				// with three or more buildings.
				if (value < term[2]) {
					return false;
				}
			}
			return true;
		}

		// ---- 起動とセーブ ----
		// セーブのレコード番号（1 はデータのアーカイブ）
		public const int RECORD_SYSTEM = 2;
		/// <summary>
		/// BootForm reads these same record numbers at startup.
		/// </summary>
		public const int RECORD_GAME = 3;

		// 起動フォーム
		public BootForm frmBoot_ = new BootForm();

		/// <summary>
		/// ゲームセーブ（数値と文字列、テーブルの状態）を書く
		/// </summary>
		public void SaveGame(bool flag1, bool flag2)
		{
			// The game record holds save_ followed by the table states in one buffer, and BootForm
			// reads both back from one stream in that order.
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
			// Layout is an int count, the ints, an int count, then each string with BinaryWriter's
			// length prefix; ReadSaveData reads the same order.
			w.Write(save.ints.Length);
			foreach (int v in save.ints) {
				w.Write(v);
			}
			w.Write(save.strs.Length);
			foreach (string v in save.strs) {
				w.Write(v);
			}
			// Flush pushes everything written into stream; the writer is not disposed, because
			// disposing a BinaryWriter closes the stream that SaveGame still writes the tables to.
			w.Flush();
		}

		public static SaveData ReadSaveData(System.IO.Stream stream)
		{
			System.IO.BinaryReader r = new System.IO.BinaryReader(stream);
			// The int count comes from the stream, so a loaded save keeps the length it was
			// written with; strs starts empty and is replaced below.
			SaveData save = new SaveData(r.ReadInt32(), 0);
			for (int i = 0; i < save.ints.Length; i++) {
				save.ints[i] = r.ReadInt32();
			}
			// Strings are read with BinaryReader's length prefix, matching
			// BinaryWriter.Write(string); the reader is left open so ReadTables can continue on
			// the same stream.
			save.strs = new string[r.ReadInt32()];
			for (int i = 0; i < save.strs.Length; i++) {
				save.strs[i] = r.ReadString();
			}
			return save;
		}

		// ---- リソース ----
		public ResourceManager resCom_ = new ResourceManager("com", 256, 16);
		public ResourceManager resInterface_ = new ResourceManager("interface", 160, 32);
		public ResourceManager resFormEditor_ = new ResourceManager("formeditor", 8, 16);

		// ---- 描画と数値 ----

		public static readonly int COLOR_BLACK = Graphics.GetColorOfRGB(0, 0, 0);
		public static readonly int COLOR_WHITE = Graphics.GetColorOfRGB(255, 255, 255);
		public static readonly int COLOR_BLUE = Graphics.GetColorOfRGB(25, 85, 255);
		public static readonly int COLOR_RED = Graphics.GetColorOfRGB(255, 0, 0);
		public static readonly int COLOR_DARK_GRAY = Graphics.GetColorOfRGB(96, 96, 96);

		// 数字につける記号
		public const string NUM_KO = "コ";
		public const string NUM_MUL = "×";
		public const string NUM_PLUS = "+";

		// 体のスプライト（[動き]）
		public ResourceManager resBody_ = new ResourceManager("body", 64, 1);
		// 数字フォントのスプライト（[フォント]、コマ 0-9 が数字、10 から記号）
		public ResourceManager resNum_ = new ResourceManager("num", 64, 1);
		private const int NUM_FRAME_MONEY = 10;
		private const int NUM_FRAME_TICKET = 11;
		private const int NUM_FRAME_FRIEND_POINT = 12;
		private const int NUM_FRAME_RESEARCH_POINT = 14;

		// ダイアログの表（行の ID を添字に）
		public data.ItemData[] itemData_;
		public data.GatyaData[] gatyaData_;
		public data.BodyData[] bodyData_;
		public data.HeadData[] headData_;
		public data.HairData[] hairData_;
		public data.BoushiData[] boushiData_;
		public data.ShippoData[] shippoData_;
		public data.MachiTokutyouData[] machiTokutyouData_;
		public data.ZissekiRankData[] zissekiRankData_;
		public data.IraiData[] iraiData_;

		// お金、メダル（チケット）、ハート（研究ポイント）は save_.ints[20..22]
		public int GetMoney()
		{
			// These read save_ directly, so they work only after NewGame or a loaded game record
			// has set it.
			return save_.ints[20];
		}

		public int GetMedal()
		{
			return save_.ints[21];
		}

		public int GetResearchPoint()
		{
			return save_.ints[22];
		}

		// 今いる店の属性
		public int shopZokusei_;

		public int GetShopZokusei()
		{
			return shopZokusei_;
		}

		/// <summary>
		/// 一番上のフォームか
		/// </summary>
		public bool IsTopForm(kairo.unity.form.FormBase frm)
		{
			return form.FormManager.GetInstance().GetCurrentForm() == frm;
		}

		/// <summary>
		/// E.g. ClampMin(-5, 0) gives 0 and ClampMin(7, 0) gives 7; there is no upper bound.
		/// </summary>
		public static int ClampMin(int value, int min)
		{
			return value < min ? min : value;
		}

		/// <summary>
		/// 枠つきの白い箱。箱の x, y, w, h を返す
		/// </summary>
		public int[] DrawBox2UVWH(Graphics g, int x, int y, int w, int h, int type)
		{
			// A 2-pixel border in this color, then white inside; e.g. w = 100 leaves a white area
			// 96 wide.
			g.SetColor(193, 170, 142);
			g.FillRect(x, y, w, h);
			g.SetColor(COLOR_WHITE);
			g.FillRect(x + 2, y + 2, w - 4, h - 4);
			return new int[] { x, y, w, h };
		}

		/// <summary>
		/// 建物の後ろのグラデーション
		/// </summary>
		public int[] DrawBuildBackGradation2(Graphics g, int x, int y, int w, int h)
		{
			return DrawGradationBox(g, x, y, w, h,
				Graphics.GetColorOfRGB(255, 255, 224), Graphics.GetColorOfRGB(255, 240, 180),
				Graphics.GetColorOfRGB(255, 240, 180), Graphics.GetColorOfRGB(240, 210, 140), 0);
		}

		/// <summary>
		/// 上半分と下半分をそれぞれの色で塗る箱。x, y, w, h を返す
		/// </summary>
		public static int[] DrawGradationBox(Graphics g, int x, int y, int w, int h, int c1, int c2, int c3, int c4, int flag)
		{
			// The top half gets h / 2 rows in c1 and the bottom the rest in c3, so odd heights
			// give the extra row to the bottom; e.g. h = 7 draws 3 rows, then 4.
			g.SetColor(c1);
			g.FillRect(x, y, w, h / 2);
			g.SetColor(c3);
			g.FillRect(x, y + h / 2, w, h - h / 2);
			return new int[] { x, y, w, h };
		}

		/// <summary>
		/// 1 ドットの枠つきで塗る。x, y, w, h を返す
		/// </summary>
		public static int[] FillRect2(Graphics g, int x, int y, int w, int h, int frameColor, int fillColor)
		{
			// The frame color fills the whole rectangle, then the fill color covers all of it
			// except a 1-pixel edge.
			g.SetColor(frameColor);
			g.FillRect(x, y, w, h);
			g.SetColor(fillColor);
			g.FillRect(x + 1, y + 1, w - 2, h - 2);
			return new int[] { x, y, w, h };
		}

		public static void DrawStringShadow(Graphics g, string text, int x, int y, int color, int shadowColor, int anchor)
		{
			// The shadow is drawn first, one pixel right and down, so the text drawn afterwards
			// sits on top of it.
			g.SetColor(shadowColor);
			g.DrawString(text, x + 1, y + 1, anchor);
			g.SetColor(color);
			g.DrawString(text, x, y, anchor);
		}

		/// <summary>
		/// x を中心にしたタイトルバー
		/// </summary>
		public void DrawTitleBar01(Graphics g, int x, int y, string title)
		{
			// The bar is 16 pixels wider than the text on each side and runs from y - 8 to y + 8,
			// centered on x.
			int w = g.StringWidth(title) + 32;
			g.SetColor(9, 40, 30);
			g.FillRect(x - w / 2, y - 8, w, 16);
			g.SetColor(COLOR_WHITE);
			g.DrawString(title, x, y, 2 | 32);
		}

		public void DrawLevelMini(Graphics g, int level, int next, int x, int y, int anchor)
		{
			// The font is pushed and popped around the text, so the caller's font is restored.
			g.PushFont(8);
			g.DrawString("Lv" + level, x, y, anchor);
			g.PopFont();
		}

		/// <summary>
		/// 数字を描画し、描いた数字の左端を返す
		/// </summary>
		public int DrawNumImage(Graphics g, int font, string prefix, long value, string suffix, int x, int y, int space, int anchor)
		{
			// Prefix, value and suffix are joined into one string, so the measured width and
			// placement cover all three.
			string text = prefix + value + suffix;
			g.PushFont(font);
			int w = g.StringWidth(text);
			g.DrawString(text, x, y, anchor);
			g.PopFont();
			// The left end is worked out from the anchor bits; e.g. text 30 wide at x = 100
			// returns 70 with bit 4, 85 with bit 2, and 100 otherwise.
			if ((anchor & 4) != 0) {
				return x - w;
			}
			if ((anchor & 2) != 0) {
				return x - w / 2;
			}
			return x;
		}

		private void DrawNumMarkImage(Graphics g, int font, int mark, string prefix, long value, string suffix, int x, int y, int space, int anchor)
		{
			// The mark goes just left of the drawn text: left is the text's left end from
			// DrawNumImage, moved left by element [2] of the font sprite's bounding rect.
			int left = DrawNumImage(g, font, prefix, value, suffix, x, y, space, anchor);
			resNum_.seb[font].DrawFrame(g, left - resNum_.seb[font].GetBoundingRect()[2], y, resNum_.img, mark, -1);
		}

		public void DrawNumMoneyImage(Graphics g, int font, string prefix, int value, string suffix, int x, int y, int space, int anchor)
		{
			DrawNumMarkImage(g, font, NUM_FRAME_MONEY, prefix, value, suffix, x, y, space, anchor);
		}

		public void DrawNumTicketImage(Graphics g, int font, string prefix, int value, string suffix, int x, int y, int space, int anchor)
		{
			DrawNumMarkImage(g, font, NUM_FRAME_TICKET, prefix, value, suffix, x, y, space, anchor);
		}

		public void DrawNumFriendPointImage(Graphics g, int font, string prefix, int value, string suffix, int x, int y, int space, int anchor)
		{
			DrawNumMarkImage(g, font, NUM_FRAME_FRIEND_POINT, prefix, value, suffix, x, y, space, anchor);
		}

		public void DrawNumResearchPointImage2(Graphics g, int font, string prefix, int value, string suffix, int x, int y, int space, int anchor)
		{
			DrawNumMarkImage(g, font, NUM_FRAME_RESEARCH_POINT, prefix, value, suffix, x, y, space, anchor);
		}

		public void DrawNumImageScale(Graphics g, int font, string prefix, long value, string suffix, int x, int y, int space, int anchor, int scale)
		{
			DrawNumImage(g, font, prefix, value, suffix, x, y, space, anchor);
		}

		/// <summary>
		/// 「a/b」の形で描画
		/// </summary>
		public void DrawSlushNum(Graphics g, int font, int x, int y, int a, int b, string suffix, int anchor)
		{
			// E.g. a = 3, b = 10 and suffix "" draw "3/10"; only a is passed as the value, and the
			// slash and b become part of the suffix.
			DrawNumImage(g, font, "", a, "/" + b + suffix, x, y, 0, anchor);
		}

		/// <summary>
		/// 縦スクロールバー。pos は表示の先頭の位置、allH は全体の高さ、listViewH は見えている高さ
		/// </summary>
		public void DrawVerticalScroll00(Graphics g, int x, int y, int w, int barH, int pos, int allH, int listViewH)
		{
			g.SetColor(193, 170, 142);
			g.FillRect(x, y, w, barH);
			// When everything fits (allH <= listViewH) the knob fills the whole bar, and the
			// division below is never reached.
			int knobH = barH;
			int knobY = y;
			if (allH > listViewH) {
				knobH = barH * listViewH / allH;
				// E.g. barH 100, allH 400 and listViewH 100 give a knob 25 high, and pos 150 puts
				// its top at y + 75 * 150 / 300 = y + 37 with integer division.
				knobY = y + (barH - knobH) * pos / (allH - listViewH);
			}
			g.SetColor(COLOR_WHITE);
			g.FillRect(x + 1, knobY, w - 2, knobH);
		}

		public void DrawSebScale2(Graphics g, float x, int y, Seb seb, int frame, int scale, Image[] img, object p1, object p2)
		{
			seb.DrawFrame(g, (int)x, y, img, frame, -1);
		}

		public void DrawSebScale2(Graphics g, int x, int y, Seb seb, int flip, int frame, int scale, Image[] img)
		{
			seb.DrawFrame(g, x, y, img, frame, -1);
		}

		/// <summary>
		/// 足元の影
		/// </summary>
		public void DrawShadow(Graphics g, int charaIdx, int x, int y, int motion, int frame, int dir, int scale, object p1, object p2)
		{
			// Draws frame 0 of com sprite 214 at x, y.
			resCom_.seb[214].DrawFrame(g, x, y, resCom_.img, 0, -1);
		}

		/// <summary>
		/// 服装を着たキャラクター（足元中央が x, y、dir が 0 以外で左右反転）。なしの部位は null
		/// </summary>
		public void DrawCharacter(Graphics g, int charaIdx, int x, int y, int motion, int frame, int dir,
			data.BodyData body, data.HeadData head, data.HairData hair, data.BoushiData boushi, data.ShippoData shippo,
			object p1, object p2, int scale)
		{
			// The body comes from the character table entry and is flipped when dir is not zero.
			characters_[charaIdx].Draw(g, x, y, motion, frame, scale, dir != 0);
			int size = data.Character.SIZE * scale / 100;
			// Parts are drawn in this order, so each later part covers the earlier ones: shippo
			// first, boushi last.
			data.BaseData[] parts = { shippo, body, head, hair, boushi };
			string[] names = { "shippo", "body", "head", "hair", "boushi" };
			for (int i = 0; i < parts.Length; i++) {
				if (parts[i] != null) {
					// Sprite names join the part name, id, motion and frame, e.g. "hair3:1:0", and
					// each is drawn in a size-by-size square whose bottom center is x, y.
					g.DrawSprite(names[i] + parts[i].id_ + ":" + motion + ":" + frame, x - size / 2, y - size, size, size);
				}
			}
		}
	}
}
