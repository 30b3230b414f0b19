using java.lang;
using bririlin.unity.util;

namespace data
{
/// <summary>
/// 服装（服）。絵は ID で決まる
/// </summary>
public class BodyData:BaseData
{
	/// <summary>
	/// Constructor（列: ID）
	/// </summary>
	public BodyData(string src){
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[0]);
	}
}

}
