namespace data
{
/// <summary>
/// データの基底（ID とフラグ）
/// </summary>
public class BaseData
{
	public int id_;
	public int flag_;

	/// <summary>
	/// Constructor
	/// </summary>
	public BaseData(){}

	/// <summary>
	/// フラグを調べる
	/// </summary>
	public bool Check(int flag)
	{
		return (flag_ & flag) != 0;
	}
}

}
