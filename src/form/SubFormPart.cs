/*
 * A pop-up form whose behaviour is chosen by its TYPE: a message dialog, shop lists, IRAI_LIST and
 * IRAI_DETAIL lists, achievement lists, and various notices. Init sets the list grid for list
 * types, and each Update advances the fade and the frame counters. Draw hands off to _draw2, which
 * lays out windows with the DrawWindow helpers and registers touch areas; OnTouch then acts on the
 * tapped ID. Drags accumulate into touchScroll_, which ScrollList clamps to the list and turns
 * into the first visible row. Purchases and reports change item stock and AppData's save_ values
 * directly.
 */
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
		public const int WINDOW_WIDTH = 240;
		public const int WINDOW_HEIGHT = 260;
		public const int WNDFLAG_BOX = 1;
		// メッセージの窓
		public const int DIALOG_WIDTH = 200;
		public const int DIALOG_HEIGHT = 100;

		public const int NEW_BUILDING_END_FRAME = 60;
		public const int ZISSEKI_LIST_STEP_X = 200;
		public const int SHOP_BUKI_LIST_STEP_X = 102;
		public const int SHOP_BUKI_LIST_W = 100;

		/// <summary>
		/// Set at construction; Init, OnTouch and the drawing code branch on it.
		/// </summary>
		public TYPE type_;
		public string text_;
		public game.Human human_;
		public int[] eventIds_;
		public ResourceManager[] resEvents_;
		public object ary1_;				// 種類ごとの一覧（java.util.Vector）
		/// <summary>
		/// Per-row counts chosen in the item shop, indexed like the items in ary1_. The plus and
		/// minus taps change them, and BuyItems resets them to 0.
		/// </summary>
		public int[] list1_;
		public int value0_;
		public int value1_;
		/// <summary>
		/// Set to 1 by ShowThanks after a purchase, and set back to 0 by the DLGCMD tap in shop
		/// types.
		/// </summary>
		public int value2_;
		/// <summary>
		/// Current tab or page. The paging taps clamp it to 0..Size()-1 of ary1_.
		/// </summary>
		public int page_;
		/// <summary>
		/// Selected row, or -1 for none. The plus and minus taps index list1_ with it, so they need
		/// a selection.
		/// </summary>
		public int select_;
		protected int frame_;			// 開いてからのフレーム
		protected int update_;			// 更新の回数
		public data.ChipModel chipModel_;	// 新しい施設・土地を広げる費用
		public game.MapChip mapchip_;		// 置いてあるチップ（なければ null）

		// 窓のタイトルバーの高さ
		public const int WINDOW_TITLE_H = 24;
		// 窓のページ送りのタッチID
		public const int WNDTOUCH_PAGE_PREV = 0xf0001;
		/// <summary>
		/// Their high 16 bits are 15, a group OnTouch does not test, so they reach their own
		/// branches.
		/// </summary>
		public const int WNDTOUCH_PAGE_NEXT = 0xf0002;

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
			// base.Update advances the fade and may remove the form; the counters still advance
			// afterwards.
			base.Update();
			frame_++;
			update_++;
			return true;
		}

		public override void Draw(Graphics g)
		{
			// All drawing is done by _draw2.
			_draw2(g);
		}

		/// <summary>
		/// 一覧のドラッグ：縦の移動だけスクロールする（ScrollList が一覧の中に収める）
		/// </summary>
		public override bool OnTouchEvent(kairo.unity.surface.TouchEvent e)
		{
			// Only vertical movement is kept. A more negative total moves the list to later rows.
			touchScroll_ += e.moveY_;
			return true;
		}

		/// <summary>
		/// _draw2 が登録したタッチ領域のタップ
		/// </summary>
		public override bool OnTouch(Key.ID keyId)
		{
			// IDs from AddScrollListTouch pack a group in the high 16 bits and the row index in
			// the low 16 bits.
			int id = (int)keyId;
			int index = id & 0xffff;
			// as yields null when ary1_ is not a Vector, and the branches that read v need it set.
			java.util.Vector v = ary1_ as java.util.Vector;
			// DLGCMD is registered by _draw3 for the message dialog and compared here as its enum
			// value.
			if (id == (int)Key.STATE.DLGCMD) {
				// 店のお礼は閉じて一覧に戻る。ほかは閉じる
				if (type_ == TYPE.SHOP_ITEM || type_ == TYPE.SHOP_SPECIAL || type_ == TYPE.SHOP_BUKI || type_ == TYPE.SHOP_BOUGU) {
					// Clearing value2_ hides the thanks message and leaves the shop open.
					value2_ = 0;
				} else {
					Close();
				}
			} else if (id >> 16 == 14) {
				// タブ：一覧の先頭から、選択なし
				page_ = index;
				// A tab change drops the selection and scrolls back to the top.
				select_ = -1;
				touchScroll_ = 0;
			} else if (id >> 16 == 5 || id >> 16 == 22) {
				select_ = index;
			} else if (id >> 16 == 2) {
				// 土地を広げる（0 開拓する 1 戻る）、実績の分類：選んだものを開いた画面に渡して閉じる
				select_ = index;
				// Close only starts the fade-out, so select_ can still be read while the form
				// fades.
				Close();
			} else if (id == WNDTOUCH_PAGE_PREV) {
				// Clamped at the first page: page 0 stays 0.
				page_ = System.Math.Max(page_ - 1, 0);
			} else if (id == WNDTOUCH_PAGE_NEXT) {
				// Clamped at the last element of ary1_: with 3 elements, page 2 stays 2.
				page_ = System.Math.Min(page_ + 1, v.Size() - 1);
			} else if (id == 16) {
				// プラス：持てる数に空きがあるとき
				data.ItemData item = (data.ItemData)v.ElementAt(select_);
				// With haveMax_ 10, stock 7 and 2 already counted, 10 - 7 - 2 = 1 allows one more.
				// At 3 counted the result is 0 and the count stays.
				if (item.haveMax_ - item.GetStock() - list1_[select_] > 0) {
					list1_[select_]++;
				}
			} else if (id == 18) {
				// マイナス
				if (list1_[select_] > 0) {
					// The count never drops below 0.
					list1_[select_]--;
				}
			} else if (id == 786433) {
				// Buys every counted row of the list at once.
				BuyItems(v);
			} else if (id == 787432) {
				// Buys one pack of the selected item.
				BuySpecial(v);
			} else if (id == 0xf00c8) {
				// Acts on the entry shown on the current page.
				OnIraiButton((data.IraiData)v.ElementAt(page_));
			}
			return true;
		}

		/// <summary>
		/// アイテムショップの購入：合計をお金で払えれば、選んだ数だけ持ち物に加えてお礼を出す
		/// </summary>
		private void BuyItems(java.util.Vector v)
		{
			// Sum of count × price over every row: 2 at 50 plus 1 at 120 gives 220.
			int total = 0;
			for (int i = 0; i < v.Size(); i++) {
				total += list1_[i] * ((data.ItemData)v.ElementAt(i)).GetPrice();
			}
			// When nothing is counted or money is short, it returns without changes and without
			// thanks.
			if (total <= 0 || apdat_.GetMoney() < total) {
				return;
			}
			// The total checked against GetMoney is taken from save_.ints[20].
			apdat_.save_.ints[20] -= total;
			for (int i = 0; i < v.Size(); i++) {
				((data.ItemData)v.ElementAt(i)).stock_ += list1_[i];
				// Counts go back to 0 so the next purchase starts empty.
				list1_[i] = 0;
			}
			ShowThanks();
		}

		/// <summary>
		/// スペシャルショップの購入：選んだ品をチケットとハートで払えて、持てる数に空きがあれば買う
		/// </summary>
		private void BuySpecial(java.util.Vector v)
		{
			// Needs a selected row inside the list.
			if (select_ < 0 || select_ >= v.Size()) {
				return;
			}
			data.ItemData item = (data.ItemData)v.ElementAt(select_);
			// The item must be affordable by both GetMedal and GetResearchPoint and held below
			// haveMax_; otherwise nothing changes.
			if (apdat_.GetMedal() < item.GetPriceTicket() || apdat_.GetResearchPoint() < item.GetPriceResearchPoint()
				|| item.GetStock() >= item.haveMax_) {
				return;
			}
			// The two prices are taken from save_.ints[21] and save_.ints[22].
			apdat_.save_.ints[21] -= item.GetPriceTicket();
			apdat_.save_.ints[22] -= item.GetPriceResearchPoint();
			// Check(512) の品は一覧に出る +5 の束
			item.stock_ += item.Check(512) ? 5 : System.Math.Max(item.kounyuuKosuu_, 1);
			ShowThanks();
		}

		// お礼を始めから出す
		private void ShowThanks()
		{
			// value2_ 1 turns on the thanks message, and resetting frame_ restarts any frame-based
			// drawing.
			value2_ = 1;
			frame_ = 0;
		}

		/// <summary>
		/// One generator, shared by all SubForm instances, picks a reward.
		/// </summary>
		private static readonly System.Random random_ = new System.Random();

		/// <summary>
		/// 依頼のボタン：受ける（受託数が上限でなければ）、条件を満たしていれば報告、でなければ破棄
		/// </summary>
		private void OnIraiButton(data.IraiData irai)
		{
			// State 2 is set when reporting below, so a reported entry ignores the button.
			if (irai.state_ == 2) {
				return;
			}
			if (!irai.jutaku_) {
				// When JUTYUU_MAX (5) entries are already taken, the tap does nothing.
				if (data.IraiData.GetIraiJutyuuKensuu() < data.IraiData.GetIraiJutyuuKensuuMax()) {
					irai.jutaku_ = true;
				}
			} else if (!irai.CheckTermScript(null)) {
				// Taken but conditions not met: the tap drops the entry and leaves num_ as it is.
				irai.jutaku_ = false;
			} else {
				// 報告：納品のアイテムを渡し、報酬をもらう
				irai.state_ = 2;
				irai.jutaku_ = false;
				foreach (int[] term in irai.clearTermScript_) {
					// Only item-delivery terms take stock; monster terms needed only their count.
					if (term[1] == data.IraiData.TERM_ITEM) {
						apdat_.itemData_[term[2]].stock_ -= term[3];
					}
				}
				// 報酬が複数なら、そのなかから1個
				int[][] housyuus = irai.housyuu_;
				if (housyuus.Length > 1) {
					// With three rewards, random_.Next(3) picks index 0, 1 or 2.
					housyuus = new int[][] { housyuus[random_.Next(housyuus.Length)] };
				}
				foreach (int[] housyuu in housyuus) {
					if (housyuu[0] == 0) {
						// 17, 18, 19 は 10 個（詳細の表示と同じ）
						data.ItemData item = apdat_.itemData_[housyuu[1]];
						item.stock_ += item.id_ == 17 || item.id_ == 18 || item.id_ == 19 ? 10 : 1;
					} else if (housyuu[0] == 1) {
						// An equipment reward only marks the equipment as registered in the
						// encyclopedia.
						apdat_.equipData_[housyuu[1]].zukan_ = true;
					} else if (housyuu[0] == 3) {
						// Type 3 adds to save_.ints[21] and type 4 adds to save_.ints[22], the
						// same values special-shop purchases pay from.
						apdat_.save_.ints[21] += housyuu[1];
					} else if (housyuu[0] == 4) {
						apdat_.save_.ints[22] += housyuu[1];
					}
				}
			}
		}

		public override bool Init()
		{
			// 一覧の並び（列の数と見える行の数）
			if (type_ == TYPE.ZISSEKI_LIST) {
				numMaxViewW_ = 1;
				numMaxViewH_ = 4;
			} else if (type_ == TYPE.IRAI_LIST) {
				numMaxViewW_ = 1;
				numMaxViewH_ = 7;
			} else if (type_ == TYPE.IRAI_DETAIL) {
				// IRAI_DETAIL lays its rewards out in one row of five.
				numMaxViewW_ = 5;
				numMaxViewH_ = 1;
			} else if (type_ == TYPE.SHOP_ITEM || type_ == TYPE.SHOP_SPECIAL) {
				numMaxViewW_ = 1;
				numMaxViewH_ = 4;
			} else if (type_ == TYPE.SHOP_BUKI || type_ == TYPE.SHOP_BOUGU) {
				numMaxViewW_ = 2;
				numMaxViewH_ = 4;
			}
			// base.Init runs after the grid is set.
			return base.Init();
		}

		/// <summary>
		/// 演出の段のフレーム（phase 段目は period フレーム遅れて 0 から数え始める）
		/// </summary>
		protected int GetAnimationFrame(int frame, int period, int phase)
		{
			// Frame 10, period 4, phase 2 gives 10 - 8 = 2. Before frame 8 it stays 0.
			return main.AppData.ClampMin(frame - period * phase, 0);
		}

		/// <summary>
		/// 一覧の要素の数（種類ごとの ary1_ から）
		/// </summary>
		private int GetListElementsNum()
		{
			java.util.Vector v = (java.util.Vector)ary1_;
			if (type_ == TYPE.ZISSEKI_LIST || type_ == TYPE.IRAI_LIST) {
				// For these types ary1_ holds one Vector per tab, and the current tab's size is
				// used.
				return ((java.util.Vector)v.ElementAt(page_)).Size();
			}
			if (type_ == TYPE.IRAI_DETAIL) {
				// The count is the number of rewards of the entry on the current page.
				return ((data.IraiData)v.ElementAt(page_)).housyuu_.Length;
			}
			return v.Size();
		}

		/// <summary>
		/// 一覧の行の数
		/// </summary>
		protected int GetLinesNum()
		{
			// Rounds up: 5 elements in 2 columns need 3 lines.
			return (numElements_ + numMaxViewW_ - 1) / numMaxViewW_;
		}

		/// <summary>
		/// スクロール一覧を更新する（要素の高さ elemH、間 gap）。
		/// 見える高さを決め、スクロールを一覧の先頭から末尾までに収め、先頭に見える行を求める。
		/// </summary>
		protected void ScrollList(int elemH, int gap, bool flag1, bool flag2)
		{
			numElements_ = GetListElementsNum();
			int step = elemH + gap;
			// The last gap is dropped: 4 visible rows of 40 with gap 4 give 4 × 44 - 4 = 172.
			listViewH_ = numMaxViewH_ * step - gap;
			int allH = GetLinesNum() * step - gap;
			// This is the farthest scroll distance, and it is 0 when the whole list fits.
			int min = main.AppData.ClampMin(allH - listViewH_, 0);
			// With 10 rows of that size, allH is 436 and min is 264, so touchScroll_ is held in
			// -264..0.
			if (touchScroll_ < -min) {
				touchScroll_ = -min;
			}
			if (touchScroll_ > 0) {
				touchScroll_ = 0;
			}
			// Whole steps only: touchScroll_ -100 over step 44 makes row 2 the first visible.
			scrollValue_ = -touchScroll_ / step;
		}

		/// <summary>
		/// 一覧の要素のタッチ（一覧に見えている部分だけ）。ID は (group << 16) | index
		/// </summary>
		protected void AddScrollListTouch(Graphics g, int x, int y, int w, int h, int listTop, int viewH, int index, int group)
		{
			AddScrollListTouch(g, x, y, w, h, listTop, viewH, index, group, 0);
		}

		protected void AddScrollListTouch(Graphics g, int x, int y, int w, int h, int listTop, int viewH, int index, int group, int flag)
		{
			// The touch rectangle is cut to the visible band. A row at y 90 with height 40, in a
			// list spanning 100 to 272, gets top 100 and height 30.
			int top = System.Math.Max(y, listTop);
			int bottom = System.Math.Min(y + h, listTop + viewH);
			// Rows lying fully outside the band get no touch area.
			if (bottom <= top) {
				return;
			}
			// OnTouch splits this packed ID back into group and index.
			surface.GameView.AddTouch(g, Key.STATE.KEYCLICK, x, top, w, bottom - top, (group << 16) | index,
				kairo.unity.surface.TouchOption.Create().Flag(flag));
		}

		/// <summary>
		/// 画面の中央に窓を描く
		/// </summary>
		protected int[] DrawWindow(Graphics g, int w, int h, string title)
		{
			// Defaults: font 16, boxTop 5, boxMargin 5, no inner box.
			return DrawWindow(g, w, h, title, 16, 5, 5, 0);
		}

		/// <summary>
		/// 画面の中央に窓を描く。箱はタイトルバーの boxTop 下から、WNDFLAG_BOX なら下端の boxMargin 上まで描く。
		/// 戻り値は MyFormBase.WNDRET_* を添字に
		/// </summary>
		protected int[] DrawWindow(Graphics g, int w, int h, string title, int font, int boxTop, int boxMargin, int flags)
		{
			// Centred in the 240×280 view: a 200×100 window gets x 20, y 90.
			int x = VIEW_X + (VIEW_W - w) / 2;
			int y = VIEW_Y + (VIEW_H - h) / 2;
			main.AppData.FillRect2(g, x, y, w, h, Graphics.GetColorOfRGB(180, 141, 84), Graphics.GetColorOfRGB(254, 242, 213));
			// The title bar covers the top WINDOW_TITLE_H pixels of the window.
			main.AppData.FillRect2(g, x, y, w, WINDOW_TITLE_H, Graphics.GetColorOfRGB(180, 141, 84), Graphics.GetColorOfRGB(9, 40, 30));
			g.PushFont(font);
			g.SetColor(main.AppData.COLOR_WHITE);
			g.DrawString(title, x + w / 2, y + WINDOW_TITLE_H / 2, 2 | 32);
			g.PopFont();

			int[] ret = new int[7];
			ret[MyFormBase.WNDRET_LEFT] = x;
			ret[MyFormBase.WNDRET_TOP] = y;
			ret[MyFormBase.WNDRET_WIDTH] = w;
			ret[MyFormBase.WNDRET_BOTTOM] = y + h;
			ret[MyFormBase.WNDRET_BOX_LEFT] = x + 2;
			// The inner box starts boxTop below the title bar and is inset 2 pixels on each side.
			ret[MyFormBase.WNDRET_BOX_TOP] = y + WINDOW_TITLE_H + boxTop;
			ret[MyFormBase.WNDRET_BOX_WIDTH] = w - 4;
			if ((flags & WNDFLAG_BOX) != 0) {
				// The box reaches down to boxMargin above the window bottom. For y 90, h 100,
				// boxTop 5 and margin 5, its height is 190 - 5 - 119 = 66.
				apdat_.DrawBox2UVWH(g, ret[MyFormBase.WNDRET_BOX_LEFT], ret[MyFormBase.WNDRET_BOX_TOP],
					ret[MyFormBase.WNDRET_BOX_WIDTH], y + h - boxMargin - ret[MyFormBase.WNDRET_BOX_TOP], 0);
			}
			return ret;
		}

		/// <summary>
		/// ページ送りつきの窓（selMax 件の selNo 件目）
		/// </summary>
		protected int[] DrawWindow(Graphics g, int w, int h, string title, int font, int boxTop, int boxMargin, int flags, int selNo, int selMax)
		{
			int[] ret = DrawWindow(g, w, h, title, font, boxTop, boxMargin, flags);
			// Page controls appear only when there is more than one page.
			if (selMax > 1) {
				int y = ret[MyFormBase.WNDRET_TOP] + WINDOW_TITLE_H + 2;
				int right = ret[MyFormBase.WNDRET_LEFT] + w - 4;
				g.PushFont(10);
				g.SetColor(main.AppData.COLOR_BLACK);
				// selNo is 0-based, so it is shown plus one: 0 of 3 reads 1/3.
				g.DrawString((selNo + 1) + "/" + selMax, right - 20, y, 2 | 16);
				g.PopFont();
				apdat_.resCom_.seb[9].DrawFrame(g, right - 40, y, apdat_.resCom_.img, 1, -1);
				apdat_.resCom_.seb[9].DrawFrame(g, right, y, apdat_.resCom_.img, 3, -1);
				// These touches use the fixed page IDs handled in OnTouch, not packed list IDs.
				surface.GameView.AddTouch(g, Key.STATE.DLGPAGE2, right - 40, y, apdat_.resCom_.seb[9], 1, WNDTOUCH_PAGE_PREV, null);
				surface.GameView.AddTouch(g, Key.STATE.DLGPAGE2, right, y, apdat_.resCom_.seb[9], 3, WNDTOUCH_PAGE_NEXT, null);
			}
			return ret;
		}

		/// <summary>
		/// 画面いっぱいの窓（title が null ならタイトルなし）
		/// </summary>
		protected void DrawWindowFull(Graphics g, string title)
		{
			// Fills the whole view with the window background colour.
			g.SetColor(254, 242, 213);
			g.FillRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			if (title != null) {
				apdat_.DrawTitleBar01(g, VIEW_X + VIEW_W / 2, VIEW_Y + 16, title);
			}
		}

		protected void DrawWindowFull(Graphics g, string title, int x, int y)
		{
			g.SetColor(254, 242, 213);
			// Same as above, shifted by x, y.
			g.FillRect(VIEW_X + x, VIEW_Y + y, VIEW_W, VIEW_H);
			if (title != null) {
				apdat_.DrawTitleBar01(g, VIEW_X + x + VIEW_W / 2, VIEW_Y + y + 16, title);
			}
		}

		/// <summary>
		/// 絵を入れる枠。x, y, w, h を返す
		/// </summary>
		protected int[] DrawPanel(Graphics g, int x, int y, int w, int h)
		{
			return main.AppData.FillRect2(g, x, y, w, h, Graphics.GetColorOfRGB(193, 170, 142), Graphics.GetColorOfRGB(255, 248, 232));
		}

		/// <summary>
		/// 施設の絵を、背景のグラデーションの中央に描く。x, y, w, h を返す
		/// </summary>
		protected int[] DrawChipModelPanel(Graphics g, int x, int y, int w, int h, data.ChipModel chipModel, int frame, bool flag)
		{
			int[] ret = apdat_.DrawBuildBackGradation2(g, x, y, w, h);
			ResourceManager res = chipModel.GetResourceManager();
			// Drawn at the panel centre from the chip model's own resource, at the given frame.
			res.seb[chipModel.seb_].DrawFrame(g, x + w / 2, y + h / 2, res.img, frame, -1);
			return ret;
		}

		/// <summary>
		/// 装備の説明の箱（equipData が null なら箱だけ）
		/// </summary>
		protected void DrawEquipDetail(Graphics g, int x, int y, data.EquipData equipData, int zokusei)
		{
			// The box is fixed at 220×20 and drawn even when equipData is null. box[0], box[1] and
			// box[3] then place the icons and the name.
			int[] box = apdat_.DrawBox2UVWH(g, x, y, 220, 20, 0);
			if (equipData == null) {
				return;
			}
			// ランク、属性、名前
			apdat_.resCom_.seb[34].DrawFrame(g, box[0] + 3, box[1] + 2, apdat_.resCom_.img, equipData.rank_);
			// The element frame comes from the zokusei argument, not from equipData.zokusei_.
			apdat_.resCom_.seb[236].DrawFrame(g, box[0] + 19, box[1] + 2, apdat_.resCom_.img, zokusei);
			g.PushFont(10);
			g.SetColor(main.AppData.COLOR_BLACK);
			g.DrawString(equipData.name_, box[0] + 36, box[1] + box[3] / 2, 1 | 32);
			g.PopFont();
		}

		/// <summary>
		/// 無料チケットのボタン（cx が中央）。x, y, w, h を返す
		/// </summary>
		protected int[] DrawMuryouTicketGet(Graphics g, int cx, int y)
		{
			int w = 142;
			int h = 32;
			// A fixed 142×32 button centred on cx.
			int x = cx - w / 2;
			apdat_.resInterface_.seb[12].DrawFrame(g, x, y, apdat_.resInterface_.img, 5);
			g.PushFont(10);
			g.SetColor(main.AppData.COLOR_BLACK);
			g.DrawString("無料チケット", cx, y + h / 2, 2 | 32);
			g.PopFont();
			return new int[] { x, y, w, h };
		}

		/// <summary>
		/// _draw2 が描かない種類を描く
		/// </summary>
		private void _draw3(Graphics g)
		{
			// Only TYPE.DIALOG is drawn here.
			if (type_ == TYPE.DIALOG) {
				int feedInOutAlpha_ = GetFeedInOutAlpha();
				if (feedInOutAlpha_ != 255) {
					// While fading, drawing is blended with the fade alpha.
					g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
				}
				// Centred: (240 - 200) / 2 = 20 and (280 - 100) / 2 = 90.
				int x = (VIEW_W - DIALOG_WIDTH) / 2;
				int y = (VIEW_H - DIALOG_HEIGHT) / 2;
				// Three colours, through Shape.DrawBox, give a 1-pixel border, a 1-pixel inner
				// line and the fill.
				Shape.DrawBox(g, x, y, DIALOG_WIDTH, DIALOG_HEIGHT, new int[]{Graphics.GetColorOfRGB(180, 141, 84), Graphics.GetColorOfRGB(233, 226, 106), Graphics.GetColorOfRGB(254, 242, 213)});
				g.PushFont(12);
				// The text is inset 8 pixels on each side of the dialog.
				TextLayout.Draw(g, text_, x + 8, y + 8, DIALOG_WIDTH - 16, DIALOG_HEIGHT - 16, main.AppData.COLOR_BLACK, 0, 17);
				g.PopFont();
				if (feedInOutAlpha_ != 255) {
					// Restores normal drawing so that later drawing is not translucent.
					g.SetRenderMode(0, 255, 0);
				}
				// どこをタップしても閉じる
				surface.GameView.AddTouch(Key.STATE.DLGCMD);
			}
		}
	}
}
