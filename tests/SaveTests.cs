using System;
using System.IO;
using UnityEngine;
using Xunit;

// Local save and load: what the game's own calls change is written to the save stores and read
// back by the next start; delayed saves and damaged slots.
public class SaveTests
{
	[Fact]
	public void ProgressIsKeptAcrossARestart()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			GameRun.ToGame();
			Scene.Run(5);
			Scene.Get<MainParameMana>().addCoinP(1e6);
			Assert.True(Scene.Get<ParameMane>().LvUps_Hero(2));
			ItemFuncExtends.inst.itemLVUP(3);
			Scene.Run(2);
			Environment.SetEnvironmentVariable("TEST_COINS", DataVFennozo7.inst.coinExp.getDouble().ToString("R"));
			Application.Quit();
		});
		GameRun.Start(() =>
		{
			Scene.Run(3);
			Assert.Equal(double.Parse(Environment.GetEnvironmentVariable("TEST_COINS")), DataVFennozo7.inst.coinExp.getDouble());
			Assert.Equal(3, DataVFennozo7.inst.heroSkillLV[0]);
			Assert.Equal(1, ItemFuncExtends.inst.getItemLV(3));
		});
	}

	// The oldest layout kept item N's level at index N of "itemIDLV"; the first start moves it to
	// the item store.
	[Fact]
	public void ItemLevelsOfTheOldestLayoutKeepTheirItems()
	{
		GameRun.NewFolder();
		int[] levels = new int[300];
		levels[3] = 4;
		levels[60] = 2;
		ES2Load.Save(levels, "itemIDLV");
		ES2Load.Save(new int[] { 3, 60, -1 }, "getItemID");
		GameRun.Start(() =>
		{
			Scene.Run(3);
			Assert.Equal((4, 2, 0), (ItemFuncExtends.inst.getItemLV(3), ItemFuncExtends.inst.getItemLV(60), ItemFuncExtends.inst.getItemLV(10)));
		});
	}

	[Fact]
	public void TheStoredVersionListReadsBackWithoutDots()
	{
		GameRun.NewFolder();
		ES2Load.Save(new string[] { "1.9.6", "1.9.8" }, "versionStr");
		Assert.Equal("196,198", new VerasionMana().getVerStr1());
	}

	[Fact]
	public void DelayedSaveIsWrittenOnlyAfterItsDelay()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			Scene.Run(1);
			string file = Path.Combine(Application.persistentDataPath, "viroD7");
			DataVFennozo7.inst.SAVE();
			byte[] before = File.ReadAllBytes(file);
			DataVFennozo7.inst.coinExp.set(777);
			DataVFennozo7.inst.DelaySAVE(1f);
			Scene.Run(0.8f);
			Assert.Equal(before, File.ReadAllBytes(file));
			Scene.Run(0.4f);
			Assert.NotEqual(before, File.ReadAllBytes(file));
		});
	}

	[Fact]
	public void ADamagedSlotIsRestoredFromItsBackupBeforeSaving()
	{
		GameRun.NewFolder();
		ES2VarFennozo.SaveTag(new int[] { 1, 2, 3 }, 500, "a");
		ES2VarFennozo.backupTag(500);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "viroD500"), "damaged");
		ES2VarFennozo.SaveTag(9, 500, "b");
		Assert.Equal(new int[] { 1, 2, 3 }, ES2VarFennozo.LoadIntArrayTag(0, 500, "a"));
		Assert.Equal(9, ES2VarFennozo.LoadIntTag(0, 500, "b"));
	}
}
