// Stand-in for the in-house framework's bririlin.unity.util names: the same utilities as
// kairo.unity.util, derived from them.
namespace bririlin.unity.util
{
	public class StringUtil : kairo.unity.util.StringUtil
	{
	}

	public static class Log
	{
		public static void Info(System.Exception e) { kairo.unity.util.Log.Info(e); }
		public static void Info(string message) { kairo.unity.util.Log.Info(message); }
		public static void Error(System.Exception e) { kairo.unity.util.Log.Error(e); }
	}
}

namespace bririlin.unity.view
{
}

namespace bririlin.unity.ui
{
	/// <summary>The framework's bririlin name of the app base: forwards to kairo.unity.ui.IApplication.</summary>
	public static class IApplication
	{
		public static kairo.unity.ui.IApplication GetCurrentApp() { return kairo.unity.ui.IApplication.GetCurrentApp(); }
	}
}
