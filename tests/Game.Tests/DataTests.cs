/*
 * Loads the tables from the records folder of the build output into the shared AppData and starts
 * a new game before each test, then checks what the data classes compute from the tables, a
 * learned skill's level and its upgrades. The tests cover a save and load round trip, skill values
 * and texts, the variant a skill refers to, the fusion rate, traits and fortunes, achievement
 * texts and progress, and the start states of the other tables. Because AppData is a singleton
 * shared by the "app" collection, the constructor's LoadTables and NewGame are what give each test
 * its starting point.
 */
using System;
using System.IO;
using data;
using game;
using main;
using Xunit;

namespace Game.Tests
{
	/// <summary>The data tables as the app joins them: loaded from record 1 (res/), new game, save and load, computed.</summary>
	[Collection("app")]
	public class DataTests
	{
		private readonly AppData app_;

		public DataTests()
		{
			kairo.unity.io.RecordStore.Folder = Path.Combine(AppContext.BaseDirectory, "records");
			app_ = AppData.GetInstance();
			app_.LoadTables();
			app_.NewGame();
		}

		/// <summary>
		/// Appends the skill and its info to the human's two vectors together, so they stay the
		/// same length, index for index.
		/// </summary>
		private static SkillInfo Learn(Human human, SkillData skill, int level)
		{
			SkillInfo info = new SkillInfo() { level_ = level };
			human.skill_.AddElement(skill);
			human.skillInfo_.AddElement(info);
			return info;
		}

		/// <summary>
		/// WriteTables writes through the java.io wrapper into memory; the bytes are compared
		/// directly, so two saves of the same state must match exactly.
		/// </summary>
		private static byte[] Save(AppData app)
		{
			MemoryStream ms = new MemoryStream();
			app.WriteTables(new java.io.OutputStream(ms));
			return ms.ToArray();
		}

		[Fact]
		public void NewGameThenSaveAndLoadKeepsTheStates()
		{
			// After NewGame the first skill starts found and marked new, the second unfound and
			// not new.
			SkillData found = app_.skillData_[0], hidden = app_.skillData_[1];
			Assert.Equal(SkillData.STATE_FINDED, found.state_);
			Assert.True(found.new_);
			Assert.Equal(SkillData.STATE_UNFINDED, hidden.state_);
			Assert.False(hidden.new_);

			found.new_ = false;
			hidden.ChangeState(SkillData.STATE_FINDED);
			app_.zissekiData_[0].ChangeState(ZissekiData.STATE_CLEAR);
			app_.yuudouTextData_[1].ChangeState(YuudouTextData.STATE_FINISHED);
			app_.equipData_[2].zukan_ = true;
			// The states changed above, including the cleared new_ flag on the found skill, are
			// what the reload must bring back.
			byte[] saved = Save(app_);

			// NewGame puts these rows back to their start states, so the checks after ReadTables
			// can only pass if the bytes restored them.
			app_.NewGame();
			Assert.Equal(YuudouTextData.STATE_UNFINDED, app_.yuudouTextData_[1].state_);
			Assert.True(app_.zissekiData_[0].new_);
			app_.ReadTables(new java.io.InputStream(new MemoryStream(saved)));

			Assert.Equal(SkillData.STATE_FINDED, found.state_);
			Assert.False(found.new_);
			Assert.Equal(SkillData.STATE_FINDED, hidden.state_);
			Assert.True(hidden.new_);
			Assert.Equal(ZissekiData.STATE_CLEAR, app_.zissekiData_[0].state_);
			Assert.False(app_.zissekiData_[0].new_);
			Assert.Equal(YuudouTextData.STATE_FINISHED, app_.yuudouTextData_[1].state_);
			Assert.Equal(1, EquipData.GetZitenNum());
			// Saving again gives the same bytes, so reading and writing lose nothing.
			Assert.Equal(saved, Save(app_));
		}

