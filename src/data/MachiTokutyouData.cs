using java.lang;
using bririlin.unity.util;

namespace data
{
/// <summary>
/// 町の特徴
/// </summary>
public class MachiTokutyouData:BaseData
{
	public string name_;

	/// <summary>
	/// Constructor（列: ID, 名前）
	/// </summary>
	public MachiTokutyouData(string src){
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[0]);
		name_ = param[1];
	}
}

}
