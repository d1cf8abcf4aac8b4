using System;

/// <summary>
/// The main progress record (floors, crystals, play counts, times), kept in the save file viroD81
/// (tags "viroD81?tag=name"). DataVFennozo81Wrapper gives the slots their names.
/// </summary>
public class DataVFennozo81
{

	/// <summary>
	/// The constructor loads from disk; the first inst access therefore does file I/O.
	/// </summary>
	private DataVFennozo81() { load(); }
	private const int FileNum = 81;
	private readonly string FileName = ES2VarFennozo.headname + FileNum;

	private static DataVFennozo81 tInst = null;
	public static DataVFennozo81 inst
	{
		get
		{
			if (tInst == null)
			{ tInst = new DataVFennozo81(); }
			return tInst;
		}
	}

	/// <summary>
	/// DataStrSaveLoad saves with 0.1 s (7), the default delay, and 0.3 s (81), one after the other.
	/// </summary>
	private const float delaySaveTime = 0.2f;

	private const int sin50Length = 50;

	/// <summary>
	/// Versions played, "1.9.6,1.9.8" (VerasionMana).
	/// </summary>
	public string versionStr;
	/// <summary>
	/// pto15, bfo25 and gei are null until something is stored: DataVFennozo81Wrapper.dataLoad_dataRefactoring
	/// then builds them from the old keys, with -1 in every slot not yet filled.
	/// </summary>
	public double[] pto15;
	public int[] bfo25;
	public double[] gei;
	/// <summary>
	/// Slot 0 is the plus login bonus day; -1 while there is none.
	/// </summary>
	public SaveDataArray sin50 = new SaveDataArray(-1, sin50Length);
	/// <summary>
	/// Offline coins kept until they can be handed out.
	/// </summary>
	public BigDoubleGALBETIA kidouBonusCoin = new BigDoubleGALBETIA();
	/// <summary>
	/// Migration stage of DataVFennozo81Wrapper: 0 old keys not moved in yet, 1 moved, 2 old keys deleted.
	/// </summary>
	public int activeData;

	/* ディスクからの取り出し */
	private void load()
	{
		// With the file gone, the copy BackUpSAVE left is put back first, so every tag is read from it.
		if (!ES2VarFennozo.fileCheck(FileName))
		{ ES2VarFennozo.hukugenTag(FileNum); }

		versionStr = ES2VarFennozo.LoadStringTag(string.Empty, FileNum, "versionStr");
		pto15 = ES2VarFennozo.LoadDoubleArrayTag(0, FileNum, "pto15");
		bfo25 = ES2VarFennozo.LoadIntArrayTag(0, FileNum, "bfo25");
		gei = ES2VarFennozo.LoadDoubleArrayTag(0, FileNum, "gei");
		// SetA_Init fills slots not stored with -1.
		sin50.SetA_Init(ES2VarFennozo.LoadDoubleArrayTag(0, FileNum, "sin50"));
		double[] coin = ES2VarFennozo.LoadDoubleArrayTag(0, FileNum, "kidouBonusCoin");
		if (coin != null && coin.Length > 0)
		{
			// Saved as getSaveArray gives it: [num, zeroKETA, sumKETA].
			kidouBonusCoin.setSaveArray(coin);
			// As BigDoubleGALBETIA.load: an infinite num is clamped by set.
			if (double.IsInfinity(kidouBonusCoin.num)) { kidouBonusCoin.set(kidouBonusCoin.num); }
		}
		activeData = ES2VarFennozo.LoadIntTag(0, FileNum, "activeData");
	}



	private float delaySaveTimer = 0;
	private bool delaySaveOn = false;

	public void DelaySAVE()
	{
		DelaySAVE(delaySaveTime);
	}

	/// <summary>
	/// Writes after time seconds of UPD. A later call restarts the wait with its own time.
	/// </summary>
	public void DelaySAVE(float time)
	{
		delaySaveTimer = time;
		delaySaveOn = true;
	}

	/// <summary>
	/// Starts a delayed save only when none is waiting, so a waiting one is not put off.
	/// </summary>
	public void DelaySAVE_IFNotTime(float time)
	{
		if (!delaySaveOn)
		{
			DelaySAVE(time);
		}
	}

	public void SAVE()
	{
		SAVEData();
	}

	/// <summary>
	/// Writes the store, then copies the file whole to its backup, which load falls back to.
	/// </summary>
	public void BackUpSAVE()
	{
		SAVEData();
		ES2VarFennozo.backupTag(FileNum);
	}

	public void FastSave_IFDelayTime()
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
			writer.Write(versionStr, "versionStr");
			// Null or empty arrays are skipped; their tags are then absent and load gives null.
			if (pto15 != null && pto15.Length > 0)
			{ writer.Write(pto15, "pto15"); }
			if (bfo25 != null && bfo25.Length > 0)
			{ writer.Write(bfo25, "bfo25"); }
			if (gei != null && gei.Length > 0)
			{ writer.Write(gei, "gei"); }
			writer.Write(sin50.a, "sin50");
			writer.Write(kidouBonusCoin.getSaveArray(), "kidouBonusCoin");
			writer.Write(activeData, "activeData");

			writer.Save();
		}
	}

}
