using System;
using UnityEngine;
using Xunit;

// Reaching every screen: a drag scrolls a bottom list to its later rows; the back key opens the quit dialog, also after the option screen.
public class ReachTests
{
	[Fact]
	public void AHeroLevelIsBoughtFromARowPastTheFifthAfterADrag()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			Scene.Get<MainParameMana>().addCoinP(1e9);
			Scene.Click("MainBottomUIMana.BUTTON_HeroWindow");
			UIScroll list = Scene.Get<ListHeroContentMane>().uiScrollC;
			Assert.DoesNotContain(6, list.getContentListID());
			Scene.Drag(360, 150, 360, 450);
			Scene.Run(1);
			// Row 5 is training speed (skill 4); row 6, power up (skill 5), opens once it has a level.
			Scene.Click("ListHeroContentMane.BUTTON_LVUP", Array.IndexOf(list.getContentListID(), 5).ToString());
			Scene.Click("ListHeroContentMane.BUTTON_LVUP", Array.IndexOf(list.getContentListID(), 6).ToString());
			Assert.Equal(1, DataVFennozo7.inst.heroSkillLV[5]);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void TheBackKeyOpensTheQuitDialogOnTheTitleAndInTheGameAndASecondPressClosesIt()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameObject dialog = Scene.Get<GameEndKakuninWindow>().gameObject;
			Scene.Run(3);
			Scene.Back();
			Assert.True(dialog.activeInHierarchy);
			Scene.Back();
			Assert.False(dialog.activeInHierarchy);
			GameRun.ToGame();
			Scene.Back();
			Assert.True(dialog.activeInHierarchy);
			Scene.Back();
			Assert.False(dialog.activeInHierarchy);
			// The option screen closed by its own button leaves the key to the game.
			Scene.Click("OptionMana.BUTTON_OptionOpen");
			Scene.Click("OptionMana.BUTTON_Close");
			Scene.Back();
			Assert.True(dialog.activeInHierarchy);
			Assert.Empty(Engine.Errors);
		});
	}
}
