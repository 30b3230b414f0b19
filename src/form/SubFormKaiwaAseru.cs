/*
 * Draws a conversation screen: a window image centred horizontally, an animated SEB sequence and a
 * text box both anchored to the bottom of the game area, and dialogue text revealed one character
 * at a time. Init prepares the soft labels and builds the text layout. Each Draw call advances
 * both the animation frame and the text reveal, so both move at the rate Draw is called. The whole
 * screen is registered as two touch halves with the same ID, and the handlers pass events to the
 * base form or ignore them.
 */
using System;
using kairo.unity.graphics;
using kairo.unity.ui;
using kairo.unity.surface;
using main;
using MyFormEditor;

namespace form
{
	/// <summary>
	/// 会話表示用フォームです。
	/// </summary>
	public class SubFormKaiwaAseru : SubFormEx
	{
//-----------------------------------------------------------------------------------------
// シナリオ上はフリースペースで描き、プログラムでは別のイラストとして制御しているID。(自動生成)
//-----------------------------------------------------------------------------------------
		// WINDOW
		protected int dx6_;				// 表示位置(X)。グリッド単位 ※ 自動で左に「画面サイズの1/3」が追加される。
		protected int dy6_;				// 表示位置(Y)。グリッド単位。
		protected int u6_;
		protected int v6_;

		// TAX
		protected int frame8_;
		/// <summary>
		/// Counts how many times frame8_ has wrapped past the last SEB frame.
		/// </summary>
		protected int loopNum8_;
		/// <summary>
		/// Passed unchanged to SebImage.Draw as its flip mode; being public, it can be set from
		/// outside.
		/// </summary>
		public int flipMode8_;

		// OPEN_BOX_BOX
		protected int dx3_;				// 表示位置(X)。グリッド単位 ※ 自動で左下隅に「画面サイズの4/3」が追加される。
		protected int dy3_;				// 表示位置(Y)。グリッド単位 ※ 自動で左下隅に「画面サイズの4/3」が追加される。
		protected int u3_;
		protected int v3_;

//-----------------------------------------------------------------------------------------

//-----------------------------------------------------------------------------------------
// シナリオ上はフリースペースで描き、プログラムでは別のイラストとして制御しているID。(自動生成)
//-----------------------------------------------------------------------------------------
		// FORMWINDOW
		protected bool isVisible1_ = true;
		protected int dx1_ = -92;
		protected int dy1_ = -84;
		protected int width1_ = 240;
		protected int height1_ = 300;

		// WINDOW
		protected bool isVisible6_ = true;			// 無効か
		protected int width6_ = 240;			// 表示幅。ピクセル単位。 ※ 初期値は画面サイズ。
		protected int height6_ = 360;			// 表示高さ。ピクセル単位。 ※ 初期値は画面サイズ。
		protected int alpha6_ = 255;			// 透過率。0～255。(自動生成)
		protected int imageId6_ = 30;	// イメージのID。(自動生成)

		// TAX
		protected bool isVisible8_ = true;			// 無効か
		protected int dx8_ = -20;			// 表示位置(X)。グリッド単位。
		protected int dy8_ = -70;			// 表示位置(Y)。グリッド単位 ※ 自動で画面下に合わせられる。
		protected int width8_ = 240;			// 表示幅。ピクセル単位。 ※ 初期値は画面サイズ。
		protected int height8_ = 170;			// 表示高さ。ピクセル単位。 ※ 初期値は画面サイズ。
		protected int alpha8_ = 255;			// 透過率。0～255。(自動生成)
		/// <summary>
		/// Index into resFormEditor_.seb, used both for the frame count and for drawing.
		/// </summary>
		protected int sebId8_ = 1;	// SEBのID。(自動生成)
		
		// OPEN_BOX_BOX
		protected bool isVisible3_ = true;			// 無効か
		protected int width3_ = 240;			// 表示幅。ピクセル単位。 ※ 初期値は画面サイズ。
		protected int height3_ = 84;			// 表示高さ。ピクセル単位。 ※ 初期値は画面サイズ。
		protected int alpha3_ = 255;			// 透過率。0～255。(自動生成)
		protected int imageId3_ = 8;	// イメージのID。(自動生成)
		
		// データ描画用データ(SubFormKaiwaAseru)
		protected bool isVisible5_ = true;
		protected int dx5_ = -110;
		protected int dy5_ = -17;
		protected int width5_ = 220;
		protected int height5_ = 48;
		/// <summary>
		/// Passed through LT on every Draw; when the result changes, the layout is given the new
		/// text.
		/// </summary>
		protected string text5_ = "あういえおかきくけこさしすせそたちつ\nあういえおかきくけこさしすせそたちつ\nあういえおかきくけこさしすせそたちつ";
 		protected int alpha5_ = 255;
		/// <summary>
		/// Replaced by a configured layout in Init; oldTextLayoutText5_ holds the last text handed
		/// to it.
		/// </summary>
		protected MyTextLayout textLayout5_ = new MyTextLayout();
		protected string oldTextLayoutText5_ = String.Empty;
//-----------------------------------------------------------------------------------------

