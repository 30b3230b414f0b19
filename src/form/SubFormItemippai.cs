/*
 * Draws a notice that the item box is full: a full-screen backdrop, a dialog window with its
 * message, a count built from num_ and num2_, and two image buttons labelled for expanding the box
 * and for selling items. Init records the soft labels of the current form and prepares the key
 * images, and Update keeps the scroll list in place. Draw places the backdrop from leftX_ and
 * topY_, places every dialog child relative to the dialog's position and size, and then hands over
 * to the base form. The buttons report presses through touch areas with fixed IDs, and the
 * handlers here pass events on to the base form or ignore them.
 */
using kairo.unity.graphics;
using kairo.unity.ui;
using kairo.unity.surface;
using main;
using MyFormEditor;

namespace form
{
	/// <summary>
	/// アイテムがいっぱいですフォームです。
	/// </summary>
	public class SubFormItemippai : SubFormEx
	{
//-----------------------------------------------------------------------------------------
// シナリオ上はフリースペースで描き、プログラムでは別のイラストとして制御しているID。(自動生成)
//-----------------------------------------------------------------------------------------
		// HIDE : OPEN_BOX_BOX
		protected int dx3_;				// 表示位置(X)。グリッド単位 ※ 自動で左上隅に「画面サイズの4/3」が追加される。
		protected int dy3_;				// 表示位置(Y)。グリッド単位 ※ 自動で左上隅に「画面サイズの4/3」が追加される。
		protected int width3_;			// 表示幅。ピクセル単位 ※ 初期値は画面サイズ。
		protected int height3_;			// 表示高さ。ピクセル単位。 ※ 初期値は画面サイズ。
		/// <summary>
		/// Source offsets into the backdrop image; at their default 0 the image is sampled from its
		/// top-left corner.
		/// </summary>
		protected int u3_;
		protected int v3_;

		// HIDE : DIALOG
		protected int dx46_;			// 表示位置(X)。グリッド単位。
		/// <summary>
		/// With dx46_ and dy46_ at their default 0, the dialog's top-left is the origin for every
		/// child below, and each centred child adds half the dialog size (115, 73).
		/// </summary>
		protected int dy46_;			// 表示位置(Y)。グリッド単位。

		// HIDE : NANERU
		protected int dx20_;			// 表示位置(X)。グリッド単位。

		// HIDE : OPEN_BOX_BT
		protected int dx6_;			// 表示位置(X)。グリッド単位。 ※ 自動で中央に揃えられる。
		protected int u6_;
		protected int v6_;

		// HIDE : SELL_BT
		protected int dx5_;			// 表示位置(X)。グリッド単位。 ※ 自動で中央に揃えられる。
		protected int u5_;
		protected int v5_;

		// HIDE : MENU_ITEMNUM
		protected int dx44_;			// 表示位置(X)。グリッド単位。 ※ 自動で中央に揃えられる。
		protected int u44_;
		protected int v44_;

//-----------------------------------------------------------------------------------------

		public int num_;
		/// <summary>
		/// num_ and num2_ are set from outside and are passed to LT as one tab-separated string
		/// together with the template text8_.
		/// </summary>
		public int num2_;
		
//-----------------------------------------------------------------------------------------
// シナリオ上はフリースペースで描き、プログラムでは別のイラストとして制御しているID。(自動生成)
//-----------------------------------------------------------------------------------------
		// アイテムボックスオープン背景(SubFormItemippai)
		protected bool isVisible1_ = true;
		protected int dx1_ = -23;
		protected int dy1_ = 37;
		protected int width1_ = 240;
		protected int height1_ = 300;

		// OPEN_BOX_BOX
		protected bool isVisible3_ = true;			// 無効か
		protected int alpha3_ = 255;			// 透過率。0～255。(自動生成)
		/// <summary>
		/// Index into resInterface_.img for the backdrop.
		/// </summary>
		protected int imageId3_ = 30;	// イメージのID。(自動生成)

