/*
 * Tracks built facilities as parameter arrays and sums their values for condition checks; e.g. two
 * buildings whose [2] is 5 and 3 give GetBuildParamAll(2) = 8.
 */
namespace main
{
	/// <summary>
	/// 町
	/// </summary>
	public class TownScene
	{
		// 建てた施設ごとのパラメータ（2 が人口、3 が自然）
		public java.util.Vector<int[]> buildings_ = new java.util.Vector<int[]>();

		public int GetBuildingNum()
		{
			return buildings_.Size();
		}

		/// <summary>
		/// 全施設のパラメータの合計
		/// </summary>
		public int GetBuildParamAll(int param)
		{
			int total = 0;
			for (int i = 0; i < buildings_.Size(); i++) {
				total += buildings_.ElementAt(i)[param];
			}
			return total;
		}

		public int GetFriendNum()
		{
			return system.friend.MyFriend.GetInstance().GetFriendNum();
		}
	}
}