		[Fact]
		public void SkillValuesFollowTableLevelAndUpgrade()
		{
			Human me = app_.GetMyHuman();
			SkillData slash = app_.skillData_[0], fire = app_.skillData_[1], arrows = app_.skillData_[3];
			SkillData snipe = app_.skillData_[4], song = app_.skillData_[5];
			// With a null human the values come straight from the table row, with no level or
			// upgrade applied.
			Assert.Equal(100, slash.GetIryoku(null));
			Assert.Equal(3, arrows.GetKougekiKaisuu(me));
			Assert.Equal(20, fire.GetJyoutaiIjyouKakuritsu(null));
			Assert.Equal(0, slash.GetJyoutaiIjyouKakuritsu(null));
			Assert.Equal(15, snipe.GetCriticalKakuritsuBonus(null));

			SkillInfo slashInfo = Learn(me, slash, 3);
			Learn(me, fire, 2);
			Learn(me, snipe, 5);
			SkillInfo songInfo = Learn(me, song, 1);
			// Below max level the step is bonusValue * max / (max - 1), truncated: 3 * 5 / 4 = 3.
			Assert.Equal(106, slash.GetIryoku(me));
			// Fire at level 2 is one step above its table value of 20.
			Assert.Equal(22, fire.GetJyoutaiIjyouKakuritsu(me));
			Assert.Equal(25, snipe.GetCriticalKakuritsuBonus(me));
			Assert.Equal(100, song.GetKoukaFrame(me));
			songInfo.level_ = 3;
			Assert.Equal(150, song.GetKoukaFrame(me));
			slashInfo.level_ = 5;
			// At the last level the bonus is bonusValue * max = 3 * 5 = 15 rather than four steps
			// of 3, so 100 + 15 = 115.
			Assert.Equal(115, slash.GetIryoku(me));

			slashInfo.custmized_ = true;
			slashInfo.custmizedIryoku_ = 140;
			slashInfo.custmizedSp_ = 9;
			slashInfo.custmizedKougekiTaisyou_ = SkillData.TAISYOU_SYUUI;
			slashInfo.custmizedKougekiKaisuu_ = 2;
			slashInfo.custmizedZokusei_ = 3;
			// Once custmized_ is set the one-argument getters return the upgraded values; passing
			// false skips the upgrade and gives the level value, as with 115, 5 and 0 below.
			Assert.Equal(140, slash.GetIryoku(me));
			Assert.Equal(115, slash.GetIryoku(me, false));
			Assert.Equal(9, slash.GetSp(me));
			Assert.Equal(5, slash.GetSp(me, false));
			Assert.Equal(SkillData.TAISYOU_SYUUI, slash.GetKougekiTaisyou(me));
			slashInfo.custmizedKougekiTaisyou_ = SkillData.TAISYOU_ZIBUN_PET_FRIEND;
			Assert.Equal("自分と自分のペットとフレンド", SkillData.TAISYOU_NAME[slash.GetKougekiTaisyou(me)]);
			Assert.Equal(2, slash.GetKougekiKaisuu(me));
			Assert.Equal(3, slash.GetZokusei(me));
			Assert.Equal(0, slash.GetZokusei(me, false));
		}

		[Fact]
		public void SkillTextsAreFilled()
		{
			Human me = app_.GetMyHuman();
			SkillData slash = app_.skillData_[0], fire = app_.skillData_[1], hp = app_.skillData_[2];
			SkillData snipe = app_.skillData_[4], song = app_.skillData_[5];
			SkillInfo fireInfo = Learn(me, fire, 2);
			Learn(me, song, 1);
			Learn(me, slash, 4);
			// Level 2 gives 22% as in the value test; with both flags true only the effect name is
			// left.
			Assert.Equal("やけど(22%)", SkillData.GetJyoutaiIjyouText(me, fire));
			Assert.Equal("やけど", SkillData.GetJyoutaiIjyouText(me, fire, true, true));
			Assert.Equal("ｸﾘﾃｨｶﾙ(15%)", SkillData.GetCriticalKakuritsuBonusText(null, snipe));
			// A skill with no critical bonus gives an empty text rather than a zero percent.
			Assert.Equal("", SkillData.GetCriticalKakuritsuBonusText(null, slash));

			Assert.Equal("矢を3回放つ", app_.skillData_[3].GetExplain(me, true));
			Assert.Equal("炎で攻撃し、22%でやけどにする", fire.GetExplain(me, true));
			Assert.Equal("5秒間まもりが上がる", song.GetExplain(me, true));
			Assert.Equal("ｸﾘﾃｨｶﾙ率+15%", snipe.GetExplain(null, true));

			// Level 0 gives the learn prompt; higher levels give the current value and the next
			// one.
			Assert.Contains("スラッシュ</co>を\n習得しますか", slash.GetLevelUpExplain(0));
			Assert.Contains("HP</co>がアップします。\n<co=25,85,255>+12　⇒　+16", hp.GetLevelUpExplain(3));
			// Level 4 of 5: 100 + 3 * 3 now, 100 + 3 * 5 at the last level.
			Assert.Contains("109　⇒　115", slash.GetLevelUpExplain(4));
			fireInfo.level_ = 4;
			// Fire at level 4 is 20 plus three steps of 2, and 20 + 2 * 5 = 30 at the last level,
			// the same rule as slash.
			Assert.Contains("26　⇒　30", fire.GetLevelUpExplain(4));

			// An upgrade adds its own status effect and chance, and its own critical bonus.
			fireInfo.custmized_ = true;
			fireInfo.custmizedJyoutaiIjyou_ = SkillData.KOUKATYPE_MAHI;
			fireInfo.custmizedJyoutaiIjyouKakuritsu_ = 30;
			fireInfo.custmizedCriticalKakuritsuBonus_ = 12;
			// The upgrade's chance of 30 is shown for the burn as well, so it takes the place of
			// the level's 26, which comes back only when false skips the upgrade.
			Assert.Equal("やけど(30%),麻痺(30%)", SkillData.GetJyoutaiIjyouText(me, fire));
			Assert.Equal("やけど(26%)", SkillData.GetJyoutaiIjyouText(me, fire, false));
			Assert.Equal("ｸﾘﾃｨｶﾙ(12%)", SkillData.GetCriticalKakuritsuBonusText(me, fire));
		}

