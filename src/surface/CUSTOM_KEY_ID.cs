namespace surface
{
	/// <summary>
	/// 独自キーのID（OnHold の独自キー版で使う）
	/// </summary>
	public enum CUSTOM_KEY_ID {
	};
}
