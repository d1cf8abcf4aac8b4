using System;
using System.Collections.Generic;

/// <summary>
/// Coins, hero and soldier levels, quest state and the item-58 extra levels, kept in the save file
/// viroD7 (tags "viroD7?tag=name").
/// </summary>
public class DataVFennozo7
{

	/// <summary>
	/// The constructor loads from disk; the first inst access therefore does file I/O.
	/// </summary>
	private DataVFennozo7() { load(); }
	private const int FileNum = 7;
	private readonly string FileName = ES2VarFennozo.headname + FileNum;

	private static DataVFennozo7 tInst = null;
	public static DataVFennozo7 inst
	{
		get
		{
			if (tInst == null)
			{ tInst = new DataVFennozo7(); }
			return tInst;
		}
	}

	private const int heroSkillLVLength = ParameMane.contentIDMAX;
	private const int keO12Length = 12;

	public BigDoubleGALBETIA coinExp = new BigDoubleGALBETIA();
	public BigDoubleGALBETIA coinRuikeiExp = new BigDoubleGALBETIA();
	public BigDoubleGALBETIA coinRuikeiSumExp = new BigDoubleGALBETIA();
	public int[] heroSkillLV;
	public int[] lvMy;
	public double[] keO12;
	public double[] m5ob;
	public List<int> gaibu;
	public string solSkillLVStr;

	/* ディスクからの取り出し */
	private void load()
	{
		// With the file gone, the copy BackUpSAVE left is put back first, so every tag is read from it.
		if (!ES2VarFennozo.fileCheck(FileName))
		{ ES2VarFennozo.hukugenTag(FileNum); }

		loadBig(coinExp, "coinExp");
		loadBig(coinRuikeiExp, "coinRuikeiExp");
		loadBig(coinRuikeiSumExp, "coinRuikeiSumExp");

		// Slot 0 stays 0 when nothing is stored: ParameMane.dataLoad_dataRefactoring then takes the
		// old "heroSkillLV" key and raises slot 0 (the hero level) to 1.
		heroSkillLV = ES2VarFennozo.LoadIntArrayTag(heroSkillLVLength, FileNum, "heroSkillLV");
		// One level per soldier kind; the length is the table's (dataMy.param.Count), which
		// ParameMane knows. null when nothing is stored, so ParameMane moves the old "lvMy" key in.
		lvMy = ES2VarFennozo.LoadIntArrayTag(0, FileNum, "lvMy");
		// A 0 in the last slot makes KuesutoMana move the old quest keys in.
		keO12 = ES2VarFennozo.LoadDoubleArrayTag(keO12Length, FileNum, "keO12");
		m5ob = ES2VarFennozo.LoadDoubleArrayTag(0, FileNum, "m5ob");
		if (m5ob == null)
		{ m5ob = new double[0]; }
		gaibu = ES2VarFennozo.LoadListIntTag(FileNum, "gaibu");
		solSkillLVStr = ES2VarFennozo.LoadStringTag(string.Empty, FileNum, "solSkillLVStr");
	}

	private void loadBig(BigDoubleGALBETIA big, string key)
	{
		// Saved as getSaveArray gives it: [num, zeroKETA, sumKETA].
		double[] t = ES2VarFennozo.LoadDoubleArrayTag(0, FileNum, key);
		if (t != null && t.Length > 0)
		{
			big.setSaveArray(t);
			// As BigDoubleGALBETIA.load: an infinite num is clamped by set.
			if (double.IsInfinity(big.num)) { big.set(big.num); }
		}
	}



	private float delaySaveTimer = 0;
	private bool delaySaveOn = false;

	/// <summary>
	/// Writes after time seconds of UPD. A later call restarts the wait with its own time.
	/// </summary>
	public void DelaySAVE(float time)
	{
		delaySaveTimer = time;
		delaySaveOn = true;
	}

	public void SAVE()
	{
		SAVEData();
	}

	/// <summary>
	/// Writes only the gaibu tag, at once.
	/// </summary>
	public void SAVE_Gaibu()
	{
		ES2VarFennozo.SaveTag(gaibu, FileNum, "gaibu");
	}

	/// <summary>
	/// Writes the store, then copies the file whole to its backup, which load falls back to.
	/// </summary>
	public void BackUpSAVE()
	{
		SAVEData();
		ES2VarFennozo.backupTag(FileNum);
	}

	public void FastSaveIFDelayTime()
	{
		if (delaySaveOn)
		{
			SAVEData();
		}
	}

	public void UPD()
	{
		if (!delaySaveOn) { return; }
		delaySaveTimer -= UnityEngine.Time.deltaTime;
		if (delaySaveTimer < 0)
		{
			SAVEData();
		}
	}

	private void SAVEData()
	{
		delaySaveOn = false;
		try
		{
			write();
		}
		catch (Exception)
		{
			// 壊れていて書き込めない場合は削除
			ES2Sousa.Delete(FileName);
			write();
		}
	}

	private void write()
	{
		using (var writer = ES2Writer.Create(FileName))
		{
			writer.Write(coinExp.getSaveArray(), "coinExp");
			writer.Write(coinRuikeiExp.getSaveArray(), "coinRuikeiExp");
			writer.Write(coinRuikeiSumExp.getSaveArray(), "coinRuikeiSumExp");
			// Null or empty arrays are skipped; their tags are then absent and load gives the default.
			if (heroSkillLV != null && heroSkillLV.Length > 0)
			{ writer.Write(heroSkillLV, "heroSkillLV"); }
			if (lvMy != null && lvMy.Length > 0)
			{ writer.Write(lvMy, "lvMy"); }
			if (keO12 != null && keO12.Length > 0)
			{ writer.Write(keO12, "keO12"); }
			if (m5ob != null && m5ob.Length > 0)
			{ writer.Write(m5ob, "m5ob"); }
			writer.Write(gaibu, "gaibu");
			writer.Write(solSkillLVStr, "solSkillLVStr");

			writer.Save();
		}
	}

}
