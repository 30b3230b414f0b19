// Stand-in for the in-house framework's app base (kairo.unity.ui.IApplication): the class that the
// engine calls. Create, Frame, Pause, Resume and Quit are the engine's entry points; a host program
// calls them as the engine would.
namespace kairo.unity.ui
{
	public abstract class IApplication : UnityEngine.MonoBehaviour
	{
		private static IApplication current_;
		private int viewWidth_, viewHeight_;
		private bool terminated_;
		public string packageName_ = "main";

		public static void Init(IApplication app) { current_ = app; }
		public static IApplication GetCurrentApp() { return current_; }

		public void SetViewport(int width, int height) { viewWidth_ = width; viewHeight_ = height; }
		public string GetPackageName() { return packageName_; }

		public void Terminate() { terminated_ = true; }
		public bool IsTerminated() { return terminated_; }

		protected virtual void OnCreate() { }
		protected abstract void OnUpdate();
		protected abstract void OnDraw();
		protected abstract void OnResume();
		protected abstract void OnSuspend();
		protected abstract void OnDestroy();
		public abstract kairo.unity.form.FormManagerBase GetFormManager();

		public void Create() { OnCreate(); }
		/// <summary>One frame: update then draw.</summary>
		public void Frame() { OnUpdate(); OnDraw(); }
		public void Pause() { OnSuspend(); }
		public void Resume() { OnResume(); }
		public void Quit() { OnDestroy(); }
	}
}
