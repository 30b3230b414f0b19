/*
 * Holds one skill's table values, parsed from a tab-separated row, plus its per-save discovery
 * state, and works out the values a given Human actually gets. Most getters look up that Human's
 * SkillInfo. With none they return the raw table value, and with a customized one (and kaizou
 * true) they return its stored override. Otherwise some add a level bonus built from bonusValue_
 * and bonusLevelMax_. Text helpers call these getters to fill numbered placeholders in display
 * strings, and only state_ and new_ go through Serialize and Deserialize.
 */
namespace data
{
	using main;

	using java.io;
	using java.util;

	using kairo.unity.util;

	using Human = game.Human;
	using SkillInfo = game.SkillInfo;

	/// <summary>
	/// One instance per skill row; Load sets id_ and flag_ on the base class.
	/// </summary>
	public class SkillData : BaseData
	{
		/// <summary>
		/// Values for state_; ChangeState treats the move into STATE_FINDED specially.
		/// </summary>
		public const int STATE_UNFINDED = 0;

		public const int STATE_FINDED = 1;


		/// <summary>
		/// Single-bit masks tested against flag_, which Load reads from the last column; NewGame
		/// checks FLAG_INIT_FIND.
		/// </summary>
		public const int FLAG_INIT_FIND = 1 << 0;
		public const int FLAG_INIT_ENABLE = 1 << 1;
		public const int FLAG_EFFECT_MUKI_KOUGEKIGAWA = 1 << 2;
		public const int FLAG_EFFECT_TAMA_IDOU_SHINAI = 1 << 3;
		public const int FLAG_AURA = 1 << 4;
		public const int FLAG_POPUP = 1 << 5;
		public const int FLAG_KAIZOU = 1 << 6;
		public const int FLAG_AUTO_RIYOU_SHINAI = 1 << 7;
		public const int FLAG_VISIBLE = 1 << 8;

		/// <summary>
		/// Shared by all skills and set lazily by the first Load call on any instance. GetRefSkill
		/// and GetLevelUpExplain read it without a null check, so a row must be loaded before they
		/// run.
		/// </summary>
		public static AppData apdat_;

		public int sort_;

		public string name_;

		public int icon_;

		public int job_;

		private string explain_;

		public int type_;

		public int zokusei_;

		public int bukiType_;

		public int sp_;

		public int skillPoint_;

		public int kougekiTaisyou_;

		public int iryoku_;

		public int seb_;

		/// <summary>
		/// Indexed by the equipped weapon's bukiType_ in GetRefSkill; an entry of -1 means keep
		/// this skill.
		/// </summary>
		public int[] refSkill_;

		public int kougekiKaisuu_;

		public int hitFrame_;

		public int interval_;

		public int koukaFrame_;

		public int kakuritsu_;

		public int sebEffect_;

		public int sebEffectPre_;

		public int tamaSebEffect_;

		public int alphaOp_;

		public int alphaSrc_;

		public int alphaDst_;

		/// <summary>
		/// Effect codes (KOUKATYPE_*) this skill always carries; CheckKoukaType scans it before any
		/// customized ailment.
		/// </summary>
		public int[] koukaType_;

		public int bonusType_;

		public int bonusValue_;

		/// <summary>
		/// Level at which the bonus switches from the spread formula to bonusValue_ times level;
		/// see GetIryoku.
		/// </summary>
		public int bonusLevelMax_;

		public int kaizouType_;

		public int kaizouIryokuMin_;

		public int kaizouKougekiKaisuuMin_;

		public int kaizouKougekiTaisyouMin_;

		public int kaizouJyoutaiIjyouMin_;

		public int kaizouKakuritsuMin_;

		public int kaizouZokuseiMin_;

		public int kaizouSpMin_;

		public int kaizouIryokuMax_;

		public int kaizouKougekiKaisuuMax_;

		public int kaizouKougekiTaisyouMax_;

		public int kaizouJyoutaiIjyouMax_;

		public int kaizouKakuritsuMax_;

		public int kaizouZokuseiMax_;

		public int kaizouSpMax_;

		/// <summary>
		/// Indexed by the TAISYOU_* values below, so the two must stay in the same order.
		/// </summary>
		public static readonly string[] TAISYOU_NAME = new string[] {"1体", "前方", "周囲", "全員", "自分", "味方全員", "味方周囲", "自分と自分のペット", "自分と自分のペットとフレンド"};
		public const int TAISYOU_1TAI = 0;
		public const int TAISYOU_ZENPOU = 1;
		public const int TAISYOU_SYUUI = 2;
		public const int TAISYOU_TEKI_ZENIN = 3;
		public const int TAISYOU_ZIBUN = 4;
		public const int TAISYOU_MIKATA_ZENIN = 5;
		public const int TAISYOU_MIKATA_SYUUI = 6;
		public const int TAISYOU_ZIBUN_PET = 7;
		public const int TAISYOU_ZIBUN_PET_FRIEND = 8;

		public const int SYUUI_DISTANCE_DEFAULT = 48;

		public const int TYPE_MAHOU = 0;
		public const int TYPE_WAZA = 1;
		public const int TYPE_PASSIVE = 2;

