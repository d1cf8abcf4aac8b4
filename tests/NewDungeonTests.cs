using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The new-dungeon reset, auto seal and quests.
public class NewDungeonTests
{
	// Heroes reaching each floor's stairs, up to that floor.
	static void Climb(int floor)
	{
		while (DataVFennozo81Wrapper.bestFloor < floor) Scene.Get<EnemyFloorManager>().myKaidanOn(DataVFennozo81Wrapper.bestFloor - 1);
	}

	static void AfterTheReset()
	{
		Assert.Equal(Math.Floor(Scene.Get<KakeraParameMane>().getPara(36)), DataVFennozo7.inst.coinExp.getDouble());
		Assert.Equal(1, DataVFennozo81Wrapper.bestFloor);
		Assert.Equal(120, DataVFennozo81Wrapper.bestFloorSum);
		// Hero level 1, no skill and no soldier level left.
		Assert.Equal(1, DataVFennozo7.inst.heroSkillLV.Sum());
		Assert.Equal(0, DataVFennozo7.inst.lvMy.Sum());
		Assert.Equal(1, ItemFuncExtends.inst.getItemLV(36));
		Assert.Equal(50, DataVFennozo81Wrapper.crystalBfo25);
		Assert.Equal(0, Scene.Get<EnemyFloorManager>().activeFloorMin);
		Assert.Equal(18, DataVFennozo81Wrapper.autoHuinNum);
	}

	// Draws quests until a rekisen (veteran) quest comes, and starts it.
	static void StartARekisenQuest()
	{
		KuesutoMana quests = Scene.Get<KuesutoMana>();
		for (int i = 0; i < 1000 && !(quests.kuesutoStartHantei() && quests.IsRekisenKuesuto()); i++) { }
		Assert.True(quests.IsRekisenKuesuto());
		quests.startKuesut();
	}

	[Fact]
	public void ANewDungeonClearsCoinsFloorAndLevelsAndKeepsItemsCrystalsAndTheBestFloor()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			MainParameMana main = Scene.Get<MainParameMana>();
			ParameMane levels = Scene.Get<ParameMane>();
			main.addCoinP(1e30);
			main.addCrP(50 - DataVFennozo81Wrapper.crystalBfo25);
			// Item 36 sets the coins a new dungeon starts with.
			ItemFuncExtends.inst.itemLVUP(36);
			Climb(120);
			levels.LvUps_Hero(499);
			levels.LvUps_My(0, 10);
			foreach (int skill in new[] { 1, 2, 2, 2, 2, 2, 12, 6, 7, 8, 9 }) levels.heroSkillLVUP(skill);
			// The auto seal (skill 12) seals all but the top 16 floors; its window lets 18 stay open.
			Assert.Equal(120 - 16, Scene.Get<EnemyFloorManager>().activeFloorMin);
			Scene.Click("WindowUIMana.onZitouHuinOption");
			AutoHuinOpWindow seal = Scene.Get<AutoHuinOpWindow>();
			seal.slider.value = seal.slider.minValue;
			Scene.Run(0.1f);
			Scene.Click("AutoHuinOpWindow.BUTTON_Close");
			// The new-dungeon row is the hero list's last; three drags scroll to it.
			Scene.Click("MainBottomUIMana.BUTTON_HeroWindow");
			UIScroll list = Scene.Get<ListHeroContentMane>().uiScrollC;
			for (int i = 0; i < 3; i++) Scene.Drag(360, 150, 360, 450);
			Scene.Click("ListHeroContentMane.BUTTON_LVUP", Array.IndexOf(list.getContentListID(), 12).ToString());
			Scene.Click("CommonPopWindow.BUTTON_button1");
			Scene.Run(10);
			Assert.Equal(1, DataVFennozo81Wrapper.resetTimes);
			AfterTheReset();
			Assert.Empty(Engine.Errors);
		});
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			AfterTheReset();
		});
	}

	[Fact]
	public void ANewDungeonWithTheQuestItemOpensAQuestWhoseGoalFloorsPayAtItsEnd()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			ItemFuncExtends.inst.itemLVUP(39);
			Climb(100);
			Scene.Click("MainParameMana.SkillReset");
			Scene.Click("CommonPopWindow.BUTTON_button1");
			// After the reset's animation the quest's window asks to start it.
			GameRun.RunUntil(() => Scene.Get<CommonPopWindow>().isActiveAndEnabled, 20);
			Scene.Click("CommonPopWindow.BUTTON_button1");
			Scene.Click("KuesutoMana.BUTTON_OpenKuestWindow");
			KuestWindow window = Scene.Get<KuestWindow>();
			// The first quest's goals 0-2 pay a crystal each, goal 3 a red box.
			int goal3 = int.Parse(new string(window.kuestHousyuBlockA[3].Kai.text.Where(char.IsDigit).ToArray()));
			Climb(goal3);
			Scene.Run(1);
			Assert.Equal("x3", window.getNum[0].text);
			Assert.Equal("x1", window.getNum[1].text);
			// keO12[4] is the quest's start time: more than its ten minutes earlier, the next start finds the quest over.
			DataVFennozo7.inst.keO12[4] -= 601;
			Environment.SetEnvironmentVariable("TEST_REWARDS", DataVFennozo81Wrapper.crystalBfo25 + " " + DataVFennozo81Wrapper.notGetItemTimes);
			Assert.Empty(Engine.Errors);
			Application.Quit();
		});
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			GameRun.RunUntil(() => DataVFennozo7.inst.keO12[3] == 0, 5);
			int[] before = Environment.GetEnvironmentVariable("TEST_REWARDS").Split(' ').Select(int.Parse).ToArray();
			Assert.Equal(before[0] + 3, DataVFennozo81Wrapper.crystalBfo25);
			Assert.Equal(before[1] + 1, DataVFennozo81Wrapper.notGetItemTimes);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void TheRekisenQuestsRunAreCountedOnAfterARestart()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			foreach (int id in new[] { 39, 54 }) for (int i = 0; i < 10; i++) ItemFuncExtends.inst.itemLVUP(id);
			Climb(100);
			StartARekisenQuest();
			Scene.Get<KuesutoMana>().endKuesto(0);
			// keO12[8] counts the rekisen quests run.
			Assert.Equal(1, DataVFennozo7.inst.keO12[8]);
			Scene.Run(1); // the delayed saves
			Assert.Empty(Engine.Errors);
			Application.Quit();
		});
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			StartARekisenQuest();
			Assert.Equal(2, DataVFennozo7.inst.keO12[8]);
			Assert.Empty(Engine.Errors);
		});
	}
}
