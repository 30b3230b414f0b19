// Stand-in for the framework's text-input panel (kfw.panel.MainPanel), shown by the device: a plain
// stand-in that answers with the text set in TypedText (as a run or a test types it), cut to the
// panel's maximum length, or with the default text when nothing is typed.
using kairo.unity.ui;

namespace kfw.panel
{
	public class MainPanel
	{
		public delegate void OnFinishMethod(string text);

		/// <summary>The text typed into the next panel shown; null or empty when nothing is typed.</summary>
		public static string TypedText;

		protected string label_ = "";
		protected string defaultText_ = "";
		protected int maxLength_ = int.MaxValue;

		public MainPanel() { }

		public MainPanel(string label, string defaultText, int maxLength, int inputMode, object option)
		{
			label_ = label;
			defaultText_ = defaultText;
			maxLength_ = maxLength;
		}

		public virtual string Show(Canvas canvas)
		{
			if (string.IsNullOrEmpty(TypedText)) return defaultText_;
			return TypedText.Length > maxLength_ ? TypedText.Substring(0, maxLength_) : TypedText;
		}

		public virtual void Show(Canvas canvas, OnFinishMethod onFinishMethod)
		{
			onFinishMethod(Show(canvas));
		}
	}
}
