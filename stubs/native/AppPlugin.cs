// Stand-in for the native billing plugin (native.AppPlugin): a plain stand-in. It answers unpaid:
// no purchase is ever granted. It counts its Finish calls.
namespace native
{
	public static class AppPlugin
	{
		public static int finishCount_;

		public static void Init(string language, bool print, string publicKey) { }
		public static void Finish() { finishCount_++; }
	}
}
