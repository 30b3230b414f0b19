// Stand-in for the in-house framework's device message box (kairo.unity.ui.Dialog): a plain stand-in
// that shows nothing and keeps each dialog shown in Dialog.shown_, so a run or a test can read it.
using System.Collections.Generic;

namespace kairo.unity.ui
{
	public class Dialog
	{
		public static readonly List<Dialog> shown_ = new List<Dialog>();
		public int type_;
		public string title_;
		public string text_;

		public Dialog(int type, string title) { type_ = type; title_ = title; }
		public void SetText(string text) { text_ = text; }
		public void Show() { shown_.Add(this); }
		public override string ToString() { return title_ + ": " + text_; }
	}
}
