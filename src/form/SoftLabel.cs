/*
 * Soft-key label kinds and their texts. Only NONE has a text, and MAX marks an unset slot.
 */
using System.Collections.Generic;

namespace form
{
	/// <summary>
	/// ソフトキーのラベル
	/// </summary>
	public class SoftLabel
	{
		// ラベルの種類。MAX は「未設定」
		public enum SOFT {
			NONE,
			MAX,
		};

		public static Dictionary<SOFT, string> softLabels_ = new Dictionary<SOFT, string>() {
			{ SOFT.NONE, "" },
		};
	}
}
