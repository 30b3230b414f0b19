/*
 * Lazily creates one shared form stack. MyFormBase removes forms from it once their fade-out ends.
 */
using kairo.unity.form;

namespace form
{
	/// <summary>
	/// このアプリのフォームスタック
	/// </summary>
	public class FormManager : FormManagerBase
	{
		private static FormManager instance_;

		public static FormManager GetInstance()
		{
			if (instance_ == null) {
				instance_ = new FormManager();
			}
			return instance_;
		}
	}
}
