namespace game
{
	/// <summary>
	/// マップに置かれたチップ
	/// </summary>
	public class MapChip
	{
		// アニメーションの現在フレーム
		public int frame_;

		public int GetFrame()
		{
			return frame_;
		}
	}
}
