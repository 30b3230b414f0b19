namespace system.friend
{
	/// <summary>
	/// フレンド（ネットワークの担当が書くまでの仮）
	/// </summary>
	public class MyFriend
	{
		private static MyFriend instance_;

		public static MyFriend GetInstance()
		{
			if (instance_ == null) {
				instance_ = new MyFriend();
			}
			return instance_;
		}

		public int GetFriendNum()
		{
			return 0;
		}
	}
}
