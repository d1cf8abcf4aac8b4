using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The four timed active skills: each runs for its time and then recharges; skill 4 raises the hero limit while it runs.
public class SkillTests
{
	[Fact]
	public void ASkillRunsForItsTimeThenRechargesRefusingPressesAndSkillFourRaisesTheHeroLimitMeanwhile()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			ZikkouSkillManager skills = Scene.Get<ZikkouSkillManager>();
			// The limit in the "heroes alive/limit" counter at the top.
			Func<string> limit = () => Scene.Texts().First(t => t.Contains("HeroTimesText")).Split('/').Last();
			// Modes: 0 locked, 3 ready, 1 running, 2 recharging. A locked skill's press does nothing.
			Scene.Click("ZikkouSkillManager.skill4OnButton");
			Assert.Equal(0, skills.getSkillMode(3));
			// Skill 4 is hero skill 9; its first level unlocks it (the hero list also asks hero level 400).
			Scene.Get<MainParameMana>().addCoinP(1e12);
			Assert.Equal(1, Scene.Get<ParameMane>().heroSkillLVUP(9));
			Assert.Equal(3, skills.getSkillMode(3));
			Scene.Click("ZikkouSkillManager.skill4OnButton");
			Assert.Equal(1, skills.getSkillMode(3));
			Assert.Equal("55", limit()); // 5 plus the 50 of skill 4's first level
			Scene.Run(28);
			Assert.Equal(1, skills.getSkillMode(3));
			Scene.Run(3); // past its 30 s: it stops, and its 45 min recharge begins
			Assert.Equal(2, skills.getSkillMode(3));
			Assert.Equal("5", limit());
			Scene.Click("ZikkouSkillManager.skill4OnButton");
			Assert.Equal(2, skills.getSkillMode(3));
			Assert.Equal("5", limit());
			Assert.Empty(Engine.Errors);
		});
	}
}
