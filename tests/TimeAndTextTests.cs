using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

// Time conversions and the clock check, and the save text that cloud backups are made of.
public class TimeAndTextTests
{
	[Fact]
	public void UnixTimeAndSecondsConvertToDateAndClockText()
	{
		Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc), GALBETIATime.FromUnixTime(1577934245));
		Assert.Equal("1:2:5", GALBETIATime.timeStringFromSec(3725));
		Assert.Equal("2:5", GALBETIATime.getStrHMS(3725));
	}

	[Fact]
	public void CheckRightTimeIsTrueOnlyForClocksThreeMinutesApart()
	{
		Assert.False(GALBETIATime.CheckRightTime(1000, 1179));
		Assert.True(GALBETIATime.CheckRightTime(1000, 1180));
		Assert.True(GALBETIATime.CheckRightTime(1180, 1000));
	}

	[Fact]
	public void SaveTextRoundTripsArraysNumbersAndStrings()
	{
		string s = ",";
		s = StringMakeData.setDoubleA(s, "pto", new double[] { -1, 12345678901, 0.5 });
		s = StringMakeData.setIntA(s, "bfo", new int[] { 3, 0, 7 });
		s = StringMakeData.setInt(s, "dataL", 42);
		s = StringMakeData.setStr(s, "varStr", "1.2.3");
		Assert.Equal(new double[] { -1, 12345678901, 0.5 }, StringMakeData.getDoubleA(s, "pto"));
		Assert.Equal(new int[] { 3, 0, 7 }, StringMakeData.getIntA(s, "bfo"));
		Assert.Equal(42, StringMakeData.getInt(s, "dataL"));
		Assert.Equal("1.2.3", StringMakeData.getStr(s, "varStr"));
		// A missing entry reads as zeros of the asked length.
		Assert.Equal(new double[3], StringMakeData.getDoubleA(s, "gei", 3));
		// Entries are found by ",id:", so "pto" is not found inside another id.
		Assert.Equal(new double[0], StringMakeData.getDoubleA(s + "xpt:[1],", "pt"));
		// An empty int array and a missing one read back empty.
		Assert.Empty(StringMakeData.getIntA(StringMakeData.setIntA(s, "itemID", new int[0]), "itemID"));
		Assert.Empty(StringMakeData.getIntA(s, "itemLV"));
	}

	// A backup made on a phone whose numbers read "−1" and "12,5" restores on a phone in English.
	[Fact]
	public void ABackupMadeUnderADecimalCommaCultureRestoresElsewhere()
	{
		GameRun.NewFolder();
		GameRun.Start(() =>
		{
			Scene.Run(3);
			DataStrSaveLoad d = Scene.Get<DataStrSaveLoad>();
			DataVFennozo81.inst.pto15[4] = 12.5;
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("nb-NO");
			string backup, text;
			try { backup = d.hozon(); text = StringMakeData.setDoubleA(",", "pto", new double[] { -1, 12.5 }); }
			finally { CultureInfo.CurrentCulture = culture; }
			d.hukugen(d.kaitou(backup));
			Assert.Equal(12.5, DataVFennozo81.inst.pto15[4]);
			Assert.Equal(-1, DataVFennozo81.inst.pto15[0]);
			Assert.Equal(-1, DataVFennozo73.inst.itemID[0]);
			Assert.Equal(new double[] { -1, 12.5 }, StringMakeData.getDoubleA(text, "pto"));
			// A backup without an int array reads it as empty.
			Assert.Empty(d.getIntA(backup, "cryBuyIDTimes"));
		});
	}

	[Fact]
	public void ArrayTextRoundTripsAndBadTextThrows()
	{
		int[] a = { 5, -2, 9 };
		string text = a.ChengeTA_String();
		Assert.Equal("5,-2,9", text);
		Assert.Equal(a, text.ChengeString_TA<int>());
		int[] copy = a.DeepCopy();
		copy[0] = 1;
		Assert.Equal(5, a[0]);
		Assert.Throws<FormatException>(() => "1,,2".ChengeString_TA<int>());
		// A dictionary's text reads back, an empty one too.
		var levels = new Dictionary<int, List<int>>();
		Assert.Empty(GALBETIAArray.DictIntLInt_FromStr(GALBETIAArray.Str_FromDictIntLInt(levels)));
		levels[2] = new List<int> { 3, 1 };
		Assert.Equal(levels, GALBETIAArray.DictIntLInt_FromStr(GALBETIAArray.Str_FromDictIntLInt(levels)));
	}
}
