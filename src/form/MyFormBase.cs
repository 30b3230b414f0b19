using kairo.unity.form;

namespace form
{
	/// <summary>
	/// このアプリのフォームの基底
	/// </summary>
	public class MyFormBase : FormBase
	{
	}
}
