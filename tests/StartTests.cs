using UnityEngine;
using Xunit;

// The start: the title waits for the language, accepts a tap, and the game starts.
public class StartTests
{
	[Fact]
	public void TitleTapStartsTheGame()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			Scene.Run(3);
			Assert.Equal(6, Scene.Get<FirstLoad>().mode);
			Assert.False(Scene.Get<MainGame>().gameStartOn);
			Scene.Tap(360, 640);
			Scene.Run(1);
			Assert.True(Scene.Get<MainGame>().gameStartOn);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void TheLanguageIsReadThroughAWebViewTheTitleAlreadyCarries()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			// A web view placed on the language object in the scene is used as it is.
			Scene.Get<GetLange>().gameObject.AddComponent<UniWebView>();
			Scene.Run(3);
			Assert.Equal(1, L.getContry());
			Assert.Equal(6, Scene.Get<FirstLoad>().mode);
		});
	}

	[Fact]
	public void TitleIgnoresTapsWhileTheLanguageIsUnknown()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			// Without the device language the title never gets past its first step.
			Scene.Get<GetLange>().enabled = false;
			Scene.Run(3);
			Assert.Equal(-1, L.getContry());
			Scene.Tap(360, 640);
			Scene.Run(1);
			Assert.Equal(0, Scene.Get<FirstLoad>().mode);
			Assert.False(Scene.Get<MainGame>().gameStartOn);
		});
	}
}