		public const int KOUKATYPE_KOUGEKI = 0;
		public const int KOUKATYPE_HP_KAIHUKU = 1;
		public const int KOUKATYPE_SP_KAIHUKU = 2;
		public const int KOUKATYPE_JYOUTAI_CHIRYOU = 3;
		public const int KOUKATYPE_HUKKATSU = 4;
		public const int KOUKATYPE_YOBU = 5;
		public const int KOUKATYPE_TIKARAUP = 6;
		public const int KOUKATYPE_MAMORIUP = 7;
		public const int KOUKATYPE_MAHOUUP = 8;
		public const int KOUKATYPE_HAYASAUP = 9;
		public const int KOUKATYPE_OBIERU = 10;
		public const int KOUKATYPE_YARUKI_DOWN = 11;
		public const int KOUKATYPE_SYOUTEN = 12;
		public const int KOUKATYPE_TOUKETSU = 13;
		public const int KOUKATYPE_MAHI = 14;
		public const int KOUKATYPE_DOKU = 15;
		public const int KOUKATYPE_KURAYAMI = 16;
		public const int KOUKATYPE_IKARI = 17;
		public const int KOUKATYPE_YAKEDO = 18;
		public const int KOUKATYPE_CRITICAL_UP = 19;
		public const int KOUKATYPE_HP_KYUUSYUU = 20;
		public const int KOUKATYPE_HATE_UP = 21;
		public const int KOUKATYPE_HATE_DOWN = 22;
		public const int KOUKATYPE_KAIHI_UP = 23;
		public const int KOUKATYPE_ZIBAKU = 24;
		public const int KOUKATYPE_IKENIE = 25;
		public const int KOUKATYPE_MONSTER_GENKI = 28;
		public const int KOUKATYPE_HP_SP = 29;
		public const int KOUKATYPE_SOGEKI = 30;
		/// <summary>
		/// Sits one past the last real effect code; the display-only codes below start at this
		/// value, above every code stored in koukaType_.
		/// </summary>
		public const int KOUKATYPE_END = 31;

		// 表示限定
		public const int KOUKATYPE_HYOUZIYOU_TIKARAUP = 31;
		public const int KOUKATYPE_HYOUZIYOU_MAMORIUP = 32;

		/// <summary>
		/// One of STATE_UNFINDED or STATE_FINDED; change it through ChangeState so new_ is kept in
		/// step.
		/// </summary>
		public int state_;
		/// <summary>
		/// Raised when the skill is first found; nothing in this class clears it.
		/// </summary>
		public bool new_;

		public const int SKILL_SYOKIKA_HIYOU = 50;

		/// <summary>
		/// Shared list whose int[] entries are read with the EFFGOUSEI_* offsets 0 to 3.
		/// </summary>
		public static Vector<int[]> sEffGousei = new Vector<int[]>();
		public const int EFFGOUSEI_INDEX = 0;
		public const int EFFGOUSEI_KEKKA = 1;
		public const int EFFGOUSEI_FRAME = 2;
		public const int EFFGOUSEI_WAIT = 3;

		public static readonly int[] KAIZOU_COST = new int[]{5000, 10000, 100000};

		/// <summary>
		/// Indexed by the BONUS_TYPE_* values below, one name per bonus kind.
		/// </summary>
		public static readonly string[] BONUS_TYPE_NAME = new string[]{"HP", "SP", "ちから", "まもり", "はやさ", "まほう", "威力", "秒数ｱｯﾌﾟ", "発生率ｱｯﾌﾟ"};
		public const int BONUS_TYPE_PARA0 = 0;
		public const int BONUS_TYPE_PARA1 = 1;
		public const int BONUS_TYPE_PARA2 = 2;
		public const int BONUS_TYPE_PARA3 = 3;
		public const int BONUS_TYPE_PARA4 = 4;
		public const int BONUS_TYPE_PARA5 = 5;
		public const int BONUS_TYPE_IRYOKU = 6;
		public const int BONUS_TYPE_FRAME = 7;
		public const int BONUS_TYPE_KAKURITSU = 8;

		/// <summary>
		/// These are also bit positions: GetRefSkill reads bit i of a SkillInfo's
		/// custmizedTypeFlag_ as kaizou type i, for i from 0 to KAIZOU_TYPE_END - 1.
		/// </summary>
		public const int KAIZOU_TYPE_RENZOKU = 0;
		public const int KAIZOU_TYPE_CHARGE = 1;
		public const int KAIZOU_TYPE_SYUUI = 2;
		public const int KAIZOU_TYPE_JYOUTAI_IJYOU = 3;
		public const int KAIZOU_TYPE_SOGEKI = 4;
		public const int KAIZOU_TYPE_MAHOU = 5;
		public const int KAIZOU_TYPE_END = 6;

