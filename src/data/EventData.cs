using main;

namespace data
{
/// <summary>
/// イベント
/// </summary>
public class EventData
{
	/// <summary>
	/// スクリプトを読む
	/// 一行は [コマンド, 条件コード, 引数...]。行は "/"、値は "," で区切る（例 "0,40,100/0,50,2,10"）。
	/// </summary>
	public static int[][] ReadScript(string src)
	{
		return AppData.GetInt2Array(src);
	}
}

}
