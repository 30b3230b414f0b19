/*
 * TouchArea entries go into the canvas graphics' drawn list, each tagged with the form that
 * FormManager reports as drawing when AddTouch runs. DispatchTouch scans that list from its end,
 * so the latest area wins. It keeps only areas of the current form whose drag option matches the
 * event. It records the hit's state in static fields that CheckFirstTouch consumes once.
 */
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using form;
using MyFormEditor;

namespace surface
{
	/// <summary>
	/// ゲーム画面（240x280）。フレームごとに描画と一緒にタッチ領域を登録し、
	/// タッチが今のフォームの領域に入れば OnTouchEvent に、タップなら OnTouch にも渡す。
	/// </summary>
	public class GameView
	{
		public const int GAME_WIDTH = 240;
		public const int GAME_HEIGHT = 280;

		/// <summary>
		/// タッチ領域。描画の記録に入れるので、フレームの描画が始まると消える。
		/// </summary>
		public class TouchArea : Graphics.Drawn
		{
			public Key.STATE state_;
			public int id_;
			public TouchOption option_;
			public FormBase form_;			// 登録したフォーム

			public bool Contains(int x, int y)
			{
				// Margins widen the box: with x_=10, w_=20 and left and right margins of 5, x from
				// 5 to 34 hits, since the right edge is exclusive.
				TouchOption o = option_ ?? TouchOption.Create();
				return x >= x_ - o.marginLeft_ && x < x_ + w_ + o.marginRight_
					&& y >= y_ - o.marginTop_ && y < y_ + h_ + o.marginBottom_;
			}
		}

		private static GameView instance_;
		private static bool firstTouch_;
		private static Key.STATE firstTouchState_;

		public static GameView GetInstance()
		{
			if (instance_ == null) {
				instance_ = new GameView();
			}
			return instance_;
		}

		public int GetGameWidth() { return GAME_WIDTH; }
		public int GetGameHeight() { return GAME_HEIGHT; }

		/// <summary>
		/// 最後のタッチがこの種類の領域に入ったか（一度だけ true）
		/// </summary>
		public bool CheckFirstTouch(Key.STATE state)
		{
			// The flag is cleared only on a state match, so a query for another state leaves it
			// set.
			if (firstTouch_ && firstTouchState_ == state) {
				firstTouch_ = false;
				return true;
			}
			return false;
		}

		// 画面全体（IDは種類の値）
		public static void AddTouch(Key.STATE state)
		{
			AddTouch(state, null);
		}

		public static void AddTouch(Key.STATE state, TouchOption option)
		{
			// The id is the state's numeric value, so DispatchTouch returns (int)state for this
			// area.
			AddTouch(Canvas.GetInstance().GetGraphics(), state, 0, 0, GAME_WIDTH, GAME_HEIGHT, (int)state, option);
		}

		public static void AddTouch(Graphics g, Key.STATE state, int x, int y, int w, int h, int id)
		{
			AddTouch(g, state, x, y, w, h, id, null);
		}

		public static void AddTouch(Graphics g, Key.STATE state, int x, int y, int w, int h, int id, TouchOption option)
		{
			g.drawn_.Add(new TouchArea() { kind_ = "touch", text_ = "" + id, x_ = x, y_ = y, w_ = w, h_ = h, state_ = state, id_ = id, option_ = option,
				form_ = FormManager.GetInstance().GetDrawingForm() });
		}

		// スプライトの当たり矩形
		public static void AddTouch(Graphics g, Key.STATE state, int x, int y, Seb seb, int frame, int id, TouchOption option)
		{
			// rect is the x offset, y offset, width and height of the frame's bounds.
			short[] rect = seb.GetBoundingRect(frame);
			AddTouch(g, state, x + rect[0], y + rect[1], rect[2], rect[3], id, option);
		}

		/// <summary>
		/// タッチを、今のフォームが最後に登録した（上にある）領域から探して渡す。
		/// ドラッグ（縦の移動あり）はドラッグの領域だけに、タップはそれ以外の領域だけに入る。
		/// 入った領域のID、どこにも入らなければ -1 を返す。
		/// </summary>
		public static int DispatchTouch(TouchEvent e)
		{
			System.Collections.Generic.List<Graphics.Drawn> drawn = Canvas.GetInstance().GetGraphics().drawn_;
			FormBase form = FormManager.GetInstance().GetCurrentForm();
			bool drag = e.moveY_ != 0;
			// The backward scan hits the area added last first, and the first hit ends the search.
			for (int i = drawn.Count - 1; i >= 0; i--) {
				TouchArea area = drawn[i] as TouchArea;
				if (area != null && area.form_ == form && IsDrag(area) == drag && area.Contains(e.x_, e.y_)) {
					firstTouch_ = true;
					firstTouchState_ = area.state_;
					FormManager.GetInstance().OnTouchEvent(e);
					// Only taps reach OnTouch, and only on MyFormBase forms.
					if (!drag && form is MyFormBase myForm) {
						myForm.OnTouch((Key.ID)area.id_);
					}
					return area.id_;
				}
			}
			return -1;
		}

		private static bool IsDrag(TouchArea area)
		{
			// Areas without an option count as tap areas.
			return area.option_ != null && (area.option_.dragX_ != 0 || area.option_.dragY_ != 0);
		}
	}
}
