// Treasure boxes and the items they give.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoxAndItemTests
{
	[Fact]
	public void AGoldBoxOffersThreeItemsAndThePickedOneJoinsTheItemListAndRaisesItsStat()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			LeftTopButtonUIMana box = Scene.Get<LeftTopButtonUIMana>();
			GoldItemGetWindow window = Scene.Get<GoldItemGetWindow>();
			// The boss of floor 99, the first gold floor, has fallen.
			DataVFennozo81Wrapper.getGoldItemBestSumFloor = 99;
			Scene.Get<MainParameMana>().setNotGetGlodItem();
			Assert.True(box.buttonObj_BoxGoldLV1.gameObject.activeInHierarchy);
			UnityEngine.Random.InitState(0); // a fixed offer, which holds the move speed item (3)
			Scene.Click("LeftTopButtonUIMana.BUTTON_BoxGoldLV1");
			int[] offer = { window.item1.itemID, window.item2.itemID, window.item3.itemID };
			Assert.Equal(3, offer.Distinct().Count());
			float speed = Scene.Get<ParameMane>().GetHeroLVStat().speed;
			Scene.Click("GoldItemGetWindow.buttonOn", Array.IndexOf(offer, 3).ToString());
			Assert.False(window.gameObject.activeInHierarchy);
			Assert.Equal(offer.Select(id => id == 3 ? 1 : 0), offer.Select(ItemFuncExtends.inst.getItemLV)); // only the pick is given
			Assert.True(Scene.Get<ParameMane>().GetHeroLVStat().speed > speed);
			// The box is spent: its button goes until the next gold floor (109).
			Assert.False(box.buttonObj_BoxGoldLV1.gameObject.activeInHierarchy);
			string name = Scene.Get<KakeraParameMane>().GetDataFromIID(3).name;
			Assert.Contains(Scene.Texts(), t => t.StartsWith("game/ItemGetWindow") && t.EndsWith(name));
			Scene.Click("ItemGetWindow.BUTTON_Close");
			Scene.Click("MainBottomUIMana.BUTTON_ItemWindow");
			Assert.Contains(Scene.Texts(), t => t.Contains("ListKakeraContentMane") && t.EndsWith(name));
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void TheQuestItemAtLevelTenComesFromABoxOnlyFromItsFloorGate()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			KakeraParameMane items = Scene.Get<KakeraParameMane>();
			// These levels put item 39 within reach of a floor 700 pick; at level 10 its gate is floor 770.
			foreach (int id in new[] { 4, 7, 49, 50, 25, 33, 41, 39 }) for (int i = 0; i < 10; i++) ItemFuncExtends.inst.itemLVUP(id);
			for (int i = 0; i < 3; i++) ItemFuncExtends.inst.itemLVUP(57);
			UnityEngine.Random.InitState(0);
			// Only the rare floor bonuses (+100, +150, floor 999) lift a floor 700 pick past the gate.
			Assert.InRange(Enumerable.Range(0, 2000).Count(_ => items.LVUPITEM_GetItemFromFloorLevel(700, false).itemID == 39), 0, 10);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void PressingABoxButtonWithNoBoxHeldGivesNothing()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			Scene.Click("LeftTopButtonUIMana.BUTTON_BoxRed");
			Scene.Click("LeftTopButtonUIMana.BUTTON_BoxGoldLV2");
			Assert.False(Scene.Get<ItemGetWindow>().gameObject.activeInHierarchy);
			Assert.False(Scene.Get<GoldItemGetWindow>().gameObject.activeInHierarchy);
			Assert.Equal(0, ItemFuncExtends.inst.getItemIDTypeSum());
			Assert.Empty(Engine.Errors);
		});
	}
}