		// DIALOG
		protected bool isVisible46_ = true;			// 無効か
		protected int width46_ = 230;			// 表示幅。ピクセル単位。
		protected int height46_ = 146;			// 表示高さ。ピクセル単位。
		/// <summary>
		/// Drawn bold with a size 12 font at a fixed x of 40 and 14 pixels below the dialog's top.
		/// </summary>
		protected string text46_ = "アイテムボックスがいっぱいです";

		// アイテムセット用のデータ(SubFormItemippai)
		protected bool isVisible8_ = true;
		protected int dx8_ = 16;
		protected int dy8_ = -14;
		protected int width8_ = 54;
		protected int height8_ = 12;
		/// <summary>
		/// Template for the count, positioned from the dialog's centre: with the dialog at 0,0 that
		/// is 16 + 0 + 230/2 = 131 across and -14 + 0 + 146/2 = 59 down.
		/// </summary>
		protected string text8_ = "<0>/<1>";
		protected int alpha8_ = 255;

		// NANERU
		protected bool isVisible20_ = true;			// 無効か
		protected int dy20_ = 32;			// 表示位置(Y)。グリッド単位。
		protected int width20_ = 200;			// 表示幅。ピクセル単位。
		protected int height20_ = 65;			// 表示高さ。ピクセル単位。
		protected int alpha20_ = 255;			// 透過率。0～255。(自動生成)

		// OPEN_BOX_BT
		protected bool isVisible6_ = true;			// 無効か
		protected int dy6_ = 47;			// 表示位置(Y)。グリッド単位。
		protected int width6_ = 180;			// 表示幅。ピクセル単位。
		protected int height6_ = 27;			// 表示高さ。ピクセル単位。
		protected int alpha6_ = 255;			// 透過率。0～255。(自動生成)
		/// <summary>
		/// Same interface image 13 that Init uses for the UP and DOWN key images, drawn at the same
		/// 180x27 size.
		/// </summary>
		protected int imageId6_ = 13;	// イメージのID。(自動生成)

		// OPEN_BOX_BT(SubFormItemippai)
		protected bool isVisible11_ = true;
		protected int dx11_ = -54;
		protected int dy11_ = -7;
		protected int width11_ = 108;
		protected int height11_ = 12;
		/// <summary>
		/// White label whose offsets are measured from the expand button's centre, not from the
		/// dialog's.
		/// </summary>
		protected string text11_ = "ボックスを拡張する";
		protected int alpha11_ = 255;

		// SELL_BT
		protected bool isVisible5_ = true;			// 無効か
		protected int dy5_ = 18;			// 表示位置(Y)。グリッド単位。
		protected int width5_ = 180;			// 表示幅。ピクセル単位。
		protected int height5_ = 27;			// 表示高さ。ピクセル単位。
		protected int alpha5_ = 255;			// 透過率。0～255。(自動生成)
		protected int imageId5_ = 13;	// イメージのID。(自動生成)

		// SELL_BT(SubFormItemippai)
		protected bool isVisible9_ = true;
		protected int dx9_ = -42;
		protected int dy9_ = -6;
		protected int width9_ = 84;
		protected int height9_ = 12;
		protected string text9_ = "アイテムを売る";
		protected int alpha9_ = 255;

		// MENU_ITEMNUM
		protected bool isVisible44_ = true;			// 無効か
		protected int dy44_ = -34;			// 表示位置(Y)。グリッド単位。
		protected int width44_ = 160;			// 表示幅。ピクセル単位。
		protected int height44_ = 34;			// 表示高さ。ピクセル単位。
		protected int alpha44_ = 255;			// 透過率。0～255。(自動生成)
		/// <summary>
		/// Taken from resFormEditor_, unlike the other images in this form, which come from
		/// resInterface_.
		/// </summary>
		protected int imageId44_ = 11;	// イメージのID。(自動生成)

