/*
 * Draws a bordered box as nested filled rectangles, one colour per ring.
 */
using kairo.unity.ui;

namespace MyFormEditor
{
	/// <summary>
	/// フォームエディタの図形描画
	/// </summary>
	public static class Shape
	{
		/// <summary>
		/// 箱を描く。colors は外枠から順に1ピクセルずつ内側へ塗る色（最後の色が中身）。
		/// </summary>
		public static void DrawBox(Graphics g, int x, int y, int w, int h, int[] colors)
		{
			for (int i = 0; i < colors.Length; i++) {
				g.SetColor(colors[i]);
				// Each pass shrinks by one pixel per side. With 3 colours on a 10×6 box the fills
				// are 10×6, 8×4 and 6×2.
				g.FillRect(x + i, y + i, w - i * 2, h - i * 2);
			}
		}
	}
}
