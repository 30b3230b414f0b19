/*
 * Holds one fortune-telling row: display texts, plus an effect table and a ratio table for each of
 * the three ranks, all parsed from a tab-separated line. Static tables supply shared prompts, rank
 * and result labels, and per-rank costs, indexed by the URANAI_ rank and result constants.
 * GetKoukaValue combines a rank and a result into one effect value.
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
public class UranaiData:BaseData
{
	public static AppData apdat_;
	public string name_;
	public int type_;
	public string text1_;
	public string text2_;
	public string textBimyou_;
	public string textHutsuu_;
	public string textDaiseikou_;
	public int[] koukaBronze_;
	public int[] koukaSilver_;
	public int[] koukaGold_;
	public int[] ratioBronze_;
	public int[] ratioSilver_;
	public int[] ratioGold_;

	public static	readonly string[] TEXT	 =
		{
		"ウフフ\n占ってほしいのかしら",
		"どのランクで\n占いたいのかしら",
		"アブラミカタブラ\nペペロンチーノ\nモンジャヤキ",
		string.Empty,
		"もう一度占い直す？\n今回の結果はなくなるわよ",
		};

	/// <summary>
	/// Indexed by URANAI_BRONZE through URANAI_GOLD; the same index selects the cost in RANK_COST.
	/// </summary>
	public static	readonly string[] TEXT_RANK	 =
		{
		"ブロンズ",
		"シルバー",
		"ゴールド",
		};

	/// <summary>
	/// Indexed by URANAI_BIMYOU through URANAI_DAISEIKOU, the same values GetKoukaValue takes as
	/// kekka.
	/// </summary>
	public static	readonly string[] TEXT_KEKKA	 =
		{
		"微妙",
		"普通",
		"大成功",
		};

	public static	readonly int[] RANK_COST =
		{
		10,
		50,
		250,
		};
	
	public const int TYPE_0						= 0;
	public const int TYPE_1						= 1;
	public const int TYPE_2						= 2;
	public const int TYPE_3						= 3;
	public const int TYPE_4						= 4;

	public const int FLAG_INIT_FIND			= 1 << 0;
	public const int URANAI_BRONZE		= 0;
	public const int URANAI_SILVER		= 1;
	public const int URANAI_GOLD		= 2;

	public const int URANAI_BIMYOU		= 0;
	public const int URANAI_HUTSUU		= 1;
	public const int URANAI_DAISEIKOU	= 2;

	/// <summary>
	/// Constructor
	/// </summary>
	public UranaiData()
	{
	}

	/// <summary>
	/// Constructor
	/// </summary>
	public UranaiData(int id, string src)
	{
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
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		name_ = param[count++];
		type_ = JInteger.ParseInt(param[count++]);
		text1_ = param[count++];
		text2_ = param[count++];
		textBimyou_ = param[count++];
		textHutsuu_ = param[count++];
		textDaiseikou_ = param[count++];
		// Each kouka array is indexed by result, so it needs at least three entries for every
		// URANAI_ result constant to be readable.
		koukaBronze_ = AppData.GetIntArray(param[count++]);
		koukaSilver_ = AppData.GetIntArray(param[count++]);
		koukaGold_ = AppData.GetIntArray(param[count++]);
		ratioBronze_ = AppData.GetIntArray(param[count++]);
		ratioSilver_ = AppData.GetIntArray(param[count++]);
		ratioGold_ = AppData.GetIntArray(param[count++]);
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
	/// 【占いランクと結果から効果値を得る】
	/// @param rank ランク
	/// @param kekka 結果
	/// @return 効果値
	/// </summary>
	public int GetKoukaValue(int rank, int kekka)
	{
		// The rank picks one of the three arrays and kekka indexes into it. For example, rank
		// URANAI_SILVER with kekka URANAI_DAISEIKOU returns koukaSilver_[2]. Any other rank leaves
		// temp null, so the return line throws.
		int[] temp = null;
		if(rank == URANAI_BRONZE){
			temp = koukaBronze_;
		}
		else if(rank == URANAI_SILVER){
			temp = koukaSilver_;
		}
		else if(rank == URANAI_GOLD){
			temp = koukaGold_;
		}
		
		return temp[kekka];
	}
}

}
