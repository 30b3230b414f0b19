using kairo.unity.ui;
using MyFormEditor;

namespace form
{
	/// <summary>
	/// ポップアップダイアログ（_draw2 以外の部分）
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		// ダイアログの種類
		public enum TYPE {
			DIALOG,					// メッセージ（MakeDialog）
			NEW_BUILDING,
			GET_MONEY,
			GET_TICKET,
			QUEST_CLEAR_BONUS,
			GET_FRIEND_POINT,
			GET_RESEARCH_POINT,
			GET_RESEARCH_POINT2,
			GET_SOUKO,
			HOUCHI_SOUKO_TAMATTA,
			TOCHI_HIROGERU,
			ZISSEKI,
			ZISSEKI_LIST,
			GET_ITEM,
			GET_HUKUSOU,
			NEW_MACHI_TOKUTYOU,
			IRAI_LIST,
			IRAI_DETAIL,
			SHOP_ITEM,
			SHOP_SPECIAL,
			SHOP_BUKI,
			SHOP_BOUGU,
		};

		// 画面
		public const int VIEW_X = 0;
		public const int VIEW_Y = 0;
		public const int VIEW_W = 240;
		public const int VIEW_H = 280;
		// 窓
		public const int WINDOW_WIDTH = 220;
		public const int WINDOW_HEIGHT = 260;
		public const int WNDFLAG_BOX = 1;
		// メッセージの窓
		public const int DIALOG_WIDTH = 200;
		public const int DIALOG_HEIGHT = 100;

		public const int MENU_TOWN_INFO = 30;
		public const int MENU_ZISSEKI = 43;
		public const int MENU_ZOKUSEI2 = 36;
		public const int MENU_SHOP_TICKET = 21;
		public const int MENU_URANAI = 20;
		public const int MENU_ZOKUSEI4 = 40;
		public const int MENU_SHIPPO_HENKOU = 34;
		public const int MENU_ZOKUSEI5 = 60;
		public const int MENU_SHOP_GOUSEI = 22;
		public const int MENU_MACHI = 44;
		public const int MENU_SHOP_GATYA = 10;
		public const int MENU_SHOP_BUILDING = 33;
		public const int MENU_ZOKUSEI_HENKOU = 24;
		public const int MENU_SHOP_HIROBA = 20;
		public const int MENU_RITAIYA = 40;
		public const int NEW_BUILDING_END_FRAME = 60;
		public const int BUILD_H = 100;
		public const int BUILD_W = 120;
		public const int SOUBI_LIST3_W = 200;
		public const int ZISSEKI_LIST_STEP_X = 200;
		public const int SHOP_BUKI_LIST_STEP_X = 102;
		public const int SHOP_BUKI_LIST_W = 100;

		public TYPE type_;
		public string text_;
		public game.Human human_;
		public int[] eventIds_;
		public ResourceManager[] resEvents_;
		public object ary1_;				// 種類ごとの一覧（java.util.Vector）
		public int[] list1_;
		public int value0_;
		public int value1_;
		public int value2_;
		public int page_;
		public int select_;
		protected int frame_;			// 開いてからのフレーム
		protected int update_;			// 更新の回数

		public SubForm(TYPE type)
		{
			type_ = type;
		}

		/// <summary>
		/// テキストを表示し、タップで閉じるダイアログ
		/// </summary>
		public static SubForm MakeDialog(string text)
		{
			SubForm form = new SubForm(TYPE.DIALOG);
			form.text_ = text;
			return form;
		}

		public override bool Update()
		{
			base.Update();
			frame_++;
			update_++;
			return true;
		}

		public override void Draw(Graphics g)
		{
			_draw2(g);
		}

		public override bool OnTouch(Key.ID keyId)
		{
			if (type_ == TYPE.DIALOG) {
				Close();
			}
			return true;
		}

		/// <summary>
		/// _draw2 が描かない種類を描く
		/// </summary>
		private void _draw3(Graphics g)
		{
			if (type_ == TYPE.DIALOG) {
				int feedInOutAlpha_ = GetFeedInOutAlpha();
				if (feedInOutAlpha_ != 255) {
					g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
				}
				int x = (VIEW_W - DIALOG_WIDTH) / 2;
				int y = (VIEW_H - DIALOG_HEIGHT) / 2;
				MyFormEditor.Shape.DrawBox(g, x, y, DIALOG_WIDTH, DIALOG_HEIGHT, new int[]{Graphics.GetColorOfRGB(180, 141, 84), Graphics.GetColorOfRGB(233, 226, 106), Graphics.GetColorOfRGB(254, 242, 213)});
				g.PushFont(12);
				TextLayout.Draw(g, text_, x + 8, y + 8, DIALOG_WIDTH - 16, DIALOG_HEIGHT - 16, Graphics.GetColorOfRGB(0, 0, 0), 0, 17);
				g.PopFont();
				if (feedInOutAlpha_ != 255) {
					g.SetRenderMode(0, 255, 0);
				}
				// どこをタップしても閉じる
				surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD);
			}
		}
	}
}
