/*
 * Builds SubForm dialogs of each TYPE with the fields their callers set, pushes them on the
 * FormManager and runs Execute and OnDraw frames, then reads back what the Graphics recorded:
 * drawn texts with their font heights, sprite names and touch areas. Taps go through
 * GameView.DispatchTouch at the centre of a recorded touch area, and the tests check what they
 * change: the selected row, the page, the purchase state, money, medals, hearts and stock. The
 * constructor reloads the tables, starts a new game and empties the form stack, so each dialog is
 * the only form shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using data;
using form;
using kairo.unity.surface;
using kairo.unity.ui;
using main;
using Xunit;
using TYPE = form.SubForm.TYPE;

namespace Game.Tests
{
	/// <summary>The pop-up dialogs (SubForm._draw2): each type, given the data its caller sets, pushed and drawn through the form stack.</summary>
	[Collection("app")]
	public class DialogTests
	{
		private readonly AppData app_;
		private readonly FormManager fm_ = FormManager.GetInstance();

		public DialogTests()
		{
			kairo.unity.io.RecordStore.Folder = Path.Combine(AppContext.BaseDirectory, "records");
			app_ = AppData.GetInstance();
			app_.LoadTables();
			app_.NewGame();
			fm_.RemoveAllForms();
		}

		/// <summary>
		/// Each drawn_ entry has a kind of "text", "sprite" or "touch", and its text_ holds the
		/// string, the sprite name or the touch id in decimal.
		/// </summary>
		private static Graphics G { get { return Canvas.GetInstance().GetGraphics(); } }

		private static java.util.Vector Vec(params object[] elements)
		{
			java.util.Vector v = new java.util.Vector();
			foreach (object e in elements) v.AddElement(e);
			return v;
		}

		/// <summary>Pushes the dialog and runs the app's frame loop; returns the texts of the last frame.</summary>
		private List<string> Show(SubForm form, int frames = 70)
		{
			fm_.Push(form);
			for (int i = 0; i < frames; i++) {
				fm_.Execute();
				fm_.OnDraw();
			}
			return G.Texts();
		}

		private static int FontOf(string text)
		{
			// The height of the last draw of that exact text, which the shop and land tests use to
			// tell the font a price is drawn in.
			return G.drawn_.Last(d => d.kind_ == "text" && d.text_ == text).h_;
		}

		private static bool Drew(string sprite)
		{
			return G.drawn_.Any(d => d.kind_ == "sprite" && d.text_ == sprite);
		}

		private static bool Touch(int id)
		{
			return G.drawn_.Any(d => d.kind_ == "touch" && d.text_ == "" + id);
		}

		/// <summary>Taps the middle of the touch area with this id, as the engine does, then runs a frame.</summary>
		private void Tap(int id)
		{
			// Uses the last touch area with this id; the dispatch must report that same id, so a
			// tap that misses fails the test here.
			Graphics.Drawn a = G.drawn_.Last(d => d.kind_ == "touch" && d.text_ == "" + id);
			Assert.Equal(id, surface.GameView.DispatchTouch(new TouchEvent(a.x_ + a.w_ / 2, a.y_ + a.h_ / 2)));
			fm_.Execute();
			fm_.OnDraw();
		}

		/// <summary>A dialog of a type with the fields its caller sets.</summary>
		private SubForm Make(TYPE type)
		{
			SubForm f = new SubForm(type);
			// Every type gets one event id and one event resource, whatever else it needs.
			f.eventIds_ = new int[] { 0 };
			f.resEvents_ = new ResourceManager[] { new ResourceManager("event", 1, 1) };
			switch (type) {
			case TYPE.NEW_BUILDING: f.chipModel_ = app_.chipModels_[3]; break;
			case TYPE.GET_MONEY: f.value1_ = 500; break;
			case TYPE.TOCHI_HIROGERU: f.chipModel_ = app_.chipModels_[11]; break;
			case TYPE.GET_ITEM: f.value1_ = 1; f.value2_ = 3; break;
			case TYPE.GET_HUKUSOU: f.value1_ = 1; break;
			case TYPE.NEW_MACHI_TOKUTYOU: f.value1_ = 2; break;
			// This notice reads its text from save_.strs[0] rather than from the form.
			case TYPE.HOUCHI_SOUKO_TAMATTA: app_.save_.strs[0] = "お金 300"; break;
			// Three lists for the achievement list's tabs, the middle one empty; value0_ picks
			// which achievement is shown.
			case TYPE.ZISSEKI_LIST: f.value0_ = 2; f.ary1_ = Vec(Vec(app_.zissekiData_[2]), Vec(), Vec(app_.zissekiData_[2])); break;
			case TYPE.IRAI_LIST: f.ary1_ = Vec(Vec(app_.iraiData_[0], app_.iraiData_[2]), Vec(app_.iraiData_[1]), Vec(), Vec()); break;
			case TYPE.IRAI_DETAIL: f.ary1_ = Vec(app_.iraiData_[0], app_.iraiData_[1], app_.iraiData_[2]); break;
			// Two shop rows with counts of 2 and 0 in list1_, and the second row selected.
			case TYPE.SHOP_ITEM: f.ary1_ = Vec(app_.itemData_[0], app_.itemData_[1]); f.list1_ = new int[] { 2, 0 }; f.select_ = 1; break;
			case TYPE.SHOP_SPECIAL: f.ary1_ = Vec(app_.itemData_[2], app_.itemData_[3], app_.itemData_[4]); break;
			case TYPE.SHOP_BUKI: f.ary1_ = Vec(app_.equipData_[0], app_.equipData_[1]); f.select_ = 1; break;
			case TYPE.SHOP_BOUGU: f.ary1_ = Vec(app_.equipData_[3]); f.value1_ = 1; break;
			// Every type not named above only needs value0_, which the tests see drawn as "7".
			default: f.value0_ = 7; break;
			}
			return f;
		}

		[Theory]
		[InlineData(TYPE.NEW_BUILDING, "新しい施設", "<co=003CFF>『き』</co>が\n設置可能になりました!!")]
		[InlineData(TYPE.GET_MONEY, "お金GET!!", "500", "お金を手にいれました!!")]
		[InlineData(TYPE.GET_TICKET, "7", "チケットを手に入れた!!")]
		[InlineData(TYPE.QUEST_CLEAR_BONUS, "7", "Sランククリアボーナス", "チケットを手に入れた!!")]
		[InlineData(TYPE.GET_FRIEND_POINT, "7", "フレンドポイントを\n手に入れた!!")]
		[InlineData(TYPE.GET_RESEARCH_POINT, "7", "ハートを<co=25,85,255>7</co>\n手に入れた!!")]
		[InlineData(TYPE.GET_SOUKO, "報告", "倉庫の中身をGET!")]
		[InlineData(TYPE.HOUCHI_SOUKO_TAMATTA, "おしらせ", "お金 300", "放置中にお金とアイテムが\n倉庫にたまっていますよ!!")]
		[InlineData(TYPE.TOCHI_HIROGERU, "確認", "1200", "開拓しますか？？", "開拓する", "戻る")]
		[InlineData(TYPE.GET_ITEM, "アイテムGET!!", "毒消し草", "3個手に入れました!!")]
		[InlineData(TYPE.GET_HUKUSOU, "服装GET!!", "服装を手に入れました!!")]
		[InlineData(TYPE.NEW_MACHI_TOKUTYOU, "報告", "町の特徴に\n<co=25,85,255>『学園都市』</co>\nを設定できるようになりました!!")]
		[InlineData(TYPE.ZISSEKI, "実績", "達成した実績の数", "0コ", "次のランクまで", "2コ", "達成報酬", "なし", "戦い", "0/1コ", "その他", "0/2コ")]
		[InlineData(TYPE.ZISSEKI_LIST, "実績 フレンド", "未達成", "達成", "すべて", "フレンド数", "5人", "現在", "0人")]
		[InlineData(TYPE.IRAI_LIST, "ギルド依頼一覧", "納品", "討伐", "受注中", "その他", "薬草をください", "町を大きく", "報酬：毒消し草")]
		[InlineData(TYPE.IRAI_DETAIL, "依頼を確認する", "1/3", "薬草をください", "依頼内容", "アイテムをください", "報酬", "毒消し草", "依頼を受ける", "受託 0/5件")]
		[InlineData(TYPE.SHOP_ITEM, "アイテムショップ", "薬草", "50", "×2", "2コ", "毒消し草", "80", "毒を治す", "100", "購入する")]
		[InlineData(TYPE.SHOP_SPECIAL, "スペシャルショップ", "設置許可証1コ", "+1", "福引券", "+5コ", "20", "竜のうろこ", "×0", "5", "10", "施設を置ける数が増える", "無料チケット")]
		[InlineData(TYPE.SHOP_BUKI, "武器ショップ", "100", "120", "Lv1", "きのゆみ")]
		[InlineData(TYPE.SHOP_BOUGU, "防具ショップ", "80", "かわのたて")]
		public void EachDialogDrawsItsTitleAndFigures(TYPE type, params string[] expected)
		{
			// Each expected string must be among the texts drawn on the last of the 70 frames.
			List<string> texts = Show(Make(type));

			foreach (string s in expected) Assert.Contains(s, texts);
		}

		[Fact]
		public void NewBuildingTellsOfARaisedCountForAModelWithThatFlag()
		{
			SubForm f = Make(TYPE.NEW_BUILDING);
			// A chip model parsed from a tab-separated row; value1_ of 1 turns the message into
			// one about a raised count.
			f.chipModel_ = new ChipModel("3\tき\t3\t0\t400\t40");
			f.value1_ = 1;
			List<string> texts = Show(f);

			Assert.Contains("<co=003CFF>『き』</co>の\n設置できる数が\n増えました!!", texts);
			Assert.True(Drew("com.seb88:0"));
			Assert.DoesNotContain(G.drawn_, d => d.kind_ == "sprite" && d.text_.StartsWith("com.seb89:"));
		}

		[Theory]
		[InlineData(0, 21)]
		[InlineData(1200, 20)]
		public void LandExpansionShowsThePriceInTheCantAffordFontWhenShort(int money, int font)
		{
			// save_.ints[20] is what GetMoney returns; at 1200 the price of 1200 is covered and
			// drawn at 20, at 0 it is drawn at 21.
			app_.save_.ints[20] = money;
			Show(Make(TYPE.TOCHI_HIROGERU));

			Assert.Equal(font, FontOf("1200"));
		}

		[Fact]
		public void OutfitGetDrawsTheCharacterInTheOutfitAndShadowsForMissingParts()
		{
			Show(Make(TYPE.GET_HUKUSOU));
			Assert.True(Drew("character0:10:0") && Drew("body1:10:0") && Drew("head0:10:0") && Drew("hair0:10:0"));
			Assert.False(Drew("com.seb214:1"));

			fm_.RemoveAllForms();
			SubForm f = Make(TYPE.GET_HUKUSOU);
			// With value1_ of 2 the outfit has only hat and tail, so the shadow sprites for the
			// missing parts are drawn as well.
			f.value1_ = 2;	// 帽子としっぽだけ
			Show(f);
			Assert.True(Drew("boushi0:10:0") && Drew("shippo0:10:0") && Drew("com.seb214:1") && Drew("com.seb214:0"));
		}

		[Fact]
		public void AchievementPopupFollowsTheRankAndTheCountsByCategory()
		{
			// One achievement cleared and one marked as got, so rank 2 is reached with 2 left to
			// the next rank.
			app_.zissekiData_[0].ChangeState(ZissekiData.STATE_CLEAR);
			app_.zissekiData_[3].ChangeState(ZissekiData.STATE_GETTED);
			List<string> texts = Show(Make(TYPE.ZISSEKI));
			Assert.Contains("2", texts);			// ランク
			Assert.Contains("2コ", texts);			// 達成数、次のランクまで 4 - 2
			Assert.Contains("チケット1枚", texts);
			Assert.Contains("1/1コ", texts);		// 戦い
			Assert.Contains("1/2コ", texts);		// その他
			Assert.False(Drew("num.seb22:13"));

			fm_.RemoveAllForms();
			// With every achievement cleared the top rank shows a mark in place of the count still
			// needed.
			foreach (ZissekiData z in app_.zissekiData_) z.ChangeState(ZissekiData.STATE_CLEAR);
			texts = Show(Make(TYPE.ZISSEKI));
			Assert.Contains("チケット10枚", texts);
			Assert.True(Drew("num.seb22:13"));	// 最高ランクは残りの数の代わりの印
		}

		[Fact]
		public void RequestListShowsTheSelectedRewardsAndAnEmptyTab()
		{
			SubForm f = Make(TYPE.IRAI_LIST);
			// Selecting row 1 of the first tab shows that request's reward and a count of the
			// other kinds.
			f.select_ = 1;
			List<string> texts = Show(f);
			Assert.Contains("報酬：新しい服装", texts);
			Assert.Contains("他2種類", texts);
			Assert.DoesNotContain("現在ありません", texts);

			fm_.RemoveAllForms();
			f = Make(TYPE.IRAI_LIST);
			// Page 2 is an empty list, so no row is selected and the empty notice is drawn with no
			// reward line.
			f.page_ = 2;
			f.select_ = -1;
			texts = Show(f);
			Assert.Contains("現在ありません", texts);
			Assert.DoesNotContain(texts, t => t.StartsWith("報酬："));
		}

		[Theory]
		[InlineData(3, "依頼を報告する")]
		[InlineData(1, "破棄する")]
		public void AcceptedDeliveryRequestOffersReportOnlyWithTheItemsInStock(int stock, string button)
		{
			app_.itemData_[0].stock_ = stock;
			app_.iraiData_[0].jutaku_ = true;
			List<string> texts = Show(Make(TYPE.IRAI_DETAIL), 20);

			Assert.Contains(button, texts);
			// The remaining count is 3 less the stock, floored at 0: 0 with a stock of 3, 2 with a
			// stock of 1.
			Assert.Contains("" + (3 - stock < 0 ? 0 : 3 - stock), texts);	// 残りの数
			Assert.Contains("受託 1/5件", texts);
		}

		[Fact]
		public void HuntRequestDetailShowsLevelRemainingKillsAndRewards()
		{
			SubForm f = Make(TYPE.IRAI_DETAIL);
			// Page 1 of the detail shows the second request, a hunt.
			f.page_ = 1;
			IraiData irai = app_.iraiData_[1];
			List<string> texts = Show(f);
			Assert.Contains("モンスター討伐", texts);
			Assert.Contains("Lv.1～", texts);
			Assert.Contains("×5", texts);
			Assert.Contains("1度だけ", texts);
			Assert.Contains("下記のなかから1個", texts);
			Assert.True(Drew("equip0") && Drew("character1:10:0"));

			fm_.RemoveAllForms();
			irai.jutaku_ = true;
			// Two of the five kills done, so 3 remain.
			irai.num_[0] = 2;
			f = Make(TYPE.IRAI_DETAIL);
			f.page_ = 1;
			texts = Show(f);
			Assert.Contains("3", texts);
			Assert.Contains("受注済", texts);
			Assert.Contains("破棄する", texts);
		}

		[Fact]
		public void ItemShopPricesFollowTheRunningTotalAndShowTheMaxHeldMark()
		{
			app_.save_.ints[20] = 160;
			app_.itemData_[0].stock_ = 97;
			// Two of the first item at 50 make a running total of 100, and each price is judged
			// against the 160 left after it.
			Show(Make(TYPE.SHOP_ITEM), 20);

			Assert.Equal(20, FontOf("50"));	// 100 + 50 <= 160
			Assert.Equal(21, FontOf("80"));	// 100 + 80 > 160
			Assert.Equal(20, FontOf("100"));	// 合計
			// A held stock of 97 plus the 2 in the basket gives 99, which also draws the max-held
			// mark.
			Assert.Contains("×99", G.Texts());
			Assert.True(Drew("com.seb121:2"));	// 持てる上限
		}

		[Fact]
		public void SpecialShopPricesInTicketsAndHeartsShowWhatCannotBeAfforded()
		{
			// ints[21] is what GetMedal returns and ints[22] what GetResearchPoint returns, as the
			// purchase test below shows.
			app_.save_.ints[21] = 4;
			app_.save_.ints[22] = 15;
			app_.itemData_[4].stock_ = 10;
			Show(Make(TYPE.SHOP_SPECIAL), 20);

			Assert.Equal(22, FontOf("3"));
			Assert.Equal(21, FontOf("5"));
			Assert.Equal(21, FontOf("20"));
			Assert.Equal(20, FontOf("10"));
			Assert.Contains("×10", G.Texts());
			Assert.True(Drew("com.seb121:2"));
		}

		[Fact]
		public void WeaponShopThanksAfterAPurchaseAndThenTakesTheTap()
		{
			SubForm f = Make(TYPE.SHOP_BUKI);
			// value2_ of 1 is the state after a purchase: the thanks text is drawn and the list
			// takes no touches.
			f.value2_ = 1;
			List<string> texts = Show(f, 5);
			Assert.Contains("お買い上げありがとうございました。", texts);
			Assert.True(Drew("com.seb34:1"));	// ランク
			Assert.False(Touch((int)MyFormEditor.Key.STATE.DLGCMD));
			Assert.False(Touch(22 << 16 | 0));	// 一覧は止まっている

			// Ten more frames and the dialog's command touch area appears.
			Show(f, 10);
			Assert.True(Touch((int)MyFormEditor.Key.STATE.DLGCMD));
		}

		/// <summary>An item shop of six rows, two more than its view, shown for a frame.</summary>
		private SubForm LongShop()
		{
			SubForm f = Make(TYPE.SHOP_ITEM);
			f.ary1_ = Vec(app_.itemData_[0], app_.itemData_[1], app_.itemData_[2], app_.itemData_[3], app_.itemData_[4], app_.itemData_[0]);
			// Six rows with nothing counted, two more than the list's view holds.
			f.list1_ = new int[6];
			Show(f, 1);
			return f;
		}

		[Fact]
		public void LongShopListTakesTouchesOnlyOnTheRowsInView()
		{
			SubForm f = LongShop();

			// Only rows 0 to 3, the ones in view, get touch areas.
			for (int i = 0; i < 6; i++) Assert.Equal(i < 4, Touch(5 << 16 | i));
		}

		[Fact]
		public void NoticeAndLandExpansionCloseOnTheirTouch()
		{
			SubForm notice = Make(TYPE.GET_ITEM);
			Show(notice);
			Tap((int)MyFormEditor.Key.STATE.DLGCMD);
			// After the tap the notice closes within FEED_FRAME frames, leaving the stack empty.
			Show(notice, MyFormBase.FEED_FRAME);
			Assert.Equal(0, fm_.GetFormsNum());

			SubForm land = Make(TYPE.TOCHI_HIROGERU);
			Show(land, 10);
			Tap(0x20000 | 1);
			// The tap on the land dialog sets the chosen button in select_ and starts the dialog's
			// fade out.
			Assert.Equal(1, land.select_);
			Assert.True(land.IsFeedOut());
		}

		[Fact]
		public void TabsRowsAndPageArrowsMoveTheList()
		{
			SubForm list = Make(TYPE.IRAI_LIST);
			Show(list, 1);
			// Selects row 1 of the first tab.
			Tap(22 << 16 | 1);
			Assert.Equal(1, list.select_);
			Assert.Contains("町を大きく", G.Texts());
			Tap(14 << 16 | 1);
			// Moving to tab 1 clears the selection and shows that tab's requests in place of the
			// first tab's.
			Assert.Equal((1, -1), (list.page_, list.select_));
			Assert.Contains("スライム退治", G.Texts());
			Assert.DoesNotContain("薬草をください", G.Texts());

			fm_.RemoveAllForms();
			SubForm detail = Make(TYPE.IRAI_DETAIL);
			Show(detail, 1);
			// Stepping back from the first page stays on page 0.
			Tap(SubForm.WNDTOUCH_PAGE_PREV);
			Assert.Equal(0, detail.page_);
			// Three steps forward stop at the last of the three pages.
			for (int i = 0; i < 3; i++) Tap(SubForm.WNDTOUCH_PAGE_NEXT);
			Assert.Equal(2, detail.page_);
			Assert.Contains("3/3", G.Texts());
			Tap(5 << 16 | 1);
			Assert.Equal(1, detail.select_);
		}

		[Fact]
		public void ItemShopCountsPurchasesWhatTheMoneyCoversAndThanks()
		{
			app_.save_.ints[20] = 150;
			app_.itemData_[1].stock_ = 98;
			SubForm shop = Make(TYPE.SHOP_ITEM);	// 薬草 2 (100), 毒消し草 selected
			Show(shop, 1);
			// Taps 16 and 18 raise and lower the count of the selected row; the second raise is
			// refused because 98 held plus 1 already reaches 99.
			Tap(16);
			Tap(16);	// 99 held: no more room
			Assert.Equal(new[] { 2, 1 }, shop.list1_);
			// The basket costs 100 + 80 = 180, more than the 150 held, so the purchase does
			// nothing.
			Tap(786433);	// 180 > 150: nothing changes
			Assert.Equal((150, 0), (app_.GetMoney(), shop.value2_));
			Tap(18);
			Tap(18);
			Assert.Equal(new[] { 2, 0 }, shop.list1_);

			Tap(786433);
			// With only the first row's 2 left the cost is 100: money falls from 150 to 50, stock
			// rises to 2, the counts clear and the thanks is drawn.
			Assert.Equal((50, 2, 98), (app_.GetMoney(), app_.itemData_[0].GetStock(), app_.itemData_[1].GetStock()));
			Assert.Equal(new[] { 0, 0 }, shop.list1_);
			Assert.Contains("お買い上げありがとうございました。", G.Texts());
			Show(shop, 10);
			// Dismissing the thanks resets value2_ to 0, and the rows take touches again.
			Tap((int)MyFormEditor.Key.STATE.DLGCMD);
			Assert.Equal(0, shop.value2_);
			Assert.True(Touch(5 << 16 | 0));
		}

		[Fact]
		public void SpecialShopSellsTheSelectedRowForTicketsAndHearts()
		{
			app_.save_.ints[21] = 5;
			app_.save_.ints[22] = 20;
			SubForm shop = Make(TYPE.SHOP_SPECIAL);
			Show(shop, 1);
			Tap(22 << 16 | 1);	// 福引券: 20 hearts
			Tap(787432);
			// The lottery row costs all 20 hearts, leaves the 5 medals, and adds 5 to its stock.
			Assert.Equal((5, 0, 5, 1), (app_.GetMedal(), app_.GetResearchPoint(), app_.itemData_[3].GetStock(), shop.value2_));

			Show(shop, 10);
			Tap((int)MyFormEditor.Key.STATE.DLGCMD);
			// With no hearts left a second purchase changes nothing.
			Tap(787432);	// no hearts left
			Assert.Equal((5, 0), (app_.itemData_[3].GetStock(), shop.value2_));

			Tap(22 << 16 | 0);	// 設置許可証: 3 tickets, +1
			Tap(787432);
			// Row 0 costs 3 of the 5 medals and adds 1.
			Assert.Equal((2, 1), (app_.GetMedal(), app_.itemData_[2].GetStock()));
		}

		[Fact]
		public void RequestIsAcceptedReportedOrAbandoned()
		{
			app_.itemData_[0].stock_ = 3;
			SubForm detail = Make(TYPE.IRAI_DETAIL);	// 薬草 3 → 毒消し草
			Show(detail, 1);
			// The detail's button accepts the request, then reports it, moving items from the
			// required stock to the reward, then does nothing once cleared.
			Tap(0xf00c8);
			Assert.True(app_.iraiData_[0].jutaku_);
			Tap(0xf00c8);
			Assert.Equal((2, false), (app_.iraiData_[0].state_, app_.iraiData_[0].jutaku_));
			Assert.Equal((0, 1), (app_.itemData_[0].GetStock(), app_.itemData_[1].GetStock()));
			Tap(0xf00c8);	// cleared: the button does nothing
			Assert.False(app_.iraiData_[0].jutaku_);

			IraiData hunt = app_.iraiData_[1];	// 5 kills → equipment 0 or 5 tickets
			Tap(SubForm.WNDTOUCH_PAGE_NEXT);
			Tap(0xf00c8);
			// A second tap on an accepted hunt that is not done abandons it, back to state 0.
			Tap(0xf00c8);
			Assert.False(hunt.jutaku_);
			Assert.Equal(0, hunt.state_);
			hunt.num_[0] = 5;
			bool book = false, tickets = false;
			// With the kills done a report gives one of two rewards by chance; up to 100 rounds
			// are run until each has come up at least once.
			for (int i = 0; i < 100 && !(book && tickets); i++) {
				hunt.state_ = 0;
				app_.equipData_[0].zukan_ = false;
				app_.save_.ints[21] = 0;
				Tap(0xf00c8);
				Tap(0xf00c8);
				Assert.Equal(2, hunt.state_);
				Assert.NotEqual(app_.equipData_[0].zukan_, app_.GetMedal() == 5);	// one reward, never both
				book |= app_.equipData_[0].zukan_;
				tickets |= app_.GetMedal() == 5;
			}
			Assert.True(book && tickets);
		}

		[Fact]
		public void DragScrollsTheListWithinItsLength()
		{
			SubForm f = LongShop();

			// A touch event with a third value of -40 hits no touch area and scrolls the list, so
			// row 0 leaves the view and row 4 enters.
			Assert.Equal(0, surface.GameView.DispatchTouch(new TouchEvent(100, 60, -40)));
			Show(f, 1);
			Assert.False(Touch(5 << 16 | 0));
			Assert.True(Touch(5 << 16 | 4));
			// the drag goes on off the list, and stops at the list's end
			Assert.Equal(0, surface.GameView.DispatchTouch(new TouchEvent(5, 275, -1000)));
			Show(f, 1);
			// A far larger scroll stops at the list's end, showing rows 2 to 5.
			Assert.False(Touch(5 << 16 | 1));
			Assert.True(Touch(5 << 16 | 5));
		}
	}
}
