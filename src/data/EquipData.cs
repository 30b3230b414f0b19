using java.lang;
using java.io;
using bririlin.unity.util;
using kairo.unity.ui;
using main;

namespace data
{
/// <summary>
/// 装備（装備図鑑にのる）
/// </summary>
public class EquipData:BaseData
{
	// アイコンの大きさ
	public const int SIZE = 24;

	public string name_;
	// 0 なら武器
	public int type_;
	// 武器の種類（SkillData.refSkill_ の添字）
	public int bukiType_;
	public int rank_;
	public int zokusei_;
	public int price_;
	public bool new_;
	// 図鑑に登録済み
	public bool zukan_;

	/// <summary>
	/// Constructor（列: ID, 名前, 種類, 武器の種類, ランク, 属性, 値段, フラグ）
	/// </summary>
	public EquipData(string src){
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		name_ = param[count++];
		type_ = JInteger.ParseInt(param[count++]);
		bukiType_ = JInteger.ParseInt(param[count++]);
		rank_ = JInteger.ParseInt(param[count++]);
		zokusei_ = JInteger.ParseInt(param[count++]);
		price_ = JInteger.ParseInt(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
	}

	/// <summary>
	/// ニューゲーム
	/// </summary>
	public void NewGame()
	{
		new_ = false;
		zukan_ = false;
	}

	/// <summary>
	/// セーブする
	/// </summary>
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteBoolean(os, new_);
		StreamUtil.WriteBoolean(os, zukan_);
	}

	/// <summary>
	/// ロードする
	/// </summary>
	public void Deserialize(InputStream stream)
	{
		new_ = StreamUtil.ReadBoolean(stream);
		zukan_ = StreamUtil.ReadBoolean(stream);
	}

	/// <summary>
	/// 値段
	/// </summary>
	public int GetPrice()
	{
		return price_;
	}

	/// <summary>
	/// 装備図鑑の登録数
	/// </summary>
	public static int GetZitenNum()
	{
		int num = 0;
		EquipData[] equips = AppData.GetInstance().equipData_;
		for(int i = 0; i < equips.Length; i++){
			if(equips[i] != null && equips[i].zukan_){
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// アイコンを描画（左上が x, y）
	/// </summary>
	public void Draw(Graphics g, int x, int y)
	{
		g.DrawSprite("equip" + id_, x, y, SIZE, SIZE);
	}
}

}
