using java.lang;
using bririlin.unity.util;

namespace data
{
/// <summary>
/// 服装（しっぽ）。絵は ID で決まる
/// </summary>
public class ShippoData:BaseData
{
	/// <summary>
	/// Constructor（列: ID）
	/// </summary>
	public ShippoData(string src){
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[0]);
	}
}

}
