/*
 * Holds one guidance-text row: an explanation and two condition scripts, one for becoming found
 * and one for being finished, both parsed by EventData.ReadScript. state_ moves through the STATE_
 * constants and is the only field that is saved and restored.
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
/// 誘導テキスト
/// </summary>
public class YuudouTextData:BaseData
{
	public static AppData apdat_;
	public string explain_;
	public int[][] findTermScript_;
	public int[][] finishTermScript_;
	/// <summary>
	/// The progression order is unfound, found, finished.
	/// </summary>
	public const int STATE_UNFINDED		= 0;
	public const int STATE_FINDED		= 1;
	public const int STATE_FINISHED		= 2;
	public int state_;

	public const int ID_00								= 0;
	public const int ID_01								= 1;
	public const int ID_02								= 2;
	public const int ID_03								= 3;
	public const int ID_04								= 4;
	public const int ID_05								= 5;
	public const int ID_06								= 6;
	public const int ID_07								= 7;
	public const int ID_10								= 10;
	public const int ID_11								= 11;
	public const int ID_12								= 12;
	public const int ID_13								= 13;
	public const int ID_14								= 14;
	public const int ID_15								= 15;

	/// <summary>
	/// Bit flags held in flag_, which is column 4 of the row.
	/// </summary>
	public const int FLAG_INIT			= 1 << 0;
	public const int FLAG_KURIKAESU		= 1 << 1;

	/// <summary>
	/// Constructor
	/// </summary>
	public YuudouTextData(){}

	/// <summary>
	/// Constructor
	/// </summary>
	public YuudouTextData(string src){
		// There is no id argument; id_ is taken from column 0 of the row.
		Load(src);
	}

	/// <summary>
	/// ニューゲーム
	/// </summary>
	public void NewGame()
	{
		// Always returns to unfound; FLAG_INIT is not consulted here.
		ChangeState(STATE_UNFINDED);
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
		explain_ = param[count++];
		findTermScript_ = EventData.ReadScript(param[count++]);
		finishTermScript_ = EventData.ReadScript(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
	}

	/// <summary>
	/// ステート変更
	/// </summary>
	public void ChangeState(int state)
	{
		state_ = state;
	}

	/// <summary>
	/// セーブする
	/// </summary>
	public void Serialize(OutputStream os)
	{
		// Stored as a 16-bit value, so Deserialize must read the same width at the same stream
		// position.
		StreamUtil.WriteShort(os, (short)state_);
	}
	
	/// <summary>
	/// ロードする
	/// </summary>
	public void Deserialize(InputStream stream)
	{
		state_ = StreamUtil.ReadShort(stream);
	}

}

}
