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
/// 町の特徴
/// </summary>
public class MachiTokutyouData
{
	public string name_;

	/// <summary>
	/// Constructor
	/// </summary>
	public MachiTokutyouData(string src){
		Load(src);
	}

	/// <summary>
	/// ロードする
	/// </summary>
	public void Load(string src)
	{
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		name_ = param[count++];
	}
}

}
