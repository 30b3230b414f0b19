using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using data;
using form;
using kairo.unity.ui;
using main;
using Xunit;
using Xunit.Abstractions;
using TYPE = form.SubForm.TYPE;

namespace Game.Tests
{
	/// <summary>The pop-up dialogs (SubForm._draw2): each type, given the data its caller sets, drawn through the form stack.</summary>
	[Collection("app")]
	public class DialogTests
	{
		private readonly AppData app_;
		private readonly FormManager fm_ = FormManager.GetInstance();
		private readonly ITestOutputHelper out_;

		public DialogTests(ITestOutputHelper output)
		{
			out_ = output;
			kairo.unity.io.RecordStore.Folder = Path.Combine(AppContext.BaseDirectory, "records");
			app_ = AppData.GetInstance();
			app_.LoadTables();
			app_.NewGame();
			fm_.RemoveAllForms();
		}

		private static Graphics G { get { return Canvas.GetInstance().GetGraphics(); } }

		private static java.util.Vector Vec(params object[] elements)
		{
			java.util.Vector v = new java.util.Vector();
			foreach (object e in elements) v.AddElement(e);
			return v;
		}

		private List<string> Show(SubForm form, int frames)
		{
			fm_.Push(form);
			for (int i = 0; i < frames; i++) {
				fm_.Execute();
				fm_.OnDraw();
			}
			foreach (Graphics.Drawn d in G.drawn_) out_.WriteLine(d.ToString() + " h=" + d.h_);
			return G.Texts();
		}

		private SubForm Make(TYPE type)
		{
			SubForm f = new SubForm(type);
			f.eventIds_ = new int[] { 0 };
			f.resEvents_ = new ResourceManager[] { new ResourceManager("event", 1, 1) };
			switch (type) {
			case TYPE.NEW_BUILDING: f.chipModel_ = app_.chipModels_[3]; break;
			case TYPE.GET_MONEY: f.value1_ = 500; break;
			case TYPE.GET_TICKET: case TYPE.QUEST_CLEAR_BONUS: case TYPE.GET_FRIEND_POINT: case TYPE.GET_RESEARCH_POINT: f.value0_ = 7; break;
			case TYPE.TOCHI_HIROGERU: f.chipModel_ = app_.chipModels_[11]; break;
			case TYPE.GET_ITEM: f.value1_ = 1; f.value2_ = 3; break;
			case TYPE.GET_HUKUSOU: f.value1_ = 1; break;
			case TYPE.NEW_MACHI_TOKUTYOU: f.value1_ = 2; break;
			case TYPE.ZISSEKI_LIST:
				f.value0_ = 2;
				f.ary1_ = Vec(Vec(app_.zissekiData_[2]), Vec(), Vec(app_.zissekiData_[2]));
				break;
			case TYPE.IRAI_LIST:
				f.ary1_ = Vec(Vec(app_.iraiData_[0], app_.iraiData_[2]), Vec(app_.iraiData_[1]), Vec(), Vec());
				f.select_ = 1;
				break;
			case TYPE.IRAI_DETAIL: f.ary1_ = Vec(app_.iraiData_[0], app_.iraiData_[1], app_.iraiData_[2]); f.page_ = 2; break;
			case TYPE.SHOP_ITEM: f.ary1_ = Vec(app_.itemData_[0], app_.itemData_[1]); f.list1_ = new int[] { 2, 0 }; f.select_ = 1; break;
			case TYPE.SHOP_SPECIAL: f.ary1_ = Vec(app_.itemData_[2], app_.itemData_[3], app_.itemData_[4]); f.select_ = 0; break;
			case TYPE.SHOP_BUKI: f.ary1_ = Vec(app_.equipData_[0], app_.equipData_[1]); f.select_ = 1; break;
			case TYPE.SHOP_BOUGU: f.ary1_ = Vec(app_.equipData_[3]); f.value1_ = 1; f.select_ = 0; break;
			}
			return f;
		}

		[Theory]
		[InlineData(TYPE.NEW_BUILDING)]
		[InlineData(TYPE.GET_MONEY)]
		[InlineData(TYPE.GET_TICKET)]
		[InlineData(TYPE.QUEST_CLEAR_BONUS)]
		[InlineData(TYPE.GET_FRIEND_POINT)]
		[InlineData(TYPE.GET_RESEARCH_POINT)]
		[InlineData(TYPE.GET_SOUKO)]
		[InlineData(TYPE.HOUCHI_SOUKO_TAMATTA)]
		[InlineData(TYPE.TOCHI_HIROGERU)]
		[InlineData(TYPE.ZISSEKI)]
		[InlineData(TYPE.ZISSEKI_LIST)]
		[InlineData(TYPE.GET_ITEM)]
		[InlineData(TYPE.GET_HUKUSOU)]
		[InlineData(TYPE.NEW_MACHI_TOKUTYOU)]
		[InlineData(TYPE.IRAI_LIST)]
		[InlineData(TYPE.IRAI_DETAIL)]
		[InlineData(TYPE.SHOP_ITEM)]
		[InlineData(TYPE.SHOP_SPECIAL)]
		[InlineData(TYPE.SHOP_BUKI)]
		[InlineData(TYPE.SHOP_BOUGU)]
		public void Probe(TYPE type)
		{
			List<string> texts = Show(Make(type), 70);
			Assert.NotEmpty(texts);
		}
	}
}
