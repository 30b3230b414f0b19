// Stand-in for the in-house framework's build settings (kairo.common.cfg.Config): settable statics,
// all off; no public key is set.
namespace kairo.common.cfg
{
	public static class Config
	{
		public static bool PRINT = false;
		public static string BASE64_PUBLIC_KEY = "";
		public static bool FPS_UNLIMITED = false;
		public static bool DEBUG_FAST = false;
		public static bool DEBUG_SLOW = false;
		public static bool DEBUG = false;
	}
}
