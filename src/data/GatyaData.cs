using java.lang;
using bririlin.unity.util;

namespace data
{
/// <summary>
/// ガチャ（服装の組み合わせ）
/// </summary>
public class GatyaData:BaseData
{
	// AppData の各服装の表の添字（-1 はなし）
	public int body_;
	public int head_;
	public int hair_;
	public int boushi_;
	public int shippo_;

	/// <summary>
	/// Constructor（列: ID, 服, 顔, 髪, 帽子, しっぽ）
	/// </summary>
	public GatyaData(string src){
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		body_ = JInteger.ParseInt(param[count++]);
		head_ = JInteger.ParseInt(param[count++]);
		hair_ = JInteger.ParseInt(param[count++]);
		boushi_ = JInteger.ParseInt(param[count++]);
		shippo_ = JInteger.ParseInt(param[count++]);
	}
}

}
