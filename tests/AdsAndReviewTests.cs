// Reward ads, the debug video reward, and the review prompt.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdsAndReviewTests
{
	[Fact]
	public void AWatchedRewardVideoPaysACrystalAndTheRewardCallbackWithNothingPendingPaysNothing()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			// The blue cloud box drops in once a video is ready (checked every 5 s); a tap on it
			// offers the video.
			KumoTakarabako box = Scene.Get<KumoTakarabako>();
			Scene.Click("KumoTakarabako.BUTTON_debug_BuleBoxStart");
			Scene.Run(10);
			Vector3 at = Scene.Get<GameCamera>().GetComponent<Camera>().WorldToViewportPoint(box.transform.position);
			Scene.Tap(at.x * 720, at.y * 1280);
			Assert.True(Scene.Get<DougaAdKakuninWindow>().gameObject.activeInHierarchy);
			int crystals = DataVFennozo81Wrapper.crystalBfo25;
			Scene.Click("DougaAdKakuninWindow.BUTTON_Show");
			// The stand-in video plays whole once the music has faded out.
			Scene.Run(1);
			Assert.Equal(crystals + 1, DataVFennozo81Wrapper.crystalBfo25);
			Scene.Back();
			Assert.False((bool)Scene.Click("WindowUIMana.dougaGetWindowStart", "True"));
			Assert.Equal(crystals + 1, DataVFennozo81Wrapper.crystalBfo25);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void AYesToTheReviewPromptOpensTheStorePageAndThePromptIsNotOfferedAfterARestart()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			Scene.Get<SnsFunc>().SetServerInfo_Rebyu(1); // the server's switch for the prompt
			Scene.Click("SnsFunc.rebyuOuenOpen");
			Assert.True(Scene.Get<OuenWindowC>().win1.activeInHierarchy);
			Scene.Click("OuenWindowC.win1YES");
			// The stand-in OpenURL logs the address it opens.
			TextWriter console = Console.Out;
			var log = new StringWriter();
			Debug.unityLogger.logEnabled = true;
			Console.SetOut(log);
			try { Scene.Click("OuenWindowC.winYES_rebyu"); }
			finally { Console.SetOut(console); }
			Assert.Contains("OpenURL: market://details?id=com.example.tower", log.ToString());
			Assert.False(Scene.Get<OuenWindowC>().gameObject.activeInHierarchy);
			Assert.Empty(Engine.Errors);
		});
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			Scene.Get<SnsFunc>().SetServerInfo_Rebyu(1);
			// The stored answer keeps the prompt away.
			Scene.Click("SnsFunc.rebyuOuenOpen");
			Assert.False(Scene.Get<OuenWindowC>().gameObject.activeInHierarchy);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void TheDebugVideoRewardButtonPaysACrystalOnlyWithTheDebugSwitchOn()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			int crystals = DataVFennozo81Wrapper.crystalBfo25;
			Scene.Click("DebugFuncMana.BUTTON_debug_DougaHousyuGet");
			Assert.Equal(crystals, DataVFennozo81Wrapper.crystalBfo25);
			Scene.Get<DebugMana>().isDebugLogALL = true;
			Scene.Click("DebugFuncMana.BUTTON_debug_DougaHousyuGet");
			Assert.Equal(crystals + 1, DataVFennozo81Wrapper.crystalBfo25);
			Assert.Empty(Engine.Errors);
		});
	}
}
