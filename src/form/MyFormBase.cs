/*
 * Base for forms that fade in, then fade out and remove themselves from FormManager. Update
 * advances whichever fade is running. Close only starts the fade-out, and removal happens
 * FEED_FRAME updates later. The alpha getter turns the current fade frame into 0–255 for drawing.
 * Scroll-list state fields live here for subclasses to share.
 */
using kairo.unity.form;
using MyFormEditor;

namespace form
{
	/// <summary>
	/// このアプリのフォームの基底
	/// </summary>
	public class MyFormBase : FormBase
	{
		// DrawWindow の戻り値の添字
		public const int WNDRET_LEFT = 0;
		public const int WNDRET_TOP = 1;
		public const int WNDRET_WIDTH = 2;
		public const int WNDRET_BOTTOM = 3;
		public const int WNDRET_BOX_LEFT = 4;
		public const int WNDRET_BOX_TOP = 5;
		public const int WNDRET_BOX_WIDTH = 6;

		// フェードイン・アウトのフレーム数
		public const int FEED_FRAME = 8;

		/// <summary>
		/// Each form takes the shared AppData and GameView instances when it is constructed.
		/// </summary>
		protected main.AppData apdat_ = main.AppData.GetInstance();
		protected surface.GameView view_ = surface.GameView.GetInstance();

		// フェード
		protected int feedInFrame_;
		protected int feedOutFrame_ = -1;		// 閉じ始めるまで -1

		// スクロールリスト
		protected int listViewH_;
		protected int numElements_;
		protected int numMaxViewW_;
		protected int numMaxViewH_;
		protected int scrollValue_;
		protected int touchScroll_;
		protected bool bScrollListStay_;		// 下のスクロールリストを止めておく

		/// <summary>
		/// フェードを進め、フェードアウトが終われば閉じる
		/// </summary>
		public override bool Update()
		{
			// A fade-out takes priority over an unfinished fade-in.
			if (IsFeedOut()) {
				// After Close sets the counter to 0, it reaches 8 on the eighth Update, and the
				// form is removed then.
				if (++feedOutFrame_ >= FEED_FRAME) {
					FormManager.GetInstance().Remove(this);
				}
			} else if (IsFeedIn()) {
				feedInFrame_++;
			}
			return true;
		}

		/// <summary>
		/// フェードアウトして閉じる
		/// </summary>
		public void Close()
		{
			// A second Close does not restart a running fade-out.
			if (feedOutFrame_ < 0) {
				feedOutFrame_ = 0;
			}
		}

		public virtual bool OnTouch(Key.ID keyId)
		{
			return true;
		}

		// テキスト（テキストテーブルで翻訳し、<0>, <1>… をタブ区切りの values で埋める）
		protected string LT(string text, string values = "")
		{
			return kairo.unity.util.Language.LT(text, values);
		}

		/// <summary>
		/// Fade-in ends after FEED_FRAME updates, or at once when fade-out begins.
		/// </summary>
		public bool IsFeedIn() { return feedInFrame_ < FEED_FRAME && !IsFeedOut(); }
		public bool IsFeedOut() { return feedOutFrame_ >= 0; }
		public bool IsFeedInOut() { return IsFeedIn() || IsFeedOut(); }
		public int GetFeedInFrame() { return feedInFrame_; }
		public int GetFeedOutFrame() { return feedOutFrame_; }

		// フェードの透明度（255 で不透明）
		public int GetFeedInOutAlpha()
		{
			if (IsFeedOut()) {
				// Integer arithmetic: fade-out frame 2 gives 255 × 6 / 8 = 191, and fade-in frame
				// 4 gives 255 × 4 / 8 = 127.
				return 255 * (FEED_FRAME - feedOutFrame_) / FEED_FRAME;
			}
			if (IsFeedIn()) {
				return 255 * feedInFrame_ / FEED_FRAME;
			}
			return 255;
		}
	}
}
