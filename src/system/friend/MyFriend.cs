/*
 * Lazily creates one shared instance that holds the own friend ID and friend count in public
 * fields, which the getters return as they are.
 */
namespace system.friend
{
	/// <summary>
	/// 自分のフレンド情報
	/// </summary>
	public class MyFriend
	{
		private static MyFriend instance_;

		/* 自分のフレンドID */
		public long myFriendId_;
		/* フレンドの数 */
		public int friendNum_;

		public static MyFriend GetInstance()
		{
			if (instance_ == null) {
				instance_ = new MyFriend();
			}
			return instance_;
		}

		public long GetMyFriendID()
		{
			return myFriendId_;
		}

		public int GetFriendNum()
		{
			return friendNum_;
		}
	}
}