		// データ描画用データ(SubFormItemippai)
		protected bool isVisible48_ = true;
		protected int dx48_ = -49;
		protected int dy48_ = -14;
		protected int width48_ = 60;
		protected int height48_ = 12;
		/// <summary>
		/// Drawn at the same height as the count text (y 59 with the dialog at 0,0) but at x 66, to
		/// the left of the count at x 131.
		/// </summary>
		protected string text48_ = "現在の数…";
		protected int alpha48_ = 255;
//-----------------------------------------------------------------------------------------

		public SubFormItemippai()
		{
// 外部によって描画サイズを変えたい物の初期化。(自動生成)
width3_ = view_.GetGameWidth();
// The backdrop size follows the game area, with the height one pixel larger; width46_ and
// height46_ repeat their initializer values.
height3_ = view_.GetGameHeight() + 1;
width46_ = 230;
height46_ = 146;
		}

		public override bool Init()
		{
			bool ret;

			// Base initialisation runs first, and its result is what Init returns, whatever
			// happens below.
			ret = base.Init();

			// Remembers the soft labels of the form that FormManager reports as current, before
			// this form sets its own.
			oldSoftLabelRight_ = FormManager.GetInstance().GetCurrentForm().GetRightSoftLabel();
			oldSoftLabelLeft_ = FormManager.GetInstance().GetCurrentForm().GetLeftSoftLabel();

			// A MAX id is turned into NONE before it indexes SoftLabel.softLabels_; only softId1_
			// and softId2_ are passed on afterwards.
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

// グラフィック初期化関数。(自動生成)
imageByKeyId_[Key.ID.DOWN] = new ImageDataByKeyId(AppData.GetInstance().resInterface_.img[13], 0, 0, 180, 27, 0, 0, false, false);
imageScaleByKeyId_[Key.ID.DOWN] = 100;
imageByKeyId_[Key.ID.UP] = new ImageDataByKeyId(AppData.GetInstance().resInterface_.img[13], 0, 0, 180, 27, 0, 0, false, false);
imageScaleByKeyId_[Key.ID.UP] = 100;

			return ret;
		}

		public override bool Update()
		{
			// Set on every update, before the base update runs.
			bScrollListStay_ = true;

			// 自動生成の為。
			base.Update();

			// Returns true regardless of the base result.
			return true;
		}

