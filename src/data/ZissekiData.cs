/*
 * Holds one achievement row: a type, a found-condition script, a clear-condition script and an
 * optional text. It also carries a per-game state numbered from unfound through found and cleared
 * to claimed, plus a new_ marker, both saved as a byte and a boolean. GetExplainText, GetTermText
 * and GetGenzaiText each switch on the second entry of the first clear-condition row. For the same
 * code they give a label, the target value and the player's current value.
 */
using System;
using java;
using java.lang;
using java.util;
using java.io;
using bririlin.unity.util;
using main;

namespace data
{
public class ZissekiData:BaseData
{
	public static AppData apdat_;
	public static	readonly string[] NAME_TEXT	 =
		{
		"戦い",
		"町",
		"フレンド",
		"その他",
		};
	/// <summary>
	/// sort_ receives the constructor id, while id_ comes from column 0 of the row, so the two can
	/// differ.
	/// </summary>
	public int sort_;
	public int type_;
	public int[][] findTermScript_;
	public int[][] clearTermScript_;
	public string text_;
	public int ticket_;
	/// <summary>
	/// Numbered 0 to 3 and saved as a single byte by Serialize.
	/// </summary>
	public const int STATE_UNFINDED		= 0;
	public const int STATE_FINDED		= 1;
	public const int STATE_CLEAR		= 2;
	public const int STATE_GETTED		= 3;
	public int state_ = STATE_UNFINDED;
	
	public const int FLAG_INIT_FIND			= 1 << 0;
	public bool new_;

	/// <summary>
	/// Constructor
	/// </summary>
	public ZissekiData(){}
	
	/// <summary>
	/// Constructor
	/// </summary>
	public ZissekiData(int id, string src){
		sort_ = id;
		Load(src);
	}

	/// <summary>
	/// ニューゲーム
	/// </summary>
	public void NewGame()
	{
		// State is reset before the flag check so nothing from an earlier game survives; new_ is
		// then set for every achievement.
		ChangeState(STATE_UNFINDED);
		
		if(Check(FLAG_INIT_FIND)){
			ChangeState(STATE_FINDED);
		}
		
		new_ = true;
	}

	/// <summary>
	/// ステート変更
	/// </summary>
	public void ChangeState(int state)
	{
		// Only a move to STATE_CLEAR clears new_; other states leave it unchanged.
		if(state == STATE_CLEAR){
			new_ = false;
		}
		state_ = state;
	}

	/// <summary>
	/// ロードする
	/// </summary>
	public void Load(string src)
	{
		if(apdat_ == null){
			apdat_ = AppData.GetInstance();
		}
		
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		type_ = JInteger.ParseInt(param[count++]);
		findTermScript_ = EventData.ReadScript(param[count++]);
		clearTermScript_ = EventData.ReadScript(param[count++]);
		text_ = param[count++];
		// An empty text column becomes null, so the default branch of GetExplainText, and of
		// GetTermText outside popups, can return null.
		if(text_.Length == 0){
			text_ = null;
		}
		flag_ = JInteger.ParseInt(param[count++]);
	}

	/// <summary>
	/// セーブする
	/// </summary>
	public void Serialize(OutputStream os)
	{
		// The order is the state byte, then new_; Deserialize reads them back in the same order.
		StreamUtil.WriteByte(os, (sbyte)state_);
		StreamUtil.WriteBoolean(os, new_);
	}
	
	/// <summary>
	/// ロードする
	/// </summary>
	public void Deserialize(InputStream stream)
	{
		state_ = StreamUtil.ReadByte(stream);
		new_ = StreamUtil.ReadBoolean(stream);
	}

	/// <summary>
	/// Returns the label for the condition code in clearTermScript_[0][1]. Codes 40 to 62 have
	/// fixed labels, and any other code falls back to text_.
	/// </summary>
	public string GetExplainText()
	{
		string temp = string.Empty;
		
		// Requires at least one clear-condition row with at least two entries, or this throws.
		int[] termScript = clearTermScript_[0];
		switch(termScript[1]){
		case 40:
			temp = "倒した敵の数";
			break;
		case 41:
			temp = "施設の合計数";
			break;
		case 42:
			temp = "人口の合計";
			break;
		case 43:
			temp = "自然の合計";
			break;
		case 44:
			temp = "フレンド数";
			break;
		case 45:
			temp = "ログイン日数";
			break;
		case 50:
			// For code 50, termScript[2] indexes AppData's job table, and that job's name replaces
			// <0>.
			temp = StringUtil.Replace("<0>のLv", apdat_.jobData_[termScript[2]].name_);
			break;
		case 51:
			temp = "ﾓﾝｽﾀｰ図鑑数";
			break;
		case 52:
			temp = "装備図鑑数";
			break;
		case 53:
			temp = "すれ違い回数";
			break;
		case 54:
			temp = "拾った宝箱の数";
			break;
		case 55:
			temp = "拾ったお金の合計";
			break;
		case 56:
			temp = "装備を強化した回数";
			break;
		case 57:
			temp = "装備の性能を追加した回数";
			break;
		case 58:
			temp = "スキルを改造した回数";
			break;
		case 59:
			temp = "Sﾗﾝｸｸﾘｱ回数";
			break;
		case 60:
			temp = "歩数";
			break;
		case 61:
			temp = "与えたﾀﾞﾒｰｼﾞの合計";
			break;
		case 62:
			temp = "受けたﾀﾞﾒｰｼﾞの合計";
			break;

		default:
			temp = text_;
			break;
		}
		
		return temp;
	}

