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

		// 体のスプライト: [動き] と影、服装の各部位
		public ResourceManager resBody_ = new ResourceManager("body", 70, 1);
		public const int BODY_SEB_SHADOW = 64;
		public const int BODY_SEB_PARTS = 65;	// 服、顔、髪、帽子、しっぽの順
		// 数字フォントのスプライト: [フォント]、コマ 0-9 が数字、10 から記号
		public ResourceManager resNum_ = new ResourceManager("num", 64, 1);
		private const int NUM_FRAME_MONEY = 10;
		private const int NUM_FRAME_TICKET = 11;
		private const int NUM_FRAME_FRIEND_POINT = 12;
		private const int NUM_FRAME_RESEARCH_POINT = 14;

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

		public static int ClampMin(int value, int min)
		{
			return value < min ? min : value;
		}

		/// <summary>
		/// 枠つきの白い箱。箱の x, y, w, h を返す
		/// </summary>
		public int[] DrawBox2UVWH(Graphics g, int x, int y, int w, int h, int type)
		{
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
			g.SetColor(frameColor);
			g.FillRect(x, y, w, h);
			g.SetColor(fillColor);
			g.FillRect(x + 1, y + 1, w - 2, h - 2);
			return new int[] { x, y, w, h };
		}

		public static void DrawStringShadow(Graphics g, string text, int x, int y, int color, int shadowColor, int anchor)
		{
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
			int w = g.StringWidth(title) + 32;
			g.SetColor(9, 40, 30);
			g.FillRect(x - w / 2, y - 8, w, 16);
			g.SetColor(COLOR_WHITE);
			g.DrawString(title, x, y, 2 | 32);
		}

		public void DrawLevelMini(Graphics g, int level, int next, int x, int y, int anchor)
		{
			g.PushFont(8);
			g.DrawString("Lv" + level, x, y, anchor);
			g.PopFont();
		}

		/// <summary>
		/// 数字を描画し、描いた数字の左端を返す
		/// </summary>
		public int DrawNumImage(Graphics g, int font, string prefix, long value, string suffix, int x, int y, int space, int anchor)
		{
			string text = prefix + value + suffix;
			g.PushFont(font);
			int w = g.StringWidth(text);
			g.DrawString(text, x, y, anchor);
			g.PopFont();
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
			DrawNumImage(g, font, "", a, "/" + b + suffix, x, y, 0, anchor);
		}

		/// <summary>
		/// 縦スクロールバー。pos は表示の先頭の位置、allH は全体の高さ、viewH2 は見えている高さ
		/// </summary>
		public void DrawVerticalScroll00(Graphics g, int x, int y, int w, int viewH, int pos, int allH, int viewH2)
		{
			g.SetColor(193, 170, 142);
			g.FillRect(x, y, w, viewH);
			int knobH = viewH;
			int knobY = y;
			if (allH > viewH2) {
				knobH = viewH * viewH2 / allH;
				knobY = y + (viewH - knobH) * pos / (allH - viewH2);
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
			resBody_.seb[BODY_SEB_SHADOW].DrawFrame(g, x, y, resBody_.img, 0, -1);
		}
	}
}