		public override void Draw(Graphics g)
		{
			// A negative loopCounterEx_ skips all drawing, including base.Draw.
			if (loopCounterEx_ < 0) {
				return;
			}

			DrawBefore(g);
// グラフィック描画関数。(自動生成)
{
	// OPEN_BOX_BOX。(自動生成)
	bool isVisible = isVisible3_;
	if (isVisible) {
		int dx = dx3_;
		int dy = dy3_;
		int width = width3_;
		int height = height3_;
		int scale = 100;
		int alpha = alpha3_;

		// Only the backdrop is offset by leftX_ and topY_; the dialog and its children use dx46_
		// and dy46_ directly.
		dx += leftX_;
		dy += topY_;
		g.SetRenderMode(0, alpha);
		// The whole source image, starting at u3_ and v3_, is stretched to width3_ x height3_,
		// which is the game area by default.
		g.DrawScaledImage(apdat_.resInterface_.img[imageId3_], dx, dy, width, height, u3_, v3_, apdat_.resInterface_.img[imageId3_].GetWidth(), apdat_.resInterface_.img[imageId3_].GetHeight());
	}
	// DIALOG。(自動生成)
	bool isVisible2 = isVisible46_;
	if (isVisible2) {
		int dx2 = dx46_;
		int dy2 = dy46_;
		int width2 = width46_;
		int height2 = height46_;
		int scale2 = 100;
		// If DrawWindow returns false, Draw returns at once, so none of the dialog's children and
		// no base.Draw are drawn in this call.
		if (!DrawWindow(g, "", 0, main.Res.GetImage(main.Res.RESINTERFACE_IMG.DIALOG), 
			main.Res.GetImage(main.Res.RESFORMEDITOR_IMG.CANCEL_BUTTON), dx2, dy2, 100)) {
			return;
		}

		g.PushFont(12);
		g.DrawTextBold(text46_, 40, 14 + dy2, 150, Graphics.GetColorOfRGB(0, 0, 0, 255), 34);
		g.PopFont();

	// データ描画用データ。(自動生成)
	bool isVisible8 = isVisible8_;
	if (isVisible8) {
		int x8 = dx8_ + dx2 + width2 / 2;
		int y8 = dy8_ + dy2 + height2 / 2;
		int width8 = width8_;
		int height8 = height8_;
		int scale8 = 100;
		string text8 = text8_;
		int alpha8 = alpha8_;
		g.SetColor(0, 0, 0, alpha8);
		int size = 12;
		g.PushFont(size);
		// num_ and num2_ are joined with a tab before LT combines them with the template.
		g.DrawString(LT(text8, num_ + "\t" + num2_), x8, y8, 17);
		g.PopFont();
	}	// if。(自動生成)
	{
		// NANERU。(自動生成)
		bool isVisible20 = isVisible20_;
		if (isVisible20) {
			// Centres the 200x65 box in the dialog: (230-200)/2 = 15 across and 32 + (146-65)/2 =
			// 72 down, with integer division dropping the half pixel.
			int dx = dx20_ + dx2 + (width2 - width20_) / 2;
			int dy = dy20_ + dy2 + (height2 - height20_) / 2;
			int width = width20_;
			int height = height20_;
			int scale = 100;
			int alpha = alpha20_;
			g.SetRenderMode(0, alpha);
			// Three colours, all with the same alpha, are passed to Shape.DrawBox in this order.
			MyFormEditor.Shape.DrawBox(g, dx, dy, width, height, new int[]{Graphics.GetColorOfRGB(180, 141, 84, alpha), Graphics.GetColorOfRGB(233, 226, 106, alpha), Graphics.GetColorOfRGB(254, 242, 213, alpha)});
			// Resets the render mode that was set above before the next element is drawn.
			g.SetRenderMode();
		}
	}
	{
		// OPEN_BOX_BT。(自動生成)
		bool isVisible6 = isVisible6_;
		if (isVisible6) {
			// Button position with the dialog at 0,0: (230-180)/2 = 25 across and 47 + (146-27)/2
			// = 106 down.
			int dx = dx6_ + dx2 + (width2 - width6_) / 2;
			int dy = dy6_ + dy2 + (height2 - height6_) / 2;
			int width = width6_;
			int height = height6_;
			int scale = 100;
			int alpha = alpha6_;
			g.SetRenderMode(0, alpha);
			g.DrawScaledImage(apdat_.resInterface_.img[imageId6_], dx, dy, width, height, u6_, v6_, apdat_.resInterface_.img[imageId6_].GetWidth(), apdat_.resInterface_.img[imageId6_].GetHeight());
			// The touch area uses a fixed 180x27 rather than width6_ and height6_, so changing the
			// button size does not resize the tappable region; 65555 is the ID reported for this
			// button.
			surface.GameView.AddTouch(g, Key.STATE.KEYCLICK, dx, dy, 180, 27, 65555);
	{
		// OPEN_BOX_BT(SubFormItemippai)。(自動生成)
		bool isVisible11 = isVisible11_;
		if (isVisible11) {
			// Offsets are from the button's centre: -54 + 25 + 90 = 61 across and -7 + 106 + 13 =
			// 112 down.
			int x = dx11_ + dx + width / 2;
			int y = dy11_ + dy + height / 2;
			int width11 = width11_;
			int height11 = height11_;
			int scale11 = 100;
			string text = text11_;
			int alpha11 = alpha11_;
			g.SetColor(255, 255, 255, alpha11);
			int size = 12;
			g.PushFont(size);
			g.DrawString(LT(text, ""), x, y, 17);
			g.PopFont();
		}	// if。(自動生成)
	}
		}	// if。(自動生成)
	}
	{
		// SELL_BT。(自動生成)
		bool isVisible5 = isVisible5_;
		if (isVisible5) {
			// Same centring as the expand button, but 18 + 59 = 77 down, which places this button
			// above it.
			int dx = dx5_ + dx2 + (width2 - width5_) / 2;
			int dy = dy5_ + dy2 + (height2 - height5_) / 2;
			int width = width5_;
			int height = height5_;
			int scale = 100;
			int alpha = alpha5_;
			g.SetRenderMode(0, alpha);
			g.DrawScaledImage(apdat_.resInterface_.img[imageId5_], dx, dy, width, height, u5_, v5_, apdat_.resInterface_.img[imageId5_].GetWidth(), apdat_.resInterface_.img[imageId5_].GetHeight());
			// Fixed 180x27 touch area that reports ID 65553 for this button.
			surface.GameView.AddTouch(g, Key.STATE.KEYCLICK, dx, dy, 180, 27, 65553);
	{
		// SELL_BT(SubFormItemippai)。(自動生成)
		bool isVisible9 = isVisible9_;
		if (isVisible9) {
			// Measured from this button's centre: -42 + 25 + 90 = 73 across.
			int x = dx9_ + dx + width / 2;
			int y = dy9_ + dy + height / 2;
			int width9 = width9_;
			int height9 = height9_;
			int scale9 = 100;
			string text = text9_;
			int alpha9 = alpha9_;
			g.SetColor(255, 255, 255, alpha9);
			int size = 12;
			g.PushFont(size);
			g.DrawString(LT(text, ""), x, y, 17);
			g.PopFont();
		}	// if。(自動生成)
	}
		}	// if。(自動生成)
	}
	{
		// MENU_ITEMNUM。(自動生成)
		bool isVisible44 = isVisible44_;
		if (isVisible44) {
			// (230-160)/2 = 35 across and -34 + (146-34)/2 = 22 down with the dialog at 0,0, near
			// the top of the dialog.
			int dx = dx44_ + dx2 + (width2 - width44_) / 2;
			int dy = dy44_ + dy2 + (height2 - height44_) / 2;
			int width = width44_;
			int height = height44_;
			int scale = 100;
			int alpha = alpha44_;
			g.SetRenderMode(0, alpha);
			g.DrawScaledImage(apdat_.resFormEditor_.img[imageId44_], dx, dy, width, height, u44_, v44_, apdat_.resFormEditor_.img[imageId44_].GetWidth(), apdat_.resFormEditor_.img[imageId44_].GetHeight());
		}
	}
	// データ描画用データ。(自動生成)
	bool isVisible48 = isVisible48_;
	if (isVisible48) {
		int x48 = dx48_ + dx2 + width2 / 2;
		int y48 = dy48_ + dy2 + height2 / 2;
		int width48 = width48_;
		int height48 = height48_;
		int scale48 = 100;
		string text48 = text48_;
		int alpha48 = alpha48_;
		g.SetColor(0, 0, 0, alpha48);
		int size = 12;
		g.PushFont(size);
		g.DrawString(LT(text48, ""), x48, y48, 17);
		g.PopFont();
	}	// if。(自動生成)
		// Resets the drawing origin; it sits inside the dialog block, so it does not run when
		// isVisible46_ is false.
		g.SetOrigin(0, 0);
	}	// if。(自動生成)
}
			// Base drawing comes after all of this form's own elements.
			base.Draw(g);
		}

		// キーが押されたぞ。
		protected override void OnTouchTextInput(Key.ID keyId)
		{
			// Every key reaches default, and nothing happens.
			switch (keyId) {
			default:
				break;
			}
		}

		public override bool OnTouchEvent(kairo.unity.surface.TouchEvent e)
		{
			// Forwards the event to the base and returns true whatever the base returned.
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
		
		// ページが切り替わったぞ。
		public override void UpdatePage()
		{
			base.UpdatePage();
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

		public void GotoTimeLineFrame(TimeLineEventId eventId)
		{
			// Casts back to int for the base class, keeping the enum's numeric value.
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
		public enum TimeLineEventId {
			/// <summary>
			/// MAX_ID is the only member, with the value 0.
			/// </summary>
			MAX_ID
		};

//-----------------------------------------------------------------------------------------
	}
}
