using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// What needs the game server: the time ranking, the bug report, the cloud backups (PHP and
// Google saved games) and real-money purchases.
public class OnlineTests
{
	static int Net(string field) { return (int)typeof(TimeRankingNetworkMana).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scene.Get<TimeRankingNetworkMana>()); }

	// A player of league A plays a 10-minute ranking battle, ends it on that floor and gets its rank.
	static void RankingRun(int floor)
	{
		GameRun.ToGame();
		GameRun.RunUntil(() => GetMIDMana.inst.IsGet(), 30);
		TimeRankingMana mana = Scene.Get<TimeRankingMana>();
		mana.myLeague = 2;
		Scene.Click("TimeRankingMana.timeRankingStartPlay", "0");
		GameRun.RunUntil(() => mana.getPlayNowTimeRanking(), 30);
		DataVFennozo81Wrapper.bestFloor = floor;
		Scene.Click("TimeRankingMana.endTimeRanking");
		GameRun.RunUntil(() => Net("rank") > 0, 30);
		Assert.Equal(floor, mana.timeRankingNetworkMana.sendZumiFloor);
		// The rank is shown 2 to 3.5 seconds later.
		Scene.Run(4);
	}

	[Fact]
	public void ARankingRunSendsItsFloorAndItsResultPaysByLeagueAndRank()
	{
		using (GameServer server = GameRun.Server())
		{
			string first = GameRun.NewFolder();
			GameRun.Start(() =>
			{
				RankingRun(3);
				Assert.Equal((1, 1), (Net("rank"), Net("sumPlayer")));
			});
			GameRun.NewFolder();
			GameRun.Start(() =>
			{
				RankingRun(5);
				Assert.Equal((1, 2), (Net("rank"), Net("sumPlayer")));
			});
			// A day passes: the battles were yesterday.
			int today = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400);
			server.state.ranking[(today - 1) + " 2 1"] = server.state.ranking[today + " 2 1"];
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", first);
			GameRun.Start(() =>
			{
				TimeRankingMana mana = Scene.Get<TimeRankingMana>();
				GameRun.ToGame();
				mana.lastEndBattleDayID--;
				mana.resOkDayID--;
				// The result before was collected yesterday, so no day was missed.
				mana.resDayID = mana.lastEndBattleDayID;
				// A better place held before stays the best.
				mana.best10Rank = 50;
				int crystals = DataVFennozo81Wrapper.crystalBfo25;
				Scene.Click("TimeRankingMana.BUTTON_housyuWindow");
				GameRun.RunUntil(() => mana.resDayID != mana.lastEndBattleDayID, 30);
				// The second player's higher floor put the first one last of two: the bottom
				// percentile, which pays league A's last reward and moves it down to B.
				Assert.Equal((2, 2), (Net("rank"), Net("sumPlayer")));
				Assert.Equal(mana.resOkDayID, mana.resDayID);
				Assert.Equal(crystals + mana.timeRankingHousyuMana.GetHousyu(2, 100).crystal, DataVFennozo81Wrapper.crystalBfo25);
				Assert.Equal(1, mana.myLeague);
				Assert.Equal(50, mana.best10Rank);
				Assert.Empty(Engine.Errors);
			});
		}
	}

	[Fact]
	public void ABugReportArrivesWithItsTextAndTheSaveFolderZipped()
	{
		GameRun.NewFolder();
		using (GameServer server = GameRun.Server())
		{
			GameRun.Start(() =>
			{
				GameRun.ToGame();
				Scene.Click("OptionMana.BUTTON_Houkoku");
				Scene.TypeInto("HuguaiHoukokuNet.inputField", "The hero froze");
				Scene.Click("HuguaiHoukokuNet.sousin");
				Text result = Scene.Get<HuguaiHoukokuNet>().result;
				GameRun.RunUntil(() => result.text != "...", 30);
				Assert.Equal(L.g("報告あり"), result.text);
			});
			string folder = server.dataDir;
			Assert.Contains("The hero froze", File.ReadAllText(Path.Combine(folder, "mail.txt")));
			string zip = Directory.GetFiles(folder, "*.zip").Single();
			using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
				Assert.NotEmpty(archive.Entries);
		}
	}

	// On the title, a backup button (backupButtonON: this device's Google saved games, once the
	// server's time is in; backupButtonONPHP: the PHP path), then backup or restore and its confirm.
	static void TitleBackupMenu(string button, string choice, string confirm)
	{
		Scene.Run(3);
		Scene.Click("CloudSaveLoadMana." + button);
		GameRun.RunUntil(() => Scene.Get<TitlePopWindow>().isActiveAndEnabled, 30);
		Scene.Click("CloudSaveLoadMana." + choice);
		Scene.Click("CloudSaveLoadMana." + confirm);
		Scene.Run(2);
	}

	// A fresh install that holds the snapshots saved from another folder.
	static string WithSnapshots(string from)
	{
		string folder = GameRun.NewFolder(), to = Path.Combine(folder, "snapshots");
		Directory.CreateDirectory(to);
		foreach (string f in Directory.GetFiles(Path.Combine(from, "snapshots"))) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
		return folder;
	}

	[Fact]
	public void APhpBackupRestoresOnAFreshInstall()
	{
		GameRun.NewFolder();
		using (GameRun.Server())
		{
			GameRun.Start(() =>
			{
				Scene.Run(1);
				DataVFennozo81Wrapper.bestFloor = 7;
				DataVFennozo81.inst.SAVE();
				TitleBackupMenu("backupButtonONPHP", "backupKakunin1", "selectBackup");
				GameRun.RunUntil(() => Scene.Texts().Any(t => t.EndsWith(L.g("バックアップが完了しました。"))), 30);
				Assert.Contains(Scene.Texts(), t => t.EndsWith(L.g("バックアップが完了しました。")));
			});
			GameRun.NewFolder();
			GameRun.Start(() =>
			{
				TitleBackupMenu("backupButtonONPHP", "hukugenKakunin1", "selectHukugen");
				Assert.Equal(1, DataVFennozo81Wrapper.bestFloor);
				GameRun.RunUntil(() => Scene.Texts().Any(t => t.EndsWith(L.g("復元する"))), 30);
				Scene.Click("CloudSaveLoadMana.hukugensuru");
			});
			GameRun.Start(() =>
			{
				Scene.Run(3);
				// A restore starts a new dungeon: the floor reached is kept as the best.
				Assert.Equal(7, DataVFennozo81Wrapper.bestFloorOrBestFloorSum);
			});
		}
	}

	[Fact]
	public void ACloudBackupWithPlayTimeRestoresItemsAndCrystalsOnAFreshInstall()
	{
		using (GameRun.Server())
		{
			string first = GameRun.NewFolder();
			GameRun.Start(() => TitleBackupMenu("backupButtonON", "backupKakunin1", "selectBackup"));
			// A backup made before any play has no play time: its restore fails, and the title answers again.
			string second = WithSnapshots(first);
			GameRun.Start(() =>
			{
				TitleBackupMenu("backupButtonON", "hukugenKakunin1", "selectHukugen");
				Assert.Contains(Scene.Texts(), t => t.EndsWith(L.g("復元に失敗")));
				Scene.Click("TitlePopWindow.c1ButtonON");
				Assert.DoesNotContain(Scene.Texts(), t => t.Contains(L.g("復元中")));
				Scene.Tap(360, 640);
				Scene.Run(3);
				Assert.True(Scene.Get<MainGame>().gameStartOn);
				ItemFuncExtends.inst.itemLVUP(3);
				DataVFennozo81Wrapper.crystalBfo25 += 50;
				// The game saves on quit once it has run five seconds.
				Scene.Run(3);
				Application.Quit();
			});
			GameRun.Start(() => TitleBackupMenu("backupButtonON", "backupKakunin1", "selectBackup"));
			WithSnapshots(second);
			GameRun.Start(() =>
			{
				TitleBackupMenu("backupButtonON", "hukugenKakunin1", "selectHukugen");
				Scene.Click("CloudSaveLoadMana.hukugensuru");
			});
			GameRun.Start(() =>
			{
				Scene.Run(3);
				Assert.Equal(1, ItemFuncExtends.inst.getItemLV(3));
				Assert.Equal(50, DataVFennozo81Wrapper.crystalBfo25);
				Assert.Empty(Engine.Errors);
			});
		}
	}

	[Fact]
	public void FireSwordPurchasesEndUnpaidAndGrantNothing()
	{
		GameRun.NewFolder();
		using (GameRun.Server())
			GameRun.Start(() =>
			{
				GameRun.ToGame();
				GameRun.RunUntil(() => GetMIDMana.inst.IsGet(), 30);
				Func<int> swords = () => StaticMana.inst.kakeraParameMane.GetDataFromIID(46, false).lv;
				Scene.Click("MainBottomUIMana.BUTTON_ShopWindow");
				Scene.Click("ListShopContentMane.lvup2", "4");
				// The first check answers the server's clock, and the shop asks to confirm the price.
				GameRun.RunUntil(() => Scene.Texts().Any(t => t.Contains("mainText: Buy ")), 30);
				UnityIAP_Mediator shop = Scene.Get<UnityIAP_Mediator>();
				Func<bool> locked = () => (bool)typeof(UnityIAP_Mediator).GetField("isBuyLock", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shop);
				// The second lets the purchase go to the store, which refuses it.
				Scene.Click("ListShopContentMane.lvup2buy");
				GameRun.RunUntil(() => !locked(), 30);
				Assert.False(locked());
				Assert.Equal(0, swords());
				// A purchase the store pays for is still refused by the receipt check, and only
				// confirmed to the store.
				StandardPurchasingModule.TestPurchasesSucceed = true;
				Scene.Click("ListShopContentMane.lvup2buy");
				GameRun.RunUntil(() => StandardPurchasingModule.ConfirmedPurchases.Count > 0, 30);
				Assert.Single(StandardPurchasingModule.ConfirmedPurchases);
				Assert.Equal(0, swords());
				Assert.Empty(Engine.Errors);
			});
	}
}
