/*
 * A facility model is parsed from a six-column tab-separated row. Its resource manager is created
 * on first use and then reused.
 */
using java.lang;
using bririlin.unity.util;
using kairo.unity.ui;

namespace data
{
/// <summary>
/// チップモデル（町に置く施設）
/// </summary>
public class ChipModel:BaseData
{
	public string name_;
	// 絵（GetResourceManager().seb の添字）
	public int seb_;
	public int frame_;
	// 購入費用
	public int kounyuuHiyou_;
	private ResourceManager resourceManager_;

	/// <summary>
	/// Constructor（列: ID, 名前, 絵, フレーム, 購入費用, フラグ）
	/// </summary>
	public ChipModel(string src){
		// count walks the columns in order, so inserting a column shifts every following read.
		int count = 0;
		string[] param = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(param[count++]);
		name_ = param[count++];
		seb_ = JInteger.ParseInt(param[count++]);
		frame_ = JInteger.ParseInt(param[count++]);
		kounyuuHiyou_ = JInteger.ParseInt(param[count++]);
		flag_ = JInteger.ParseInt(param[count++]);
	}

	/// <summary>
	/// 絵のリソース（描画の代役の空の絵）
	/// </summary>
	public ResourceManager GetResourceManager()
	{
		if(resourceManager_ == null){
			// Created once and cached, so later calls return the same instance. It receives seb_ +
			// 1, while DrawChipModelPanel indexes seb[seb_] on it.
			resourceManager_ = new ResourceManager("chipmodel" + id_, seb_ + 1, 1);
		}
		return resourceManager_;
	}
}

}
