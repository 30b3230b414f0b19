/*
 * Draws the full ToString text of the exception passed to the constructor at the top-left corner.
 */
using System;
using kairo.unity.ui;
using kairo.unity.form;

namespace system.form
{
	/// <summary>
	/// 例外表示フォーム（エラー時にキー 2048 を押していると開く）
	/// </summary>
	public class SpForm : FormBase
	{
		private Exception e_;

		public SpForm(Exception e)
		{
			e_ = e;
		}

		public override void Draw(Graphics g)
		{
			g.DrawString(e_.ToString(), 0, 0);
		}
	}
}