	/// <summary>
	/// Formats the target value. For most codes termScript[2] replaces &lt;0&gt;; for example, a
	/// row whose second and third entries are 44 and 10 gives 10人.
	/// </summary>
	public string GetTermText(bool popup = false)
	{
		string temp = string.Empty;
			
		int[] termScript = clearTermScript_[0];
		switch(termScript[1]){
		case 40:
			temp = StringUtil.Replace("<0>体", JInteger.ToString(termScript[2]));
			break;
		case 41:
			temp = StringUtil.Replace("<0>ｺ", JInteger.ToString(termScript[2]));
			break;
		case 42:
			temp = StringUtil.Replace("<0>", JInteger.ToString(termScript[2]));
			break;
		case 43:
			temp = StringUtil.Replace("<0>", JInteger.ToString(termScript[2]));
			break;
		case 44:
			temp = StringUtil.Replace("<0>人", JInteger.ToString(termScript[2]));
			break;
		case 45:
			temp = StringUtil.Replace("<0>日", JInteger.ToString(termScript[2]));
			break;
		// Code 50 uses termScript[3] as the level; with popup set, only the bare number is
		// returned.
		case 50:
			if(!popup){
				temp = StringUtil.Replace("Lv.<0>", JInteger.ToString(termScript[3]));
			}
			else{
				temp = JInteger.ToString(termScript[3]);
			}
			break;
		case 51:
			temp = StringUtil.Replace("<0>匹", JInteger.ToString(termScript[2]));
			break;
		case 52:
			temp = StringUtil.Replace("<0>個", JInteger.ToString(termScript[2]));
			break;
		case 2:
			break;
		case 53:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(termScript[2]));
			break;
		case 54:
			temp = StringUtil.Replace("<0>個", JInteger.ToString(termScript[2]));
			break;
		case 55:
			// Codes 55 and 60 to 62 pass the value through AppData.CommaSeparate instead of
			// JInteger.ToString.
			temp = StringUtil.Replace("<0>", AppData.CommaSeparate(termScript[2]));
			break;
		case 56:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(termScript[2]));
			break;
		case 57:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(termScript[2]));
			break;
		case 58:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(termScript[2]));
			break;
		case 59:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(termScript[2]));
			break;
		case 60:
			temp = StringUtil.Replace("<0>", AppData.CommaSeparate(termScript[2]));
			break;
		case 61:
			temp = StringUtil.Replace("<0>", AppData.CommaSeparate(termScript[2]));
			break;
		case 62:
			temp = StringUtil.Replace("<0>", AppData.CommaSeparate(termScript[2]));
			break;
		default:
			// Other codes return text_ outside popups and the empty string inside them.
			if(!popup){
				temp = text_;
			}
			break;
		}
	
		return temp;
	}

	/// <summary>
	/// Formats the player's current value for the same codes, read from save counters, the scene,
	/// the friend list or the collection counts.
	/// </summary>
	public string GetGenzaiText()
	{
		string temp = string.Empty;
			
		int[] termScript = clearTermScript_[0];
		switch(termScript[1]){
		case 40:
			temp = StringUtil.Replace("<0>体", JInteger.ToString(apdat_.save_.ints[38]));
			break;
		case 41:
			temp = StringUtil.Replace("<0>ｺ", JInteger.ToString(apdat_.scene_.GetBuildingNum()));
			break;
		case 42:
			temp = StringUtil.Replace("<0>", JInteger.ToString(apdat_.scene_.GetBuildParamAll(2)));
			break;
		case 43:
			temp = StringUtil.Replace("<0>", JInteger.ToString(apdat_.scene_.GetBuildParamAll(3)));
			break;
		case 44:
			temp = StringUtil.Replace("<0>人", JInteger.ToString(system.friend.MyFriend.GetInstance().GetFriendNum()));
			break;
		case 45:
			temp = StringUtil.Replace("<0>日", JInteger.ToString(apdat_.sysSave_.ints[22]));
			break;
		case 50:
			// termScript[2] is the job index here too, so the level shown is that job's level.
			temp = StringUtil.Replace("Lv.<0>", JInteger.ToString(apdat_.GetMyHuman().GetJobLevel(termScript[2])));
			break;
		case 51:
			temp = StringUtil.Replace("<0>匹", JInteger.ToString(Character.GetZitenNum()));
			break;
		case 52:
			temp = StringUtil.Replace("<0>個", JInteger.ToString(EquipData.GetZitenNum()));
			break;
		case 53:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(apdat_.save_.ints[58]));
			break;
		case 54:
			temp = StringUtil.Replace("<0>個", JInteger.ToString(apdat_.save_.ints[59]));
			break;
		case 55:
			temp = StringUtil.Replace("<0>", JInteger.ToString(apdat_.save_.ints[60]));
			break;
		case 56:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(apdat_.save_.ints[61]));
			break;
		case 57:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(apdat_.save_.ints[62]));
			break;
		case 58:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(apdat_.save_.ints[63]));
			break;
		case 59:
			temp = StringUtil.Replace("<0>回", JInteger.ToString(apdat_.save_.ints[64]));
			break;
		case 60:
			temp = StringUtil.Replace("<0>", JInteger.ToString(apdat_.save_.ints[65]));
			break;
		case 61:
			temp = StringUtil.Replace("<0>", JInteger.ToString(apdat_.save_.ints[66]));
			break;
		case 62:
			temp = StringUtil.Replace("<0>", JInteger.ToString(apdat_.save_.ints[67]));
			break;
		default:
			// Any other code is judged by running the whole clear script through CheckTermScript,
			// which shows 達成 or 未達成.
			if(apdat_.CheckTermScript(clearTermScript_)){
				temp = "達成";
			}
			else{
				temp = "未達成";
			}
			break;
		}
		
		return temp;
	}
	
}

}
