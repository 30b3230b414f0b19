/*
 * Drives the shared form stack frame by frame and checks two outputs: the records the canvas
 * Graphics keeps of what was drawn (kind, text, position, size), and the touch id that
 * GameView.DispatchTouch returns for a tap, where -1 means nothing was hit. The constructor clears
 * the manager and pushes a plain form with soft labels, so every test stacks its forms on top of
 * one known form. The "app" collection keeps these tests from running in parallel with other tests
 * that share the FormManager and Canvas singletons.
 */
using System.Collections.Generic;
using System.Linq;
using form;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using Xunit;

namespace Game.Tests
{
	[Collection("app")]
	public class FormTests
	{
		private readonly FormManager fm_ = FormManager.GetInstance();
		private readonly FormBase below_ = new FormBase();

		public FormTests()
		{
			fm_.RemoveAllForms();
			below_.SetSoftLabel("戻る", "決定");
			fm_.Push(below_);
		}

		private static Graphics G { get { return Canvas.GetInstance().GetGraphics(); } }

		/// <summary>
		/// Each frame runs logic before drawing, so the drawn records read afterwards show the
		/// state after the latest Execute.
		/// </summary>
		private void Frames(int n)
		{
			for (int i = 0; i < n; i++) {
				fm_.Execute();
				fm_.OnDraw();
			}
		}

		/// <summary>
		/// Single fails the test if no touch area with this id was drawn, or if more than one was.
		/// </summary>
		private static Graphics.Drawn Touch(int id)
		{
			return G.drawn_.Single(d => d.kind_ == "touch" && d.text_ == "" + id);
		}

		[Fact]
		public void DialogShowsItsTextAndClosesOnATap()
		{
			SubForm dialog = SubForm.MakeDialog("通信エラー");
			fm_.Push(dialog);
			Frames(1);
			Assert.Contains("通信エラー", G.Texts());

			// The tap starts the dialog's fade-out. The dialog leaves the stack only after
			// FEED_FRAME frames, which is checked one frame short and then exactly.
			surface.GameView.DispatchTouch(new TouchEvent(5, 5));
			Frames(MyFormBase.FEED_FRAME - 1);
			Assert.Same(dialog, fm_.GetCurrentForm());	// still fading out
			Frames(1);
			Assert.Same(below_, fm_.GetCurrentForm());
		}

		[Fact]
		public void TouchReachesOnlyTheFormOnTop()
		{
			SubFormItemippai box = new SubFormItemippai();
			fm_.Push(box);
			FormBase top = new FormBase();
			fm_.Push(top);
			Frames(1);
			Graphics.Drawn button = Touch(65555);

			// While another form is on top, a tap on the box's button reaches nothing. Once that
			// form is removed, the same point hits the button.
			Assert.Equal(-1, surface.GameView.DispatchTouch(new TouchEvent(button.x_ + 1, button.y_ + 1)));

			fm_.Remove(top);
			Frames(1);
			Assert.Equal(65555, surface.GameView.DispatchTouch(new TouchEvent(button.x_ + 1, button.y_ + 1)));
		}

		[Fact]
		public void ItemBoxFullDialogShowsCountsAndTwoButtons()
		{
			SubFormItemippai box = new SubFormItemippai();
			box.num_ = 12;
			box.num2_ = 20;
			fm_.Push(box);
			Frames(1);

			List<string> texts = G.Texts();
			foreach (string s in new[] { "アイテムボックスがいっぱいです", "12/20", "ボックスを拡張する", "アイテムを売る" }) {
				Assert.Contains(s, texts);
			}
			// each button's touch area lies on its image and its label
			foreach (var (id, label) in new[] { (65555, "ボックスを拡張する"), (65553, "アイテムを売る") }) {
				Graphics.Drawn touch = Touch(id);
				Graphics.Drawn text = G.drawn_.Single(d => d.text_ == label);
				Assert.Equal((180, 27), (touch.w_, touch.h_));
				Assert.Contains(G.drawn_, d => d.kind_ == "image" && d.x_ == touch.x_ && d.y_ == touch.y_);
				Assert.InRange(text.y_, touch.y_, touch.y_ + touch.h_);
				// Offsets 90 and 13 put the tap near the middle of the 180 by 27 area.
				Assert.Equal(id, surface.GameView.DispatchTouch(new TouchEvent(touch.x_ + 90, touch.y_ + 13)));
			}
			Assert.Equal(-1, surface.GameView.DispatchTouch(new TouchEvent(5, 270)));
			// Pushing the box leaves the soft labels of the form beneath it unchanged.
			Assert.Equal("戻る", below_.GetLeftSoftLabel());
			Assert.Equal("決定", below_.GetRightSoftLabel());
		}

		[Fact]
		public void ConversationTextTypesOutOneCharacterAtATime()
		{
			SubFormKaiwaAseru kaiwa = new SubFormKaiwaAseru();
			fm_.Push(kaiwa);
			List<int> lengths = new List<int>();
			for (int i = 0; i < 6; i++) {
				Frames(1);
				lengths.Add(G.Texts().Single().Length);
			}
			// speed 500: one more character every second frame
			Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, lengths);
			Assert.StartsWith("あう", G.Texts().Single());

			Frames(200);
			string whole = G.Texts().Single();
			// Three parts after splitting on newlines means the full text holds two line breaks.
			Assert.Equal(3, whole.Split('\n').Length);
			Assert.EndsWith("たちつ", whole);
		}

		[Theory]
		[InlineData(0, 0)]
		[InlineData(120, 139)]
		[InlineData(120, 140)]
		[InlineData(239, 279)]
		public void ConversationTapAnywhereGivesItsTouchId(int x, int y)
		{
			// The four points run from the top-left corner to (239, 279), including both sides of
			// y 140, so one touch area covers that whole region.
			fm_.Push(new SubFormKaiwaAseru());
			Frames(1);
			Assert.Equal(65556, surface.GameView.DispatchTouch(new TouchEvent(x, y)));
		}

		[Theory]
		[InlineData("あいうえおかきくけこさしすせそた", -1, "あいうえおかきくけこさしすせ")]
		[InlineData(null, -1, "デフォルト")]
		[InlineData("たなかたろう", 4, "たなかた")]
		public void TextPanelReturnsTypedTextCutToItsMaximum(string typed, int max, string expected)
		{
			// The typed text is static, so it is reset in finally to keep it out of other tests.
			// The cases show a 16-character entry cut to 14 when no maximum is given, null falling
			// back to the default text, and an explicit maximum of 4.
			kfw.panel.MainPanel.TypedText = typed;
			try {
				panel.MainPanel p = max < 0 ? new panel.MainPanel("名前", "デフォルト") : new panel.MainPanel("名前", "デフォルト", max);
				Assert.Equal(expected, p.Show(Canvas.GetInstance()));
				string finished = null;
				// The callback overload must deliver the same text that the returning overload
				// gives.
				p.Show(Canvas.GetInstance(), t => finished = t);
				Assert.Equal(expected, finished);
			} finally {
				kfw.panel.MainPanel.TypedText = null;
			}
		}
	}
}
