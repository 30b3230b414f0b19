// Stand-in for the in-house framework's sprite drawing helper (kairo.unity.graphics.SebImage): a
// plain stand-in that draws a frame of a resource set's sprite sheet through Seb.
using kairo.unity.ui;

namespace kairo.unity.graphics
{
	public static class SebImage
	{
		public static void Draw(ResourceManager res, Graphics g, int x, int y, int sebId, int frame, int w, int h, int scale, int anchor, int flip)
		{
			res.seb[sebId].DrawFrame(g, x, y, res.img, frame);
		}
	}
}
