/*
 * Drives the language code through the game: the device language comes from an environment
 * variable and is read during the first second, the title's choice overrides it across a restart,
 * and chengLang switches how L.Tani writes numbers and which argument L.LZ returns.
 */
using System;
using UnityEngine;
using Xunit;

// Texts and language: the device language, the title's language choice, numbers with their units.
public class TextsTests
{
	[Fact]
	public void TitleLanguageChoiceChangesTextsAndIsKeptAfterARestart()
	{
		GameRun.NewFolder();
		Environment.SetEnvironmentVariable("GAME_DEVICE_LANGUAGE", "ja-JP");
		// The finally clears the variable so later tests start with no device language.
		try
		{
			GameRun.Start(() =>
			{
				Assert.Equal(-1, L.getContry());
				Scene.Run(1);
				Assert.Equal(L.日本語, L.getContry());
				Assert.Equal("言語選択", L.g("言語選択"));
				Scene.Click("FisrtStartSceenCamera.langeChButtonOn");
				// The first language button is English.
				Scene.Click("FisrtStartSceenCamera.langSelectButtonOn", "0");
				Assert.Equal(1, L.getContry());
				Assert.Equal("Language", L.g("言語選択"));
				Scene.Run(1);
			});
			GameRun.Start(() =>
			{
				Scene.Run(1);
				Assert.Equal(1, L.getContry());
				Assert.Equal("Language", L.g("言語選択"));
			});
		}
		finally { Environment.SetEnvironmentVariable("GAME_DEVICE_LANGUAGE", null); }
	}

	[Fact]
	public void NumbersShowUnitsByLanguageAndLZPicksTheLanguagesValue()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			Scene.Get<L>().chengLang(1);
			Assert.Equal("9,999", L.Tani(9999.0));
			Assert.Equal("10K", L.Tani(10000.0));
			// Only the two largest units are shown, so the last 789 is dropped.
			Assert.Equal("123M456K", L.Tani(123456789.0));
			Assert.Equal("10i", L.Tani(new BigDoubleGALBETIA(1e40)));
			// LZ returns the argument at the language's position: language 1 gives the second one.
			Assert.Equal(2, L.LZ(1, 2, 3, 4, 5, 6, 7));
			Scene.Get<L>().chengLang(L.日本語);
			Assert.Equal("9,999", L.Tani(9999.0));
			Assert.Equal("1万", L.Tani(10000.0));
			Assert.Equal("1億2345万", L.Tani(123456789.0));
			Assert.Equal("1f", L.Tani(new BigDoubleGALBETIA(1e40)));
			Assert.Equal(1.5f, L.LZ(1.5f, 2f, 3f, 4f, 5f, 6f, 7f));
		});
	}
}
