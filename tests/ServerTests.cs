using System.Reflection;
using UnityEngine;
using Xunit;

// The game against the server stand-in: settings, server time, ids, the login bonus, and the
// client's own path when the server is down.
public class ServerTests
{
	static int AdWeight(string name) { return (int)typeof(AdsMana).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scene.Get<AdsMana>()); }
	static bool MessageShown { get { return Scene.Get<WindowUIMana>().massageWindowC.gameObject.activeInHierarchy; } }
	static int Today { get { return (int)(GALBETIATime.getNowTime() / 86400); } }

	[Fact]
	public void SettingsReplyIsAppliedAndItsMessageShowsOncePerId()
	{
		GameRun.NewFolder();
		using (GameRun.Server("baGogl=3", "massage=Maintenance tonight", "messageID=7", "messageHyouziTImes=1"))
		{
			GameRun.Start(() =>
			{
				GameRun.ToGame();
				GameRun.RunUntil(() => MessageShown, 30);
				Assert.True(MessageShown);
				Assert.Contains(Scene.Texts(), t => t.EndsWith(": Maintenance tonight"));
				Assert.Equal(3, AdWeight("baGogl"));
			});
			GameRun.Start(() =>
			{
				GameRun.ToGame();
				GameRun.RunUntil(() => AdWeight("baGogl") == 3, 30);
				Scene.Run(1);
				Assert.False(MessageShown);
				Assert.Empty(Engine.Errors);
			});
		}
	}

	[Fact]
	public void AMessageWithAnAmpersandStillOpens()
	{
		GameRun.NewFolder();
		// The '&' cuts the reply's message short and leaves a part without '='.
		using (GameRun.Server("massage=Maintenance tonight & tomorrow"))
			GameRun.Start(() =>
			{
				GameRun.ToGame();
				GameRun.RunUntil(() => MessageShown, 30);
				Assert.Contains(Scene.Texts(), t => t.EndsWith(": Maintenance tonight "));
				Assert.Empty(Engine.Errors);
			});
	}

	[Fact]
	public void OfflineRewardAtStartIsPaidFromTheServerTime()
	{
		GameRun.NewFolder();
		using (GameRun.Server())
			GameRun.Start(() =>
			{
				Scene.Run(1);
				DataVFennozo81Wrapper.inst.setPto15Save(9, GALBETIATime.getNowTime() - 2 * 3600);
				GameRun.ToGame();
				GameRun.RunUntil(() => Scene.Get<CommonPopWindow>().isActiveAndEnabled, 30);
				// With the server's time the reward window opens at once; nothing waits on the button.
				Assert.Contains(Scene.Texts(), t => t.StartsWith("game/CommonPopWindow/titleText"));
				Assert.Equal(0, DataVFennozo81.inst.kidouBonusCoin.getDouble());
				Assert.Empty(Engine.Errors);
			});
	}

	// Starts the game on the day after the last login and takes the daily bonus from the green box.
	static int BonusOfTheNextDay()
	{
		Scene.Run(1);
		DataVFennozo81Wrapper.inst.setPto15Save(14, Today - 1);
		GameRun.ToGame();
		LeftTopButtonUIMana box = Scene.Get<LeftTopButtonUIMana>();
		GameRun.RunUntil(() => box.buttonObj_BoxGreen.gameObject.activeInHierarchy, 30);
		int crystals = (int)DataVFennozo81Wrapper.crystalBfo25;
		Scene.Click("LeftTopButtonUIMana.BUTTON_BoxGreen");
		GameRun.RunUntil(() => DataVFennozo81Wrapper.crystalBfo25 > crystals, 30);
		Assert.Equal(Today, (int)DataVFennozo81Wrapper.inst.getPto15(14));
		return (int)DataVFennozo81Wrapper.crystalBfo25 - crystals;
	}

	[Fact]
	public void LoginOnANewServerDayPaysItsBonusOnceThatDay()
	{
		GameRun.NewFolder();
		using (GameRun.Server())
		{
			// The first login pays 8 crystals.
			GameRun.Start(() => Assert.Equal(8, BonusOfTheNextDay()));
			GameRun.Start(() =>
			{
				GameRun.ToGame();
				Scene.Run(6);
				Assert.False(Scene.Get<LeftTopButtonUIMana>().buttonObj_BoxGreen.gameObject.activeInHierarchy);
				int crystals = (int)DataVFennozo81Wrapper.crystalBfo25;
				Scene.Click("LoginBonusMana.LoguinBonusOpenCheckStart");
				GameRun.RunUntil(() => Scene.Get<CommonPopWindow>().isActiveAndEnabled, 30);
				Scene.Run(1);
				Assert.Equal(crystals, (int)DataVFennozo81Wrapper.crystalBfo25);
			});
			// The second login pays the 10 that the first promised for tomorrow.
			GameRun.Start(() => Assert.Equal(10, BonusOfTheNextDay()));
		}
	}

	[Fact]
	public void ThePlayerKeepsItsMidAndGetsAConfirmedNid()
	{
		GameRun.NewFolder();
		using (GameServer server = GameRun.Server())
		{
			GameRun.Start(() =>
			{
				GameRun.ToGame();
				GameRun.RunUntil(() => DataVFennozo13.inst.nidA[3] == 1, 60);
				Assert.Equal(1, GetMIDMana.inst.GetMID(false));
				Assert.True(DataVFennozo13.inst.nidA[1] > 1);
				// The stored MID is forgotten: the next start asks again for the same player.
				DataVFennozo81Wrapper.inst.setPto15Save(2, -1);
			});
			GameRun.Start(() =>
			{
				GameRun.RunUntil(() => GetMIDMana.inst.IsGet(), 30);
				Assert.Equal(1, GetMIDMana.inst.GetMID(false));
			});
			GameRun.NewFolder();
			GameRun.Start(() =>
			{
				GameRun.RunUntil(() => GetMIDMana.inst.IsGet(), 30);
				Assert.Equal(2, GetMIDMana.inst.GetMID(false));
			});
			Assert.Equal(2, server.state.mids.Count);
		}
	}

	[Fact]
	public void AMidAskedForAgainWhileTheServerIsDownIsRetriedAndReplacesItsPlaceholder()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			// The server is down: the MID request of the start fails after its one retry, and the
			// shop's receipt check would send the placeholder.
			GameRun.RunUntil(() => false, 59);
			Assert.Equal("-2", GetMIDMana.inst.GetMIDStr());
			// The request a minute after the start fails too; the server is up before its retry
			// (the next request would go a minute later).
			GameRun.RunUntil(() => false, 1.5f);
			using (GameRun.Server())
			{
				GameRun.RunUntil(() => GetMIDMana.inst.IsGet(), 30);
				Assert.True(GetMIDMana.inst.IsGet());
				Assert.Equal("1", GetMIDMana.inst.GetMIDStr());
			}
		});
	}

	[Fact]
	public void WithTheServerDownTheGameUsesItsDefaultsAndAsksAgainLater()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			// The settings fail after three retries; the ad weights take their defaults.
			GameRun.RunUntil(() => AdWeight("baGogl") != 0, 30);
			Assert.Equal(10, AdWeight("baGogl"));
			Assert.False(GetMIDMana.inst.IsGet());
			using (GameRun.Server("baGogl=3"))
			{
				// The settings are asked for again 6 to 9 seconds after a failure, the MID every minute.
				GameRun.RunUntil(() => AdWeight("baGogl") == 3, 60);
				Assert.Equal(3, AdWeight("baGogl"));
				GameRun.RunUntil(() => GetMIDMana.inst.IsGet(), 70);
				Assert.True(GetMIDMana.inst.IsGet());
			}
			Assert.Empty(Engine.Errors);
		});
	}
}