		/// <summary>
		/// Six rows, each pairing two ailment effect codes; rows are looked up by position.
		/// </summary>
		public static readonly int[][] ZOKUSEI_TAISEI_JYOUTAI_IJYOU = new int[][]{new int[] { KOUKATYPE_MAHI,KOUKATYPE_KURAYAMI}, new int[] { KOUKATYPE_TOUKETSU,KOUKATYPE_OBIERU }, new int[] { KOUKATYPE_YAKEDO,KOUKATYPE_IKARI }, new int[] { KOUKATYPE_YARUKI_DOWN,KOUKATYPE_IKARI }, new int[] { KOUKATYPE_DOKU,KOUKATYPE_KURAYAMI }, new int[] { KOUKATYPE_SYOUTEN,KOUKATYPE_OBIERU }};

		public const int ID_ZIBAKU = 106;
		public const int ID_IKENIE = 107;

		public const int ID_MIGAWARI = 192;

		/// <summary>
		/// Scratch buffer shared by every instance and rewritten by each GetRefSkill call; its
		/// contents only mean something during that call.
		/// </summary>
		private static int[] _check_kaizou_flag = new int[KAIZOU_TYPE_END];

		public SkillData() : base()
		{
		}

		/// <summary>
		/// Sets sort_ from the caller's index before parsing, so sort order does not depend on the
		/// id column.
		/// </summary>
		public SkillData(int id, string src) : base()
		{
			sort_ = id;
			Load(src);
		}

