/*
 * Holds one visit-animation row parsed from a tab-separated line: scene, object, human and icon
 * ids, balloon ids, and a type and id for what follows. Its per-game found state starts as unfound
 * on NewGame and is promoted to found when the row carries FLAG_INIT_FIND. NewGame routes both of
 * these assignments through ChangeState.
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
/// 訪問アニメ
/// </summary>
public class VisitAnimeData:BaseData
{
	public static AppData apdat_;
	public int sebBack_;
	public int sebObject_;
	public int sebHuman_;
	public int icon_;
	public int[] fukidashi_;
	public int nextType_;
	public int nextId_;
	public const int STATE_UNFINDED		= 0;
	public const int STATE_FINDED		= 1;
	public int state_ = STATE_UNFINDED;
	
	/// <summary>
	/// Bit flags tested against flag_ through Check; each occupies its own bit, so they can be
	/// combined.
	/// </summary>
	public const int FLAG_INIT_FIND			= 1 << 0;
	public const int FLAG_USED				= 1 << 1;
	public const int FLAG_NARABERU			= 1 << 2;
	public const int FLAG_CONTINUE			= 1 << 3;

	public const int ID_SLEEP							= 1;
	public const int ID_SUWARU							= 2;
	public const int ID_KYOROKYORO						= 3;
	public const int ID_STAND							= 4;
	public const int ID_SIT								= 5;
	public const int ID_ODOROKU							= 6;
	public const int ID_YOROKOBU						= 7;
	public const int ID_BUKI							= 8;
	public const int ID_MAHOU							= 9;
	public const int ID_HATAKE							= 10;
	public const int ID_TEWOHURU						= 13;

	/// <summary>
	/// PARAMTYPE_NASHI is -1, so it cannot collide with the non-negative types.
	/// </summary>
	public const int PARAMTYPE_NASHI					= -1;
	public const int PARAMTYPE_MODEL					= 0;
	public const int PARAMTYPE_GROUP					= 1;

	/// <summary>
	/// Constructor
	/// </summary>
	public VisitAnimeData(){}

	/// <summary>
	/// Constructor
	/// </summary>
	public VisitAnimeData(int id, string src){
		id_ = id;
		Load(src);
	}

	/// <summary>
	/// ニューゲーム
	/// </summary>
	public void NewGame()
	{
		// Resetting first means an earlier game's found state never carries over; the flag check
		// then decides the starting state.
		ChangeState(STATE_UNFINDED);
		
		if(Check(FLAG_INIT_FIND)){
			ChangeState(STATE_FINDED);
		}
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
		sebBack_ = JInteger.ParseInt(param[count++]);
		sebObject_ = JInteger.ParseInt(param[count++]);
		sebHuman_ = JInteger.ParseInt(param[count++]);
		icon_ = JInteger.ParseInt(param[count++]);
		fukidashi_ = AppData.GetIntArray(param[count++]);
		// nextType_ and nextId_ are read as two separate columns after the balloon list.
		nextType_ = JInteger.ParseInt(param[count++]);
		nextId_ = JInteger.ParseInt(param[count++]);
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
	}
	
	/// <summary>
	/// ロードする
	/// </summary>
	public void Deserialize(InputStream stream)
	{
	}

	/// <summary>
	/// チップモデルを調べる
	/// </summary>
	public bool CheckNextChipModel(ChipModel model)
	{
		// Answers false for every model, regardless of the argument.
		return false;
	}

}

}
