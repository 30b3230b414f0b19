/*
 * Character rows are built from one tab-separated line (ID, name, flags) and carry a saved flag
 * for registration in the monster encyclopedia. NewGame clears that flag, and Serialize and
 * Deserialize write and read it as a single boolean. GetZitenNum counts the registered entries in
 * AppData's character table. Draw picks a sprite by ID, motion, frame and flip, and places it so
 * that x, y is its bottom centre.
 */
using java.lang;
using java.io;
using bririlin.unity.util;
using kairo.unity.ui;
using main;

namespace data
{
/// <summary>
/// キャラクター（モンスター図鑑にのる）
/// </summary>
public class Character:BaseData
{
	/// <summary>
	/// SkillData.BONUS_TYPE_NAME と同じ並び
	/// </summary>
	public static readonly string[] PARAM_NAME = {"HP", "SP", "ちから", "まもり", "はやさ", "まほう"};
	/// <summary>
	/// Indices into PARAM_NAME.
	/// </summary>
	public const int PARAM_HP		= 0;
	public const int PARAM_SP		= 1;
	public const int PARAM_TIKARA	= 2;
	public const int PARAM_MAMORI	= 3;
	public const int PARAM_HAYASA	= 4;
	public const int PARAM_MAHOU	= 5;

	// 絵の大きさ（拡大率 100 のとき）
	public const int SIZE = 32;

	public string name_;
	// 図鑑に登録済み
	public bool zukan_;

	/// <summary>
	/// Constructor（列: ID, 名前, フラグ）
	/// </summary>
	public Character(string src){
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[0]);
		name_ = param[1];
		flag_ = JInteger.ParseInt(param[2]);
	}

	/// <summary>
	/// ニューゲーム
	/// </summary>
	public void NewGame()
	{
		zukan_ = false;
	}

	/// <summary>
	/// セーブする
	/// </summary>
	public void Serialize(OutputStream os)
	{
		// Deserialize must read the same single boolean at the same stream position.
		StreamUtil.WriteBoolean(os, zukan_);
	}

	/// <summary>
	/// ロードする
	/// </summary>
	public void Deserialize(InputStream stream)
	{
		zukan_ = StreamUtil.ReadBoolean(stream);
	}

	/// <summary>
	/// モンスター図鑑の登録数
	/// </summary>
	public static int GetZitenNum()
	{
		int num = 0;
		Character[] characters = AppData.GetInstance().characters_;
		for(int i = 0; i < characters.Length; i++){
			// Null slots in the table are skipped.
			if(characters[i] != null && characters[i].zukan_){
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// 描画（足元中央が x, y）
	/// </summary>
	public void Draw(Graphics g, int x, int y, int motion, int frame, int scale)
	{
		Draw(g, x, y, motion, frame, scale, false);
	}

	/// <summary>
	/// 描画（flip で左右反転）
	/// </summary>
	public void Draw(Graphics g, int x, int y, int motion, int frame, int scale, bool flip)
	{
		// Scale is a percentage. Scale 150 gives 32 × 150 / 100 = 48, so the sprite spans
		// x-24..x+24 and y-48..y.
		int size = SIZE * scale / 100;
		// The sprite name is character<ID>:<motion>:<frame>, with :flip appended when flipped.
		g.DrawSprite("character" + id_ + ":" + motion + ":" + frame + (flip ? ":flip" : ""), x - size / 2, y - size, size, size);
	}
}

}