		/// <summary>
		/// Resets to unfound, then marks the skill found again only if it is flagged as found from
		/// the start; that second step raises new_.
		/// </summary>
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_FINDED);
			}
		}

		/// <summary>
		/// Columns are read strictly in this order, 45 in all. A row with fewer columns throws when
		/// indexing data, and extra columns are ignored. refSkill_ and koukaType_ are the only
		/// array columns, parsed by AppData.GetIntArray.
		/// </summary>
		public void Load(string src)
		{
			if (apdat_ == null) {
				apdat_ = AppData.GetInstance();
			}
			int j = 0;
			string[] data = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(data[j++]);
			this.name_ = data[j++];
			this.icon_ = java.lang.JInteger.ParseInt(data[j++]);
			this.job_ = java.lang.JInteger.ParseInt(data[j++]);
			this.explain_ = data[j++];
			this.type_ = java.lang.JInteger.ParseInt(data[j++]);
			this.zokusei_ = java.lang.JInteger.ParseInt(data[j++]);
			this.bukiType_ = java.lang.JInteger.ParseInt(data[j++]);
			this.sp_ = java.lang.JInteger.ParseInt(data[j++]);
			this.skillPoint_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kougekiTaisyou_ = java.lang.JInteger.ParseInt(data[j++]);
			this.iryoku_ = java.lang.JInteger.ParseInt(data[j++]);
			this.seb_ = java.lang.JInteger.ParseInt(data[j++]);
			this.refSkill_ = AppData.GetIntArray(data[j++]);
			this.kougekiKaisuu_ = java.lang.JInteger.ParseInt(data[j++]);
			this.hitFrame_ = java.lang.JInteger.ParseInt(data[j++]);
			this.interval_ = java.lang.JInteger.ParseInt(data[j++]);
			this.koukaFrame_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kakuritsu_ = java.lang.JInteger.ParseInt(data[j++]);
			this.sebEffect_ = java.lang.JInteger.ParseInt(data[j++]);
			this.sebEffectPre_ = java.lang.JInteger.ParseInt(data[j++]);
			this.tamaSebEffect_ = java.lang.JInteger.ParseInt(data[j++]);
			this.alphaOp_ = java.lang.JInteger.ParseInt(data[j++]);
			this.alphaSrc_ = java.lang.JInteger.ParseInt(data[j++]);
			this.alphaDst_ = java.lang.JInteger.ParseInt(data[j++]);
			this.koukaType_ = AppData.GetIntArray(data[j++]);
			this.bonusType_ = java.lang.JInteger.ParseInt(data[j++]);
			this.bonusValue_ = java.lang.JInteger.ParseInt(data[j++]);
			this.bonusLevelMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouType_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouIryokuMin_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouKougekiKaisuuMin_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouKougekiTaisyouMin_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouJyoutaiIjyouMin_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouKakuritsuMin_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouZokuseiMin_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouSpMin_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouIryokuMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouKougekiKaisuuMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouKougekiTaisyouMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouJyoutaiIjyouMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouKakuritsuMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouZokuseiMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.kaizouSpMax_ = java.lang.JInteger.ParseInt(data[j++]);
			this.flag_ = java.lang.JInteger.ParseInt(data[j++]);
		}

		/// <summary>
		/// new_ is set only on the edge from another state into STATE_FINDED; finding an already
		/// found skill again leaves new_ as it is.
		/// </summary>
		public void ChangeState(int state)
		{
			if (state_ != STATE_FINDED && state == STATE_FINDED) {
				this.new_ = true;
			}
			this.state_ = state;
		}

		/// <summary>
		/// Writes the state as a single signed byte, then the new flag; Deserialize must read them
		/// in the same order.
		/// </summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteByte(os, (sbyte)state_);
			StreamUtil.WriteBoolean(os, new_);
		}

		public void Deserialize(InputStream stream)
		{
			// Assigns directly instead of calling ChangeState, so loading a save restores new_ as
			// saved rather than raising it.
			this.state_ = StreamUtil.ReadByte(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
		}

		/// <summary>
		/// A null human, or a human without a SkillInfo, gives the raw iryoku_. The level bonus
		/// uses int arithmetic: bonusValue_ 4 and bonusLevelMax_ 5 give 4*5/4 = 5 per level above
		/// one, so level 3 adds 10, while level 5 (the max) adds 4*5 = 20. Pass kaizou false to
		/// ignore a customized override.
		/// </summary>
		public int GetIryoku(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				return iryoku_;
			}
			if (info.custmized_ && kaizou) {
				return info.custmizedIryoku_;
			}
			int ret = iryoku_;
			if (bonusType_ == BONUS_TYPE_IRYOKU) {
				if (info.level_ == bonusLevelMax_) {
					ret += bonusValue_ * info.level_;
				} else if (info.level_ > 0) {
					// The product and division are done in int before the result is stored in the
					// float, so any remainder is dropped here.
					float tmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
					ret += (int)tmp * (info.level_ - 1);
				}
			}
			return ret;
		}

		/// <summary>
		/// A customized SkillInfo with kaizou true supplies custmizedSp_; every other case uses the
		/// table sp_, because level adds nothing to it.
		/// </summary>
		public int GetSp(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				return sp_;
			}
			if (info.custmized_ && kaizou) {
				return info.custmizedSp_;
			}
			return sp_;
		}

		public int GetKougekiTaisyou(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				return kougekiTaisyou_;
			}
			if (info.custmized_ && kaizou) {
				return info.custmizedKougekiTaisyou_;
			}
			return kougekiTaisyou_;
		}

		public int GetKougekiKaisuu(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				return kougekiKaisuu_;
			}
			if (info.custmized_ && kaizou) {
				return info.custmizedKougekiKaisuu_;
			}
			return kougekiKaisuu_;
		}

		public int GetZokusei(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				return zokusei_;
			}
			if (info.custmized_ && kaizou) {
				return info.custmizedZokusei_;
			}
			return zokusei_;
		}

		/// <summary>
		/// The base chance counts only when the skill itself carries an ailment effect, since
		/// IsJyoutaiIjyou(null, false) ignores any customized ailment. A customized ailment's
		/// chance comes only through the kaizou override.
		/// </summary>
		public int GetJyoutaiIjyouKakuritsu(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				if (IsJyoutaiIjyou(null, false)) {
					return this.kakuritsu_;
				} else {
					return 0;
				}
			}
			if (info.custmized_ && kaizou) {
				return info.custmizedJyoutaiIjyouKakuritsu_;
			}
			int ret = 0;
			if (IsJyoutaiIjyou(null, false)) {
				ret = this.kakuritsu_;
				if (info.level_ == bonusLevelMax_) {
					ret += bonusValue_ * info.level_;
				} else {
					float tmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
					ret += (int)tmp * (info.level_ - 1);
				}
			}
			return ret;
		}
		/// <summary>
		/// Same shape as GetJyoutaiIjyouKakuritsu but keyed on KOUKATYPE_SOGEKI: a skill without it
		/// gives 0 unless a customization supplies custmizedCriticalKakuritsuBonus_.
		/// </summary>
		public int GetCriticalKakuritsuBonus(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				if (CheckKoukaType(null, KOUKATYPE_SOGEKI)) {
					return this.kakuritsu_;
				} else {
					return 0;
				}
			}
			if (info.custmized_ && kaizou) {
				return info.custmizedCriticalKakuritsuBonus_;
			}
			int ret = 0;
			if (CheckKoukaType(null, KOUKATYPE_SOGEKI)) {
				ret = this.kakuritsu_;
				if (info.level_ == bonusLevelMax_) {
					ret += bonusValue_ * info.level_;
				} else {
					float tmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
					ret += (int)tmp * (info.level_ - 1);
				}
			}
			return ret;
		}

		/// <summary>
		/// Has no customized override, so kaizou does not change the result. The frame bonus only
		/// applies above level 1; at level 1 the table value is returned.
		/// </summary>
		public int GetKoukaFrame(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info == null) {
				return koukaFrame_;
			}
			int ret = koukaFrame_;
			if (bonusType_ == BONUS_TYPE_FRAME) {
				if (info.level_ > 1) {
					if (info.level_ == bonusLevelMax_) {
						ret += bonusValue_ * info.level_;
					} else {
						float tmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
						ret += (int)tmp * (info.level_ - 1);
					}
				}
			}
			return ret;
		}


		/// <summary>
		/// The static koukaType_ list is matched first; with a human, a customized ailment code
		/// equal to kouka_type also counts. Passing null checks the table only.
		/// </summary>
		public bool CheckKoukaType(Human human, int kouka_type)
		{
			for (int i = 0; i < koukaType_.Length; i++) {
				if (koukaType_[i] == kouka_type) {
					return true;
				}
			}
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info != null) {
				if (info.custmized_ && info.custmizedJyoutaiIjyou_ == kouka_type) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Maps each PARAM_* to its BONUS_TYPE_PARA0-5 partner. For example, bonusType_ PARA2,
		/// bonusValue_ 5 and level 3 give 15 for PARAM_TIKARA and 0 for any other p; level 0 gives
		/// 0.
		/// </summary>
		public int GetParam(int p, int level)
		{
			if (p == Character.PARAM_HP && bonusType_ == BONUS_TYPE_PARA0) {
				return bonusValue_  * level;
			} else if (p == Character.PARAM_SP && bonusType_ == BONUS_TYPE_PARA1) {
				return bonusValue_ * level;
			} else if (p == Character.PARAM_TIKARA && bonusType_ == BONUS_TYPE_PARA2) {
				return bonusValue_ * level;
			} else if (p == Character.PARAM_MAMORI && bonusType_ == BONUS_TYPE_PARA3) {
				return bonusValue_ * level;
			} else if (p == Character.PARAM_HAYASA && bonusType_ == BONUS_TYPE_PARA4) {
				return bonusValue_ * level;
			} else if (p == Character.PARAM_MAHOU && bonusType_ == BONUS_TYPE_PARA5) {
				return bonusValue_ * level;
			}
			return 0;
		}

		/// <summary>
		/// oya must hold at least two Humans, and only the first two are read. The base is 80,
		/// minus 10 when num is 2 or minus 20 when num is above 2. Add 10 if both share a
		/// character, and 10 more only if both have this skill enabled. E.g. num 3, same character,
		/// both enabled: 80-20+10+10 = 80.
		/// </summary>
		public int GetGouseiSeikouritsu(Vector oya, int num = 0)
		{
			int d = 0;
			if (num == 2) {
				d = -10;
			} else if (num > 2) {
				d = -20;
			}
			int ret = 80 + d;
			Human h1 = (Human)oya.ElementAt(0);
			Human h2 = (Human)oya.ElementAt(1);
			if (h1.GetCharacter() == h2.GetCharacter()) {
				ret += 10;
			}
			bool e = false;
			if (h1.skill_.Contains(this) == true && h1.IsEnableSkill(h1.skill_.IndexOf(this)) == true) {
				e = true;
			}
			if (e == false) {
				return ret;
			}
			e = false;
			if (h2.skill_.Contains(this) == true && h2.IsEnableSkill(h2.skill_.IndexOf(this)) == true) {
				e = true;
			}
			if (e == false) {
				return ret;
			}
			ret += 10;
			return ret;
		}

		/// <summary>
		/// These display getters return the Min column; the Max columns are not read here.
		/// </summary>
		public int GetKaizouKougekiKaisuuHyouziyou()
		{
			return kaizouKougekiKaisuuMin_;
		}

		public int GetKaizouKougekiTaisyouHyouziyou()
		{
			return kaizouKougekiTaisyouMin_;
		}

		public int GetKaizouJyoutaiIjyouHyouziyou()
		{
			return kaizouJyoutaiIjyouMin_;
		}

		public int GetKaizouZokuseiHyouziyou()
		{
			return kaizouZokuseiMin_;
		}

		/// <summary>
		/// With kaizou true, a customized ailment (any code but -1) counts. Otherwise only the nine
		/// ailment codes OBIERU through YAKEDO (10-18) in koukaType_ are checked.
		/// </summary>
		public bool IsJyoutaiIjyou(Human human, bool kaizou = true)
		{
			SkillInfo info = null;
			if (human != null) {
				info = human.GetSkillInfo(this);
			}
			if (info != null) {
				if (kaizou) {
					if (info.custmized_) {
						if (info.custmizedJyoutaiIjyou_ != -1) {
							return true;
						}
					}
				}
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_OBIERU)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_YARUKI_DOWN)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_SYOUTEN)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_TOUKETSU)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_MAHI)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_DOKU)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_KURAYAMI)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_IKARI)) {
				return true;
			}
			if (CheckKoukaType(null, SkillData.KOUKATYPE_YAKEDO)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns an empty string for any code that is not one of the nine ailments.
		/// </summary>
		public static string GetJyoutaiIjyouName(int kouka_type)
		{
			if (kouka_type == SkillData.KOUKATYPE_OBIERU) {
				return "おびえる";
			}
			if (kouka_type == SkillData.KOUKATYPE_YARUKI_DOWN) {
				return "やるきダウン";
			}
			if (kouka_type == SkillData.KOUKATYPE_SYOUTEN) {
				return "昇天";
			}
			if (kouka_type == SkillData.KOUKATYPE_TOUKETSU) {
				return "凍結";
			}
			if (kouka_type == SkillData.KOUKATYPE_MAHI) {
				return "麻痺";
			}
			if (kouka_type == SkillData.KOUKATYPE_DOKU) {
				return "毒";
			}
			if (kouka_type == SkillData.KOUKATYPE_KURAYAMI) {
				return "くらやみ";
			}
			if (kouka_type == SkillData.KOUKATYPE_IKARI) {
				return "いかり";
			}
			if (kouka_type == SkillData.KOUKATYPE_YAKEDO) {
				return "やけど";
			}
			return string.Empty;
		}

		/// <summary>
		/// Base ailment names are joined without a separator and followed by one chance for all of
		/// them; a customized ailment follows after a comma with its own chance. A base DOKU at 30%
		/// and a customized MAHI at 20% give the DOKU name with (30%), a comma, then the MAHI name
		/// with (20%). name_only returns just the base names.
		/// </summary>
		public static string GetJyoutaiIjyouText(Human human, SkillData skill, bool kaizou = true, bool name_only = false)
		{
			string ret = string.Empty;
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_OBIERU)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_OBIERU);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_YARUKI_DOWN)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_YARUKI_DOWN);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_SYOUTEN)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_SYOUTEN);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_TOUKETSU)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_TOUKETSU);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_MAHI)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_MAHI);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_DOKU)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_DOKU);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_KURAYAMI)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_KURAYAMI);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_IKARI)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_IKARI);
			}
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_YAKEDO)) {
				ret += SkillData.GetJyoutaiIjyouName(SkillData.KOUKATYPE_YAKEDO);
			}
			if (name_only) {
				return ret;
			}
			if (ret.Length > 0) {
				ret += StringUtil.Replace("(<0>%)", java.lang.JString.ValueOf(skill.GetJyoutaiIjyouKakuritsu(human, kaizou)));
			}
			if (kaizou) {
				if (human != null) {
					SkillInfo info = human.GetSkillInfo(skill);
					if (info != null && info.custmized_) {
						if (info.custmizedJyoutaiIjyou_ != -1) {
							if (ret.Length > 0) {
								ret += ",";
							}
							ret += SkillData.GetJyoutaiIjyouName(info.custmizedJyoutaiIjyou_);
							ret += StringUtil.Replace("(<0>%)", java.lang.JString.ValueOf(info.custmizedJyoutaiIjyouKakuritsu_));
						}
					}
				}
			}
			return ret;
		}

		public static string GetCriticalKakuritsuBonusName(int kouka_type)
		{
			if (kouka_type == SkillData.KOUKATYPE_SOGEKI) {
				return "ｸﾘﾃｨｶﾙ";
			}
			return string.Empty;
		}

		/// <summary>
		/// The customized bonus is appended only when the skill itself lacks SOGEKI, so the name is
		/// never listed twice; it is appended without a comma.
		/// </summary>
		public static string GetCriticalKakuritsuBonusText(Human human, SkillData skill, bool kaizou = true, bool name_only = false)
		{
			string ret = string.Empty;
			if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_SOGEKI)) {
				ret += SkillData.GetCriticalKakuritsuBonusName(SkillData.KOUKATYPE_SOGEKI);
			}
			if (name_only) {
				return ret;
			}
			if (ret.Length > 0) {
				ret += StringUtil.Replace("(<0>%)", java.lang.JString.ValueOf(skill.GetCriticalKakuritsuBonus(human, kaizou)));
			}
			if (kaizou && human != null) {
				if (skill.CheckKoukaType(null, SkillData.KOUKATYPE_SOGEKI) != true) {
					SkillInfo info = human.GetSkillInfo(skill);
					if (info != null && info.custmized_) {
						if (info.custmizedCriticalKakuritsuBonus_ > 0) {
							ret += StringUtil.Replace(SkillData.GetCriticalKakuritsuBonusName(SkillData.KOUKATYPE_SOGEKI) + "(<0>%)", java.lang.JString.ValueOf(info.custmizedCriticalKakuritsuBonus_));
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// human must not be null, since it is read at once. A customized Human that is the
		/// player's own may be redirected through skillKaizouData_. If that returns nothing, the
		/// per-weapon refSkill_ table decides, falling back to this skill when unarmed or when the
		/// entry is -1.
		/// </summary>
		public SkillData GetRefSkill(Human human)
		{
			SkillInfo info = human.GetSkillInfo(this);
			if (info == null) {
				return this;
			}
			if (info.custmized_ && info.custmizedTypeFlag_ != 0) {
				// Redirection by customization applies only to the player's own Human; other
				// humans go straight to the weapon lookup.
				if (human == apdat_.GetMyHuman()) {
					// Unpacks custmizedTypeFlag_ into one 0/1 slot per kaizou type; for example,
					// flag 5 sets slots 0 and 2.
					for (int i = 0; i < _check_kaizou_flag.Length; ++i) {
						_check_kaizou_flag[i] = 0;
						if (BitUtil.Check(info.custmizedTypeFlag_, 1 << i)) {
							_check_kaizou_flag[i] = 1;
						}
					}
					if (type_ == SkillData.TYPE_WAZA) {
						SkillKaizouData data = null;
						// Takes the first WAZA entry whose weapon type matches; an unarmed human
						// takes the first WAZA entry of any weapon type.
						for (int i = 0; i < apdat_.skillKaizouData_.Length; ++i) {
							if (apdat_.skillKaizouData_[i] == null) {
								continue;
							}
							if (apdat_.skillKaizouData_[i].type_ != SkillData.TYPE_WAZA) {
								continue;
							}
							if (human.buki_ == null || human.buki_.equipData_.bukiType_ == apdat_.skillKaizouData_[i].bukiType_) {
								data = apdat_.skillKaizouData_[i];
								break;
							}
						}
						if (data != null) {
							// Each row pairs a kaizou type with a skillData_ index. A -1 in the
							// first slot skips the row, and the first row whose type slot is set
							// wins.
							for (int i = 0; i < data.refSkill_.Length; ++i) {
								if (data.refSkill_[i][0] == -1) {
									continue;
								}
								if (_check_kaizou_flag[data.refSkill_[i][0]] != 0) {
									return apdat_.skillData_[data.refSkill_[i][1]];
								}
							}
						}
					} else if (type_ == SkillData.TYPE_MAHOU) {
						SkillKaizouData data = null;
						for (int i = 0; i < apdat_.skillKaizouData_.Length; ++i) {
							if (apdat_.skillKaizouData_[i] == null) {
								continue;
							}
							if (apdat_.skillKaizouData_[i].type_ != SkillData.TYPE_MAHOU) {
								continue;
							}
							// Magic entries are matched by element rather than by weapon.
							if (zokusei_ == apdat_.skillKaizouData_[i].zokusei_) {
								data = apdat_.skillKaizouData_[i];
								break;
							}
						}
						if (data != null) {
							for (int i = 0; i < data.refSkill_.Length; ++i) {
								if (data.refSkill_[i][0] == -1) {
									continue;
								}
								if (_check_kaizou_flag[data.refSkill_[i][0]] != 0) {
									return apdat_.skillData_[data.refSkill_[i][1]];
								}
							}
						}
					}
				}
			}
			if (human.buki_ == null) {
				return this;
			}
			// The index is the equipped weapon's type; -1 means this skill has no weapon-specific
			// variant.
			if (refSkill_[human.buki_.equipData_.bukiType_] == -1) {
				return this;
			}
			return apdat_.skillData_[refSkill_[human.buki_.equipData_.bukiType_]];
		}

		/// <summary>
		/// Only the first matching case substitutes a number, so a skill hitting three times shows
		/// 3 even if it also has an ailment. Effect frames are divided by 20 before being shown.
		/// </summary>
		public string GetExplain(Human human, bool kaizou)
		{
			string ret = this.explain_;
			if (GetKougekiKaisuu(human, kaizou) > 1) {
				ret = StringUtil.Replace(this.explain_, java.lang.JString.ValueOf(GetKougekiKaisuu(human, kaizou)));
			} else if (IsJyoutaiIjyou(human, kaizou) == true) {
				ret = StringUtil.Replace(this.explain_, java.lang.JString.ValueOf(GetJyoutaiIjyouKakuritsu(human, kaizou)));
			} else if (GetKoukaFrame(human, kaizou) > 0) {
				ret = StringUtil.Replace(this.explain_, java.lang.JString.ValueOf(GetKoukaFrame(human, kaizou) / 20));
			} else if (GetCriticalKakuritsuBonus(human, kaizou) > 0) {
				ret = StringUtil.Replace(this.explain_, java.lang.JString.ValueOf(GetCriticalKakuritsuBonus(human, kaizou)));
			} else if (CheckKoukaType(human, SkillData.KOUKATYPE_ZIBAKU)) {
				ret = StringUtil.Replace(this.explain_, java.lang.JString.ValueOf(GetIryoku(human, true)));
			} else if (CheckKoukaType(human, SkillData.KOUKATYPE_IKENIE)) {
				ret = StringUtil.Replace(this.explain_, java.lang.JString.ValueOf(GetIryoku(human, true)));
			}
			return ret;
		}

		/// <summary>
		/// level is the current level, and the text compares it with level + 1; level 0 gives a
		/// learn prompt instead. PARA bonuses show GetParam at both levels. The other kinds take
		/// the player's current value, remove the current level's below-max bonus and add the next
		/// level's.
		/// </summary>
		public string GetLevelUpExplain(int level)
		{
			string ret = string.Empty;
			int afterLv = level + 1;
			if (level == 0) {
				// Values are joined with tabs, one per numbered placeholder in the template.
				ret = StringUtil.Replace("<co=25,85,255><0></co>を\n習得しますか？？", name_);
			} else if (bonusType_ == BONUS_TYPE_PARA0) {
				ret = StringUtil.Replace("<co=25,85,255><0></co>がアップします。\n<co=25,85,255>+<1>　⇒　+<2></co>", Character.PARAM_NAME[Character.PARAM_HP] + "\t" + GetParam(Character.PARAM_HP, level) + "\t" + GetParam(Character.PARAM_HP, afterLv));
			} else if (bonusType_ == BONUS_TYPE_PARA1) {
				ret = StringUtil.Replace("<co=25,85,255><0></co>がアップします。\n<co=25,85,255>+<1>　⇒　+<2></co>", Character.PARAM_NAME[Character.PARAM_SP] + "\t" + GetParam(Character.PARAM_SP, level) + "\t" + GetParam(Character.PARAM_SP, afterLv));
			} else if (bonusType_ == BONUS_TYPE_PARA2) {
				ret = StringUtil.Replace("<co=25,85,255><0></co>がアップします。\n<co=25,85,255>+<1>　⇒　+<2></co>", Character.PARAM_NAME[Character.PARAM_TIKARA] + "\t" + GetParam(Character.PARAM_TIKARA, level) + "\t" + GetParam(Character.PARAM_TIKARA, afterLv));
			} else if (bonusType_ == BONUS_TYPE_PARA3) {
				ret = StringUtil.Replace("<co=25,85,255><0></co>がアップします。\n<co=25,85,255>+<1>　⇒　+<2></co>", Character.PARAM_NAME[Character.PARAM_MAMORI] + "\t" + GetParam(Character.PARAM_MAMORI, level) + "\t" + GetParam(Character.PARAM_MAMORI, afterLv));
			} else if (bonusType_ == BONUS_TYPE_PARA4) {
				ret = StringUtil.Replace("<co=25,85,255><0></co>がアップします。\n<co=25,85,255>+<1>　⇒　+<2></co>", Character.PARAM_NAME[Character.PARAM_HAYASA] + "\t" + GetParam(Character.PARAM_HAYASA, level) + "\t" + GetParam(Character.PARAM_HAYASA, afterLv));
			} else if (bonusType_ == BONUS_TYPE_PARA5) {
				ret = StringUtil.Replace("<co=25,85,255><0></co>がアップします。\n<co=25,85,255>+<1>　⇒　+<2></co>", Character.PARAM_NAME[Character.PARAM_MAHOU] + "\t" + GetParam(Character.PARAM_MAHOU, level) + "\t" + GetParam(Character.PARAM_MAHOU, afterLv));
			} else if (bonusType_ == BONUS_TYPE_IRYOKU) {
				// Reads the player's live value, which includes any customized override.
				int beforeIryoku = GetIryoku(apdat_.GetMyHuman());
				float beforeTmp = 0;
				float afterTmp = 0;
				// Assumes the current level is below bonusLevelMax_, so the spread formula is the
				// one to remove.
				beforeTmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
				beforeTmp = (int)beforeTmp * (level - 1);
				if (afterLv == bonusLevelMax_) {
					afterTmp = bonusValue_ * afterLv;
				} else {
					afterTmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
					afterTmp = (int)afterTmp * (afterLv - 1);
				}
				// Worked example: base power 100, bonusValue_ 3, bonusLevelMax_ 5, level 4. That
				// gives 100+9 = 109 before. After is 109 - 9 + 15 = 115.
				int afterIryoku = beforeIryoku - (int)beforeTmp + (int)afterTmp;
				ret = StringUtil.Replace("<co=25,85,255>威力</co>がアップします。\n<co=25,85,255><0>　⇒　<1></co>", beforeIryoku + "\t" + afterIryoku);
			} else if (bonusType_ == BONUS_TYPE_FRAME) {
				int beforeFrame = GetKoukaFrame(apdat_.GetMyHuman());
				float beforeTmp = 0;
				float afterTmp = 0;
				beforeTmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
				beforeTmp = (int)beforeTmp * (level - 1);
				if (afterLv == bonusLevelMax_) {
					afterTmp = bonusValue_ * afterLv;
				} else {
					afterTmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
					afterTmp = (int)afterTmp * (afterLv - 1);
				}
				// E.g. base frames 100, bonusValue_ 10, bonusLevelMax_ 4, level 2: the step is
				// 40/3 = 13, so before is 113 and after is 113-13+26 = 126, shown as 5 and 6.
				int afterFrame = beforeFrame - (int)beforeTmp + (int)afterTmp;
				ret = StringUtil.Replace("<co=25,85,255>効果時間</co>がアップします。\n<co=25,85,255><0>　⇒　<1></co>", (beforeFrame / 20) + "\t" + (afterFrame / 20));
			} else if (bonusType_ == BONUS_TYPE_KAKURITSU) {
				// The chance shown is the ailment chance if the skill has an ailment, and the
				// critical bonus otherwise.
				int beforeKakuritsu = 0;
				if (IsJyoutaiIjyou(apdat_.GetMyHuman(), false)) {
					beforeKakuritsu = GetJyoutaiIjyouKakuritsu(apdat_.GetMyHuman());
				} else {
					beforeKakuritsu = GetCriticalKakuritsuBonus(apdat_.GetMyHuman());
				}
				float beforeTmp = 0;
				float afterTmp = 0;
				beforeTmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
				beforeTmp = (int)beforeTmp * (level - 1);
				if (afterLv == bonusLevelMax_) {
					afterTmp = bonusValue_ * afterLv;
				} else {
					afterTmp = bonusValue_ * bonusLevelMax_ / (bonusLevelMax_ - 1);
					afterTmp = (int)afterTmp * (afterLv - 1);
				}
				int afterKakuritsu = beforeKakuritsu - (int)beforeTmp + (int)afterTmp;
				ret = StringUtil.Replace("<co=25,85,255>確率</co>がアップします。\n<co=25,85,255><0>　⇒　<1></co>", beforeKakuritsu + "\t" + afterKakuritsu);
			}
			return ret;
		}
	}

}
