using System;
using java;
using java.lang;
using java.util;
using java.io;
using bririlin.unity.util;
using main;

namespace data
{
/// <summary>
/// ガチャ（服装の組み合わせ）
/// </summary>
public class GatyaData
{
	/// <summary>
	/// AppData の各服装テーブルの添字。-1 はなし
	/// </summary>
	public int body_;
	public int head_;
	public int hair_;
	public int boushi_;
	public int shippo_;

	/// <summary>
	/// Constructor
	/// </summary>
	public GatyaData(string src){
		Load(src);
	}

	/// <summary>
	/// ロードする
	/// </summary>
	public void Load(string src)
	{
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		body_ = JInteger.ParseInt(param[count++]);
		head_ = JInteger.ParseInt(param[count++]);
		hair_ = JInteger.ParseInt(param[count++]);
		boushi_ = JInteger.ParseInt(param[count++]);
		shippo_ = JInteger.ParseInt(param[count++]);
	}
}

}
