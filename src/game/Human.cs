namespace game
{
	/// <summary>
	/// ヒューマン
	/// </summary>
	public class Human
	{
	}
}
