// Stand-in for the in-house framework's form layer (kairo.unity.form): the form base and the stack of
// forms that the app updates and draws each frame. A working replacement.
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.form
{
	public class FormBase
	{
		protected string leftSoftLabel_;
		protected string rightSoftLabel_;

		/// <summary>Called once when the form is pushed, while the form below is still current.</summary>
		public virtual bool Init() { return true; }
		/// <summary>Called each frame while the form is on top.</summary>
		public virtual bool Update() { return true; }
		public virtual void Draw(Graphics g) { }
		public virtual bool OnTouchEvent(kairo.unity.surface.TouchEvent e) { return true; }

		public string GetLeftSoftLabel() { return leftSoftLabel_; }
		public string GetRightSoftLabel() { return rightSoftLabel_; }
		public virtual void SetSoftLabel(string left, string right) { leftSoftLabel_ = left; rightSoftLabel_ = right; }
	}

	public class FormManagerBase
	{
		protected readonly List<FormBase> forms_ = new List<FormBase>();
		private int targetFps_ = 20;
		private FormBase drawing_;

		public void Push(FormBase form)
		{
			form.Init();
			forms_.Add(form);
		}

		public void Remove(FormBase form) { forms_.Remove(form); }
		public void RemoveAllForms() { forms_.Clear(); }
		public int GetFormsNum() { return forms_.Count; }
		public FormBase GetForm(int index) { return forms_[index]; }
		public FormBase GetCurrentForm() { return forms_.Count == 0 ? null : forms_[forms_.Count - 1]; }

		/// <summary>Replaces the current form (or starts the stack with it).</summary>
		public void ChangeCurrentForm(FormBase form, bool keep)
		{
			if (!keep && forms_.Count > 0) forms_.RemoveAt(forms_.Count - 1);
			Push(form);
		}

		/// <summary>Updates the form on top.</summary>
		public void Execute()
		{
			FormBase form = GetCurrentForm();
			if (form != null) form.Update();
		}

		/// <summary>Draws the stack from the bottom into the canvas's graphics, whose record starts anew each frame.</summary>
		public void OnDraw()
		{
			Graphics g = Canvas.GetInstance().GetGraphics();
			g.Clear();
			foreach (FormBase form in forms_.ToArray()) {
				drawing_ = form;
				form.Draw(g);
			}
			drawing_ = null;
		}

		/// <summary>The form whose Draw is running (null outside OnDraw).</summary>
		public FormBase GetDrawingForm() { return drawing_; }

		/// <summary>Hands a touch to the form on top.</summary>
		public void OnTouchEvent(kairo.unity.surface.TouchEvent e)
		{
			FormBase form = GetCurrentForm();
			if (form != null) form.OnTouchEvent(e);
		}

		public int GetTargetFps() { return targetFps_; }
		public void SetTargetFps(int fps) { targetFps_ = fps; }
	}
}

namespace kairo.unity.surface
{
	/// <summary>A touch on the screen at a point of the view; a drag carries its vertical move.</summary>
	public class TouchEvent
	{
		public int x_, y_;
		public int moveY_;
		public TouchEvent(int x, int y) { x_ = x; y_ = y; }
		public TouchEvent(int x, int y, int moveY) : this(x, y) { moveY_ = moveY; }
	}
}

namespace kairo.unity.ui
{
	/// <summary>The device's screen: the frame's graphics and the key and keypad state.</summary>
	public class Canvas
	{
		private static Canvas instance_;
		private readonly Graphics graphics_ = new Graphics();
		private int background_;
		private object display_;
		public int keyState_;
		public int keypadState_;

		public static Canvas GetInstance() { return instance_ ?? (instance_ = new Canvas()); }
		public Graphics GetGraphics() { return graphics_; }
		public void SetBackground(int color) { background_ = color; }
		public void SetDisplayCurrent(object app) { display_ = app; }
		public bool CheckKeyState(int key) { return (keyState_ & key) != 0; }
		public int GetKeypadState() { return keypadState_; }
	}
}
