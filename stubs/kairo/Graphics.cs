// Stand-in for the in-house framework's renderer (kairo.unity.ui.Graphics). Nothing is painted: it
// keeps the colour, font, clip, origin and render-mode state and records every text and image
// drawn, so that a run or a test can read what a frame showed.
using System.Collections.Generic;

namespace kairo.unity.ui
{
	public class Graphics
	{
		/// <summary>One thing drawn: its kind ("text", "image", "rect", "sprite"), its text or name, place and colour.</summary>
		public class Drawn
		{
			public string kind_;
			public string text_;
			public int x_, y_, w_, h_, color_;
			public override string ToString() { return kind_ + " " + text_ + " (" + x_ + "," + y_ + ")"; }
		}

		public readonly List<Drawn> drawn_ = new List<Drawn>();
		private int color_;
		private int originX_, originY_;
		private int[] clip_ = { 0, 0, int.MaxValue, int.MaxValue };
		private readonly Stack<int[]> clips_ = new Stack<int[]>();
		private readonly Stack<int> fonts_ = new Stack<int>();
		private int font_;
		private int renderMode_, alpha_ = 255;
		private static int lineSpace_;

		/// <summary>The texts drawn since the record was last cleared, in order.</summary>
		public List<string> Texts()
		{
			List<string> texts = new List<string>();
			foreach (Drawn d in drawn_) if (d.kind_ == "text") texts.Add(d.text_);
			return texts;
		}

		public void Clear() { drawn_.Clear(); }

		private void Record(string kind, string text, int x, int y, int w, int h)
		{
			drawn_.Add(new Drawn() { kind_ = kind, text_ = text, x_ = x + originX_, y_ = y + originY_, w_ = w, h_ = h, color_ = color_ });
		}

		public void ClipRect(int x, int y, int w, int h, bool push)
		{
			if (push) clips_.Push(clip_);
			clip_ = new int[] { x, y, w, h };
		}

		public void PopClip() { if (clips_.Count > 0) clip_ = clips_.Pop(); }
		public void SetClip(int x, int y, int w, int h) { clip_ = new int[] { x, y, w, h }; }
		public void ClearClip() { clip_ = new int[] { 0, 0, int.MaxValue, int.MaxValue }; }

		public void SetColor(int color) { color_ = color; }
		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }
		public void SetColor(int a, int r, int g, int b) { color_ = GetColorOfRGB(a, r, g, b); }

		public void SetOrigin(int x, int y) { originX_ = x; originY_ = y; }

		public void SetRenderMode() { renderMode_ = 0; alpha_ = 255; }
		public void SetRenderMode(int mode, int alpha) { renderMode_ = mode; alpha_ = alpha; }
		public void SetRenderMode(int mode, int alpha, int alpha2) { renderMode_ = mode; alpha_ = alpha; }

		public void PushFont(int font) { fonts_.Push(font_); font_ = font; }
		public void PopFont() { if (fonts_.Count > 0) font_ = fonts_.Pop(); }

		public void DrawRect2(int x, int y, int w, int h) { Record("rect", null, x, y, w, h); }
		public void FillRect(int x, int y, int w, int h) { Record("rect", null, x, y, w, h); }

		public void DrawString(string s, int x, int y) { Record("text", s, x, y, StringWidth(s), font_); }
		public void DrawString(string s, int x, int y, int anchor) { Record("text", s, x, y, StringWidth(s), font_); }
		public void DrawStringBold(string s, int x, int y, int edgeColor) { Record("text", s, x, y, StringWidth(s), font_); }
		public void DrawTextBold(string s, int x, int y, int w, int color, int anchor) { Record("text", s, x, y, w, font_); }

		/// <summary>Width of a text in the current font: one font size per character (12 by default).</summary>
		public int StringWidth(string s) { return (s == null ? 0 : s.Length) * (font_ > 0 ? font_ : 12); }

		public void DrawScaledImage(Image image, int dx, int dy, int w, int h, int u, int v, int sw, int sh)
		{
			Record("image", image == null ? null : image.name_, dx, dy, w, h);
		}

		/// <summary>A sprite frame drawn through a sprite sheet.</summary>
		public void DrawSprite(string name, int x, int y, int w, int h) { Record("sprite", name, x, y, w, h); }

		public static int GetColorOfRGB(int r, int g, int b) { return GetColorOfRGB(255, r, g, b); }
		public static int GetColorOfRGB(int a, int r, int g, int b) { return ((a & 255) << 24) | ((r & 255) << 16) | ((g & 255) << 8) | (b & 255); }

		public static void SetLineSpace(int space) { lineSpace_ = space; }
	}

	/// <summary>A blank placeholder image of a size.</summary>
	public class Image
	{
		public string name_;
		private int width_, height_;

		public Image(string name, int width, int height) { name_ = name; width_ = width; height_ = height; }
		public int GetWidth() { return width_; }
		public int GetHeight() { return height_; }
	}

	/// <summary>A blank placeholder sprite sheet: frames of one size, each drawn as a recorded sprite.</summary>
	public class Seb
	{
		public string name_;
		private int width_, height_, frames_;

		public Seb(string name, int width, int height, int frames) { name_ = name; width_ = width; height_ = height; frames_ = frames < 1 ? 1 : frames; }

		public int[] GetBoundingRect() { return new int[] { 0, 0, width_, height_ }; }
		public short[] GetBoundingRect(int frame) { return new short[] { 0, 0, (short)width_, (short)height_ }; }
		public int GetMaxFrame() { return frames_; }

		/// <summary>Parts of a frame: indices 4..7 are w, h, x, y of the part.</summary>
		public int[] GetSprite(int frame, int part) { return new int[] { frame, part, 0, 0, width_, height_, 0, 0 }; }

		public void DrawFrame(Graphics g, int x, int y, Image[] img, int frame = 0, int p = 0) { g.DrawSprite(name_ + ":" + frame, x, y, width_, height_); }
		public void Draw(Graphics g, int x, int y, Image[] img) { DrawFrame(g, x, y, img); }
	}

	/// <summary>A resource set: sprite sheets and images, blank placeholders made on demand.</summary>
	public class ResourceManager
	{
		public Seb[] seb;
		public Image[] img;

		public ResourceManager(string name, int sebs, int imgs)
		{
			seb = new Seb[sebs];
			for (int i = 0; i < sebs; i++) seb[i] = new Seb(name + ".seb" + i, 32, 32, 4);
			img = new Image[imgs];
			for (int i = 0; i < imgs; i++) img[i] = new Image(name + ".img" + i, 64, 64);
		}
	}
}
