// Stand-in for the in-house framework's text layout (kairo.unity.ui.TextLayout): a plain stand-in
// for the renderer that draws a text in a box; it records the text once through Graphics.
namespace kairo.unity.ui
{
	public static class TextLayout
	{
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor)
		{
			g.SetColor(color);
			g.DrawString(text, x, y, anchor);
		}
	}
}
