namespace cfg
{
	/// <summary>
	/// ビルド設定
	/// </summary>
	public static class MyConfig
	{
		public static bool DEBUG = false;
	}
}
