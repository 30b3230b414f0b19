/*
 * A thin subclass of kfw.panel.MainPanel: its constructors always pass 2 and null as the last two
 * base arguments, and both Show overrides just call the base.
 */
using kairo.unity;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.prefab;
using kairo.unity.task;
using kairo.unity.panel;
using kairo.unity.asset;
using java.lang;
using java.util;
using kfw;

namespace panel {
	public class MainPanel : kfw.panel.MainPanel {

        public MainPanel() { }

		/// <summary>
		/// When maxLength is not given, it defaults to 14.
		/// </summary>
		public MainPanel(string label, string defaultText) : base(label,defaultText, 14, 2, null) { }
		public MainPanel(string label, string defaultText, int maxLength) : base(label,defaultText, maxLength, 2, null) { }

		public override string Show(Canvas canvas) {
			return base.Show(canvas);
		}
		public override void Show(Canvas canvas, OnFinishMethod onFinishMethod) {
			base.Show(canvas, onFinishMethod);
		}
	}
}
