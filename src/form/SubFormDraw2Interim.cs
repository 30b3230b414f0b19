namespace form
{
	// 仮：SubForm.cs（_draw2）がビルドに入るまでの _draw2。どの種類も _draw3 に回す。
	// SubForm.cs を Game.csproj に戻すとき、このファイルを消すこと。
	public partial class SubForm
	{
		private void _draw2(kairo.unity.ui.Graphics g)
		{
			_draw3(g);
		}
	}
}
