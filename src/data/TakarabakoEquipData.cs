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
/// 宝箱装備
/// </summary>
public class TakarabakoEquipData:BaseData
{
	public static AppData apdat_;
	
	public int group_;
	public int[] equip_;
	public const int FLAG_INIT_FIND			= 1 << 0;

	/// <summary>
	/// Constructor
	/// </summary>
	public TakarabakoEquipData(){}

	/// <summary>
	/// Constructor
	/// </summary>
	public TakarabakoEquipData(int id, string src){
		id_ = id;
		// Load overwrites id_ with the row's first column, so the id argument is replaced.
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
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		group_ = JInteger.ParseInt(param[count++]);
		// No flag column is read, so flag_ keeps whatever BaseData starts it with.
		equip_ = AppData.GetIntArray(param[count++]);
	}
	
	/// <summary>
	/// セーブする
	/// </summary>
	public void Serialize(OutputStream os)
	{
	}
	
	/// <summary>
	/// ロードする
	/// </summary>
	public void Deserialize(InputStream stream)
	{
	}

}

}
