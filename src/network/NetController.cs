// TEMP until the network session lands
namespace network
{
	public class NetController
	{
		private static NetController instance_;

		public static NetController GetInstance()
		{
			if (instance_ == null) {
				instance_ = new NetController();
			}
			return instance_;
		}

		public bool IsConnectionActive() { return false; }
		public void ConnectRequestResume() { }
		public void ConnectRequestSuspend() { }
		public void Stop() { }
	}
}
