using java.lang;
using bririlin.unity.util;

namespace data
{
/// <summary>
/// 服装（顔）。絵は ID で決まる
/// </summary>
public class HeadData:BaseData
{
	/// <summary>
	/// Constructor（列: ID）
	/// </summary>
	public HeadData(string src){
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[0]);
	}
}

}
