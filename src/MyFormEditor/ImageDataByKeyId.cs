/*
 * Stores a key's button picture settings in public fields, copied unchanged from the constructor
 * arguments. SubFormEx keeps these in a dictionary keyed by Key.ID.
 */
using kairo.unity.ui;

namespace MyFormEditor
{
	/// <summary>
	/// キーIDごとの画像（ボタンの絵）
	/// </summary>
	public class ImageDataByKeyId
	{
		public Image image_;
		public int u_;
		public int v_;
		public int width_;
		public int height_;
		public int offsetX_;
		public int offsetY_;
		public bool flipH_;
		public bool flipV_;

		public ImageDataByKeyId(Image image, int u, int v, int width, int height, int offsetX, int offsetY, bool flipH, bool flipV)
		{
			image_ = image;
			u_ = u;
			v_ = v;
			width_ = width;
			height_ = height;
			offsetX_ = offsetX;
			offsetY_ = offsetY;
			flipH_ = flipH;
			flipV_ = flipV;
		}
	}
}
