/*
 * Describes one trait row, used either for pets or for equipment, parsed from a tab-separated
 * line. The row holds texts, a single bonus parameter, targeting and skill-timing choices, a
 * per-effect value table and a skill id. GetParam and GetKoukaValue read the parsed values for
 * callers, and GetMonsterSeikakuList walks the shared AppData table to collect the pet traits. The
 * static apdat_ handle is filled lazily by Load and is shared by every instance and by the static
 * list method.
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
/// 特徴
/// </summary>
public class TokutyouData:BaseData
{
	public static AppData apdat_;

	/// <summary>
	/// Names are indexed by nerauteki_, so their order must match the NERAUTEKI_ constants 0
	/// through 5.
	/// </summary>
	public static	readonly string[] NERAUTEKI_NAME	 =
		{
		"近くの敵",
		"強い敵",
		"弱い敵",
		"リーダーの敵",
		"自分を攻撃してくる敵",
		"弱点を狙える敵",
		};

	/// <summary>
	/// Indexed by skillTiming_, so the order must match the SKILL_TIMING_ constants 0 through 3.
	/// </summary>
	public static	readonly string[] SKILL_TIMING_NAME	 =
		{
		"おまかせ",
		"ガンガン使う",
		"強敵に使う",
		"弱い相手に使う",
		};
	
	public string name_;
	public int type_;
	public string explain_;
	/// <summary>
	/// Only the parameter identified by bonusParam_ receives bonusParamValue_; see GetParam.
	/// </summary>
	public int bonusParam_;
	public int bonusParamValue_;
	public int nerauteki_;
	public int skillTiming_;
	public int[] koukaValue_;
	public int skill_;

	public const int TYPE_PET 			= 0;
	public const int TYPE_SOUBI 		= 1;

	public const int NERAUTEKI_TIKAKU						= 0;
	public const int NERAUTEKI_TSUYOI						= 1;
	public const int NERAUTEKI_YOWAI						= 2;
	public const int NERAUTEKI_LEADER						= 3;
	public const int NERAUTEKI_KOUGEKISITEKURU_TEKI			= 4;
	public const int NERAUTEKI_JAKUTENNERAERU_TEKI			= 5;

	public const int SKILL_TIMING_OMAKASE					= 0;
	public const int SKILL_TIMING_GANGAN_TSUKAU				= 1;
	public const int SKILL_TIMING_KYOUTEKI_TSUKAU			= 2;
	public const int SKILL_TIMING_YOWAI_TSUKAU				= 3;

	/// <summary>
	/// KOUKA_ values are positions in koukaValue_, so the parsed array must be long enough for any
	/// index a caller passes.
	/// </summary>
	public const int KOUKA_JYAKUTEN_DAMAGE_UP				= 0;
	public const int KOUKA_SKILL_DAMAGE_UP					= 1;
	public const int KOUKA_DAMAGE_UP						= 2;
	public const int KOUKA_HIDAMAGE_UP						= 3;
	public const int KOUKA_HP_TAKAI_DAMAGE_UP				= 4;
	public const int KOUKA_HP_HIKUI_DAMAGE_UP				= 5;
	public const int KOUKA_LV_HIKUI_TEKI_DAMAGE_UP			= 6;
	public const int KOUKA_LV_TAKAI_TEKI_DAMAGE_UP			= 7;
	public const int KOUKA_KOUGEKI_KAIHI_SHIYASUI			= 8;
	public const int KOUKA_CRITICAL_UP						= 9;
	public const int KOUKA_SP_ZIDOU_KAIHUKU_SOKUDO_UP		= 10;
	public const int KOUKA_ZOKUSEI_TAISEI0					= 11;
	public const int KOUKA_ZOKUSEI_TAISEI1					= 12;
	public const int KOUKA_ZOKUSEI_TAISEI2					= 13;
	public const int KOUKA_ZOKUSEI_TAISEI3					= 14;
	public const int KOUKA_ZOKUSEI_TAISEI4					= 15;
	public const int KOUKA_ZOKUSEI_TAISEI5					= 16;
	public const int KOUKA_JYOUTAI_IJYOU_TAISEI				= 17;
	public const int KOUKA_JYOUTAI_IJYOU_BOOST				= 18;
	public const int KOUKA_DAMAGE_BURE						= 19;
	public const int KOUKA_HP_ZIDOU_KAIHUKU					= 20;
	public const int KOUKA_OTAKARA_HAKKEN_UP				= 21;
	public const int KOUKA_KEIKENCHI_SYUTOKU_UP				= 22;
	public const int KOUKA_RARE_BUKI_SYUTOKU_UP				= 23;
	public const int KOUKA_RARE_MONSTER_SYUTUGEN_UP			= 24;
	public const int KOUKA_ZOKUSEI_DAMAGE_UP0				= 25;
	public const int KOUKA_ZOKUSEI_DAMAGE_UP1				= 26;
	public const int KOUKA_ZOKUSEI_DAMAGE_UP2				= 27;
	public const int KOUKA_ZOKUSEI_DAMAGE_UP3				= 28;
	public const int KOUKA_ZOKUSEI_DAMAGE_UP4				= 29;
	public const int KOUKA_ZOKUSEI_DAMAGE_UP5				= 30;
	public const int KOUKA_TSUUJYOUKOUGEKI_OBIERU			= 31;
	public const int KOUKA_TSUUJYOUKOUGEKI_YARUKI_DOWN		= 32;
	public const int KOUKA_TSUUJYOUKOUGEKI_SYOUTEN			= 33;
	public const int KOUKA_TSUUJYOUKOUGEKI_TOUKETSU			= 34;
	public const int KOUKA_TSUUJYOUKOUGEKI_MAHI				= 35;
	public const int KOUKA_TSUUJYOUKOUGEKI_DOKU				= 36;
	public const int KOUKA_TSUUJYOUKOUGEKI_KURAYAMI			= 37;
	public const int KOUKA_TSUUJYOUKOUGEKI_IKARI			= 38;
	public const int KOUKA_TSUUJYOUKOUGEKI_YAKEDO			= 39;
	public const int KOUKA_SYUUI_KOUGEKI					= 40;
	public const int KOUKA_TOBIDOUGU						= 41;

	public const int FLAG_INIT_FIND			= 1 << 0;

	public const int ID_TOKUTYOU_NASHI		= 0;

	/// <summary>
	/// Constructor
	/// </summary>
	public TokutyouData(){}

	/// <summary>
	/// Constructor
	/// </summary>
	public TokutyouData(int id, string src){
		// Load reassigns id_ from column 0 of the row, so the value set here is replaced.
		id_ = id;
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
		// Eleven columns are read in fixed order. name_ and explain_ stay as raw strings, while
		// koukaValue_ is expanded by AppData.GetIntArray.
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		name_ = param[count++];
		type_ = JInteger.ParseInt(param[count++]);
		explain_ = param[count++];
		bonusParam_ = JInteger.ParseInt(param[count++]);
		bonusParamValue_ = JInteger.ParseInt(param[count++]);
		nerauteki_ = JInteger.ParseInt(param[count++]);
		skillTiming_ = JInteger.ParseInt(param[count++]);
		koukaValue_ = AppData.GetIntArray(param[count++]);
		skill_ = JInteger.ParseInt(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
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
	/// Returns a share of the bonus only when p is this trait's bonusParam_, and 0 otherwise.
	/// Example: bonusParamValue_ 15 and percent 50 give 15*50/100 = 7, because integer division
	/// truncates.
	/// </summary>
	public int GetParam(int p, int percent)
	{
		if(bonusParam_ != p){
			return 0;
		}
		return bonusParamValue_ * percent / 100;
	}

	/// <summary>
	/// There is no range check, so koukatype must be below koukaValue_.Length or the indexing
	/// throws.
	/// </summary>
	public int GetKoukaValue(int koukatype)
	{
		return koukaValue_[koukatype];
	}

	/// <summary>
	/// モンスター性格リストを取得
	/// </summary>
	public static Vector<TokutyouData> GetMonsterSeikakuList()
	{
		Vector<TokutyouData> vec = new Vector<TokutyouData>();
		// apdat_ is set only inside Load, so at least one TokutyouData must have been loaded
		// before this static call. Null slots in the table are skipped, and only TYPE_PET entries
		// are kept, in table order.
		for(int i = 0; i < apdat_.tokutyouData_.Length; i++){
			if(apdat_.tokutyouData_[i] == null){
				continue;
			}
			if(apdat_.tokutyouData_[i].type_ != TYPE_PET){  // モンスター性格じゃない
				continue;
			}
			
			vec.AddElement(apdat_.tokutyouData_[i]);
		}
		return vec;
	}
	
}

}
