/*
 * Renders one frame of a SubForm dialog. It picks the layout from type_ through a single if/else
 * chain and hands any type not listed to _draw3. The branches draw through the Graphics g and
 * register their touch regions with surface.GameView.AddTouch during the same draw, so input areas
 * follow what is on screen. They share form state: frame_ and update_ as animation clocks,
 * value0_, value1_ and value2_ as per-type payloads, page_ and select_ for the current tab or row,
 * ary1_ and list1_ as list data, and the scroll fields for paged lists. Branches pair their clip
 * pushes with pops, and when they change the blend mode they return it to SetRenderMode(0, 255,
 * 0).
 */
namespace form {

public partial class SubForm: MyFormBase {

	/// <summary>
	/// Layout takes coordinates from one of two sources. Window dialogs use the int[] returned by
	/// DrawWindow, indexed by the MyFormBase.WNDRET_* constants. Banner dialogs start from x =
	/// VIEW_W / 2 and read their sub-areas from sprite 60 of resInterface_. Helpers such as
	/// DrawBox2UVWH, DrawPanel and FillRect2 return a four-element rectangle (left, top, width,
	/// height). The caller then uses it to place text, icons and touch regions inside that box.
	/// </summary>
	private void _draw2(kairo.unity.ui.Graphics g) {

		
		// The fade alpha is read once, so every fading branch in this call uses the same value.
		// 255 is treated as fully opaque: branches switch to SetRenderMode(1, a, 255 - a) only
		// when the value differs from 255, and switch back to mode 0 before they finish.
		int feedInOutAlpha_=GetFeedInOutAlpha();
		// New-facility notice, timed by frame_. Sparkles loop from the start and a flash plays at
		// revealFrame. A star loops from revealFrame + 8, and the characters and the message
		// unroll start from revealFrame. A click-wait icon appears at NEW_BUILDING_END_FRAME.
		if (type_ == TYPE.NEW_BUILDING) {
			string title = LT("新しい施設");
			int[] wnd = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, title);
			int eventId = eventIds_[0];
			// Indices 2 and 3 of the bounding rect are read as the event picture's width and
			// height. The left edge centres the picture in the window: a window width of 240 and
			// an eventW of 200 give an offset of 20 from WNDRET_LEFT.
			int eventW = resEvents_[eventId].seb[0].GetBoundingRect()[2];
			int eventH = resEvents_[eventId].seb[0].GetBoundingRect()[3];
			int[] imgUVWH = new int[] {
				wnd[MyFormBase.WNDRET_LEFT] + (wnd[MyFormBase.WNDRET_WIDTH] - eventW) / 2,
				wnd[MyFormBase.WNDRET_TOP] + 30,
				eventW,
				eventH
			};
			// The picture is drawn under a pushed clip that matches its own rectangle, so any part
			// of the sprite outside eventW by eventH is cut off. The PopClip right after restores
			// the previous clip before the brown frame is drawn over the edge.
			g.ClipRect(imgUVWH[0], imgUVWH[1], imgUVWH[2], imgUVWH[3], true);
			resEvents_[eventId].seb[0].DrawFrame(g, imgUVWH[0], imgUVWH[1], resEvents_[eventId].img, 0, -1);
			g.PopClip();
			g.SetColor(205, 113, 43); // 茶色枠
			g.DrawRect2(imgUVWH[0], imgUVWH[1], imgUVWH[2], imgUVWH[3]);

			int txtH = 36;
			// The message box sits 2 pixels under the picture, as wide as the picture and 36
			// pixels high. The rectangle it returns is the area used later for the unrolling text
			// and for the click-wait icon at its bottom-right corner.
			int[] textUVWH = apdat_.DrawBox2UVWH(g, imgUVWH[0], (imgUVWH[1] + imgUVWH[3]) + 2, imgUVWH[2], txtH, 0);

			g.SetColor(main.AppData.COLOR_BLACK);
			// 中の建物の画像を描画
			int contW = 120;
			int contH = 92;
			// The 120 by 92 building panel is centred on the picture. For a 200 by 100 picture at
			// (20, 30), contY = 30 + (100 - 92) / 2 = 34 and contX = 20 + (200 - 120) / 2 = 60.
			int contY = imgUVWH[1] + (imgUVWH[3] - contH) / 2;
			int contX = imgUVWH[0] + (imgUVWH[2] - contW) / 2;
			// The chip frame starts from the model's own frame, clamped so it is never negative.
			// It is replaced by mapchip_.GetFrame() whenever mapchip_ is set.
			int frame = main.AppData.ClampMin(chipModel_.frame_, 0);
			if (mapchip_ != null) {
				frame = mapchip_.GetFrame();
			}
			// DrawChipModelPanel returns the panel rectangle. The sparkles, the flash and the star
			// below are all positioned from it.
			int[] chipUVWH = DrawChipModelPanel(g, contX, contY, contW, contH, chipModel_, frame, false);
			// キラキラ〜
			int sparkleFrame = frame_ % apdat_.resCom_.seb[28].GetMaxFrame();
			apdat_.resCom_.seb[28].DrawFrame(g, chipUVWH[0] + 21, chipUVWH[1] + 19, apdat_.resCom_.img, sparkleFrame, -1);
			sparkleFrame = (frame_ + 3) % apdat_.resCom_.seb[28].GetMaxFrame();
			apdat_.resCom_.seb[28].DrawFrame(g, chipUVWH[0] + 31, chipUVWH[1] + chipUVWH[3] - 15, apdat_.resCom_.img, sparkleFrame, -1);
			sparkleFrame = (frame_ + 6) % apdat_.resCom_.seb[28].GetMaxFrame();
			apdat_.resCom_.seb[28].DrawFrame(g, chipUVWH[0] + chipUVWH[2] - 21, chipUVWH[1] + 20, apdat_.resCom_.img, sparkleFrame, -1);

			// revealFrame (30) is the shared time base. The flash, the star at revealFrame + 8,
			// the character motion and the text reveal are all measured from it, so changing this
			// value shifts the whole reveal together.
			int revealFrame = 30;
			// スパーク前光り
			if (frame_ >= revealFrame && frame_ < revealFrame + apdat_.resCom_.seb[60].GetMaxFrame()) {
				// The flash plays once, through frames 0 to GetMaxFrame() - 1, while frame_ is in
				// [30, 30 + max). The range check keeps flashFrame from passing the last frame,
				// which is why no modulo is needed here.
				int flashFrame = frame_ - revealFrame;
				apdat_.resCom_.seb[60].DrawFrame(g, chipUVWH[0] + chipUVWH[2] / 2, chipUVWH[1] + chipUVWH[3] / 2,
					apdat_.resCom_.img, flashFrame, -1);
			}
			// From frame 38 the star loops. starFrame restarts at 0 at that point and wraps with
			// the modulo of whichever sprite is chosen below.
			if (frame_ >= revealFrame + 8) {
				int starFrame = frame_ - (revealFrame + 8);
				// When value1_ is 1 and the model passes Check(40), the notice reports
				// a raised placement count, and it uses sprite 88 instead of 89 and different
				// text.
				if (value1_ == 1 &&
					chipModel_.Check(40)) {
					starFrame = starFrame % apdat_.resCom_.seb[88].GetMaxFrame();
					apdat_.resCom_.seb[88].DrawFrame(g, chipUVWH[0] + chipUVWH[2] / 2, chipUVWH[1] - 12,
						apdat_.resCom_.img, starFrame, -1);
				} else {
					starFrame = starFrame % apdat_.resCom_.seb[89].GetMaxFrame();
					apdat_.resCom_.seb[89].DrawFrame(g, chipUVWH[0] + chipUVWH[2] / 2, chipUVWH[1] - 12,
						apdat_.resCom_.img, starFrame, -1);
				}
			}

			//主人公とキャラとかを表示
			int tY = imgUVWH[1] + 110; // 足元の座標
			// The motion index is measured from revealFrame. Before frame 30 the subtraction is
			// negative, and C#'s % keeps the sign: (10 - 30) % 8 = -4. The clamp that follows
			// therefore pins both figures to frame 0 until the reveal.
			int motionFrame = (frame_ - revealFrame) % apdat_.resBody_.seb[34].GetMaxFrame();
			if (motionFrame < 0) {
				motionFrame = 0;
			}
			// Both figures stand on the same foot line tY, 24 pixels in from the picture's left
			// and right edges. They use motion 34 with the shared motionFrame, so they move
			// together.
			apdat_.characters_[0].Draw(g, imgUVWH[0] + 24, tY, 34, motionFrame, 100);
			apdat_.GetMyHuman().DrawHuman(g, imgUVWH[0] + imgUVWH[2] - 24, tY, 34, motionFrame, 100, true);

			// 文字を描画
			int anneRate = frame_ - revealFrame;
			// This is the same clamp as for the motion. Before frame 30 the reveal height stays 0,
			// so the message is fully hidden.
			if (anneRate < 0) {
				anneRate = 0;
			}
			// The visible height eases from 0 toward the box's inner height as anneRate grows,
			// with 40 as the easing length. SetClip cuts the text to that many rows from the top,
			// so the message unrolls downward. This clip is removed with ClearClip rather than
			// popped.
			int textH = kairo.unity.graph.Graph.Easing(0, textUVWH[3], 40, anneRate);
			g.SetClip(textUVWH[0], textUVWH[1], textUVWH[2], textH);
			string text;
			// StringUtil.Replace fills the <0> placeholder with chipModel_.name_. The surrounding
			// <co=...> tag is passed through to TextLayout.Draw unchanged.
			if (value1_ == 1 &&
				chipModel_.Check(40)) {
				text = kairo.unity.util.StringUtil.Replace(
					 		LT("<co=003CFF>『<0>』</co>の\n設置できる数が\n増えました!!"), 
					chipModel_.name_);
			} else {
				text = kairo.unity.util.StringUtil.Replace(
			            LT("<co=003CFF>『<0>』</co>が\n設置可能になりました!!"), chipModel_.name_);
			}
			// The text is inset 2 pixels on every side of the box so it does not touch the border.
			// It still draws under the SetClip height set above.
			kairo.unity.ui.TextLayout.Draw(g, 
							text,
							textUVWH[0] + 2, textUVWH[1] + 2, textUVWH[2] - 4, textUVWH[3] - 4, 
							main.AppData.COLOR_BLACK, 4, 34);
			g.ClearClip();

			// The click-wait icon appears only from NEW_BUILDING_END_FRAME. The DLGCMD touch
			// below, however, is registered on every frame of this branch regardless of that
			// threshold.
			if (frame_ >= NEW_BUILDING_END_FRAME) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, textUVWH[0] + textUVWH[2] - 8, textUVWH[1] + textUVWH[3] - 5, apdat_.resCom_.img);
			}

