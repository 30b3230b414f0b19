/*
 * Wraps one equip table entry as a weapon that Human draws.
 */
namespace game
{
	/// <summary>
	/// 武器
	/// </summary>
	public class Buki
	{
		public data.EquipData equipData_;

		public Buki(data.EquipData equipData)
		{
			equipData_ = equipData;
		}
	}
}
