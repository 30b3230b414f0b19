/*
 * Base for editor-built forms. On top of MyFormBase's fade, it keeps a timeline counter that Init
 * resets to 0 and each Update raises by one. OnTimeLineEvent fires for every event whose frame in
 * timeLineFrames_ equals the new count. The hook methods for key touches, holds, page changes and
 * timeline events are empty until overridden. It also stores per-key button pictures and scales,
 * saved soft-key labels, and a helper that draws a scaled window image.
 */
using System.Collections.Generic;
using kairo.unity.ui;
using MyFormEditor;

namespace form
{
	/// <summary>
	/// フォームエディタで作ったフォームの基底
	/// </summary>
	public class SubFormEx : MyFormBase
	{
		protected int leftX_;				// フォームの左上(X)
		protected int topY_;				// フォームの左上(Y)
		protected int loopCounterEx_;		// 開いてからのフレーム（タイムラインのフレーム）
		/// <summary>
		/// Empty by default, so no timeline events fire until it is filled.
		/// </summary>
		protected int[] timeLineFrames_ = new int[0];	// タイムラインのイベントIDごとのフレーム

		// 下のフォームのソフトキー
		protected string oldSoftLabelRight_;
		protected string oldSoftLabelLeft_;
		// このフォームのソフトキー。MAX は未設定
		protected SoftLabel.SOFT softId1_ = SoftLabel.SOFT.MAX;
		protected SoftLabel.SOFT softId2_ = SoftLabel.SOFT.MAX;
		protected SoftLabel.SOFT softId3_ = SoftLabel.SOFT.MAX;

		protected Dictionary<Key.ID, ImageDataByKeyId> imageByKeyId_ = new Dictionary<Key.ID, ImageDataByKeyId>();
		protected Dictionary<Key.ID, int> imageScaleByKeyId_ = new Dictionary<Key.ID, int>();

		public override bool Init()
		{
			loopCounterEx_ = 0;
			return base.Init();
		}

		/// <summary>
		/// タイムラインを進め、そのフレームのイベントを呼ぶ
		/// </summary>
		public override bool Update()
		{
			// The fade runs first, and may remove the form, before the timeline advances.
			base.Update();
			// The counter is raised before comparing. An event at frame 1 fires on the first
			// Update, and frame 0 never matches.
			loopCounterEx_++;
			for (int i = 0; i < timeLineFrames_.Length; i++) {
				// Several events sharing a frame all fire, in index order.
				if (timeLineFrames_[i] == loopCounterEx_) {
					OnTimeLineEvent(i);
				}
			}
			return true;
		}

		// 描画の前準備
		protected void DrawBefore(Graphics g)
		{
			g.SetRenderMode();
			g.ClearClip();
		}

		/// <summary>
		/// 窓を描く。image が無ければ描けないので false。closeButton が 0 でなければ閉じるボタンも描く。
		/// </summary>
		protected bool DrawWindow(Graphics g, string title, int closeButton, Image image, Image closeImage, int x, int y, int scale)
		{
			// Returns before drawing anything, so the title and close button are skipped as well.
			if (image == null) {
				return false;
			}
			// scale is a percentage: a 120×80 image at scale 150 is drawn at 180×120.
			int w = image.GetWidth() * scale / 100;
			int h = image.GetHeight() * scale / 100;
			g.DrawScaledImage(image, x, y, w, h, 0, 0, image.GetWidth(), image.GetHeight());
			if (title.Length > 0) {
				// The title is placed at the horizontal centre, 4 pixels below the top.
				g.DrawString(title, x + w / 2, y + 4, 17);
			}
			if (closeButton != 0 && closeImage != null) {
				// The close image is scaled the same way and drawn with its right edge at the
				// window's right edge, top-aligned.
				g.DrawScaledImage(closeImage, x + w - closeImage.GetWidth() * scale / 100, y, closeImage.GetWidth() * scale / 100, closeImage.GetHeight() * scale / 100, 0, 0, closeImage.GetWidth(), closeImage.GetHeight());
			}
			return true;
		}

		// キーが押されたぞ。
		protected virtual void OnTouchTextInput(Key.ID keyId)
		{
		}

		protected virtual void OnHold(int id)
		{
		}

		protected virtual void OnHold(Key.ID id)
		{
		}

		protected virtual void OnHold(surface.CUSTOM_KEY_ID id)
		{
		}

		// ページが切り替わったぞ。
		public virtual void UpdatePage()
		{
		}

		protected virtual void OnTimeLineEvent(int eventId)
		{
		}

		protected void GotoTimeLineFrame(int eventId)
		{
			// The next Update raises the counter past this frame, so this event does not fire
			// again, but events at the following frame do.
			loopCounterEx_ = GetTimeLineFrame(eventId);
		}

		protected int GetTimeLineFrame(int eventId)
		{
			// eventId must be within timeLineFrames_, which is empty by default.
			return timeLineFrames_[eventId];
		}

		protected bool IsOnTimeLineFrame(int eventId)
		{
			return loopCounterEx_ == GetTimeLineFrame(eventId);
		}
	}
}
