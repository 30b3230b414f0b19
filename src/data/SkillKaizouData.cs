/*
 * Parses one tab-separated row of skill-modification data into an id, three integer fields, a
 * two-dimensional reference table and a flag word. Unlike most sibling data classes, the id comes
 * only from the row itself.
 */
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
/// スキル改造
/// </summary>
public class SkillKaizouData:BaseData
{
	public static AppData apdat_;

	public int type_;
	public int bukiType_;
	public int zokusei_;
	// 参照スキル
	public int[][] refSkill_;

	/// <summary>
	/// Constructor
	/// </summary>
	public SkillKaizouData(){}

	/// <summary>
	/// Constructor
	/// </summary>
	public SkillKaizouData(string src){
		Load(src);
	}

	/// <summary>
	/// ニューゲーム
	/// </summary>
	public void NewGame()
	{
	}

	/// <summary>
	/// ロードする
	/// </summary>
	public void Load(string src)
	{
		if(apdat_ == null){
			apdat_ = AppData.GetInstance();
		}
		
		int count = 0;
		// Columns are consumed strictly in order through count, so a row with fewer than six
		// columns throws when it is indexed.
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		type_ = JInteger.ParseInt(param[count++]);
		bukiType_ = JInteger.ParseInt(param[count++]);
		zokusei_ = JInteger.ParseInt(param[count++]);
		refSkill_ = AppData.GetInt2Array(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
	}
}

}
