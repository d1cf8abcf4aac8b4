using System;
using UnityEngine;
using Xunit;

// The soldier list and its detail window: a level bought with coins, and the stats the window shows for it.
public class ListTests
{
	[Fact]
	public void ASoldierLevelIsRefusedOneCoinShortThenBoughtAndItsDetailWindowShowsItsLevelOneStats()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			MainParameMana coins = Scene.Get<MainParameMana>();
			ParameMane parame = Scene.Get<ParameMane>();
			SoldierDetailWindow detail = Scene.Get<SoldierDetailWindow>();
			Scene.Click("MainBottomUIMana.BUTTON_SoldierWindow");
			string row = Array.IndexOf(Scene.Get<ListSoldierContentMane>().uiScrollC.getContentListID(), 0).ToString();
			double cost = parame.GetMyLVStat(0).coinNextCost.getDouble();
			coins.addCoinP(cost - 1 - DataVFennozo7.inst.coinExp.getDouble()); // one coin short of the first level
			Scene.Click("ListSoldierContentMane.BUTTON_LVUP", row);
			Scene.Click("ListSoldierContentMane.BUTTON_Syousai", row);
			Assert.Equal(0, DataVFennozo7.inst.lvMy[0]);
			Assert.Equal(cost - 1, DataVFennozo7.inst.coinExp.getDouble());
			Assert.False(detail.gameObject.activeSelf); // no details before the first level
			coins.addCoinP(1);
			Scene.Click("ListSoldierContentMane.BUTTON_LVUP", row);
			Assert.Equal(1, DataVFennozo7.inst.lvMy[0]);
			Assert.Equal(0, DataVFennozo7.inst.coinExp.getDouble());
			Scene.Click("ListSoldierContentMane.BUTTON_Syousai", row);
			Assert.True(detail.gameObject.activeSelf);
			// At level 1 every growth term is 0: HP is the table's Hp + 20, ATK its Atk + 15.
			DataMy.Param data = parame.dataMy.param[0];
			Assert.Equal(("1", (data.Hp + 20).ToString(), (data.Atk + 15).ToString()), (detail.textLV.text, detail.textHP.text, detail.textATK.text));
			Assert.Empty(Engine.Errors);
		});
	}
}