		[Theory]
		// skill, weapon (-1 none), upgrade bits, mine => variant
		[InlineData(0, -1, 0, true, 0)]
		[InlineData(0, 1, 0, true, 3)]        // the bow variant
		[InlineData(0, 0, 0, true, 0)]        // no sword variant
		[InlineData(0, 0, 1 << 4, true, 4)]   // sniping upgrade through the sword row of the upgrade table
		[InlineData(0, 0, 1 << 4 | 1, true, 4)] // first set bit in table order wins
		[InlineData(0, 0, 1, true, 3)]
		[InlineData(0, 1, 1 << 4, true, 3)]   // no upgrade row for the bow: the weapon decides
		[InlineData(0, 0, 1 << 4, false, 0)]  // another human's upgrades are not looked up
		[InlineData(1, -1, 1 << 3, true, 5)]  // magic: the row of the skill's element
		public void RefSkillPicksTheVariant(int skill, int weapon, int bits, bool mine, int expected)
		{
			// A human other than the player's own, so its upgrade bits must be ignored.
			Human human = mine ? app_.GetMyHuman() : new Human();
			SkillData data = app_.skillData_[skill];
			SkillInfo info = Learn(human, data, 1);
			info.custmized_ = bits != 0;
			info.custmizedTypeFlag_ = bits;
			if (weapon >= 0) {
				// The weapon is built from an equipment row; without it the human has no weapon
				// for the lookup.
				human.buki_ = new Buki(app_.equipData_[weapon]);
			}
			Assert.Same(app_.skillData_[expected], data.GetRefSkill(human));
			// A human that has not learned the skill always gets the skill itself back.
			Assert.Same(data, data.GetRefSkill(new Human()));
		}

		[Theory]
		[InlineData(3, 0, 1, 1, 80)]  // 80 - 20 + 10 same character + 10 both enabled
		[InlineData(2, 0, 1, 0, 80)]  // 80 - 10 + 10, the second has not learned it
		[InlineData(0, 1, 1, 1, 90)]  // other characters: 80 + 10
		[InlineData(0, 0, 0, 1, 90)]  // the first has not learned it
		public void GouseiSeikouritsuFollowsItsRule(int num, int chara2, int level1, int level2, int expected)
		{
			SkillData skill = app_.skillData_[0];
			Human h1 = new Human(), h2 = new Human() { characterIndex_ = chara2 };
			// The first human learns another skill first, so the tested skill sits at index 1 of
			// its vectors rather than at 0.
			Learn(h1, app_.skillData_[2], 1);
			Learn(h1, skill, level1);
			if (level2 > 0) {
				Learn(h2, skill, level2);
			}
			java.util.Vector oya = new java.util.Vector();
			oya.AddElement(h1);
			oya.AddElement(h2);
			Assert.Equal(expected, skill.GetGouseiSeikouritsu(oya, num));
		}

