/*
 * Holds one human's state: an index into AppData's character table, the learned skills with a
 * state list kept in the same order, an optional weapon, and a level for each job. The job level
 * array is sized from AppData's job table at construction, so the tables must be loaded before any
 * Human is made. Drawing goes through the character table entry, and Draw adds the weapon's equip
 * image above the body.
 */
using data;
using java.util;
using kairo.unity.ui;

namespace game
{
	/// <summary>
	/// ヒューマン
	/// </summary>
	public class Human
	{
		// キャラクター（AppData.characters_ の添字）
		public int characterIndex_;

		// 覚えたスキルと、同じ並びのスキル情報
		public Vector<SkillData> skill_ = new Vector<SkillData>();
		public Vector<SkillInfo> skillInfo_ = new Vector<SkillInfo>();

		// 装備している武器（なければ null）
		public Buki buki_;

		// 職業ごとのレベル（AppData.jobData_ の添字）
		public int[] jobLevel_;

		public Human()
		{
			jobLevel_ = new int[main.AppData.GetInstance().jobData_.Length];
		}

		/// <summary>
		/// スキル情報（覚えていなければ null）
		/// </summary>
		public SkillInfo GetSkillInfo(SkillData skill)
		{
			// IndexOf finds the skill's position in skill_, which is also its position in
			// skillInfo_.
			int index = skill_.IndexOf(skill);
			if (index < 0) {
				return null;
			}
			return skillInfo_.ElementAt(index);
		}

		/// <summary>
		/// スキルが使えるか（レベル 1 以上で習得済み）
		/// </summary>
		public bool IsEnableSkill(int index)
		{
			return skillInfo_.ElementAt(index).level_ > 0;
		}

		public data.Character GetCharacter()
		{
			return main.AppData.GetInstance().characters_[characterIndex_];
		}

		public int GetJobLevel(int job)
		{
			return jobLevel_[job];
		}

		/// <summary>
		/// 武器を持った姿を描画
		/// </summary>
		public void Draw(Graphics g, int x, int y, int motion, int frame)
		{
			DrawHuman(g, x, y, motion, frame);
			if (buki_ != null) {
				buki_.equipData_.Draw(g, x, y - EquipData.SIZE);
			}
		}

		/// <summary>
		/// 体だけを描画
		/// </summary>
		public void DrawHuman(Graphics g, int x, int y, int motion, int frame)
		{
			DrawHuman(g, x, y, motion, frame, 100, false);
		}

		public void DrawHuman(Graphics g, int x, int y, int motion, int frame, int scale, bool flip)
		{
			GetCharacter().Draw(g, x, y, motion, frame, scale, flip);
		}
	}
}
