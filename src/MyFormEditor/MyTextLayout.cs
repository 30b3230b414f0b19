/*
 * Wraps TextLayout.Draw with a stored font size, line space, colour, box size and anchor. It can
 * also reveal the text gradually: Frame adds speed_ to a progress counter kept in thousandths of a
 * character, and Draw shows only the whole characters reached so far.
 */
using kairo.unity.ui;

namespace MyFormEditor
{
	/// <summary>
	/// フォームエディタのテキスト表示。isOneCharacterAtATime なら Frame() ごとに
	/// 速度ぶん進み、1000 進むごとに1文字ずつ表示する。
	/// </summary>
	public class MyTextLayout
	{
		public bool isOneCharacterAtATime;

		private string text_ = "";
		private int fontSize_ = 12;
		private int lineSpace_;
		private int color_;
		private int width_;
		private int height_;
		private int anchor_;
		private int speed_ = 1000;		// 1フレームに進む文字数の1/1000
		private int progress_;			// 進んだ文字数の1/1000

		public void SetFontSize(int size) { fontSize_ = size; }
		public void SetLineSpace(int space) { lineSpace_ = space; }
		public void SetColor(int color) { color_ = color; }
		public void SetSize(int width, int height) { width_ = width; height_ = height; }
		public void SetAnchor(int anchor) { anchor_ = anchor; }
		public void SetSpeed(int speed) { speed_ = speed; }

		// テキストを替えると最初から表示し直す
		public void SetText(string text)
		{
			text_ = text;
			progress_ = 0;
		}

		public void Frame()
		{
			// Progress stops once it reaches length × 1000. With 3 characters and speed 400 it
			// goes 400, 800, … 2800, 3200 and then stays there.
			if (progress_ < text_.Length * 1000) {
				progress_ += speed_;
			}
		}

		public void Draw(Graphics g, int x, int y)
		{
			string text = text_;
			// Integer division drops the partial character, so progress 2500 shows the first 2
			// characters. Once progress / 1000 reaches the length, the full text is drawn.
			if (isOneCharacterAtATime && progress_ / 1000 < text.Length) {
				text = text.Substring(0, progress_ / 1000);
			}
			g.PushFont(fontSize_);
			Graphics.SetLineSpace(lineSpace_);
			TextLayout.Draw(g, text, x, y, width_, height_, color_, lineSpace_, anchor_);
			g.PopFont();
		}
	}
}
