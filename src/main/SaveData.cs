/*
 * Holds a save as an int array and a string array, with the strings starting empty.
 */
namespace main
{
	/// <summary>
	/// セーブデータ（数値と文字列）
	/// </summary>
	public class SaveData
	{
		public int[] ints;
		public string[] strs;

		public SaveData(int intsNum, int strsNum)
		{
			ints = new int[intsNum];
			strs = new string[strsNum];
			for (int i = 0; i < strsNum; i++) {
				strs[i] = "";
			}
		}
	}
}
