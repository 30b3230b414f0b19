using System;
using java;
using java.lang;
using java.util;
using java.io;
using bririlin.unity.util;
using main;
using kairo.unity.ui;

namespace data
{
/// <summary>
/// アイテム
/// </summary>
public class ItemData:BaseData
{
	public static AppData apdat_;
	public string name_;
	public int type_;
	public string explain_;
	public int seb_;
	public int price_;
	public int priceTicket_;
	public int priceResearchPoint_;
	public int kounyuuKosuu_;
	public int haveMax_;
	public bool new_;
	public int stock_;

	// アイテム画像のスプライト（resCom_）
	public const int SEB_ITEM = 0;

	/// <summary>
	/// Constructor
	/// </summary>
	public ItemData(){}

	/// <summary>
	/// Constructor
	/// </summary>
	public ItemData(int id, string src){
		id_ = id;
		Load(src);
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
		name_ = param[count++];
		type_ = JInteger.ParseInt(param[count++]);
		explain_ = param[count++];
		seb_ = JInteger.ParseInt(param[count++]);
		price_ = JInteger.ParseInt(param[count++]);
		priceTicket_ = JInteger.ParseInt(param[count++]);
		priceResearchPoint_ = JInteger.ParseInt(param[count++]);
		kounyuuKosuu_ = JInteger.ParseInt(param[count++]);
		haveMax_ = JInteger.ParseInt(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
	}

	/// <summary>
	/// アイテム画像を描画
	/// </summary>
	public void Draw(Graphics g, int x, int y, bool panel, bool enable)
	{
		apdat_.resCom_.seb[SEB_ITEM].DrawFrame(g, x, y, apdat_.resCom_.img, seb_, -1);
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