		[Fact]
		public void TraitsAndFortunesGiveTheirValues()
		{
			TokutyouData brave = app_.tokutyouData_[1];
			// Trait 1 raises strength by 15 at a base of 50, leaves defence at 0, and gives only
			// the damage-up effect.
			Assert.Equal(15, brave.GetParam(Character.PARAM_TIKARA, 50));
			Assert.Equal(3, app_.tokutyouData_[3].GetParam(Character.PARAM_MAHOU, 50));
			Assert.Equal(0, brave.GetParam(Character.PARAM_MAMORI, 50));
			Assert.Equal(10, brave.GetKoukaValue(TokutyouData.KOUKA_DAMAGE_UP));
			Assert.Equal(0, brave.GetKoukaValue(TokutyouData.KOUKA_TOBIDOUGU));
			// The pet personality list keeps rows 0, 1 and 3 and leaves row 2 out.
			var pets = TokutyouData.GetMonsterSeikakuList();
			Assert.Equal(new[] { 0, 1, 3 }, new[] { pets.ElementAt(0).id_, pets.ElementAt(1).id_, pets.ElementAt(2).id_ });
			Assert.Equal(3, pets.Size());

			UranaiData money = app_.uranaiData_[0];
			// A fortune's value depends on both its rank and the result of the reading.
			Assert.Equal(5, money.GetKoukaValue(UranaiData.URANAI_BRONZE, UranaiData.URANAI_BIMYOU));
			Assert.Equal(40, money.GetKoukaValue(UranaiData.URANAI_SILVER, UranaiData.URANAI_DAISEIKOU));
			Assert.Equal(40, money.GetKoukaValue(UranaiData.URANAI_GOLD, UranaiData.URANAI_HUTSUU));
		}

		[Fact]
		public void AchievementsTellTheirTermsAndProgress()
		{
			ZissekiData[] z = app_.zissekiData_;
			Assert.Equal(ZissekiData.STATE_FINDED, z[0].state_);
			Assert.Equal(ZissekiData.STATE_UNFINDED, z[4].state_);
			Assert.True(z[4].new_);

			Assert.Equal("倒した敵の数", z[0].GetExplainText());
			Assert.Equal("せんしのLv", z[3].GetExplainText());
			Assert.Equal("はじめての実績のあと、お金を拾う", z[4].GetExplainText());
			// GetTermText appends the unit, and with true gives the bare figure; large figures get
			// thousands separators, as with "10,000".
			Assert.Equal("10体", z[0].GetTermText());
			Assert.Equal("Lv.5", z[3].GetTermText());
			Assert.Equal("5", z[3].GetTermText(true));
			// An achievement with no counter has no term text.
			Assert.Equal("", z[4].GetTermText());
			Assert.Equal("10,000", z[6].GetTermText(true));

			app_.save_.ints[38] = 7;
			// Two building entries give the count of 2 shown for achievement 1.
			app_.scene_.buildings_.AddElement(new[] { 0, 0, 5, 1 });
			app_.scene_.buildings_.AddElement(new[] { 0, 0, 3, 2 });
			app_.GetMyHuman().jobLevel_[0] = 4;
			app_.equipData_[1].zukan_ = true;
			app_.save_.ints[60] = 1234;
			Assert.Equal("7体", z[0].GetGenzaiText());
			Assert.Equal("2ｺ", z[1].GetGenzaiText());
			Assert.Equal("Lv.4", z[3].GetGenzaiText());
			Assert.Equal("1個", z[5].GetGenzaiText());
			Assert.Equal("1234", z[6].GetGenzaiText());

			// Code 2 has no counter: the whole clear script decides (achievement 0 cleared, money >= 1000).
			Assert.Equal("未達成", z[4].GetGenzaiText());
			z[0].ChangeState(ZissekiData.STATE_CLEAR);
			Assert.Equal("達成", z[4].GetGenzaiText());
			app_.save_.ints[60] = 999;
			Assert.Equal("未達成", z[4].GetGenzaiText());
		}

		[Fact]
		public void OtherTablesLoadAndStartAsWritten()
		{
			// Row 0 of the visit animations is null, and the rows that follow start as the table
			// sets them.
			Assert.Null(app_.visitAnimeData_[0]);
			Assert.Equal(VisitAnimeData.STATE_FINDED, app_.visitAnimeData_[2].state_);
			Assert.Equal(VisitAnimeData.STATE_UNFINDED, app_.visitAnimeData_[3].state_);
			Assert.Equal(new[] { 0, 1 }, app_.visitAnimeData_[1].fukidashi_);
			Assert.Empty(app_.visitAnimeData_[3].fukidashi_);
			// Each refSkill_ row is a pair of ints, and a row may hold -1.
			Assert.Equal(new[] { new[] { -1, 0 }, new[] { 4, 4 }, new[] { 0, 3 } }, app_.skillKaizouData_[0].refSkill_);
			Assert.Equal(new[] { 1, 2 }, app_.takarabakoEquipData_[1].equip_);
			Assert.Equal(YuudouTextData.STATE_UNFINDED, app_.yuudouTextData_[0].state_);
			Assert.Equal(new[] { new[] { 0, 41, 1 } }, app_.yuudouTextData_[0].finishTermScript_);
			Assert.Empty(app_.yuudouTextData_[0].findTermScript_);
		}
	}
}
