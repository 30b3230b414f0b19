// Stand-in for the in-house framework's language tables (kairo.unity.util.Language): the device
// language, the text table that LT translates through and the soft-label table. A working replacement.
namespace kairo.unity.util
{
	public static class Language
	{
		/// <summary>The text table: each row is key, translation.</summary>
		public static string[][] textTable_;
		/// <summary>The soft-label table: each row is key, label.</summary>
		public static string[][] softLabelTable_;

		/// <summary>The device language.</summary>
		public static string Get() { return "ja"; }

		public static void SetTextTable(string[][] table) { textTable_ = table; }
		public static void SetSoftLabelTable(string[][] table) { softLabelTable_ = table; }

		/// <summary>The translation of the key (the key itself when the table has no row for it), its &lt;0&gt;, &lt;1&gt;, ... filled from the tab-separated values.</summary>
		public static string LT(string key, string values)
		{
			string text = key;
			if (textTable_ != null)
			{
				foreach (string[] row in textTable_)
				{
					if (row.Length > 1 && row[0] == key) { text = row[1]; break; }
				}
			}
			return values.Length > 0 ? StringUtil.Replace(text, values) : text;
		}
	}
}