			// クリックを許可にする
			surface.GameView.AddTouch(
				MyFormEditor.Key.STATE.DLGCMD, kairo.unity.surface.TouchOption.Create(2));

		} else if (type_ == TYPE.GET_MONEY) {
			// お金取得

			string title = LT("お金GET!!");
			// Money notice. It follows the new-facility layout with a smaller picture offset (21
			// instead of 30) and a taller 60-pixel message box. In place of the building it shows
			// the amount in value1_ as a number inside a 60 by 60 panel.
			int[] wnd = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, title, 16, 5, 5, 0);
			int eventId = eventIds_[0];
			int eventW = resEvents_[eventId].seb[0].GetBoundingRect()[2];
			int eventH = resEvents_[eventId].seb[0].GetBoundingRect()[3];
			int[] imgUVWH = new int[] {
				wnd[MyFormBase.WNDRET_LEFT] + (wnd[MyFormBase.WNDRET_WIDTH] - eventW) / 2,
				wnd[MyFormBase.WNDRET_TOP] + 21,
				eventW,
				eventH
			};
			g.ClipRect(imgUVWH[0], imgUVWH[1], imgUVWH[2], imgUVWH[3], true);
			resEvents_[eventId].seb[0].DrawFrame(g, imgUVWH[0], imgUVWH[1], resEvents_[eventId].img, 0, -1);
			g.PopClip();

			int txtH = 60;

			int[] textUVWH = apdat_.DrawBox2UVWH(g, imgUVWH[0], (imgUVWH[1] + imgUVWH[3]) + 2, imgUVWH[2], txtH, 0);

			g.SetColor(main.AppData.COLOR_BLACK);

			// お金の画像を描画
			int contW = 60;
			int contH = 60;
			int contY = imgUVWH[1] + (imgUVWH[3] - contH) / 2;
			int contX = imgUVWH[0] + (imgUVWH[2] - contW) / 2;
			// DrawBuildBackGradation2 draws the panel background and returns its rectangle. The
			// amount, the flash and the star are centred on that rectangle.
			int[] iUVWH = apdat_.DrawBuildBackGradation2(g, contX, contY, contW, contH);

			// お金画像描画
			int fontNo = 20;
			apdat_.DrawNumMoneyImage(g, fontNo, "", value1_, "", iUVWH[0] + iUVWH[2] / 2, iUVWH[1] + iUVWH[3] / 2, 0, 34);

			// Reveal timing matches the new-facility notice: the flash plays from frame 30 and the
			// star from frame 38. The star here is always sprite 88, with no second variant.
			int revealFrame = 30;
			// スパーク前光り
			if (frame_ >= revealFrame && frame_ < revealFrame + apdat_.resCom_.seb[60].GetMaxFrame()) {
				int flashFrame = frame_ - revealFrame;
				apdat_.resCom_.seb[60].DrawFrame(g, iUVWH[0] + iUVWH[2] / 2, iUVWH[1] + iUVWH[3] / 2,
					apdat_.resCom_.img, flashFrame, -1);

			}
			// ピカン
			if (frame_ >= revealFrame + 8) {
				int starFrame = frame_ - (revealFrame + 8);
				starFrame = starFrame % apdat_.resCom_.seb[88].GetMaxFrame();
				apdat_.resCom_.seb[88].DrawFrame(g, iUVWH[0] + iUVWH[2] / 2, iUVWH[1] - 10,
					apdat_.resCom_.img, starFrame, -1);
			}

			// 文字を描画
			int anneRate = frame_ - revealFrame;
			if (anneRate < 0) {
				anneRate = 0;
			}
			// The message reveal works as above: the SetClip height grows from 0 starting at frame
			// 30. Unlike the new-facility notice, the text here fills the box rectangle with no
			// inset.
			int textH = kairo.unity.graph.Graph.Easing(0, textUVWH[3], 40, anneRate);
			g.SetClip(textUVWH[0], textUVWH[1], textUVWH[2], textH);

			string text = LT("お金を手にいれました!!");
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               textUVWH[0], textUVWH[1], textUVWH[2], textUVWH[3], 
			                               main.AppData.COLOR_BLACK, 4, 34);
			g.ClearClip();

			// The money notice reuses NEW_BUILDING_END_FRAME as the threshold for its click-wait
			// icon. Like the new-facility notice, it registers DLGCMD on every frame.
			if (frame_ >= NEW_BUILDING_END_FRAME) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, textUVWH[0] + textUVWH[2] - 8, textUVWH[1] + textUVWH[3] - 5, apdat_.resCom_.img);
			}
			g.ClearClip();
			// クリックを許可にする
			surface.GameView.AddTouch(
				MyFormEditor.Key.STATE.DLGCMD, kairo.unity.surface.TouchOption.Create(2));

		} else if (type_ == TYPE.GET_TICKET ||
		           type_ == TYPE.QUEST_CLEAR_BONUS) {
			// Ticket notice, also used for the quest-clear bonus. Two clocks come from
			// GetAnimationFrame, with the same 16 and a different last argument. animeParts drives
			// the banner's entrance and fade; animeStar drives the star, the figures and the click
			// gate.
			int animeParts = GetAnimationFrame(frame_, 16, 0);
			int animeStar = GetAnimationFrame(frame_, 16, 1);
			// Alpha eases from 10 to 255 with animeParts. Blending is on only while alpha is below
			// 255, and it is switched off again before the click-wait icon is drawn.
			int alpha = kairo.unity.graph.Graph.Easing(10, 255, 10, animeParts);
			if (alpha != 255) {
				g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
			}
			int h = apdat_.resInterface_.seb[60].GetBoundingRect()[3];
			// The banner drops in from fully above the view (y = -h) to the vertical centre. With
			// VIEW_H = 400 and h = 160, it travels from -160 to 120.
			int y = kairo.unity.graph.Graph.Easing(-h, (VIEW_H - h) / 2, 10, animeParts, 60);
			int x = VIEW_W / 2;
			// バー
			apdat_.resInterface_.seb[60].DrawFrame(g, x, y, apdat_.resInterface_.img);

			// GetSprite(0, n) returns one sub-area of the banner sprite. In this method, indices 6
			// and 7 are its offset from the banner origin (x, y) and indices 4 and 5 are its width
			// and height. Part 1 is the header strip, part 4 the number area and part 3 the
			// message area.
			int[] txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 1);
			// The star is centred on the header strip, 1 pixel above it, and loops through sprite
			// 88 by animeStar.
			apdat_.resCom_.seb[88].DrawFrame(g, x + txUVWH[6] + txUVWH[4] / 2, y + txUVWH[7] - 1,
				apdat_.resCom_.img, animeStar % apdat_.resCom_.seb[88].GetMaxFrame());

			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 2);
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 4);

			int mapX = x + txUVWH[6];
			int mapY = y + txUVWH[7];
			int mapW = txUVWH[4];
			int mapH = txUVWH[5];
			
			g.ClipRect(mapX, mapY, mapW, mapH, true);
			g.PopClip();
			// value0_ is the ticket count, drawn centred in part 4 of the banner.
			apdat_.DrawNumTicketImage(g, 22, "", value0_, "",
				x + txUVWH[6] + txUVWH[4] / 2, y + txUVWH[7] + txUVWH[5] / 2, 0, 34);

			// 数字の下に生き物を表示する
			apdat_.characters_[0].Draw(g, x - 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame(), 100);
			// Dividing animeStar by 2 runs the walk motion at half speed, and the modulo by the
			// frame count of body sprite 34 keeps it looping. The hero stands 60 pixels left of
			// centre and the player's figure 60 pixels right, both 87 pixels below the banner top.
			apdat_.GetMyHuman().Draw(g, x + 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame());
			// Sランククリアボーナス文字表示
			if (type_ == TYPE.QUEST_CLEAR_BONUS) {
				// Only the quest-clear bonus variant adds this caption, centred 35 pixels below
				// the banner top with a white shadow. Apart from the caption, the two types draw
				// the same.
				main.AppData.DrawStringShadow(g, "Sランククリアボーナス", VIEW_W / 2, y + 35, main.AppData.COLOR_BLACK, main.AppData.COLOR_WHITE, 2);
			}

			// 文字
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 3);
			string text = "チケットを手に入れた!!";
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 0, 34);
			// The blend mode is reset before the click-wait icon, so the icon is drawn at full
			// opacity even while the banner is still fading in.
			if (alpha != 255) {
				g.SetRenderMode(0, 255, 0);
			}
			// The click-wait icon and the DLGCMD region are registered only on frames where
			// animeStar is above 0.
			if (animeStar > 0) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, x + txUVWH[6] + txUVWH[4] - 3, y + txUVWH[7] + txUVWH[5] - 2, apdat_.resCom_.img);

				// クリックを許可にする
				surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD, 
				                          kairo.unity.surface.TouchOption.Create(2));
			}
		} else if (type_ == TYPE.GET_FRIEND_POINT) {
			// フレンドポイントを取得した時に表示
			int animeParts = GetAnimationFrame(frame_, 16, 0);
			// Friend-point notice. It uses the same banner, timing and figures as the ticket
			// notice. Only the number, drawn from value0_ with DrawNumFriendPointImage, and the
			// fixed message differ.
			int animeStar = GetAnimationFrame(frame_, 16, 1);
			int alpha = kairo.unity.graph.Graph.Easing(10, 255, 10, animeParts);
			if (alpha != 255) {
				g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
			}
			int h = apdat_.resInterface_.seb[60].GetBoundingRect()[3];
			int y = kairo.unity.graph.Graph.Easing(-h, (VIEW_H - h) / 2, 10, animeParts, 60);
			int x = VIEW_W / 2;
			// バー
			apdat_.resInterface_.seb[60].DrawFrame(g, x, y, apdat_.resInterface_.img);

			int[] txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 1);
			apdat_.resCom_.seb[88].DrawFrame(g, x + txUVWH[6] + txUVWH[4] / 2, y + txUVWH[7] - 1,
				apdat_.resCom_.img, animeStar % apdat_.resCom_.seb[88].GetMaxFrame());

			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 2);
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 4);

			int mapX = x + txUVWH[6];
			int mapY = y + txUVWH[7];
			int mapW = txUVWH[4];
			int mapH = txUVWH[5];
			
			g.ClipRect(mapX, mapY, mapW, mapH, true);
			g.PopClip();
			apdat_.DrawNumFriendPointImage(g, 44, "", value0_, "",
				x + txUVWH[6] + txUVWH[4] / 2, y + txUVWH[7] + txUVWH[5] / 2, 0, 34);

			// 数字の下に生き物を表示する
			apdat_.characters_[0].Draw(g, x - 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame(), 100);
			apdat_.GetMyHuman().Draw(g, x + 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame());

			// 文字
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 3);
			string text = "フレンドポイントを\n手に入れた!!";
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 0, 34);
			if (alpha != 255) {
				g.SetRenderMode(0, 255, 0);
			}
			if (animeStar > 0) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, x + txUVWH[6] + txUVWH[4] - 3, y + txUVWH[7] + txUVWH[5] - 2, apdat_.resCom_.img);

				// クリックを許可にする
				surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD, 
				                          kairo.unity.surface.TouchOption.Create(2));
			}


		} else if (type_ == TYPE.GET_RESEARCH_POINT || type_ == TYPE.GET_RESEARCH_POINT2) {
			// Research-point (heart) notice in the same banner layout. Two fields can override its
			// defaults: human_ replaces the player's figure on the right, and text_ replaces the
			// generated message.
			int animeParts = GetAnimationFrame(frame_, 16, 0);
			int animeStar = GetAnimationFrame(frame_, 16, 1);
			int alpha = kairo.unity.graph.Graph.Easing(10, 255, 10, animeParts);
			if (alpha != 255) {
				g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
			}
			int h = apdat_.resInterface_.seb[60].GetBoundingRect()[3];
			int y = kairo.unity.graph.Graph.Easing(-h, (VIEW_H - h) / 2, 10, animeParts, 60);
			int x = VIEW_W / 2;
			// バー
			apdat_.resInterface_.seb[60].DrawFrame(g, x, y, apdat_.resInterface_.img);

			int[] txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 1);
			apdat_.resCom_.seb[88].DrawFrame(g, x + txUVWH[6] + txUVWH[4] / 2, y + txUVWH[7] - 1,
				apdat_.resCom_.img, animeStar % apdat_.resCom_.seb[88].GetMaxFrame());

			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 2);
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 4);

			int mapX = x + txUVWH[6];
			int mapY = y + txUVWH[7];
			int mapW = txUVWH[4];
			int mapH = txUVWH[5];
			
			g.ClipRect(mapX, mapY, mapW, mapH, true);
			g.PopClip();

			apdat_.DrawNumResearchPointImage2(g, 30, "", value0_, "",
				x + txUVWH[6] + txUVWH[4] / 2, y + txUVWH[7] + txUVWH[5] / 2, 0, 34);

			// 数字の下に生き物を表示する
			// 勇者
			apdat_.characters_[0].Draw(g, x - 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame(), 100);
			// 生き物
			game.Human human=apdat_.GetMyHuman();
			// The right-hand figure is the player's own figure unless human_ is set, in which case
			// human_ is drawn with the same motion and position.
			if ( human_!=null) {
				human=human_;
			}
			human.Draw(g, x + 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame());

			// 文字
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 3);
			string text=null;
			// When text_ is null, the message is built from value0_. JString.ValueOf turns the
			// count into a string, and Replace puts it into <0> inside the colour tag. A value0_
			// of 12 therefore shows 12 in the coloured span.
			if ( text_!=null) {
				text=text_;
			} else {
				// ハート
				text=kairo.unity.util.StringUtil.Replace("ハートを<co=25,85,255><0></co>\n手に入れた!!",
				                                                          java.lang.JString.ValueOf(value0_));
			}

			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 0, 34);
			if (alpha != 255) {
				g.SetRenderMode(0, 255, 0);
			}
			if (animeStar > 0) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, x + txUVWH[6] + txUVWH[4] - 3, y + txUVWH[7] + txUVWH[5] - 2, apdat_.resCom_.img);

				// クリックを許可にする
				surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD, 
				                          kairo.unity.surface.TouchOption.Create(2));
			}
		} else if (type_ == TYPE.GET_SOUKO||
			type_== TYPE.HOUCHI_SOUKO_TAMATTA) {
		
			
			// Storage notice, in two variants: the storage-contents report (GET_SOUKO) and the
			// idle-storage reminder (HOUCHI_SOUKO_TAMATTA). It uses a period of 10 for
			// GetAnimationFrame and follows the form's fade-in and fade-out.
			int animeParts = GetAnimationFrame(frame_, 10, 0);
			int animeStar = GetAnimationFrame(frame_, 10, 1);
			int alpha = kairo.unity.graph.Graph.Easing(10, 255, 10, animeParts);

			// While the form is fading, feedInOutAlpha_ is below 255 and replaces the eased
			// entrance alpha. The banner's transparency then follows the form fade instead of its
			// own entrance.
			if ( feedInOutAlpha_!=255) {
				alpha=feedInOutAlpha_;
			}

			if (alpha != 255) {
				g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
			}


			int h = apdat_.resInterface_.seb[60].GetBoundingRect()[3];
			// The banner starts 10 pixels below centre and eases up to the centre. During fade-out
			// it is pushed down again, by up to 16 pixels, eased over FEED_FRAME using
			// GetFeedOutFrame().
			int y = kairo.unity.graph.Graph.Easing(10, 0, 10, animeParts, 60) + (VIEW_H - h) / 2;
			int x = VIEW_W / 2;
			if (IsFeedOut()) {
				y += kairo.unity.graph.Graph.Easing(0, 16, FEED_FRAME, GetFeedOutFrame());
			}

			// バー
			apdat_.resInterface_.seb[60].DrawFrame(g, x, y, apdat_.resInterface_.img);

			int[] txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 1);

			//
			// お知らせ
			//
			string heading;
			// The header text depends on the variant: one heading for GET_SOUKO and another for
			// the reminder.
			if ( type_==TYPE.GET_SOUKO) {
				heading=LT("報告");
			} else {
				heading=LT("おしらせ");
			}
			kairo.unity.ui.TextLayout.Draw(g, 
			                               heading, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_WHITE, 0, 34);

			// おしらせ文字
			if (type_ == TYPE.HOUCHI_SOUKO_TAMATTA) {
				// The reminder also draws the first string in apdat_.save_.strs, placed in the
				// header's area but 10 pixels lower.
				kairo.unity.ui.TextLayout.Draw(g, 
				                               apdat_.save_.strs[0],
				                               x + txUVWH[6], y + txUVWH[7] + 10, txUVWH[4], txUVWH[5], 
				                               main.AppData.COLOR_BLACK, 0, 34);
			}

			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 2);
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 4);

			int mapX = x + txUVWH[6];
			int mapY = y + txUVWH[7];
			int mapW = txUVWH[4];
			int mapH = txUVWH[5];

			// Sprite 209 is drawn at the top-left of part 4 under a pushed clip, so it stays
			// inside the number area.
			g.ClipRect(mapX, mapY, mapW, mapH, true);
			apdat_.resCom_.seb[209].DrawFrame(g, mapX, mapY, apdat_.resCom_.img, 0);
			g.PopClip();

			// 数字の下に生き物を表示する
			apdat_.characters_[0].Draw(g, x - 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame(), 100);
			apdat_.GetMyHuman().Draw(g, x + 60, y + 87, 34, (animeStar / 2) % apdat_.resBody_.seb[34].GetMaxFrame());
			// GET!!
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 3);

			string text;
			if ( type_==TYPE.GET_SOUKO) {
				text="倉庫の中身をGET!";
			} else {
				text="放置中にお金とアイテムが\n倉庫にたまっていますよ!!";
			}
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 1, 34);
			// Unlike the ticket notice, the blend mode here is reset only after the click-wait
			// icon. During a fade, the icon therefore fades together with the banner.
			if (animeStar > 0) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, x + txUVWH[6] + txUVWH[4] - 3, y + txUVWH[7] + txUVWH[5], apdat_.resCom_.img);

				// クリックを許可にする
				surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD, 
				                          kairo.unity.surface.TouchOption.Create(2));
			}
			if (alpha != 255) {
				g.SetRenderMode(0, 255, 0);
			}
		} else if (type_ == TYPE.TOCHI_HIROGERU) {
			// Land-expansion confirmation. h adds 36 pixels to the banner height to make room for
			// the button row, and the banner is centred on that combined height.
			int h = apdat_.resInterface_.seb[60].GetBoundingRect()[3] + 36;
			int x = VIEW_W / 2;
			int y = (VIEW_H - h) / 2;
			int anY=0;
			// anY animates the fade. On fade-in it eases from 16 down to 0. On fade-out the banner
			// first lifts 4 pixels for fade-out frames 0 to 2, then eases from 0 down to 16 over 5
			// frames counted from fade-out frame 3.
			if ( IsFeedIn()) {
				anY = kairo.unity.graph.Graph.Easing(16, 0, FEED_FRAME, GetFeedInFrame(), 50);
			}
			if ( IsFeedOut()) {
				if ( GetFeedOutFrame()<3 ) {
					anY-=4;
				} else {
					anY=kairo.unity.graph.Graph.Easing(0, 16, 5, GetFeedOutFrame()-3, 50);
				}
			}
			y+=anY;
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
			}
			// バー
			apdat_.resInterface_.seb[60].DrawFrame(g, x, y, apdat_.resInterface_.img);

			int[] txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 1);


			//
			// 確認
			//
			kairo.unity.ui.TextLayout.Draw(g, 
			                               LT("確認"), 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_WHITE, 0, 2);


			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 2);
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 4);

			g.ClipRect(x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], true);
			// 描画する建造物
			data.ChipModel chipModel = apdat_.chipModels_[11];
			kairo.unity.ui.ResourceManager resourceManager = chipModel.GetResourceManager();
			
			resourceManager.seb[chipModel.seb_].DrawFrame(g, x - 40, (y + txUVWH[7] + txUVWH[5] + 10) - 33, resourceManager.img, 
			                                               0, 0);
			resourceManager.seb[chipModel.seb_].DrawFrame(g, x - 40 + 37, (y + txUVWH[7] + txUVWH[5] + 10) - 33, resourceManager.img, 
			                                               0, 0);
			resourceManager.seb[chipModel.seb_].DrawFrame(g, x - 24, (y + txUVWH[7] + txUVWH[5] + 10) - 33, resourceManager.img, 
			                                               0, 0);
			resourceManager.seb[chipModel.seb_].DrawFrame(g, x - 24 + 37, (y + txUVWH[7] + txUVWH[5] + 10) - 33, resourceManager.img, 
			                                               0, 0);
			g.PopClip();

			// Both figures use motion 10 at frame 0, so they stand still in this dialog.
			apdat_.characters_[0].Draw(g, x - 60, y + 87, 10, 0, 100);
			apdat_.GetMyHuman().Draw(g, x + 60, y + 87, 10, 0);

			// 費用
			int fontNo = 20;
			// Cost is drawn in font 20 when affordable and in font 21 when the
			// player's money is below the cost.
			if (apdat_.GetMoney() < chipModel_.kounyuuHiyou_) {
				fontNo = 21;
			}
			// The cost is drawn at the banner's horizontal centre, 42 pixels below its top.
			apdat_.DrawNumMoneyImage(
				g, 
				fontNo, "",
				chipModel_.kounyuuHiyou_, "", 
				x, y + 42, 0, 34);

			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 3);
			// 開拓しますか？？
			string text = "開拓しますか？？";

			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 0, 34);

			// 選択肢ボタン
			string[] names = new string[2] {
				LT("開拓する"),
				LT("戻る")
			};
			// There are two 90 by 31 buttons; inW adds the 6-pixel gap that separates neighbouring
			// buttons.
			int sel1W = 90;
			int sel1H = 31;
			int inW = sel1W + 6;
			// The buttons are centred as a group, and adding back one gap removes the trailing gap
			// from the total width. With VIEW_W = 240: (240 - 192 + 6) / 2 = 27. The buttons then
			// start at 27 and 123 and end at 213, leaving 27 pixels on each side.
			int selFirstX = (VIEW_W - inW * names.Length + (inW - sel1W)) / 2;
			// The button row sits at the bottom of the combined height h, inside the 36 pixels
			// added to it above.
			int selY = (y + h) - sel1H;
			for (int i = 0; i < names.Length; ++i) {
				apdat_.resInterface_.seb[17].DrawFrame(g, selFirstX + inW * i, selY, apdat_.resInterface_.img, 0);
				kairo.unity.ui.TextLayout.Draw(g, names[i],
				                               selFirstX + inW * i  , selY, sel1W, sel1H, 
				                               main.AppData.COLOR_WHITE, 1, 34);
				// The touch value is 0x20000 with the button index ORed into the low bits. The
				// first name gives 0x20000 and the second gives 0x20001.
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.BOX_ARC,
					selFirstX + inW * i, selY , sel1W , sel1H, 0x20000 | i,
					kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
			}
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(0, 255, 0);
			}

		} else if (type_ == TYPE.ZISSEKI) {
			// 実績
			int[] wnd = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, "実績",
			                       16, 5, 5, 0);
			// Achievements summary. The window is drawn before the fade blend is switched on, so
			// only the content drawn after this point follows feedInOutAlpha_.
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
			}
			// 実績画像
			apdat_.resInterface_.seb[128].DrawFrame(g, wnd[MyFormBase.WNDRET_LEFT] + wnd[MyFormBase.WNDRET_WIDTH] / 2, wnd[MyFormBase.WNDRET_TOP] + 26, apdat_.resInterface_.img, 0, -1);
			
			// 実績ランク
			apdat_.DrawSebScale2(g, wnd[MyFormBase.WNDRET_LEFT] + 24, wnd[MyFormBase.WNDRET_TOP] + 20, apdat_.resCom_.seb[90], 0, 300,
			                     null, null, null);
			// The rank number comes from ZissekiRankData.GetZissekiRank() and is drawn with
			// DrawNumImageScale beside the rank badge.
			apdat_.DrawNumImageScale(g,39, "", data.ZissekiRankData.GetZissekiRank(), "",
					 wnd[MyFormBase.WNDRET_LEFT] + 145, wnd[MyFormBase.WNDRET_TOP] + 30, 0, 2, 200);
			
			// 実績成績表バー
			int[] iUVWH = apdat_.DrawBox2UVWH(g, wnd[MyFormBase.WNDRET_LEFT] + (wnd[MyFormBase.WNDRET_WIDTH] - 218) / 2, 
				wnd[MyFormBase.WNDRET_TOP] + 36, 218, 44, 0);
			
			// The stats bar is striped in three 13-pixel rows, filled white, green and white. They
			// hold the achieved count, the count remaining to the next rank, and the current
			// rank's reward.
			g.SetColor(main.AppData.COLOR_WHITE); // 白色			
			g.FillRect(iUVWH[0] + 2, iUVWH[1] + 2, iUVWH[2] - 4, 13);
			g.FillRect(iUVWH[0] + 2, iUVWH[1] + 2 + 26, iUVWH[2] - 4, 13);

			g.SetColor(212,255,219); // 緑
			g.FillRect(iUVWH[0] + 2, iUVWH[1] + 2 + 13, iUVWH[2] - 4, 13);

		
			// 達成した実績の数

			g.PushFont(10);
			
			apdat_.resInterface_.seb[130].DrawFrame(g, iUVWH[0]+18, iUVWH[1]+3, apdat_.resInterface_.img, 0,-1);
			g.SetColor(main.AppData.COLOR_BLACK);

			g.DrawString("達成した実績の数", iUVWH[0] + 30, iUVWH[1] + 4, 1);
			// 数値３桁まで
			apdat_.DrawNumImage(g, 22, "", data.ZissekiRankData.GetTotalZissekiNum(), main.AppData.NUM_KO, 
			                      iUVWH[0] + iUVWH[2] - 30, iUVWH[1] + 4, 0, 4);
			//次のランクまで
			apdat_.resInterface_.seb[130].DrawFrame(g, iUVWH[0]+18, iUVWH[1]+3+13, apdat_.resInterface_.img, 1,-1);
			g.SetColor(main.AppData.COLOR_BLACK);
			
			g.DrawString("次のランクまで", iUVWH[0] + 30, iUVWH[1] + 17, 1);
			// At the top rank there is no remaining count. A fixed frame (13) of number sprite 22
			// is drawn in the number's place.
			if ( data.ZissekiRankData.IsMaxRank()) {
				apdat_.resNum_.seb[22].DrawFrame(g, iUVWH[0] + iUVWH[2] - 30-8, iUVWH[1] + 17,
					apdat_.resNum_.img, 13, -1);
			} else {
				// 数値３桁まで
				apdat_.DrawNumImage(g, 22, "", data.ZissekiRankData.GetZissekiNumNokori(), main.AppData.NUM_KO, 
				                    iUVWH[0] + iUVWH[2] - 30, iUVWH[1] + 17, 0, 4);
			}
			
			//達成報酬
			apdat_.resInterface_.seb[130].DrawFrame(g, iUVWH[0]+18, iUVWH[1]+3+26, apdat_.resInterface_.img, 2,-1);
			g.SetColor(main.AppData.COLOR_BLACK);
			
			g.DrawString("達成報酬", iUVWH[0] + 30, iUVWH[1] + 30, 1);
			g.SetColor(main.AppData.COLOR_BLUE);
			// The current rank's reward text is drawn in blue and anchored toward the right end of
			// the bar, 30 pixels in.
			g.DrawString(data.ZissekiRankData.GetZissekiRankData().explain_, iUVWH[0] + iUVWH[2] - 30, iUVWH[1] + 30, 4);
			
			g.PopFont();
			
			// The category buttons take their size from frame 6 of interface sprite 12, so the
			// touch areas match the button art.
			short[] bUVWH = apdat_.resInterface_.seb[12].GetBoundingRect(6);
			int bW = bUVWH[2];
			int bH = bUVWH[3];
			string[] names = new string[] {
				"戦い",
				"町",
				"フレンド",
				"その他"
			};
			
			for (int i = 0; i < names.Length; ++i) {
				// The four categories form a 2 by 2 grid with 2-pixel gaps: column i % 2 and row i
				// / 2. With bW = 110, i = 3 falls in column 1 at x offset 11 + 112 and in row 1 at
				// y offset 109 + bH + 2.
				int bX = wnd[MyFormBase.WNDRET_LEFT] + 11 + ((i % 2) * (bW + 2));
				int bY = wnd[MyFormBase.WNDRET_TOP] + 109 + ((i / 2) * (bH + 2));

				apdat_.resInterface_.seb[12].DrawFrame(g, bX, bY, apdat_.resInterface_.img, 6); // 青色バー

				g.PushFont(10);
				g.SetColor(main.AppData.COLOR_WHITE);
				// The label and its 16-pixel icon are centred as one block. The icon is drawn at
				// the block's left edge and the text starts 16 pixels to its right.
				int txtBoundW = g.StringWidth(names[i]) + 16; // 画像込みの長さ
				g.DrawString(names[i], bX + (bW - txtBoundW) / 2 + 16, bY + 6 + 1,
					1);
				apdat_.resInterface_.seb[130].DrawFrame(g, bX + (bW - txtBoundW) / 2, bY + 5 + 1, apdat_.resInterface_.img, 3 + i);
				g.PopFont();

				// アイコン描画
				apdat_.resCom_.seb[207].DrawFrame(g, bX + 12, bY + 30, apdat_.resCom_.img, 0, -1);
				// 割合描画
				apdat_.DrawSlushNum(g, 20, bX + 100, bY + 20, 
				                    data.ZissekiRankData.GetTasseiNum(i),
				                    data.ZissekiRankData.GetFindNum(i),
				                    main.AppData.NUM_KO, 2);

				// Each category button registers 0x20000 | i, so the third category (i = 2) gives
				// 0x20002. Under the label, the ratio shows the category's achieved count over its
				// found count.
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.BOX_ARC, bX, bY, bW, bH, 
				                          0x20000 | i, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
			}
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(0, 255, 0);
			}
		} else if (type_ == TYPE.ZISSEKI_LIST) {
			// 実績（リスト）
			int[] wnd = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, 
				kairo.unity.util.StringUtil.Replace("実績 <0>", data.ZissekiData.NAME_TEXT[value0_]), 
                                       10, 30, 8, WNDFLAG_BOX);
			// Achievement list for category value0_, titled with ZissekiData.NAME_TEXT[value0_].
			// ary1_ holds one Vector per tab in names, and page_ chooses which tab's Vector is
			// listed.
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
			}
			int listY1 = wnd[MyFormBase.WNDRET_BOX_TOP]+3;
			int listX1 = wnd[MyFormBase.WNDRET_BOX_LEFT]+6;

			int lineH = 2;

			// A row height of 40 plus a gap of 2 gives the 42-pixel row step used for zY. It is
			// also why allLinesHeight = lines * 42 - 2, which drops the gap after the last row.
			ScrollList(40, lineH, false, false);
			// 達成数
			string[] names = new string[] {
				"未達成",
				"達成",
				"すべて"
			};

			// The tabs split the box width evenly, and integer division can leave a remainder, so
			// the last tab is widened by 1. With a width of 220, selW = 73 and the tabs are 73, 73
			// and 74 wide.
			int selW = (wnd[MyFormBase.WNDRET_BOX_WIDTH]) / names.Length;
			int selH = 20;
			
			for (int i = names.Length - 1; i >= 0; --i) {
				int selW1 = selW;
				if (i == names.Length - 1) {
					++selW1;
				}
				int selX = wnd[MyFormBase.WNDRET_BOX_LEFT] + i * selW;
				int selY = wnd[MyFormBase.WNDRET_BOX_TOP] -selH ;
				
				int[] gUVWH;
				// The selected tab (i == page_) gets the green gradient and the others brown. The
				// rectangle DrawGradationBox returns serves as both the touch area and the label
				// box.
				if (i == page_) {
					gUVWH = main.AppData.DrawGradationBox(g, selX, selY, selW1, selH, kairo.unity.ui.Graphics.GetColorOfRGB(9, 40, 21), kairo.unity.ui.Graphics.GetColorOfRGB(179, 175, 56), kairo.unity.ui.Graphics.GetColorOfRGB(30, 131, 78), kairo.unity.ui.Graphics.GetColorOfRGB(10, 85, 50), 0);
				} else {
					gUVWH = main.AppData.DrawGradationBox(g, selX, selY, selW1, selH, kairo.unity.ui.Graphics.GetColorOfRGB(120, 84, 76), kairo.unity.ui.Graphics.GetColorOfRGB(146, 105, 69), kairo.unity.ui.Graphics.GetColorOfRGB(200, 115, 85), kairo.unity.ui.Graphics.GetColorOfRGB(122, 100, 86), 0);
				}

				if (i < names.Length) {
					// Tab touches use (14 << 16) | i under GRADATION_PAGE. For i = 2 that is
					// 917504 | 2 = 917506.
					surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.GRADATION_PAGE,
					                          gUVWH[0], gUVWH[1], gUVWH[2], gUVWH[3],
					                          (14 << 16) | i
						, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
					int fontColor = main.AppData.COLOR_WHITE;
					if (i != page_) {
						fontColor = main.AppData.COLOR_WHITE;
					}
					
					// 実績（リスト）の達成、未達成、すべてのテキスト
					string text = names[i];
					g.PushFont(10);
					kairo.unity.ui.TextLayout.Draw(g, 
					                               text, 
					                               gUVWH[0], gUVWH[1], gUVWH[2], gUVWH[3], 
					                               fontColor, 0, 34);
					g.PopFont();

					// 実績リスト　アイコン
					apdat_.resInterface_.seb[130].DrawFrame(g, gUVWH[0]+2, gUVWH[1]+2, apdat_.resInterface_.img, 7+i);

					// 実績リスト　数
					java.util.Vector v1 = (java.util.Vector)((java.util.Vector)ary1_).ElementAt(i);
					// The tab's count badge shows the size of that tab's Vector in ary1_,
					// right-aligned in the tab's top-right corner.
					apdat_.DrawNumImage(g, 8, "", v1.Size(), "", 
					                      gUVWH[0] + gUVWH[2] - 1, gUVWH[1] + 1, 0, 4);
					
				}
			}
			

			// The scroll bar receives the visible height listViewH_, the position -touchScroll_
			// and the total content height computed from the line count.
			int scrollX = 0;
			int scrollY = listViewH_;
			int lines = GetLinesNum();
			int allLinesHeight = lines * 42 - 2;
			apdat_.DrawVerticalScroll00(g, listX1 + ZISSEKI_LIST_STEP_X, listY1, 8, 
                                       scrollY + scrollX, -touchScroll_, allLinesHeight, scrollY);

			g.ClipRect(0, listY1, VIEW_W, listViewH_, true);
			// Drag region for scrolling. When CheckFirstTouch reports the CAMERA key, a 2000 by
			// 2000 area around the origin is registered with Flag(32). Otherwise only the list
			// column is registered, ZISSEKI_LIST_STEP_X wide and listViewH_ high, with Flag(1).
			if (view_.CheckFirstTouch(MyFormEditor.Key.STATE.CAMERA)) {
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, -1000, -1000,
				                          2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(32));
			} else {
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, listX1, listY1,
				                          ZISSEKI_LIST_STEP_X, scrollY, 0,
				                          kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(1));
			}
			
			// Rows are read from the current tab's Vector, the same one whose size is shown on the
			// tab.
			java.util.Vector v = (java.util.Vector)((java.util.Vector)ary1_).ElementAt(page_);
			for (int i = 0; i < numElements_; ++i) {
				int zX = listX1 + (i % numMaxViewW_) * ZISSEKI_LIST_STEP_X;
				// Cell position is column i % numMaxViewW_ and row i / numMaxViewW_, at 42 pixels
				// per row and shifted by touchScroll_.
				int zY = listY1 + (i / numMaxViewW_) * 42 + touchScroll_;

				// 見えていない部分は処理しない;
				if ( (i / numMaxViewW_) < scrollValue_ - 1 || 
				     (i / numMaxViewW_) > scrollValue_ + numMaxViewH_+1) {
					// Rows outside scrollValue_ - 1 to scrollValue_ + numMaxViewH_ + 1 are
					// skipped, leaving one row of margin on each side. With one column,
					// scrollValue_ = 5 and numMaxViewH_ = 4, rows 4 to 10 are drawn.
					continue;
				}
				data.ZissekiData zissekiData = (data.ZissekiData)v.ElementAt(i);

				// STATE_FINDED is drawn as still in progress, with the current value. Any other state
				// is drawn as achieved, with a check mark.
				if ( zissekiData.state_ == data.ZissekiData.STATE_FINDED) {
					apdat_.resInterface_.seb[19].DrawFrame(g, zX, zY, apdat_.resInterface_.img, 4);
				} else {
					apdat_.resInterface_.seb[19].DrawFrame(g, zX, zY, apdat_.resInterface_.img, 3);

					apdat_.resCom_.seb[213].DrawFrame(g, zX+8, zY+10, apdat_.resCom_.img, 0);
				}

				// 実績（リスト） 達成：構成、回数
				g.PushFont(10);
				g.SetColor(main.AppData.COLOR_WHITE);
				g.DrawString(zissekiData.GetExplainText(), zX + 30, zY + 6, 1);
				g.DrawString(zissekiData.GetTermText(false), zX + 199 - 30, zY + 6, 4);
				// Entries in STATE_FINDED show the current value from GetGenzaiText on the second
				// line in black. All other entries show the achieved label there in blue.
				if ( zissekiData.state_ == data.ZissekiData.STATE_FINDED) {
					g.SetColor(main.AppData.COLOR_BLACK);
					g.DrawString("現在", zX + 30, zY + 21, 1);
					g.DrawString(zissekiData.GetGenzaiText(), zX + 199 - 30, zY + 21, 4);
				} else {
					g.SetColor(main.AppData.COLOR_BLUE);
					g.DrawString("達成", zX + 30, zY + 21, 1);
				}
				g.PopFont();

				// Each drawn 199 by 40 cell registers a list touch, given listY1, the visible
				// height and its index i.
				AddScrollListTouch(g, zX, zY, 199, 40, listY1, scrollY, i, 5);
			}
			g.PopClip();
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(0, 255, 0);
			}
		} else if (type_ == TYPE.GET_ITEM) {
			// Item notice for apdat_.itemData_[value1_], with value2_ as the count. The banner
			// eases down from 10 pixels above centre while its alpha eases from 40 to 255. The
			// blend mode is set here without checking for 255 and is reset before the click-wait
			// icon.
			int animeParts = GetAnimationFrame(frame_, 10, 0);
			int animeStar = GetAnimationFrame(frame_, 10, 0);
			data.ItemData itemData = apdat_.itemData_[value1_];
			
			int h = apdat_.resInterface_.seb[60].GetBoundingRect()[3];
			int y = (VIEW_H - h) / 2 + kairo.unity.graph.Graph.Easing(-10, 0, 10, animeParts, 60);
			int x = VIEW_W / 2;
			
			int alpha = kairo.unity.graph.Graph.Easing(40, 255, 10, animeParts, 60);
			
			g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
			// バー
			apdat_.resInterface_.seb[60].DrawFrame(g, x, y, apdat_.resInterface_.img);
			
			int[] txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 1);
			//
			// アイテムGET!!
			//
			kairo.unity.ui.TextLayout.Draw(g, 
			                               LT("アイテムGET!!"), 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_WHITE, 0, 34);

			// アイテムの名称
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 2);
			// Part 2 of the banner holds the item's name, drawn in black.
			kairo.unity.ui.TextLayout.Draw(g, 
			                               itemData.name_, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 0, 34);

			//
			// アイテムの画像を描画
			// 
			itemData.Draw(g, x - 18, y + 20, false, true);


			int num = apdat_.resBody_.seb[34].GetMaxFrame(); 
			// These figures animate from frame_ directly: one motion frame every 4 ticks, looping
			// over the frame count of body sprite 34.
			apdat_.characters_[0].Draw(g, x - 60, y + 87, 34, (frame_ / 4) % num, 100);
			apdat_.GetMyHuman().DrawHuman(g, x + 60, y + 87, 34, (frame_ / 4) % num);
			// GET!!
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 3);
			// The message is revealed by a pushed clip whose height eases from 0 to the full
			// height of part 3 as animeStar advances.
			int closeY = kairo.unity.graph.Graph.Easing(0, txUVWH[5], 10, animeStar);
			g.ClipRect(x + txUVWH[6], y + txUVWH[7], txUVWH[4], closeY, true);
			// The count message fills <0> with value2_. A count of 0 switches to the message
			// without a number.
			string text = kairo.unity.util.StringUtil.Replace(LT("<0>個手に入れました!!"), java.lang.JString.ValueOf( value2_));
			if ( value2_ == 0) {
				text="アイテムを手に入れました!!";
			}
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 0, 34);
			g.PopClip();

			g.SetRenderMode(0, 255, 0);

			// The click-wait icon and the DLGCMD touch appear from frame 20. The touch is
			// registered without touch options.
			if (frame_ >= 20) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, x + txUVWH[6] + txUVWH[4], 
				                           y + txUVWH[7] + txUVWH[5] - 5, apdat_.resCom_.img);

				// クリックを許可にする
				surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD);
			}
		} else if (type_ == TYPE.GET_HUKUSOU) {
			// 服装を表示して
			
			int animeParts = GetAnimationFrame(frame_, 10, 0);
			int animeStar = GetAnimationFrame(frame_, 10, 0);
			// Outfit notice. It uses the same entrance as the item notice (offset easing from -10
			// and alpha from 40) and the same frame_-based figures and frame-20 click gate.
			int h = apdat_.resInterface_.seb[60].GetBoundingRect()[3];
			int y = (VIEW_H - h) / 2 + kairo.unity.graph.Graph.Easing(-10, 0, 10, animeParts, 60);
			int x = VIEW_W / 2;
			
			int alpha = kairo.unity.graph.Graph.Easing(40, 255, 10, animeParts, 60);
			
			g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
			// バー
			apdat_.resInterface_.seb[60].DrawFrame(g, x, y, apdat_.resInterface_.img);
			
			int[] txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 1);

			// 服装もらった！！
			kairo.unity.ui.TextLayout.Draw(g, 
			                               LT("服装GET!!"), 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_WHITE, 0, 34);
			
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 2);
			// The sparkle bobs by one pixel, because (update_ / 10) % 2 alternates between 0 and 1
			// every 10 updates.
			apdat_.resCom_.seb[89].DrawFrame(g, 
			                                 x + txUVWH[6] + txUVWH[4] / 2, 
			                                 y + txUVWH[7] - 2 - (update_ / 10) % 2, 
			                                 apdat_.resCom_.img, 0, -1);// スパークル

			//
			// 服装の画像を描画
			data.BodyData bodyData=null;
			data.HeadData headData=null;
			data.HairData hairData=null;
			data.BoushiData boushiData=null;
			data.ShippoData shippoData=null;
			// The outfit's fields index the bodyData_, headData_, hairData_, boushiData_ and
			// shippoData_ tables. A value of -1 leaves the matching data null.
			data.GatyaData gatyaData = apdat_.gatyaData_[value1_];
			if (gatyaData.body_ != -1) {
				bodyData = apdat_.bodyData_[gatyaData.body_];
			}
			if (gatyaData.head_ != -1) {
				headData = apdat_.headData_[gatyaData.head_];
			}
			if (gatyaData.hair_ != -1) {
				hairData = apdat_.hairData_[gatyaData.hair_];
			}
			if (gatyaData.boushi_ != -1) {
				boushiData = apdat_.boushiData_[gatyaData.boushi_];
			}
			if (gatyaData.shippo_ != -1) {
				shippoData = apdat_.shippoData_[gatyaData.shippo_];
			}
			
			game.Human me = apdat_.GetMyHuman();
			// The player's character index drives both the shadow and the figure. When the outfit
			// has no body or no head, a foot shadow from sprite 214 is added, with second argument
			// 1 or 0 respectively. DrawCharacter then receives the outfit's parts, including any
			// nulls.
			apdat_.DrawShadow(g, me.characterIndex_, x, y+84, 10, 0, 0, 100, null, null);
			if ( bodyData==null) {
				apdat_.DrawSebScale2(g, x, y + 84 + 2, apdat_.resCom_.seb[214], 
				                     0, 1, 100, null
				                     );// 足元影
			}
			if (headData == null) {
				apdat_.DrawSebScale2(g, x, y + 84 + 2, apdat_.resCom_.seb[214], 
				                     0, 0, 100, null
				                     );// 足元影
			}
			apdat_.DrawCharacter(g, me.characterIndex_, x, y + 84, 10, 0, 0, 
			                     bodyData, headData, hairData, boushiData, shippoData, null, null, 100);

			
			// 数字の下に生き物を表示する
			int num = apdat_.resBody_.seb[34].GetMaxFrame();
			// The two figures beside the banner use the player's regular look via DrawHuman, not
			// the outfit shown in the centre.
			apdat_.characters_[0].Draw(g, x - 60, y + 87, 34, (frame_ / 4) % num, 100);
			apdat_.GetMyHuman().DrawHuman(g, x + 60, y + 87, 34, (frame_ / 4) % num);

		
			// GET!!
			txUVWH = apdat_.resInterface_.seb[60].GetSprite(0, 3);
			int closeY = kairo.unity.graph.Graph.Easing(0, txUVWH[5], 10, animeStar);
			g.ClipRect(x + txUVWH[6], y + txUVWH[7], txUVWH[4], closeY, true);
			string text = "服装を手に入れました!!";
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               x + txUVWH[6], y + txUVWH[7], txUVWH[4], txUVWH[5], 
			                               main.AppData.COLOR_BLACK, 0, 34);
			g.PopClip();

			g.SetRenderMode(0, 255, 0);

			if (frame_ >= 20) {
				// クリック待ちアイコン表示			
				apdat_.resCom_.seb[8].Draw(g, x + txUVWH[6] + txUVWH[4], 
				                           y + txUVWH[7] + txUVWH[5] - 5, apdat_.resCom_.img);

				// クリックを許可にする
				surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD);
			}
		} else if (type_ == TYPE.NEW_MACHI_TOKUTYOU) {
				// 上下へ開いていく動きを算出
			int closeY = kairo.unity.graph.Graph.Easing(10, VIEW_H, 10, frame_);
				if (closeY < VIEW_H) {
					g.ClipRect(VIEW_X, VIEW_Y + (VIEW_H - closeY) / 2,
					           VIEW_W, closeY, true);
				}
				//			
				// 上にバー
				// 下にテキスト
				//
				int eventId = eventIds_[0];
				int[] imgUVWH = resEvents_[eventId].seb[0].GetSprite(0, 0);
				int imgW = imgUVWH[4];
				int imgH = imgUVWH[5];
				// The layout is a fixed 146-pixel-high block centred vertically. The title bar is
				// at y1, the picture 8 pixels below it, and the text box one pixel under the
				// picture.
				int y1 = (VIEW_H - 146) / 2;
				int x1 = (VIEW_W - imgW) / 2;
				resEvents_[eventId].seb[0].DrawFrame(g, x1, y1 + 8, resEvents_[eventId].img, 0);
				data.MachiTokutyouData machiTokutyouData = apdat_.machiTokutyouData_[value1_];
				apdat_.DrawTitleBar01(g, VIEW_W / 2, y1, "報告");

				// 中の画像を表示する
				g.ClipRect(x1 + 3, y1 + 8 + 3,
				           imgW - 6, imgH - 6, true);

				int humanX = VIEW_W / 2;
				int humanY = y1 + 8 + 75;

				// The player's figure is drawn inside the picture under a clip inset 3 pixels from
				// its edge.
				apdat_.GetMyHuman().DrawHuman(g, humanX, humanY + 20, 10, 0, 200, true);
				int expNo=0;
				int expAdd=0;
				// Expression sprite 251 is raised 2 pixels during frames 10 to 13, and from frame
				// 12 onward it switches to its frame 1.
				if ( frame_>=10&&frame_<=13) {
					expAdd=-2;
				}
				if (frame_ >= 12) {
					expNo=1;
				}
				apdat_.resCom_.seb[251].DrawFrame(g, humanX, humanY - 40+expAdd,
					apdat_.resCom_.img, expNo, -1);
				g.PopClip();
				
				int textH = 55;

				int y2 = y1 + 8 + imgH + 1;
				int[] textUVWH=apdat_.DrawBox2UVWH(g, x1, y2, imgW, textH, 0);
				

				string frameText="町の特徴に\n<co=25,85,255>『<0>』</co>\nを設定できるようになりました!!";
				string text = kairo.unity.util.StringUtil.Replace(frameText, 
				                                                  machiTokutyouData.name_);
				kairo.unity.ui.TextLayout.Draw(g, 
				                               text, 
				                               textUVWH[0], textUVWH[1], textUVWH[2], textUVWH[3], 
				                               main.AppData.COLOR_BLACK, 4, 34); 

				// クリック待ちアイコン表示
					if (frame_ >= 20) {
					apdat_.resCom_.seb[8].Draw(g, textUVWH[0] + textUVWH[2] - 8, textUVWH[1] + textUVWH[3] - 5, apdat_.resCom_.img);
					}
				// The pop is guarded by the same test as the push. Once closeY reaches VIEW_H, no
				// clip was pushed and nothing must be popped.
				if (closeY < VIEW_H) {
					g.PopClip();
				}
				if (frame_ >= 20) {
					// クリックを許可してみる。
					surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD);
				}

			

		} else if (type_ == TYPE.IRAI_LIST) {
			// 依頼一覧
			DrawWindowFull(g, null);
			// Guild request list. ary1_ holds one Vector of IraiData per entry of
			// IraiData.CATEGORY_NAME, and page_ selects the category shown.
			int[] wnd=DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, "ギルド依頼一覧",
					          8, 0, 0, 0);
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
			}
			int[] textUVWH=apdat_.DrawBox2UVWH(g, wnd[MyFormBase.WNDRET_LEFT] + 10,
			                        wnd[MyFormBase.WNDRET_BOX_TOP] + 2 + 20, 220,
			                        144, 0);

			int listY = textUVWH[1] + 2;
			int listX = textUVWH[0] + 2;

			int lineH = 0;

			// A row height of 20 with no gap matches the 20-pixel row step and allLinesHeight =
			// lines * 20.
			ScrollList(20, lineH, false, false);

			string[] names = data.IraiData.CATEGORY_NAME;

			int selW = (wnd[MyFormBase.WNDRET_BOX_WIDTH]) / names.Length;
			int selH = 20;
			
			for (int i = names.Length - 1; i >= 0; --i) {
				int selW1 = selW;
				// Here the last tab is narrowed by 2 pixels, and its label gets 4 more pixels of
				// right inset than the other tabs.
				if (i == names.Length - 1) {
					selW1-=2;
				}
				int selX = textUVWH[0] + i * selW;
				int selY = textUVWH[1] - selH;
				
				int[] gUVWH;
				if (i == page_) {
					gUVWH = main.AppData.DrawGradationBox(g, selX, selY, selW1, selH, kairo.unity.ui.Graphics.GetColorOfRGB(9, 40, 21), kairo.unity.ui.Graphics.GetColorOfRGB(179, 175, 56), kairo.unity.ui.Graphics.GetColorOfRGB(30, 131, 78), kairo.unity.ui.Graphics.GetColorOfRGB(10, 85, 50), 0);
				} else {
					gUVWH = main.AppData.DrawGradationBox(g, selX, selY, selW1, selH, kairo.unity.ui.Graphics.GetColorOfRGB(120, 84, 76), kairo.unity.ui.Graphics.GetColorOfRGB(146, 105, 69), kairo.unity.ui.Graphics.GetColorOfRGB(200, 115, 85), kairo.unity.ui.Graphics.GetColorOfRGB(122, 100, 86), 0);
				}

				if (i < names.Length) {
					surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.GRADATION_PAGE,
					                          gUVWH[0], gUVWH[1], gUVWH[2], gUVWH[3],
					                          (14 << 16) | i
						, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
					int fontColor = main.AppData.COLOR_WHITE;
					if (i != page_) {
						fontColor = main.AppData.COLOR_WHITE;
					}
					g.PushFont(10);
					if ( i<data.IraiData.CATEGORY_NAME.Length-1) {
						kairo.unity.ui.TextLayout.Draw(g, 
						                               names[i], 
						                               gUVWH[0]+2, gUVWH[1], gUVWH[2]-2, gUVWH[3], 
						                               fontColor, 0, 34);
					} else {
						kairo.unity.ui.TextLayout.Draw(g, 
						                               names[i], 
						                               gUVWH[0]+2, gUVWH[1], gUVWH[2]-6, gUVWH[3], 
						                               fontColor, 0, 34);
					}
					g.PopFont();

					// The first three tabs get an icon: frames 0 and 1 of sprite 211, and sprite
					// 247 for the third.
					if ( i==0 ) {
						apdat_.resCom_.seb[211].DrawFrame(g, gUVWH[0]+3, gUVWH[1]+3, apdat_.resCom_.img, 0, -1);
					} else if ( i==1 ) {
						apdat_.resCom_.seb[211].DrawFrame(g, gUVWH[0]+3, gUVWH[1]+3, apdat_.resCom_.img, 1, -1);
					} else if ( i==2 ) {
						// 応募中
						apdat_.resCom_.seb[247].DrawFrame(g, gUVWH[0]+2, gUVWH[1]+2, apdat_.resCom_.img, 0, -1);
					}

					// 数と未読
					bool isNew = false;
					// A tab shows the new badge if any request in its Vector has new_ set. The
					// scan stops at the first such request.
					java.util.Vector v1 = (java.util.Vector)((java.util.Vector)ary1_).ElementAt(i);
					for (int v1Id = 0; v1Id < v1.Size(); ++v1Id) {
						data.IraiData iraiData = (data.IraiData)v1.ElementAt(v1Id);
						if ( iraiData.new_) {
							isNew=true;
							break;
						}
					}
					// 数
					apdat_.DrawNumImage(g, 8, "", v1.Size(), "", gUVWH[0] + gUVWH[2] - 1, gUVWH[1] + 1, 0, 4);

					// 未読
					if ( isNew) {
						// The badge shows only when (update_ / 10) % 2 is 0, so it is visible for
						// 10 updates and hidden for 10.
						if ((update_ / 10) %2==0) {
							apdat_.resCom_.seb[45].DrawFrame(g, gUVWH[0] + 1, gUVWH[1] + 1, apdat_.resCom_.img, 0, -1);
						}
					}
				}
			}

			int scrollX = 0;
			int scrollY = listViewH_;
			int lines = GetLinesNum();
			int allLinesHeight = lines * 20;

			
			if (view_.CheckFirstTouch(MyFormEditor.Key.STATE.CAMERA)) {
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, -1000, -1000,
				                          2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(32));
			} else {
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, listX, listY,
				                          216, scrollY, 0,
				                          kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(1));
			}
			
			// From here on, v is the current category's Vector; select_ and the row indices refer
			// to it.
			java.util.Vector v = (java.util.Vector)((java.util.Vector)ary1_).ElementAt(page_);

			// 選択中の依頼の報酬
			if (select_ != -1 && select_ < v.Size() && v.Size() > 0) {
				// The reward line under the list describes the selected request's first reward, by
				// the kind in housyuu_[0][0]. Kind 0 is an item, 1 equipment, 2 an outfit, and 3
				// and 4 take the amount in housyuu_[0][1].
				data.IraiData selIraiData = (data.IraiData)v.ElementAt(select_);
				string housyuuText = null;
				if ( selIraiData.housyuu_[0][0]==0) {
					data.ItemData item=apdat_.itemData_[selIraiData.housyuu_[0][1]];
					if ( item.id_==17 ||
					    item.id_==18 ||
					    item.id_==19) {
						// Items with id_ 17, 18 or 19 show a fixed count of 10. Replace fills
						// several placeholders from one tab-separated string: for a name X, <0>
						// becomes X and <1> becomes 10.
						housyuuText=kairo.unity.util.StringUtil.Replace("報酬：<0> <1>コ", item.name_+"\t"+10);
					} else {
						housyuuText=kairo.unity.util.StringUtil.Replace("報酬：<0>", item.name_);
					}
				} else if ( selIraiData.housyuu_[0][0]==1) {
					data.EquipData equip=apdat_.equipData_[selIraiData.housyuu_[0][1]];
					housyuuText=kairo.unity.util.StringUtil.Replace("報酬：<0>", equip.name_);
				} else if ( selIraiData.housyuu_[0][0]==2) {
					housyuuText=kairo.unity.util.StringUtil.Replace("報酬：<0>", "新しい服装");
				} else if ( selIraiData.housyuu_[0][0]==3) {
					housyuuText=kairo.unity.util.StringUtil.Replace("報酬：ﾁｹｯﾄ<0>枚", java.lang.JString.ValueOf(selIraiData.housyuu_[0][1]));
				} else if ( selIraiData.housyuu_[0][0]==4) {
					housyuuText=kairo.unity.util.StringUtil.Replace("報酬：ﾊｰﾄ<0>ｺ", java.lang.JString.ValueOf(selIraiData.housyuu_[0][1]));
				}
				g.PushFont(10);
				g.SetColor(main.AppData.COLOR_BLUE);
				g.DrawString(housyuuText, textUVWH[0], textUVWH[1] + textUVWH[3] + 3);
				// When there are further rewards, their count (Length - 1) is drawn right-aligned
				// on the same line. Three rewards give a count of 2.
				if ( selIraiData.housyuu_.Length>1) {
					housyuuText=kairo.unity.util.StringUtil.Replace("他<0>種類", java.lang.JString.ValueOf(selIraiData.housyuu_.Length-1));
					g.DrawString(housyuuText, textUVWH[0] + textUVWH[2], textUVWH[1] + textUVWH[3] + 3, 4);
				}
				g.PopFont();
			}

			g.ClipRect(0, listY, VIEW_W, listViewH_, true);

			// 依頼が０の時
			if (v.Size() <= 0) {
				// An empty category shows a centred message inside the list's area. The row loop
				// below still runs over numElements_.
				g.SetColor(main.AppData.COLOR_BLACK);
				g.PushFont(10);
				kairo.unity.ui.TextLayout.Draw(g, 
				                               "現在ありません", 
				                               0, listY, VIEW_W, listViewH_, 
				                               main.AppData.COLOR_BLACK, 0, 34);
				g.PopFont();
			}

			for (int i = 0; i < numElements_; ++i) {
				int zX = listX + (i % numMaxViewW_) * 216;
				int zY = listY + (i / numMaxViewW_) * 20 + touchScroll_;
				
				// 見えていない部分は処理しない;
				if ( (i / numMaxViewW_) < scrollValue_ - 1 || 
				     (i / numMaxViewW_) > scrollValue_ + numMaxViewH_+1) {
					// Rows outside the visible range are skipped, but even-numbered ones still
					// fill their white background first.
					if ( i%2==0) {
						g.SetColor(main.AppData.COLOR_WHITE);
						g.FillRect(zX, zY, 216, 20);
					}
					continue;
				}
				data.IraiData iraiData = (data.IraiData)v.ElementAt(i);
				// Requests with state_ 2 are drawn half transparent, or at half the fade alpha
				// while the form is fading. The end of the row restores mode 0 and re-applies the
				// fade if one is running.
				bool enable=true;
				if ( iraiData.state_==2) {
					enable=false;
				}
				if ( !enable) {
					if (IsFeedInOut()) {
						g.SetRenderMode(1, feedInOutAlpha_/2, 255 - feedInOutAlpha_); // 透明度あり
					} else {
						// 半透明にする
						g.SetRenderMode(0, 128, 127);
					}
				}
				// Rows alternate between white and a cream colour by the parity of their index.
				if ( i%2==0) {
					g.SetColor(main.AppData.COLOR_WHITE);
				} else {
					g.SetColor(255, 239, 222);
				}
				g.FillRect(zX, zY, 216, 20);

				g.PushFont(10);
				g.ClipRect(zX, zY, 216, 20, true);
				// 顔
				apdat_.characters_[iraiData.chara_].Draw(g, zX+15, zY+20+12-2, 10, 0, 100);
				g.SetColor(main.AppData.COLOR_BLACK); // 名称
				g.DrawString(iraiData.name_, zX + 30, zY + 10, 32);

				// アイコン表示
				int idx=0;
				// For equipment rewards the icon frame is 1 when equipData.type_ is 0 and 2
				// otherwise. The icon is drawn only when the request is not accepted.
				if ( iraiData.housyuu_[0][0]==1) {
					data.EquipData equipData=apdat_.equipData_[iraiData.housyuu_[0][1]];

					if ( equipData.type_==0) {
						idx=1;
					} else {
						idx=2;
					}
				}

				// Status column, first match wins. Accepted with its terms met shows frame 1 of
				// sprite 24; accepted only shows the accepted label. Otherwise, an equipment
				// reward shows its icon.
				if ( iraiData.jutaku_ && iraiData.CheckTermScript(null)) {
					// クリア達成
					apdat_.resCom_.seb[24].DrawFrame(g, zX+180, zY+3, apdat_.resCom_.img, 1, -1);
				} else if ( iraiData.jutaku_) {
					g.SetColor(main.AppData.COLOR_BLUE);
					g.DrawString("受注済", zX + 200, zY + 10, 36);
				} else if ( iraiData.housyuu_[0][0]==1) {
					apdat_.resCom_.seb[211].DrawFrame(g, zX+184, zY+3, apdat_.resCom_.img, idx, -1);
				}

				if ( iraiData.new_) {
					if ((update_ / 10) %2==0) {
						apdat_.resCom_.seb[45].DrawFrame(g, zX + 30, zY + 10-6, apdat_.resCom_.img, 0, -1);
					}
				}
				if ( !enable) {
					// 半透明解除
					g.SetRenderMode(0, 255, 0);
					if (feedInOutAlpha_ != 255) {
						g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
					}
				}
				g.PopClip();
				g.PopFont();
				// Each drawn 216 by 20 row registers a list touch, after its clip and font have
				// been popped.
				AddScrollListTouch(g, zX, zY, 216, 20, listY, scrollY, i, 22);
			}
			g.PopClip();

			// スクロールバー
			if ( numElements_>numMaxViewW_*numMaxViewH_){
				// The scroll bar appears only when there are more elements than fit in
				// numMaxViewW_ by numMaxViewH_ cells.
				apdat_.DrawVerticalScroll00(g, textUVWH[0] + textUVWH[2]-13, listY, 8, scrollY + scrollX, -touchScroll_, allLinesHeight, scrollY);
			}

			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(0, 255, 0);
			}
		} else if (type_ == TYPE.IRAI_DETAIL) {
			// 依頼詳細
			DrawWindowFull(g, null);
			// Request detail. Here ary1_ is a flat Vector of IraiData and page_ indexes it
			// directly. page_ and the list size are passed to DrawWindow as selNo and selMax.
			int selNo=page_;
			int selMax=((java.util.Vector)ary1_).Size();
			int[] wnd=DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, "依頼を確認する",
			                          8, 0, 0, 0, selNo, selMax);
			
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
			}
			// Vertical plan: the name line sits at tntouY - 10 and the conditions header at
			// tntouY, 17 pixels high. The 44-pixel conditions body starts 16 below the header,
			// overlapping it by one pixel. The rewards section starts at rewardTop = tntouY + 61
			// and repeats the same block.
			int tntouY=wnd[MyFormBase.WNDRET_TOP]+45;
			int rewardTop = tntouY +17+ 44;
			int boxX=wnd[MyFormBase.WNDRET_LEFT] 
				+ (wnd[MyFormBase.WNDRET_WIDTH]-220)/2;
			// 顔
			data.IraiData iraiData = (data.IraiData)((java.util.Vector)ary1_).ElementAt(page_);

			g.PushFont(10);

			// The face is clipped to everything above tntouY inside the 220-pixel column, so only
			// the part of the character above the header shows.
			g.ClipRect(boxX, 0, 220, tntouY, true);
			apdat_.characters_[iraiData.chara_].Draw(g, boxX+15, tntouY+12-2, 10, 0, 100);
			g.PopClip();

			g.SetColor(main.AppData.COLOR_BLACK); // 名称
			g.DrawString(iraiData.name_, boxX + 30, tntouY - 10, 32);
			if ( iraiData.new_) {
				if ((update_ / 10) %2==0) {
					apdat_.resCom_.seb[45].DrawFrame(g, boxX + 30, (tntouY - 10-6), apdat_.resCom_.img, 0, -1);
				}
			}

			// Right-aligned status label: the accepted label first. Otherwise, for requests
			// passing Check(2), a cleared label when state_ is 2 and a one-time label when it is
			// not.
			if ( iraiData.jutaku_) {
				// 依頼中
				g.SetColor(main.AppData.COLOR_BLUE);
				g.DrawString("受注済", boxX + 220, tntouY - 10, 36);
			} else if ( iraiData.Check(2)){
				if ( iraiData.state_==2) {
					g.SetColor(main.AppData.COLOR_DARK_GRAY);
					g.DrawString("クリア済", boxX + 220, tntouY - 10, 36);// 右端
				} else {
					g.SetColor(main.AppData.COLOR_RED);
					g.DrawString("1度だけ", boxX + 220, tntouY - 10, 36);
					// 右端
				}
			}




			// 依頼内容
			int[] tUVWH=main.AppData.FillRect2(g, boxX, tntouY, 220, 17, kairo.unity.ui.Graphics.GetColorOfRGB(193, 170, 142),
			                                        kairo.unity.ui.Graphics.GetColorOfRGB(100, 134, 60));
			int[] fUVWH=main.AppData.FillRect2(g, boxX, tntouY+16, 220, 44, kairo.unity.ui.Graphics.GetColorOfRGB(193, 170, 142),
			                              main.AppData.COLOR_WHITE);
			kairo.unity.ui.TextLayout.Draw(g, 
			                               "依頼内容", 
			                               tUVWH[0]+3, tUVWH[1], tUVWH[2]-6, tUVWH[3], 
			                               main.AppData.COLOR_WHITE, 0, 33);

			// The category is judged from the first condition only. TERM_ITEM means item
			// delivery, and TERM_MONSTER_LEVEL or TERM_MONSTER mean monster hunting.
			if ( iraiData.clearTermScript_[0][1]==data.IraiData.TERM_ITEM) {
				kairo.unity.ui.TextLayout.Draw(g, 
				                               "アイテムをください", 
				                               tUVWH[0]+3, tUVWH[1], tUVWH[2]-6, tUVWH[3], 
				                               main.AppData.COLOR_WHITE, 0, 36);
			} else if ( iraiData.clearTermScript_[0][1]==data.IraiData.TERM_MONSTER_LEVEL ||
						iraiData.clearTermScript_[0][1]==data.IraiData.TERM_MONSTER) { 
				kairo.unity.ui.TextLayout.Draw(g, 
				                               "モンスター討伐", 
				                               tUVWH[0]+3, tUVWH[1], tUVWH[2]-6, tUVWH[3], 
				                               main.AppData.COLOR_WHITE, 0, 36);
			}

			g.PopFont();

			// 条件
			for (int i = 0; i < iraiData.clearTermScript_.Length; ++i) {
				// Each condition is one row of clearTermScript_. Index 1 is its kind and index 2
				// onward its parameters, read below per kind.
				int termStep=40;
				// Condition panels are 40 pixels apart and centred in the 220-pixel box. For two
				// conditions, (220 - (80 - 1)) / 2 = 70, so the panels start 70 and 110 pixels
				// from the box edge.
				int itemX = fUVWH[0] + (220-(termStep*iraiData.clearTermScript_.Length-1))/2 + termStep*i;
				int itemY = fUVWH[1]+3;
				
				int[] term = iraiData.clearTermScript_[i];
				if (term[1] == data.IraiData.TERM_ITEM) {
					int[] panelUVWH=DrawPanel(g, itemX, itemY, 38, 38);
					data.ItemData itemData = apdat_.itemData_[term[2]];
					int num = term[3];

					//アイテム画像を表示
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
					itemData.Draw(g, panelUVWH[0]+1, panelUVWH[1]+1, true, true);
					g.PopClip();

					// 必要数
					int remaining=main.AppData.ClampMin(num-itemData.GetStock(), 0);
					// Before acceptance, the panel alternates every 20 updates between the
					// required count and the remaining count with its achieved mark. After
					// acceptance it shows the remaining count and the mark when the term is met.
					if ( !iraiData.jutaku_) {
						if ( (update_/20)%2==0) {
							apdat_.DrawNumImage(g, 22, main.AppData.NUM_MUL, num, "", panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);
						} else {
							int numLeft=apdat_.DrawNumImage(g, 22, "", remaining, "", panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);
							apdat_.resCom_.seb[36].DrawFrame(g, numLeft-1, panelUVWH[1]+panelUVWH[3]-11, apdat_.resCom_.img, 2, -1);
							// 達成
							if ( iraiData.CheckTermScript(term, null, i)) {
								apdat_.resCom_.seb[24].DrawFrame(g, panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1] -4, apdat_.resCom_.img, 2, -1);
							}
						}
					} else {
						int numLeft=apdat_.DrawNumImage(g, 22, "", remaining, "", panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);

						// -
						apdat_.resCom_.seb[36].DrawFrame(g, numLeft, panelUVWH[1]+panelUVWH[3]-11, 
						                                            apdat_.resCom_.img, 2, -1);
						
						// 達成
						if ( iraiData.CheckTermScript(term, null, i)) {
							apdat_.resCom_.seb[24].DrawFrame(g, panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1] -4, apdat_.resCom_.img, 2, -1);
						}
					}
				} else if (term[1] == data.IraiData.TERM_MONSTER) {
					int[] panelUVWH=DrawPanel(g, itemX, itemY, 38, 38);
					
					data.Character character=apdat_.characters_[term[2]];
					int level = term[3];
					// For monster terms, index 2 picks the character, index 3 the minimum level
					// shown in the level label, and index 4 the kill count.
					int killNum=term[4];
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
					character.Draw(g, panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1]+panelUVWH[3]-6, 10, 0, 100, false);
					g.PopClip();
					
					// レベル表記
					g.PushFont(8); // 小さめ
					string levelText = kairo.unity.util.StringUtil.Replace("Lv.<0>～", 
					java.lang.JString.ValueOf(level));
					g.SetColor(main.AppData.COLOR_BLUE);
					g.DrawStringBold(levelText, panelUVWH[0]+1, panelUVWH[1]+1, main.AppData.COLOR_WHITE);
					
					g.PopFont();
					
					// 討伐数
					if ( !iraiData.jutaku_) {
						apdat_.DrawNumImage(g,  22,main.AppData.NUM_MUL, killNum, "", panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);
					} else {
						apdat_.resCom_.seb[36].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+panelUVWH[3]-11, apdat_.resCom_.img, 0, -1);
						// After acceptance, the remaining kills are killNum minus the progress
						// stored in iraiData.num_[i], clamped at 0.
						int remaining=main.AppData.ClampMin(killNum-iraiData.num_[i], 0);
						apdat_.DrawNumImage(g,  22, "", remaining, "", panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);
					}
					// 達成
					if ( iraiData.jutaku_) {
						if ( iraiData.CheckTermScript(term, null, i)) {
							apdat_.resCom_.seb[24].DrawFrame(g, panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1] -4, apdat_.resCom_.img, 2, -1);
						}
					}
				} else if (term[1] == 42) {
					// Kinds 42, 43 and 44 show a target total against a live value from
					// GetBuildParamAll(2), GetBuildParamAll(3) or GetFriendNum(). They fill the
					// whole condition body: the target on the top half, the current value in blue
					// on the bottom half.
					g.PushFont(10);
					string coText=kairo.unity.util.StringUtil.Replace("人口の合計 <0>", java.lang.JString.ValueOf(term[2]));

					string genText=kairo.unity.util.StringUtil.Replace("現在 <0>", java.lang.JString.ValueOf(apdat_.scene_.GetBuildParamAll(2)));

					kairo.unity.ui.TextLayout.Draw(g, 
					                               coText, 
					                               fUVWH[0]+4, fUVWH[1], fUVWH[2]-8, fUVWH[3]/2,
					                               main.AppData.COLOR_BLACK, 0, 34);
					kairo.unity.ui.TextLayout.Draw(g, 
					                               genText, 
					                               fUVWH[0]+4, fUVWH[1]+fUVWH[3]/2, fUVWH[2]-8, fUVWH[3]/2,
					                               main.AppData.COLOR_BLUE, 0, 34);



					if ( iraiData.jutaku_) {
						if ( iraiData.CheckTermScript(term, null, i)) {
							apdat_.resCom_.seb[24].DrawFrame(g, fUVWH[0]+fUVWH[2]/2, fUVWH[1] -4, apdat_.resCom_.img, 2, -1);
						}
					}
					g.PopFont();
				} else if (term[1] == 43) {
					g.PushFont(10);
					string coText=kairo.unity.util.StringUtil.Replace("自然の合計 <0>", java.lang.JString.ValueOf(term[2]));
					string genText=kairo.unity.util.StringUtil.Replace("現在 <0>", java.lang.JString.ValueOf(apdat_.scene_.GetBuildParamAll(3)));
					kairo.unity.ui.TextLayout.Draw(g, 
					                               coText, 
					                               fUVWH[0]+4, fUVWH[1], fUVWH[2]-8, fUVWH[3]/2,
					                               main.AppData.COLOR_BLACK, 0, 34);
					kairo.unity.ui.TextLayout.Draw(g, 
					                               genText, 
					                               fUVWH[0]+4, fUVWH[1]+fUVWH[3]/2, fUVWH[2]-8, fUVWH[3]/2,
					                               main.AppData.COLOR_BLUE, 0, 34);




					if ( iraiData.jutaku_) {
						if ( iraiData.CheckTermScript(term, null, i)) {
							apdat_.resCom_.seb[24].DrawFrame(g, fUVWH[0]+fUVWH[2]/2, fUVWH[1] -4, apdat_.resCom_.img, 2, -1);
						}
					}
					g.PopFont();
				} else if (term[1] == 44) {
					g.PushFont(10);
					string coText=kairo.unity.util.StringUtil.Replace("フレンド数 <0>人", java.lang.JString.ValueOf(term[2]));
					string genText=kairo.unity.util.StringUtil.Replace("現在 <0>人", java.lang.JString.ValueOf(apdat_.scene_.GetFriendNum()));
					kairo.unity.ui.TextLayout.Draw(g, 
					                               coText, 
					                               fUVWH[0]+4, fUVWH[1], fUVWH[2]-8, fUVWH[3]/2,
					                               main.AppData.COLOR_BLACK, 0, 34);
					kairo.unity.ui.TextLayout.Draw(g, 
					                               genText, 
					                               fUVWH[0]+4, fUVWH[1]+fUVWH[3]/2, fUVWH[2]-8, fUVWH[3]/2,
					                               main.AppData.COLOR_BLUE, 0, 34);



					if ( iraiData.jutaku_) {
						if ( iraiData.CheckTermScript(term, null, i)) {
							apdat_.resCom_.seb[24].DrawFrame(g, fUVWH[0]+fUVWH[2]/2, fUVWH[1] -4, apdat_.resCom_.img, 2, -1);
						}
					}
					g.PopFont();
				} else if (term[1] == data.IraiData.TERM_MONSTER_LEVEL) {
					g.PushFont(10);
					// The level and count fill <0> and <1> from one tab-separated string. Before
					// acceptance the text takes the full body height; afterwards it takes the top
					// half, with the current count from num_[i] below.
					string coText=kairo.unity.util.StringUtil.Replace("Lv<0>以上のモンスター退治 <1>体", term[2]+"\t"+term[3]);
					// データ表示方法をかえる
					if ( iraiData.jutaku_) {
						kairo.unity.ui.TextLayout.Draw(g, 
						                               coText, 
						                               fUVWH[0]+4, fUVWH[1], fUVWH[2]-8, fUVWH[3]/2,
						                               main.AppData.COLOR_BLACK, 0, 34);
						string genText=kairo.unity.util.StringUtil.Replace("現在 <0>体", java.lang.JString.ValueOf(iraiData.num_[i]));

						kairo.unity.ui.TextLayout.Draw(g, 
						                               genText, 
						                               fUVWH[0]+4, fUVWH[1]+fUVWH[3]/2, fUVWH[2]-8, fUVWH[3]/2,
						                               main.AppData.COLOR_BLUE, 0, 34);
					} else {
						kairo.unity.ui.TextLayout.Draw(g, 
						                               coText, 
						                               fUVWH[0]+4, fUVWH[1], fUVWH[2]-8, fUVWH[3],
						                               main.AppData.COLOR_BLACK, 0, 34);
					}

					if ( iraiData.jutaku_) {
						if ( iraiData.CheckTermScript(term, null, i)) {
							apdat_.resCom_.seb[24].DrawFrame(g, fUVWH[0]+fUVWH[2]/2, fUVWH[1] -4, apdat_.resCom_.img, 2, -1);
						}
					}
					g.PopFont();
				}// 条件判断

			}


			tUVWH=main.AppData.FillRect2(g, boxX, rewardTop, 220, 17, kairo.unity.ui.Graphics.GetColorOfRGB(193, 170, 142),
			                                        kairo.unity.ui.Graphics.GetColorOfRGB(100, 134, 60));
			fUVWH=main.AppData.FillRect2(g, boxX, rewardTop+16, 220, 44, kairo.unity.ui.Graphics.GetColorOfRGB(193, 170, 142),
			                              main.AppData.COLOR_WHITE);
			// 報酬
			g.PushFont(10);
			kairo.unity.ui.TextLayout.Draw(g, 
			                               "報酬", 
			                               tUVWH[0]+3, tUVWH[1], tUVWH[2]-6, tUVWH[3], 
			                               main.AppData.COLOR_WHITE, 0, 33);
			// 報酬（種類）
			if ( iraiData.housyuu_.Length>1) {
				kairo.unity.ui.TextLayout.Draw(g, 
				                               "下記のなかから1個", 
				                               tUVWH[0]+3, tUVWH[1], tUVWH[2]-6, tUVWH[3], 
				                          main.AppData.COLOR_WHITE, 0, 36);
			} else {
				// A single reward is named in the header using the same kind codes as the request
				// list. With more than one reward, the header instead asks to choose one from the
				// list below.
				string hText=null;
				if ( iraiData.housyuu_[0][0]==0) {
					data.ItemData item=apdat_.itemData_[iraiData.housyuu_[0][1]];
					if ( item.id_==17 ||
					    item.id_==18 ||
					    item.id_==19) {
						hText=kairo.unity.util.StringUtil.Replace("<0> <1>コ", item.name_+"\t"+10);
					} else {
						hText=item.name_;
					}
				} else if ( iraiData.housyuu_[0][0]==1) {
					data.EquipData equip=apdat_.equipData_[iraiData.housyuu_[0][1]];
					hText=equip.name_;
				} else if ( iraiData.housyuu_[0][0]==2) {
					hText="新しい服装";
				} else if ( iraiData.housyuu_[0][0]==3) {
					hText="チケット";
				} else if ( iraiData.housyuu_[0][0]==4) {
					hText="ハート";
				}
				kairo.unity.ui.TextLayout.Draw(g, 
				                               hText, 
				                               tUVWH[0]+3, tUVWH[1], tUVWH[2]-6, tUVWH[3], 
				                               main.AppData.COLOR_WHITE, 0, 36);
			}
			
			g.PopFont();
			
			
			// 報酬一覧
			int listY1=fUVWH[1]+2;
			// Reward cells are 40 pixels apart. listX1 centres numMaxViewW_ cells minus the
			// trailing gap, moved 3 pixels left, and is used for the scroll bar and the drag area.
			int listX1=(VIEW_W-(40*numMaxViewW_-2))/2-3;
			int lineH = 2;
			ScrollList(38, lineH, false, false);
			
			int scrollX = 0;
			int scrollY = listViewH_;
			int lines = GetLinesNum();
			int allLinesHeight = lines * 40-2;

			// スクロールバー
			if ( numElements_>numMaxViewW_*numMaxViewH_){
				apdat_.DrawVerticalScroll00(g, listX1 + 40*numMaxViewW_-2+2, listY1, 8, scrollY + scrollX, -touchScroll_, allLinesHeight, scrollY);
			}

			// The clip spans the full game width from 2 pixels above listY1, so panels drawn near
			// the top edge are not cut.
			g.ClipRect(0, listY1-2, view_.GetGameWidth(), listViewH_+2, true);
			if (view_.CheckFirstTouch(MyFormEditor.Key.STATE.CAMERA)) {
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, -1000, -1000,
				                          2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(32));
			} else {
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, listX1, listY1,
				                          view_.GetGameWidth(), scrollY, 0,
				                          kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(1));
			}

			for (int i = 0; i < numElements_; ++i) {
				if ( (i / numMaxViewW_) < scrollValue_ - 1 || 
				     (i / numMaxViewW_) > scrollValue_ + numMaxViewH_+1) {
					continue;
				}
				// Cells sit 5 per row at 40-pixel steps, shifted 2 pixels left when there are more
				// than 5. With fewer than 5 rewards they are centred without scroll offset: three
				// rewards give (220 - 119) / 2 = 50, so cells start 50, 90 and 130 from the box
				// edge.
				int zX = fUVWH[0] + 10 + 40 * (i % 5);
				if ( numElements_>5) {
					zX -= 2;
				}
				int zY = fUVWH[1] + 3 + (i / 5) * 40 + touchScroll_;
				if ( iraiData.housyuu_.Length<5) {
					zX = fUVWH[0] + (220-(40*iraiData.housyuu_.Length-1))/2 + 40*i;
					zY = fUVWH[1] + 2 + 40*(i/5) + 1;
				}

				int[] panelUVWH=DrawPanel(g, zX, zY, 38, 38);
				// Each reward is drawn by kind. Kind 0 is an item image, with a fixed 10 for ids
				// 17 to 19; kind 1 equipment with rank, attribute, icon and level badges. Kind 2
				// is the outfit on the player's figure; kinds 3 and 4 are ticket or heart amounts.
				if ( iraiData.housyuu_[i][0]==0) {
					data.ItemData itemData=apdat_.itemData_[iraiData.housyuu_[i][1]];
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
					itemData.Draw(g, panelUVWH[0]+1, panelUVWH[1]+1, true, true);
					g.PopClip();
					if ( itemData.id_==17 ||
					    itemData.id_==18 ||
					    itemData.id_==19) {
						apdat_.DrawNumImage(g, 22, "", 10, main.AppData.NUM_KO, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);
					}
				} else if ( iraiData.housyuu_[i][0]==1) {
					data.EquipData equipData=apdat_.equipData_[iraiData.housyuu_[i][1]];
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
					if ( equipData.bukiType_==0) {
						equipData.Draw(g, panelUVWH[0]+7, panelUVWH[1]+8);
					} else {
						equipData.Draw(g, panelUVWH[0]+9, panelUVWH[1]+9);
					}
					g.PopClip();
					// 背景
					apdat_.resInterface_.seb[102].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+27, 
					                                                          apdat_.resInterface_.img, 0, -1);
					// ランク
					apdat_.resCom_.seb[34].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+1, apdat_.resCom_.img, 
					                                                equipData.rank_);
					// 属性
					apdat_.resCom_.seb[236].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+panelUVWH[3]-10-1, apdat_.resCom_.img, 
					                                  equipData.zokusei_);
					if ( equipData.bukiType_==0) {
						// 装備アイコン
						apdat_.DrawSebScale2(g, panelUVWH[0]+panelUVWH[2]-1-7.5f, panelUVWH[1]+1, apdat_.resCom_.seb[200], 
						                     equipData.bukiType_, 50,null,null,null);
					}
					// レベル
					apdat_.DrawLevelMini(g, 1, -1, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 68);
					g.PopClip();
					// Sprite 78 blinks in the top-right corner of equipment panels, changing frame
					// every 10 updates.
					apdat_.resInterface_.seb[78].DrawFrame(g, panelUVWH[0]+panelUVWH[2]-10-1, panelUVWH[1]+1, 
					                                       apdat_.resInterface_.img, (update_/10)%2, -1);
				} else if ( iraiData.housyuu_[i][0]==2) {
					data.BodyData bodyData=null;
					data.HeadData headData=null;
					data.HairData hairData=null;
					data.BoushiData boushiData=null;
					data.ShippoData shippoData=null;
					data.GatyaData gatyaData = apdat_.gatyaData_[iraiData.housyuu_[i][1]];
					if (gatyaData.body_ != -1) {
						bodyData = apdat_.bodyData_[gatyaData.body_];
					}
					if (gatyaData.head_ != -1) {
						headData = apdat_.headData_[gatyaData.head_];
					}
					if (gatyaData.hair_ != -1) {
						hairData = apdat_.hairData_[gatyaData.hair_];
					}
					if (gatyaData.boushi_ != -1) {
						boushiData = apdat_.boushiData_[gatyaData.boushi_];
					}
					if (gatyaData.shippo_ != -1) {
						shippoData = apdat_.shippoData_[gatyaData.shippo_];
					}
					game.Human me = apdat_.GetMyHuman();
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
					if ( bodyData==null) {
						apdat_.DrawSebScale2(g, panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1]+panelUVWH[3]-1+2, apdat_.resCom_.seb[214], 
						                     0, 1, 100, null);// 足元影
					}
					if ( headData==null) {
						apdat_.DrawSebScale2(g, panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1]+panelUVWH[3]-1+2, apdat_.resCom_.seb[214], 
						                     0, 0, 100, null);// 足元影
					}
					apdat_.DrawCharacter(g, me.characterIndex_, panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1]+panelUVWH[3]-1, 10, 0, 0, 
					                     bodyData, headData, hairData, boushiData, shippoData, null, null, 100);
					g.PopClip();
				} else if ( iraiData.housyuu_[i][0]==3) {
					apdat_.DrawNumTicketImage(g, 22, "", iraiData.housyuu_[i][1], "",
						panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1]+panelUVWH[3]/2, 0, 34);
				} else if ( iraiData.housyuu_[i][0]==4) {
					apdat_.DrawNumResearchPointImage2(g, 30, "", iraiData.housyuu_[i][1], "",
						panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1]+panelUVWH[3]/2, 0, 34);
				}

				// Equipment rewards pass an extra 131072 to AddScrollListTouch; the other kinds
				// use the shorter form.
				if ( iraiData.housyuu_[i][0]==1) {
					AddScrollListTouch(g, panelUVWH[0], panelUVWH[1], panelUVWH[2], panelUVWH[3], listY1, scrollY, i, 5, 131072);
				} else {
					AddScrollListTouch(g, panelUVWH[0], panelUVWH[1], panelUVWH[2], panelUVWH[3], listY1, scrollY, i, 5);
				}
			}
			g.PopClip();


			// ボタン
			int buttonW=90;
			int buttonH=33;
			int buttonX=(VIEW_W-buttonW)/2;
			int buttonY=wnd[MyFormBase.WNDRET_BOTTOM]-41;
			// The button label depends on state. Accepted with all terms met offers to report,
			// accepted with terms unmet offers to discard, and otherwise it offers to accept.
			string text;
			if ( iraiData.jutaku_) {
				text="依頼を報告する";
				if ( !iraiData.CheckTermScript(null)) {
					text="破棄する";
				}
			} else {
				text="依頼を受ける";
			}
			bool enable=true;
			if ( iraiData.state_==2) {
				enable=false;
			}
			if ( !enable) {
				if (IsFeedInOut()) {
					g.SetRenderMode(1, feedInOutAlpha_/2, 255 - feedInOutAlpha_); // 透明度あり
				} else {
					// 半透明にする
					g.SetRenderMode(0, 128, 127);
				}
			}


			apdat_.resInterface_.seb[17].DrawFrame(g,buttonX, buttonY, apdat_.resInterface_.img, 0);
			g.PushFont(10);
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               buttonX, buttonY, buttonW, buttonH-2, 
			                               main.AppData.COLOR_WHITE, 1, 34); // 文字
			g.PopFont();
			// The button registers touch value 0xf00c8 with enlarged margins in every state.
			// state_ 2 only changes how the button is drawn.
			surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.BOX_ARC,
			    buttonX, buttonY, buttonW, buttonH,
			    0xf00c8, kairo.unity.surface.TouchOption.Create().Margin(20, 20, 2, 20));
			if ( !enable) {
				g.SetRenderMode(0, 255, 0);
				if (feedInOutAlpha_ != 255) {
					g.SetRenderMode(1, feedInOutAlpha_, 255 - feedInOutAlpha_); // 透明度あり
				}
			}
			// The accepted count turns red once it reaches GetIraiJutyuuKensuuMax. Both numbers
			// fill the two placeholders via one tab-separated string.
			int countColor=main.AppData.COLOR_BLACK;
			if ( data.IraiData.GetIraiJutyuuKensuu()>=data.IraiData.GetIraiJutyuuKensuuMax()){
				countColor=main.AppData.COLOR_RED;
			}
			text = kairo.unity.util.StringUtil.Replace("受託 <0>/<1>件", 
				data.IraiData.GetIraiJutyuuKensuu()+"\t"+data.IraiData.GetIraiJutyuuKensuuMax());
			g.PushFont(10);
			kairo.unity.ui.TextLayout.Draw(g, 
			                               text, 
			                               VIEW_X, buttonY, VIEW_W-10, buttonH-2, 
			                               countColor, 1, 36); // 文字

			g.PopFont();
			if (feedInOutAlpha_ != 255) {
				g.SetRenderMode(0, 255, 0);
			}
		} else if (type_ == TYPE.SHOP_ITEM) {
			// アイテムショップ

			DrawWindowFull(g, LT("アイテムショップ"), 0, 0);

			// Item shop. list1_ holds the pending purchase quantity for each item, parallel to
			// ary1_. value2_ 0 is browsing; value2_ 1 shows the thank-you popup and leaves out the
			// list and button touches.
			int listY1 = 35;
			int listX1 = (VIEW_W - (206 * numMaxViewW_)) / 2-3;

			int lineH = 2;

			ScrollList(38, lineH, false, false);
						
			int scrollX = 0;
			int scrollY = listViewH_;
			int lines = GetLinesNum();
			int allLinesHeight = lines * 40-2;

			// 購入合計金額
			int totalPrice=0;
			// The total sums quantity times price over every item, not only the visible ones. Two
			// of a 100-priced item and one of a 50-priced item give 250.
			for ( int i=0; i<((java.util.Vector)ary1_).Size(); ++i) {
				data.ItemData itemData=(data.ItemData)((java.util.Vector)ary1_).ElementAt(i);
				totalPrice+=list1_[i]*itemData.GetPrice();
			}

			// スクロールバー
			if ( numElements_>numMaxViewW_*numMaxViewH_){
				apdat_.DrawVerticalScroll00(g, listX1 + 206*numMaxViewW_ + 2, listY1, 8, scrollY + scrollX, -touchScroll_, allLinesHeight, scrollY);
			}

			g.ClipRect(0, listY1, view_.GetGameWidth(), listViewH_, true);
				if ( value2_==0) {
					if (view_.CheckFirstTouch(MyFormEditor.Key.STATE.CAMERA)) {
						surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, -1000, -1000,
				                          2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(32));
					} else {
						surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, listX1, listY1,
				                          view_.GetGameWidth(), scrollY, 0,
				                          kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(1));
					}
				}
				for (int i = 0; i < numElements_; ++i) {
					if ( (i / numMaxViewW_) < scrollValue_ - 1 || 
					     (i / numMaxViewW_) > scrollValue_ + numMaxViewH_+1) {
						continue;
					}
					int zX = listX1 + (i % numMaxViewW_) * 206;
					int zY = listY1 + (i / numMaxViewW_) * 40 + touchScroll_;

					data.ItemData itemData=(data.ItemData)((java.util.Vector)ary1_).ElementAt(i);

					int[] panelUVWH=DrawPanel(g, zX, zY, 38,38);
					int[] gUVWH= main.AppData.FillRect2(g, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1], 167, 38, 
					                                                                                    kairo.unity.ui.Graphics.GetColorOfRGB(193, 170, 142),
					                                                                                    main.AppData.COLOR_WHITE);
					// 追加数を計算する

					int add=list1_[i];
					// room is the space left after stock and the pending amount: haveMax_ 10,
					// stock 7 and pending 3 give 0, which shows the blinking limit mark. The count
					// shown on the panel also includes the pending amount.
					int room=itemData.haveMax_-add-itemData.GetStock();

					// アイテム画像を表示
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
					itemData.Draw(g, panelUVWH[0]+1, panelUVWH[1]+1, false, true);
					g.PopClip();

					// 新規
					if ( itemData.new_) {
						if ((update_/10)%2==0) {
							apdat_.resCom_.seb[45].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+1, apdat_.resCom_.img, 0, -1);
						}
					}

					
					// 持っている数
					apdat_.DrawNumImage(g, 22, main.AppData.NUM_MUL, itemData.GetStock()+list1_[i], "", panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);

					// 持てる上限
					if ( room<=0) {
						if ( (update_/10)%2==0) {
							apdat_.resCom_.seb[121].DrawFrame(g, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1-7, 
							                                  apdat_.resCom_.img, 2, -1);
						}
					}
				

					g.PushFont(10);
					g.SetColor(main.AppData.COLOR_BLACK);
					kairo.unity.ui.TextLayout.Draw(g, 
					                               itemData.name_, 
					                               gUVWH[0]+4, gUVWH[1]+7, gUVWH[2]-8, 10, 
					                               main.AppData.COLOR_BLACK, 0, 33);
					g.PopFont();
					// 値段
					int priceFont=20;
					// A row's price uses font 21 when money cannot cover the current total plus
					// one more of this item.
					if ( apdat_.GetMoney()<totalPrice+itemData.GetPrice()) {
						priceFont=21;
					}
					apdat_.DrawNumMoneyImage(g, priceFont ,"", itemData.GetPrice(), "",
					                       	 gUVWH[0] + 4, gUVWH[1]+22, 0, 1);
					// Rows are touchable only while browsing. The plus and minus buttons are
					// registered only for the selected row, using frames 3 and 1 of sprite 9 with
					// the values 16 and 18.
					if ( value2_==0) {
						AddScrollListTouch(g, zX, zY, 206, 38, listY1, scrollY, i, 5,131072);
					}

					// 購入数
					apdat_.DrawNumImage(g, 22, "", list1_[i],
					                                          main.AppData.NUM_KO, gUVWH[0]+gUVWH[2]-31, gUVWH[1]+gUVWH[3]/2, 0,36);

					// 増減ボタン
					if ( select_==i && value2_==0) {
						// プラス
						surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.DLGPAGE2,
						                          gUVWH[0]+ 125-60+30, gUVWH[1]+7+11,
						                          apdat_.resCom_.seb[9], 3,16,
					                          kairo.unity.surface.TouchOption.Create().Margin(9, 19, 19, 19)	              );

						// マイナス
						surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.DLGPAGE2,
						                          gUVWH[0]+ 175-37+6, gUVWH[1]+7+11,
						                          apdat_.resCom_.seb[9], 1,18,
						                           kairo.unity.surface.TouchOption.Create().Margin(19, 9, 19, 19)	              );
					}
				}
			g.PopClip();
		
			// 説明文
			int descH=37;
			// The description box sits just above the 40-pixel button area. Its lower part is
			// filled white, and it shows the selected item's name and explanation when select_ is
			// a valid index.
			int descW=220;
			int descX=(VIEW_W-descW)/2;
			int descY=VIEW_H-40-descH-1;
			int[] descUVWH=apdat_.DrawBox2UVWH(g, descX, descY, descW, descH, 0);
			g.SetColor(main.AppData.COLOR_WHITE);

			g.FillRect(descUVWH[0]+2, descUVWH[1]+14, descUVWH[2]-4, descUVWH[3]-14-3);
			if ( select_>=0 && 
			    select_<((java.util.Vector)ary1_).Size()) {
				data.ItemData itemData=(data.ItemData)((java.util.Vector)ary1_).ElementAt(
					select_);
				g.PushFont(10);
				// アイテム名称
				g.SetColor(main.AppData.COLOR_BLACK);
				g.DrawString(itemData.name_, descUVWH[0]+5, descUVWH[1]+2);

				// 説明文
				kairo.unity.ui.TextLayout.Draw(g, 
				                               itemData.explain_, 
				                               descUVWH[0]+5, descUVWH[1]+14, descUVWH[2]-10, descUVWH[3]-16-2, 
				                               main.AppData.COLOR_BLACK, 2,17);
				
				g.PopFont();
			}

			// 購入ボタン
			if ( apdat_.IsTopForm(this)) {
				int buttonW=142;
				int buttonH=43;
				int buttonX=(VIEW_W-buttonW)/2;
				int buttonY=VIEW_H-buttonH-1;
				apdat_.resInterface_.seb[12].DrawFrame(g, buttonX, buttonY, 
				                                       apdat_.resInterface_.img, 5);
				int totalFont=20;
				if ( apdat_.GetMoney()<totalPrice) {
					totalFont=21;
				}
				apdat_.DrawNumMoneyImage(g, totalFont ,"", 
				                         totalPrice, "", buttonX + buttonW/2, buttonY+7, 0, 2);
				g.SetColor(main.AppData.COLOR_BLACK);
				g.DrawString("購入する", buttonX + buttonW/2, buttonY+24, 2);
				if ( value2_==0) {
					surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.GRADATION_BOX,
					                          buttonX, buttonY, buttonW, buttonH, 	786433/*購入する*/	              );
				}
				if ( value2_==1) {
					// Thank-you popup: it eases up from 10 pixels below centre while its alpha
					// eases from 32 to 255 with frame_. From frame 10 the click-wait icon and the
					// DLGCMD touch appear.
					int y=kairo.unity.graph.Graph.Easing(10, 0, 10, frame_, 60);
					int alpha=kairo.unity.graph.Graph.Easing(32, 255, 10, frame_, 60);
					if (alpha != 255) {
						g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
					}
					int[] buhinUVWH=apdat_.resInterface_.seb[126].GetSprite(0, 0);
					apdat_.resInterface_.seb[126].DrawFrame(g, (VIEW_W-buhinUVWH[4])/2, y+(VIEW_H-buhinUVWH[5])/2,
					                                        apdat_.resInterface_.img, 0, -1);
					g.SetColor(198, 231, 255);//メッセージ処理
					string text = "お買い上げありがとうございました。";
					g.PushFont(10);
					g.DrawString(text,  (VIEW_W-buhinUVWH[4])/2+buhinUVWH[4]/2, y+(VIEW_H-buhinUVWH[5])/2+buhinUVWH[5]/2, 
					             34);
					g.PopFont();
					if (alpha != 255) {
						g.SetRenderMode(0, 255, 0);
					}
					if ( frame_>= 10) {
						apdat_.resCom_.seb[8].Draw(g, (VIEW_W-buhinUVWH[4])/2+buhinUVWH[4]-10, y+(VIEW_H-buhinUVWH[5])/2+buhinUVWH[5]-10, 
						                           apdat_.resCom_.img);
						surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD);
					}
				}
			}
		} else if (type_ == TYPE.SHOP_SPECIAL) {
			// スペシャルショップ
				
			DrawWindowFull(g, LT("スペシャルショップ"), 0, 0);

			// Special shop. It has the same list, popup and value2_ modes as the item shop, but no
			// pending quantities; prices are in tickets or research points.
			int listY1 = 35;
			int listX1 = (VIEW_W - (206 * numMaxViewW_)) / 2-3;

			int lineH = 2;

			ScrollList(38, lineH, false, false);
			
			int scrollX = 0;
			int scrollY = listViewH_;
			int lines = GetLinesNum();
			int allLinesHeight = lines * 40-2;

			// スクロールバー
			if ( numElements_>numMaxViewW_*numMaxViewH_){
				apdat_.DrawVerticalScroll00(g, listX1 + 206*numMaxViewW_ + 2, listY1, 8, scrollY + scrollX, -touchScroll_, allLinesHeight, scrollY);
			}

			g.ClipRect(0, listY1, view_.GetGameWidth(), listViewH_, true);
			if ( value2_==0) {
				if (view_.CheckFirstTouch(MyFormEditor.Key.STATE.CAMERA)) {
					surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, -1000, -1000,
				                          2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(32));
				} else {
					surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, listX1, listY1,
				                          view_.GetGameWidth(), scrollY, 0,
				                          kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(1));
				}
			}
			for (int i = 0; i < numElements_; ++i) {
				if ( (i / numMaxViewW_) < scrollValue_ - 1 || 
				     (i / numMaxViewW_) > scrollValue_ + numMaxViewH_+1) {
					continue;
				}
				int zX = listX1 + (i % numMaxViewW_) * 206;
				int zY = listY1 + (i / numMaxViewW_) * 40 + touchScroll_;
				data.ItemData itemData=(data.ItemData)((java.util.Vector)ary1_).ElementAt(i);


				int[] panelUVWH=DrawPanel(g, zX, zY, 38,38);
				int[] gUVWH= main.AppData.FillRect2(g, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1], 167, 38, 
				                                                                                    kairo.unity.ui.Graphics.GetColorOfRGB(193, 170, 142),
				                                                                                    main.AppData.COLOR_WHITE);

				// Items take one of three looks. type_ 2 shows sprite 249 with a plus and
				// kounyuuKosuu_, and items passing Check(512) show sprite 174 with a fixed +5. All
				// others show their image with stock count and limit mark.
				if ( itemData.type_==2) {
					apdat_.resCom_.seb[249].DrawFrame(g, panelUVWH[0]+11, panelUVWH[1]+6, apdat_.resCom_.img, 0, -1);

					// 設置可能数
					apdat_.DrawNumImage(g, 30, main.AppData.NUM_PLUS, itemData.kounyuuKosuu_, "", panelUVWH[0]+panelUVWH[2]/2, panelUVWH[1]+21,
					  0,2);
					
				} else if ( itemData.Check(512)) {
					apdat_.resCom_.seb[174].DrawFrame(g, panelUVWH[0]+11, panelUVWH[1]+6, apdat_.resCom_.img, 0, -1);

					apdat_.DrawNumImage(g, 20, main.AppData.NUM_PLUS, 5, 
					                         main.AppData.NUM_KO, panelUVWH[0]+panelUVWH[2]/2, 
					                    panelUVWH[1]+21,
					  0,2);

				} else {
					g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);

					// アイテム画像を表示
					itemData.Draw(g, panelUVWH[0]+1, panelUVWH[1]+1, false, true);
					g.PopClip();
				}

				// 新規
				if ( itemData.new_) {
					if ((update_/10)%2==0) {
						apdat_.resCom_.seb[45].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+1, apdat_.resCom_.img, 0, -1);
					}
				}

				if ( itemData.type_!=2 &&
						!itemData.Check(512)) {
					// 持っている数
					apdat_.DrawNumImage(g, 22, main.AppData.NUM_MUL, itemData.GetStock(), "", panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 0, 68);
					
					// 上限
					if ( itemData.GetStock()>=itemData.haveMax_) {
						if ((update_/10)%2==0) {
							apdat_.resCom_.seb[121].DrawFrame(g, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1-7, 
							                                  apdat_.resCom_.img, 2, -1);
						}
					}
				}

				g.PushFont(10);
				g.SetColor(main.AppData.COLOR_BLACK);
				string itemName=itemData.name_;
				// A positive kounyuuKosuu_ is appended to the name through the <0> placeholder.
				if ( itemData.kounyuuKosuu_>0) {
					itemName+=kairo.unity.util.StringUtil.Replace("<0>コ", java.lang.JString.ValueOf(itemData.kounyuuKosuu_));
				}
				kairo.unity.ui.TextLayout.Draw(g, 
				                               itemName, 
				                               gUVWH[0]+4, gUVWH[1], gUVWH[2], gUVWH[3], 
				                               main.AppData.COLOR_BLACK, 0, 33);
				g.PopFont();

				// チケット

				int priceFont;
					// The ticket and research-point prices are each drawn only when positive, both
					// right-aligned at the same spot. Each uses font 21 when the balance from
					// GetMedal or GetResearchPoint is below it.
					int priceMedal=itemData.GetPriceTicket();
					int priceResearchPoint=itemData.GetPriceResearchPoint();
					if ( priceMedal>0) {
						priceFont=22;
						if ( apdat_.GetMedal()<priceMedal) {
							priceFont=21;
						}
						apdat_.DrawNumTicketImage(g, priceFont,
						                       "", priceMedal, "", gUVWH[0] + gUVWH[2]-4, gUVWH[1]+gUVWH[3]/2, 0,36);
					}
					if ( priceResearchPoint>0) {
						priceFont=20;
						if ( apdat_.GetResearchPoint()<priceResearchPoint) {
							priceFont=21;
						}
						apdat_.DrawNumResearchPointImage2(g, priceFont, 
					        "", priceResearchPoint, "", gUVWH[0] + gUVWH[2]-4, gUVWH[1]+gUVWH[3]/2, 0,36);
					}
				if ( value2_==0) {
					AddScrollListTouch(g, zX, zY, 206, 38, listY1, scrollY, i, 22,131072);
				}
				
			}
			g.PopClip();
			// 説明文
			int descH=37;
			int descW=220;
			int descX=(VIEW_W-descW)/2;
			int descY=VIEW_H-40-descH-1;
			int[] descUVWH=apdat_.DrawBox2UVWH(g, descX, descY, descW, descH, 0);
			g.SetColor(main.AppData.COLOR_WHITE);

			g.FillRect(descUVWH[0]+2, descUVWH[1]+14, descUVWH[2]-4, descUVWH[3]-14-3);
			if ( select_>=0 && 
			    select_<((java.util.Vector)ary1_).Size()) {
				data.ItemData itemData=(data.ItemData)((java.util.Vector)ary1_).ElementAt(
					select_);
				g.PushFont(10);
				// アイテム名称
				g.SetColor(main.AppData.COLOR_BLACK);

				g.DrawString(itemData.name_, descUVWH[0]+5, descUVWH[1]+2);
				kairo.unity.ui.TextLayout.Draw(g, 
				                               itemData.explain_, 
				                               descUVWH[0]+5, descUVWH[1]+14, descUVWH[2]-10, descUVWH[3]-16-2, 
				                               main.AppData.COLOR_BLACK, 2, 17);
				g.PopFont();
			}

			// 購入ボタン
			int[] buttonUVWH=DrawMuryouTicketGet(g, VIEW_W/2, VIEW_H-40+4);
			if ( value2_ == 0 ) {
				surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.GRADATION_BOX,
					                          buttonUVWH[0], buttonUVWH[1], buttonUVWH[2], buttonUVWH[3], 787432/*購入する*/
					);
			}
			if ( value2_==1) {
				int y=kairo.unity.graph.Graph.Easing(10, 0, 10, frame_, 60);
				int alpha=kairo.unity.graph.Graph.Easing(32, 255, 10, frame_, 60);
				if (alpha != 255) {
					g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
				}
				int[] buhinUVWH=apdat_.resInterface_.seb[126].GetSprite(0, 0);
				apdat_.resInterface_.seb[126].DrawFrame(g, (VIEW_W-buhinUVWH[4])/2, y+(VIEW_H-buhinUVWH[5])/2,
				                                        apdat_.resInterface_.img, 0, -1);
				g.SetColor(198, 231, 255);//メッセージ処理
				string text = "お買い上げありがとうございました。";
				g.PushFont(10);
				g.DrawString(text,(VIEW_W-buhinUVWH[4])/2+buhinUVWH[4]/2, y+(VIEW_H-buhinUVWH[5])/2+buhinUVWH[5]/2, 
				             34);
				g.PopFont();
				if (alpha != 255) {
					g.SetRenderMode(0, 255, 0);
				}
				if ( frame_>= 10) {
					apdat_.resCom_.seb[8].Draw(g, (VIEW_W-buhinUVWH[4])/2+buhinUVWH[4]-10, y+(VIEW_H-buhinUVWH[5])/2+buhinUVWH[5]-10, 
					                           apdat_.resCom_.img);
					surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD);
				}
			}
			
		} else if (type_ == TYPE.SHOP_BUKI ||
		           type_ == TYPE.SHOP_BOUGU) {

			// Weapon or armour shop, titled by type_. Cells are SHOP_BUKI_LIST_STEP_X apart, and
			// each holds an EquipData from ary1_.
			string title=null;
			if ( type_==TYPE.SHOP_BUKI) {
				title=LT("武器ショップ");
			}
			if ( type_==TYPE.SHOP_BOUGU) {
				title=LT("防具ショップ");
			}
			DrawWindowFull(g, title, 0, 0);

			int listY1 = 35;
			// listX1 centres numMaxViewW_ cells minus the trailing 2-pixel gap, moved 3 pixels
			// left.
			int listX1 = (VIEW_W - (SHOP_BUKI_LIST_STEP_X * numMaxViewW_ - 2)) / 2-3;

			int lineH = 2;

			ScrollList(38, lineH, false, false);

			
			int scrollX = 0;
			int scrollY = listViewH_;
			int lines = GetLinesNum();
			int allLinesHeight = lines * 40-2;

			// スクロールバー
			if ( numElements_>numMaxViewW_*numMaxViewH_){
				apdat_.DrawVerticalScroll00(g, listX1 + SHOP_BUKI_LIST_STEP_X*numMaxViewW_-2+2, listY1, 8, scrollY + scrollX, -touchScroll_, allLinesHeight, scrollY);
			}

			g.ClipRect(0, listY1, view_.GetGameWidth(), listViewH_, true);
			if ( value2_==0) {
				if (view_.CheckFirstTouch(MyFormEditor.Key.STATE.CAMERA)) {
					surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, -1000, -1000,
				                          2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(32));
				} else {
					surface.GameView.AddTouch(g, MyFormEditor.Key.STATE.CAMERA, listX1, listY1,
				                          view_.GetGameWidth(), scrollY, 0,
				                          kairo.unity.surface.TouchOption.Drag(1, 1)
				                          .Flag(1));
				}
			}

			for (int i = 0; i < numElements_; ++i) {
				// 見えていない部分は処理しない
				if ( (i / numMaxViewW_) < scrollValue_ - 1 || 
				     (i / numMaxViewW_) > scrollValue_ + numMaxViewH_+1) {
					continue;
				}

				int zX = listX1 + (i % numMaxViewW_) * SHOP_BUKI_LIST_STEP_X;
				int zY = listY1 + (i / numMaxViewW_) * 40 + touchScroll_;
				
				// 武器防具
				data.EquipData equipData=(data.EquipData)((java.util.Vector)ary1_).ElementAt(i);

				int[] panelUVWH=DrawPanel(g, zX, zY, 38,38);
				int[] gUVWH= main.AppData.FillRect2(g, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1], 63, 38, 
				                                                                                    kairo.unity.ui.Graphics.GetColorOfRGB(193, 170, 142),
				                                                                                    main.AppData.COLOR_WHITE);

				//アイテム画像を表示
				g.ClipRect(panelUVWH[0]+1, panelUVWH[1]+1, panelUVWH[2]-2, panelUVWH[3]-2, true);
				// value1_ chooses the image offset inside the panel: (7, 8) when it is 0 and (9,
				// 9) otherwise, for every item in the list.
				if ( value1_==0) {
					equipData.Draw(g, panelUVWH[0]+7, panelUVWH[1]+8);
				} else {
					equipData.Draw(g, panelUVWH[0]+9, panelUVWH[1]+9);
				}
				g.PopClip();
				// Only equipment with type_ 0 gets the small icon from sprite 200, drawn through
				// DrawSebScale2 at the panel's top-right.
				if ( equipData.type_==0) {
					// 装備アイコン
					apdat_.DrawSebScale2(g, panelUVWH[0]+panelUVWH[2]-1-7.5f, panelUVWH[1]+1, apdat_.resCom_.seb[200], 
						                     equipData.bukiType_, 50,null,null,null);
	
				}

				// 背景
				apdat_.resInterface_.seb[102].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+27, 
				                                                          apdat_.resInterface_.img, 0, -1);

				// ランク
				apdat_.resCom_.seb[34].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+1, apdat_.resCom_.img, 
				                                                equipData.rank_);

				// 属性
				apdat_.resCom_.seb[236].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+18+9, apdat_.resCom_.img, 
				                                                 apdat_.GetShopZokusei());
				// レベル
				apdat_.DrawLevelMini(g, 1, -1, panelUVWH[0]+panelUVWH[2]-1, panelUVWH[1]+panelUVWH[3]-1, 68);

				// 新規
				if ( equipData.new_){
					if ((update_/10)%2==0) {
						apdat_.resCom_.seb[45].DrawFrame(g, panelUVWH[0]+1, panelUVWH[1]+1, apdat_.resCom_.img, 0, -1);
					}
				}


				// The attribute frame drawn above comes from apdat_.GetShopZokusei() for every
				// item, not from the item itself. The price uses font 21 when money is below it.
				int priceFont=20;
				if ( apdat_.GetMoney()<equipData.GetPrice()) {
					priceFont=21;
				}
				apdat_.DrawNumMoneyImage(g, priceFont,"",  
				                         equipData.GetPrice(), "", gUVWH[0] + gUVWH[2]/2, gUVWH[1]+gUVWH[3]/2, 0,
				                         34);

				// スクロールリスト情報登録
				if ( value2_==0) {
					// Touch cells are SHOP_BUKI_LIST_W wide, with listViewH_ passed as the visible
					// height.
					AddScrollListTouch(g, zX, zY, SHOP_BUKI_LIST_W, 38, 
					                   listY1, listViewH_, i, 22,131072);
				}
			}
			g.PopClip();
			
			// 説明文
			int[] descUVWH=new int[]{
				(VIEW_W - 220) / 2,
				(VIEW_H - 40) - 20 - 1,
				220,
				20
			};

			// DrawEquipDetail runs below the list and receives null when select_ is out of range.
			data.EquipData selEquipData=null;
			if ( select_>=0 && 
			    select_<((java.util.Vector)ary1_).Size()) {
				selEquipData=(data.EquipData)((java.util.Vector)ary1_).ElementAt(select_);
			}
			DrawEquipDetail(g, descUVWH[0], descUVWH[1], selEquipData, 
			                apdat_.GetShopZokusei());

			// This is the same thank-you popup as the item shop: eased position and alpha, then
			// click-wait and DLGCMD from frame 10.
			if (value2_ == 1) {
				int y=kairo.unity.graph.Graph.Easing(10, 0, 10, frame_, 60);
				int alpha=kairo.unity.graph.Graph.Easing(32, 255, 10, frame_, 60);
				if (alpha != 255) {
					g.SetRenderMode(1, alpha, 255 - alpha); // 透明度あり
				}
				int[] buhinUVWH=apdat_.resInterface_.seb[126].GetSprite(0, 0);
				apdat_.resInterface_.seb[126].DrawFrame(g, (VIEW_W-buhinUVWH[4])/2, y+(VIEW_H-buhinUVWH[5])/2,
				                                        apdat_.resInterface_.img, 0, -1);
				g.SetColor(198, 231, 255);//メッセージ処理
				string text = "お買い上げありがとうございました。";
				g.PushFont(10);
				g.DrawString(text,(VIEW_W-buhinUVWH[4])/2+buhinUVWH[4]/2, y+(VIEW_H-buhinUVWH[5])/2+buhinUVWH[5]/2, 
				             34);
				g.PopFont();
				if (alpha != 255) {
					g.SetRenderMode(0, 255, 0);
				}
				if ( frame_>= 10) {
					apdat_.resCom_.seb[8].Draw(g, (VIEW_W-buhinUVWH[4])/2+buhinUVWH[4]-10, y+(VIEW_H-buhinUVWH[5])/2+buhinUVWH[5]-10, 
					                           apdat_.resCom_.img);
					surface.GameView.AddTouch(MyFormEditor.Key.STATE.DLGCMD);
				}
			}
			
		} else {
			// Any type not listed in this chain is drawn by _draw3.
			_draw3(g);

		}
	}

}

}
