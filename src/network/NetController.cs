/*
 * Provides one lazily created network client instance; its before-receive and after-receive hooks
 * from ANetworkClient are overridden to do nothing.
 */
namespace network
{
	/// <summary>
	/// アプリの通信クライアント
	/// </summary>
	public class NetController : ANetworkClient
	{
		private static NetController instance_;

		public static NetController GetInstance()
		{
			if (instance_ == null) {
				instance_ = new NetController();
			}
			return instance_;
		}

		private NetController()
		{
		}

		/* 受信処理の前 */
		protected override void PreUpdate()
		{
		}

		/* 受信処理の後 */
		protected override void PostUpdate()
		{
		}
	}
}
