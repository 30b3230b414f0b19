// Stand-in for the in-house framework's service entry (bririlin.unity.BririlinService): only its cheat
// check, which here finds no cheat.
namespace bririlin.unity
{
	public class BririlinService
	{
		private static BririlinService instance_;

		public static BririlinService GetInstance()
		{
			if (instance_ == null) instance_ = new BririlinService();
			return instance_;
		}

		/// <summary>Whether the device runs a cheat tool: the stand-in finds none.</summary>
		public bool IsCheater() { return false; }
	}
}
