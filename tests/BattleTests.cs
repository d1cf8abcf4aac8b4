using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tap battle: summons, kills, coins, floors, and the offline reward on start.
public class BattleTests
{
	static double Coins { get { return DataVFennozo7.inst.coinExp.getDouble(); } }

	[Fact]
	public void ATapSummonsAHeroWhoKillsAnEnemyForThatFloorsCoins()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			EnemyFloorManager floors = Scene.Get<EnemyFloorManager>();
			double before = Coins;
			int made = DataVFennozo81Wrapper.heroMakeSum;
			Scene.Tap(360, 800);
			Assert.Equal(made + 1, DataVFennozo81Wrapper.heroMakeSum);
			GameRun.RunUntil(() => Coins != before, 30);
			// One kill on floor 0 pays that floor's coins for the enemy's place (a chest pays more).
			var expected = Enumerable.Range(0, 3).SelectMany(n => new[] { false, true }.Select(chest => floors.getCoin(0, n, chest, true, false).getDouble()));
			Assert.Contains(Coins - before, expected);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void ClearingAFloorOpensTheNextAndRaisesTheBestFloor()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			EnemyFloorManager floors = Scene.Get<EnemyFloorManager>();
			Assert.Equal(1, DataVFennozo81Wrapper.bestFloor);
			for (int i = 0; i < 5; i++) Scene.Tap(300 + i * 30, 800);
			GameRun.RunUntil(() => DataVFennozo81Wrapper.bestFloor >= 2, 60);
			Assert.Equal(2, DataVFennozo81Wrapper.bestFloor);
			Assert.True(floors.activeFloorMax >= 2);
			Assert.Contains(floors.GetEnemyA(1), e => e != null);
		});
	}

	[Fact]
	public void AHeroAtTheStairsGoesUpWhileTheFloorBossIsDyingFromAHitThatAlsoKilledItsHitter()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			// Summoned past floor 0's enemies, a few steps from its stairs (the boss stands at x -75).
			Scene.Tap(141, 520);
			// Such a kill does not mark the floor cleared; the boss is still dying when the hero arrives.
			Scene.Get<EnemyFloorManager>().GetEnemyA(0)[2].DamageOn(new BigDoubleGALBETIA(1e30), 1, true);
			Scene.Run(0.3f);
			Assert.Equal(2, DataVFennozo81Wrapper.bestFloor);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void TheCoinsFlyingFromManyKillsAtOnceStopAtTheirLimit()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			// A chest's kill throws 8 or 9 coins, later ones 3 each; 25 fly at most.
			for (int i = 0; i < 10; i++) Scene.Get<Effect>().OnGetCoin(Vector3.zero, new BigDoubleGALBETIA(100), true);
			Assert.Equal(25, PoolObjMana<GetCoin>.GetPoolCount());
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void CoinsGrowWithTheFloorTheCoinPotAndTheGoldenSkill()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			EnemyFloorManager floors = Scene.Get<EnemyFloorManager>();
			Assert.True(floors.getCoin(10).getDouble() > floors.getCoin(5).getDouble());
			Assert.True(floors.getCoin(100).getDouble() > floors.getCoin(95).getDouble());
			double plain = floors.getCoin(20, 0, false, true, false).getDouble();
			// The coin pot (item 50) adds crystals / 10 percent, up to its own value.
			ItemFuncExtends.inst.itemLVUP(50);
			Scene.Get<MainParameMana>().addCrP(100);
			floors.updateItem();
			double pot = floors.getCoin(20, 0, false, true, false).getDouble();
			Assert.True(pot > plain);
			floors.skillOugonkaOnFunc(2);
			Assert.True(floors.getCoin(20, 0, false, true, false).getDouble() > pot);
			// Without items and skills the floor's plain value is paid.
			Assert.Equal(plain, floors.getCoin(20, 0, false, false, false).getDouble());
		});
	}

	[Fact]
	public void OfflineRewardOnStartPaysByItsFormula()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			Scene.Run(1);
			// The last save was two hours ago.
			DataVFennozo81Wrapper.inst.setPto15Save(9, GALBETIATime.getNowTime() - 2 * 3600);
			GameRun.ToGame();
			// Without the server the time check fails after its retries and the reward waits on its button.
			GameRun.RunUntil(() => DataVFennozo81.inst.kidouBonusCoin > 0, 60);
			int best = DataVFennozo81Wrapper.bestFloor;
			BigDoubleGALBETIA expected = Scene.Get<EnemyFloorManager>().getCoin(best, 0, false, false, false);
			expected.kakeru(0.99);
			expected.plu(Scene.Get<ParameMane>().omomitukiSumLV() + 1);
			expected.kakeru(6 * (0.08 + 2));
			expected.plu(best * 10);
			Assert.Equal(expected.getDouble(), DataVFennozo81.inst.kidouBonusCoin.getDouble(), expected.getDouble() * 0.005);
		});
	}

	[Fact]
	public void OfflineRewardIsCappedAndNothingUnderTwoMinutes()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			Func<double, double> awayFor = seconds =>
			{
				DataVFennozo81.inst.kidouBonusCoin.set(0);
				DataVFennozo81Wrapper.inst.setPto15Save(9, GALBETIATime.getNowTime() - seconds);
				Scene.Click("MainGame.kidouBounus_skillTimeCheck_OnNetTime", "0", "0");
				return DataVFennozo81.inst.kidouBonusCoin.getDouble();
			};
			Assert.Equal(0, awayFor(100));
			Assert.True(awayFor(3 * 3600) > awayFor(2 * 3600));
			// Past 10 hours an hour counts half, and 22 hours reach the cap.
			Assert.Equal(awayFor(22 * 3600), awayFor(30 * 3600));
			Assert.True(awayFor(20 * 3600) < awayFor(22 * 3600));
		});
	}
}
