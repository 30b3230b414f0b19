/*
 * Keeps one human's state for one skill, where level_ zero means not learned and
 * Human.IsEnableSkill tests level_ above zero. Human keeps these in the same order as its learned
 * skills.
 */
namespace game
{
	/// <summary>
	/// ヒューマンごとのスキル情報（レベルと改造の値）
	/// </summary>
	public class SkillInfo
	{
		// 0 は未習得
		public int level_;

		// 改造済みなら custmized* が表の値に代わる
		public bool custmized_;
		public int custmizedIryoku_;
		public int custmizedSp_;
		public int custmizedKougekiTaisyou_;
		public int custmizedKougekiKaisuu_;
		public int custmizedZokusei_;
		public int custmizedJyoutaiIjyouKakuritsu_;
		public int custmizedCriticalKakuritsuBonus_;
		// 追加の状態異常（SkillData.KOUKATYPE_*）、-1 はなし
		public int custmizedJyoutaiIjyou_ = -1;
		// 改造の種類のビット（1 << SkillData.KAIZOU_TYPE_*）
		public int custmizedTypeFlag_;
	}
}
