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
/// 服装（帽子）
/// </summary>
public class BoushiData
{
	public int seb_;

	/// <summary>
	/// Constructor
	/// </summary>
	public BoushiData(string src){
		Load(src);
	}

	/// <summary>
	/// ロードする
	/// </summary>
	public void Load(string src)
	{
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		seb_ = JInteger.ParseInt(param[count++]);
	}
}

}
