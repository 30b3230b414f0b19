using java.lang;
using bririlin.unity.util;
using kairo.unity.ui;

namespace data
{
/// <summary>
/// アイテム
/// </summary>
public class ItemData:BaseData
{
	// アイコンの大きさ
	public const int SIZE = 36;

	public string name_;
	// 2 なら設置できる数を増やすもの
	public int type_;
	public string explain_;
	// 値段（お金、チケット、ハート）
	public int price_;
	public int priceTicket_;
	public int priceResearchPoint_;
	// 1 回で買える数
	public int kounyuuKosuu_;
	// 持てる上限
	public int haveMax_;
	public bool new_;
	// 持っている数
	public int stock_;

	/// <summary>
	/// Constructor（列: ID, 名前, 種類, 説明, 値段, チケットの値段, ハートの値段, 購入個数, 所持上限, フラグ）
	/// </summary>
	public ItemData(string src){
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		name_ = param[count++];
		type_ = JInteger.ParseInt(param[count++]);
		explain_ = param[count++];
		price_ = JInteger.ParseInt(param[count++]);
		priceTicket_ = JInteger.ParseInt(param[count++]);
		priceResearchPoint_ = JInteger.ParseInt(param[count++]);
		kounyuuKosuu_ = JInteger.ParseInt(param[count++]);
		haveMax_ = JInteger.ParseInt(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
	}

	/// <summary>
	/// アイコンを描画（左上が x, y）
	/// </summary>
	public void Draw(Graphics g, int x, int y, bool panel, bool enable)
	{
		g.DrawSprite("item" + id_, x, y, SIZE, SIZE);
	}

	/// <summary>
	/// 持っている数
	/// </summary>
	public int GetStock()
	{
		return stock_;
	}

	public int GetPrice()
	{
		return price_;
	}

	public int GetPriceTicket()
	{
		return priceTicket_;
	}

	public int GetPriceResearchPoint()
	{
		return priceResearchPoint_;
	}
}

}
