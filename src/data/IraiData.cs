using java.lang;
using bririlin.unity.util;
using main;

namespace data
{
/// <summary>
/// ギルド依頼
/// </summary>
public class IraiData:BaseData
{
	/// <summary>
	/// 依頼一覧のタブ名。0 と 1 と 2 にはアイコンがつく
	/// </summary>
	public static	readonly string[] CATEGORY_NAME	 =
		{
		"納品",
		"討伐",
		"受注中",
		"その他",
		};

	public string name_;
	public int chara_;
	public int[][] clearTermScript_;
	// 報酬 [n][0] 種類（0 アイテム 1 装備 2 服装 3 チケット 4 ハート）、[n][1] ID か数
	public int[][] housyuu_;
	public int state_;
	public bool jutaku_;
	public bool new_;
	// 条件ごとの進み具合（討伐数）
	public int[] num_;

	/// <summary>
	/// 条件の種類（clearTermScript_[i][1]）。
	/// 他は AppData.CheckTermScript の条件
	/// </summary>
	public const int TERM_ITEM				= 40;	// アイテム納品 [2] アイテム [3] 数
	public const int TERM_MONSTER			= 60;	// モンスター討伐 [2] キャラ [3] レベル [4] 数
	public const int TERM_MONSTER_LEVEL		= 67;	// Lv以上のモンスター討伐 [2] レベル [3] 数

	// 同時に受けられる依頼の数
	public const int JUTYUU_MAX = 5;

	/// <summary>
	/// Constructor（列: ID, 名前, キャラ, 条件スクリプト, 報酬 "種類,ID/…", フラグ）
	/// </summary>
	public IraiData(string src){
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		name_ = param[count++];
		chara_ = JInteger.ParseInt(param[count++]);
		clearTermScript_ = EventData.ReadScript(param[count++]);
		housyuu_ = AppData.GetInt2Array(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
		num_ = new int[clearTermScript_.Length];
	}

	/// <summary>
	/// 条件をすべて満たしているか
	/// </summary>
	public bool CheckTermScript(object option)
	{
		for(int i = 0; i < clearTermScript_.Length; i++){
			if(!CheckTermScript(clearTermScript_[i], option, i)){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// index 番目の条件を満たしているか
	/// </summary>
	public bool CheckTermScript(int[] term, object option, int index)
	{
		switch(term[1]){
		case TERM_ITEM:
			return AppData.GetInstance().itemData_[term[2]].GetStock() >= term[3];
		case TERM_MONSTER:
			return num_[index] >= term[4];
		case TERM_MONSTER_LEVEL:
			return num_[index] >= term[3];
		default:
			return AppData.GetInstance().CheckTermScript(new int[][] { term });
		}
	}

	/// <summary>
	/// 受注中の依頼の数
	/// </summary>
	public static int GetIraiJutyuuKensuu()
	{
		int num = 0;
		IraiData[] irai = AppData.GetInstance().iraiData_;
		for(int i = 0; i < irai.Length; i++){
			if(irai[i] != null && irai[i].jutaku_){
				num++;
			}
		}
		return num;
	}

	public static int GetIraiJutyuuKensuuMax()
	{
		return JUTYUU_MAX;
	}
}

}
