using java.lang;
using bririlin.unity.util;

namespace data
{
/// <summary>
/// 職業
/// </summary>
public class JobData:BaseData
{
	public string name_;

	/// <summary>
	/// Constructor（列: ID, 名前）
	/// </summary>
	public JobData(string src){
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[0]);
		name_ = param[1];
	}
}

}