		public SubFormKaiwaAseru()
		{
// 外部によって描画サイズを変えたい物の初期化。(自動生成)
width6_ = 240;
// Repeats the field initializer values.
height6_ = 360;
width8_ = 240;
height8_ = 170;
width3_ = 240;
height3_ = 84;
		}

		public override bool Init()
		{
			bool ret;

			// Base initialisation runs first, and its result is what Init returns.
			ret = base.Init();

			// Remembers the soft labels of the form that FormManager reports as current.
			oldSoftLabelRight_ = FormManager.GetInstance().GetCurrentForm().GetRightSoftLabel();
			oldSoftLabelLeft_ = FormManager.GetInstance().GetCurrentForm().GetLeftSoftLabel();

			// A MAX id becomes NONE before it indexes SoftLabel.softLabels_; only softId1_ and
			// softId2_ are passed on.
			if (softId1_ == SoftLabel.SOFT.MAX) {
				softId1_ = SoftLabel.SOFT.NONE;
			}
			
			if (softId2_ == SoftLabel.SOFT.MAX) {
				softId2_ = SoftLabel.SOFT.NONE;
			}
			
			if (softId3_ == SoftLabel.SOFT.MAX) {
				softId3_ = SoftLabel.SOFT.NONE;
			}
			base.SetSoftLabel(SoftLabel.softLabels_[softId1_], SoftLabel.softLabels_[softId2_]);

			// A new layout on every Init drops any text and reveal progress from an earlier run;
			// its 220x48 size matches width5_ and height5_.
			textLayout5_ = new MyTextLayout();
			textLayout5_.SetFontSize(12);
			textLayout5_.SetLineSpace(4);
			textLayout5_.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			textLayout5_.SetSize(220, 48);
			textLayout5_.SetAnchor(17);
			textLayout5_.isOneCharacterAtATime = true;
			textLayout5_.SetSpeed(500);
			// Clearing the remembered text makes the next Draw call SetText, even when the text is
			// the same as before.
			oldTextLayoutText5_ = String.Empty;

			return ret;
		}		

		public override bool Update()
		{
			// Set on every update, before the base update runs.
			bScrollListStay_ = true;

			// 自動生成の為。
			base.Update();

			return true;
		}

