namespace form
{
	/// <summary>
	/// ポップアップダイアログ（_draw2 以外の部分）
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		public string text_;

		/// <summary>
		/// テキストを表示し、タップで閉じるダイアログ
		/// </summary>
		public static SubForm MakeDialog(string text)
		{
			SubForm form = new SubForm();
			form.text_ = text;
			return form;
		}
	}
}
