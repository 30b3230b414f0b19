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
/// 服装（顔）
/// </summary>
public class HeadData
{
	public int seb_;

	/// <summary>
	/// Constructor
	/// </summary>
	public HeadData(string src){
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