		public override void Draw(Graphics g)
		{
			// A negative loopCounterEx_ skips all drawing, including base.Draw.
			if (loopCounterEx_ < 0) {
				return;
			}

			DrawBefore(g);

			// The two areas split the game area into a top half and a bottom half that share ID
			// 65556, so a tap in either half reports that ID; they are added before any element is
			// drawn.
			surface.GameView.AddTouch(g, Key.STATE.KEYCLICK, 0, 0, view_.GetGameWidth(), view_.GetGameHeight() / 2, 65556);
			surface.GameView.AddTouch(g, Key.STATE.KEYCLICK, 0, view_.GetGameHeight() / 2, view_.GetGameWidth(), view_.GetGameHeight() / 2, 65556);

// グラフィック描画関数。(自動生成)
{
	// WINDOW。(自動生成)
	bool isVisible = isVisible6_;
	if (isVisible) {
		int dx = dx6_;
		int dy = dy6_;
		int width = width6_;
		int height = height6_;
		int scale = 100;
		int alpha = alpha6_;
		
		// Centred horizontally in the game area: on a screen 240 wide with width6_ at 240, the
		// extra offset is 0.
		dx += leftX_ + (view_.GetGameWidth() - width) / 2;		
		dy += topY_;
		g.SetRenderMode(0, alpha);
		g.DrawScaledImage(apdat_.resInterface_.img[imageId6_], dx, dy, width, height, u6_, v6_, apdat_.resInterface_.img[imageId6_].GetWidth(), apdat_.resInterface_.img[imageId6_].GetHeight());
	}
	// TAX。(自動生成)
	bool isVisible2 = isVisible8_;
	if (isVisible2) {
		int dx2 = dx8_;
		int dy2 = dy8_;
		int width2 = width8_;
		int height2 = height8_;
		int scale2 = 100;
		// The frame is read before the counter advances, so frame 0 is shown first.
		int frame2 = frame8_;
		// Advances once per Draw call and wraps at the SEB's frame count: with 10 frames, frame 9
		// is drawn, the counter reaches 10, it resets to 0, and loopNum8_ becomes 1.
		if ((frame8_ += 1) >= apdat_.resFormEditor_.seb[sebId8_].GetMaxFrame()) {
			frame8_ = 0;
			loopNum8_++;
		}
		int alpha2 = alpha8_;
		dx2 += leftX_;
		// Anchored to the bottom: on a screen 360 high, y is -70 + 360 - 170 = 120, plus topY_.
		dy2 += topY_ + view_.GetGameHeight() - height2;

		int renderMode = 0;
		int flipMode0 = 0;
		if (flipMode0 == 2) {
			g.SetRenderMode(renderMode, alpha2, 255);
		}
		else {
			g.SetRenderMode(renderMode, alpha2);
		}

		SebImage.Draw(apdat_.resFormEditor_, g, dx2, dy2, sebId8_, frame2, -1, -1, scale2, 17, flipMode8_);
		// Resets the render mode after the animation is drawn.
		g.SetRenderMode();
	}	// if。(自動生成)
		// OPEN_BOX_BOX。(自動生成)
		bool isVisible3 = isVisible3_;
		if (isVisible3) {
			int dx3 = dx3_;
			int dy3 = dy3_;
			int width3 = width3_;
			int height3 = height3_;
			int scale3 = 100;
			int alpha3 = alpha3_;
			// Centred horizontally and flush with the bottom: on a 240x360 screen, dx3 is leftX_
			// and dy3 is topY_ + 276.
			dx3 += leftX_ + (view_.GetGameWidth() - width3) / 2;
			dy3 += topY_ + view_.GetGameHeight() - height3;
			// Uses render mode 1, unlike the 0 used for the other images, and resets it right
			// after the draw.
			g.SetRenderMode(1, alpha3);
			g.DrawScaledImage(apdat_.resFormEditor_.img[imageId3_], dx3, dy3, width3, height3, u3_, v3_, apdat_.resFormEditor_.img[imageId3_].GetWidth(), apdat_.resFormEditor_.img[imageId3_].GetHeight());
			g.SetRenderMode();
	// データ描画用データ(SubFormKaiwaAseru)。(自動生成)
	bool isVisible5 = isVisible5_;
	if (isVisible5) {
		// Relative to the box centre: -110 + 120 = 10 across and -17 + 42 = 25 down from the box's
		// top-left.
		int x5 = dx5_ + dx3 + width3 / 2;
		int y5 = dy5_ + dy3 + height3 / 2;
		int width5 = width5_;
		int height5 = height5_;
		int scale5 = 100;
		int alpha5 = alpha5_;

		g.PushFont(12);
		string newSimpleTextLayoutText = LT(text5_, "");
		// SetText is called only when LT's result changes, so the one-character-at-a-time reveal
		// is not restarted on every frame.
		if (oldTextLayoutText5_ != newSimpleTextLayoutText) {
			textLayout5_.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			oldTextLayoutText5_ = newSimpleTextLayoutText;
			textLayout5_.SetText(newSimpleTextLayoutText);
		}
		// Frame advances the reveal once per Draw, before the text is drawn.
		textLayout5_.Frame();
		textLayout5_.Draw(g, x5, y5);
		// Resets the Graphics line spacing to 0 before the font is popped, so text drawn later
		// starts from that spacing.
		Graphics.SetLineSpace(0);
		g.PopFont();
	}
		}	// if。(自動生成)
}

			// Base drawing comes after this form's own elements.
			base.Draw(g);
		}

		// キーが押されたぞ。
		protected override void OnTouchTextInput(Key.ID keyId)
		{
			switch (keyId) {
			default:
				break;
			}
		}

		public override bool OnTouchEvent(kairo.unity.surface.TouchEvent e)
		{
			base.OnTouchEvent(e);

			return true; 
		}

		// キーが押されたぞ。
		public override bool OnTouch(Key.ID keyId)
		{
			// Every key reaches default, and the method returns true.
			switch (keyId) {
			default:
				break;
			}

			return true;
		}

		protected override void OnHold(int id)
		{
			base.OnHold(id);
		}

		protected override void OnHold(Key.ID id)
		{
			base.OnHold(id);
		}

		/// <summary>
		/// Unlike the other OnHold overloads, holds of custom keys are not forwarded to the base.
		/// </summary>
		protected override void OnHold(surface.CUSTOM_KEY_ID id)
		{
		}

		protected override void OnTimeLineEvent(int eventId)
		{
			// Casts the raw event ID to TimeLineEventId and dispatches to the typed overload,
			// which subclasses can override.
			OnTimeLineEvent((TimeLineEventId)eventId);
		}
		
		protected virtual void OnTimeLineEvent(TimeLineEventId eventId)
		{
			switch (eventId) {
			default:
				break;
			}
		}

		/// <summary>
		/// Protected here, so only this class and its subclasses can jump to a timeline frame by
		/// enum.
		/// </summary>
		protected void GotoTimeLineFrame(TimeLineEventId eventId)
		{
			base.GotoTimeLineFrame((int)eventId);
		}

		protected int GetTimeLineFrame(TimeLineEventId eventId)
		{
			return base.GetTimeLineFrame((int)eventId);
		}

		protected bool IsOnTimeLineFrame(TimeLineEventId eventId)
		{
			return base.IsOnTimeLineFrame((int)eventId);
		}

//-----------------------------------------------------------------------------------------
// シナリオ上で設定したスクリプトが呼ばれるイベントＩＤ。(自動生成)
//-----------------------------------------------------------------------------------------
		protected enum TimeLineEventId {
			/// <summary>
			/// MAX_ID is the only member, with the value 0.
			/// </summary>
			MAX_ID
		};

//-----------------------------------------------------------------------------------------
	}
}
