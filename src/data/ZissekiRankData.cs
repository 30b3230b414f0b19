/*
 * Achievement rank rows are parsed from tab-separated text. The static helpers use AppData's
 * achievement table and rank table together. The number of cleared achievements is compared with
 * each row's required count to find the current row. The rank, the max-rank test and the count
 * still needed all derive from that row. Per-category counts filter the achievement table by type
 * and a minimum state.
 */
using java.lang;
using bririlin.unity.util;
using main;

namespace data
{
/// <summary>
/// 実績ランク
/// </summary>
public class ZissekiRankData:BaseData
{
	public int rank_;
	// このランクになるのに必要な達成数
	public int num_;
	// 達成報酬
	public string explain_;

	/// <summary>
	/// Constructor（列: ID, ランク, 必要な達成数, 達成報酬。ID の順にランクが上がる）
	/// </summary>
	public ZissekiRankData(string src){
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		rank_ = JInteger.ParseInt(param[count++]);
		num_ = JInteger.ParseInt(param[count++]);
		explain_ = param[count++];
	}

	/// <summary>
	/// 達成した実績の数
	/// </summary>
	public static int GetTotalZissekiNum()
	{
		int num = 0;
		ZissekiData[] zisseki = AppData.GetInstance().zissekiData_;
		for(int i = 0; i < zisseki.Length; i++){
			// Any state at or above STATE_CLEAR counts as cleared.
			if(zisseki[i] != null && zisseki[i].state_ >= ZissekiData.STATE_CLEAR){
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// 今のランクのテーブル上の位置（必要数を満たす最後の行）
	/// </summary>
	private static int GetRankIndex()
	{
		ZissekiRankData[] rank = AppData.GetInstance().zissekiRankData_;
		int total = GetTotalZissekiNum();
		// Starts at row 0, so a total below every requirement still yields the first row.
		int index = 0;
		// The loop keeps the last passing row, which relies on num_ rising through the table. For
		// example, rows needing 0, 5, 12 with a total of 7 give index 1.
		for(int i = 0; i < rank.Length; i++){
			if(total >= rank[i].num_){
				index = i;
			}
		}
		return index;
	}

	public static ZissekiRankData GetZissekiRankData()
	{
		return AppData.GetInstance().zissekiRankData_[GetRankIndex()];
	}

	public static int GetZissekiRank()
	{
		return GetZissekiRankData().rank_;
	}

	public static bool IsMaxRank()
	{
		// True only when the last table row is the current one.
		return GetRankIndex() == AppData.GetInstance().zissekiRankData_.Length - 1;
	}

	/// <summary>
	/// 次のランクまでの数（最高ランクでは呼ばない）
	/// </summary>
	public static int GetZissekiNumNokori()
	{
		// With rows needing 0, 5, 12 and 7 cleared, index is 1 and the result is 12 - 7 = 5. At
		// the last row, index + 1 falls outside the table.
		return AppData.GetInstance().zissekiRankData_[GetRankIndex() + 1].num_ - GetTotalZissekiNum();
	}

	/// <summary>
	/// カテゴリの達成数
	/// </summary>
	public static int GetTasseiNum(int category)
	{
		return GetNum(category, ZissekiData.STATE_CLEAR);
	}

	/// <summary>
	/// カテゴリの発見数（達成済みも含む）
	/// </summary>
	public static int GetFindNum(int category)
	{
		return GetNum(category, ZissekiData.STATE_FINDED);
	}

	private static int GetNum(int category, int state)
	{
		int num = 0;
		ZissekiData[] zisseki = AppData.GetInstance().zissekiData_;
		for(int i = 0; i < zisseki.Length; i++){
			// Uses a minimum state, so every entry in a higher state is also counted.
			if(zisseki[i] != null && zisseki[i].type_ == category && zisseki[i].state_ >= state){
				num++;
			}
		}
		return num;
	}
}

}
