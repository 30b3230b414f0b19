// Stand-in for the in-house framework's touch-area options (kairo.unity.surface.TouchOption): a
// working replacement of the builder; surface.GameView widens an area by its margin.
namespace kairo.unity.surface
{
	public class TouchOption
	{
		public int type_, dragX_, dragY_, flag_;
		public int marginLeft_, marginTop_, marginRight_, marginBottom_;

		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create(int type) { return new TouchOption() { type_ = type }; }
		public static TouchOption Drag(int x, int y) { return new TouchOption() { dragX_ = x, dragY_ = y }; }

		public TouchOption Margin(int left, int top, int right, int bottom)
		{
			marginLeft_ = left; marginTop_ = top; marginRight_ = right; marginBottom_ = bottom;
			return this;
		}

		public TouchOption Flag(int flag) { flag_ = flag; return this; }
	}
}
