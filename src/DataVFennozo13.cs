using System;

/// <summary>
/// Settings and purchase, NID and start-time records, kept in the save file viroD13 (tags
/// "viroD13?tag=name").
/// </summary>
public class DataVFennozo13
{

	/// <summary>
	/// The constructor loads from disk; the first inst access therefore does file I/O.
	/// </summary>
	private DataVFennozo13() { load(); }
	private const int FileNum = 13;
	private readonly string FileName = ES2VarFennozo.headname + FileNum;

	private static DataVFennozo13 tInst = null;
	public static DataVFennozo13 inst
	{
		get
		{
			if (tInst == null)
			{ tInst = new DataVFennozo13(); }
			return tInst;
		}
	}

	/// <summary>
	/// DataStrSaveLoad saves with 0.1 s (7), this, and 0.3 s (81), one after the other.
	/// </summary>
	private const float delaySaveTime = 0.2f;

	private const int startTimeLength = 3;
	private const int nidALength = 5;
	private const int crystalBuyIDTimesLength = 5;
	private const int volumeALength = 3;
	private const int enemyDropItemInfoLength = 2405;

	/// <summary>
	/// 0 start time, 1 earliest and 2 latest start time seen (unix seconds).
	/// </summary>
	public double[] startTime;
	/// <summary>
	/// 1 NID, 2 random id sent with the request, 3 server confirmed (GetNIDMana).
	/// </summary>
	public double[] nidA;
	public string crystalBuyIDZyun;
	/// <summary>
	/// Purchases per crystal store ID; ServerZyun sends slots 0 to 4.
	/// </summary>
	public int[] crystalBuyIDTimes;
	/// <summary>
	/// 0 BGM, 1 SE level (0/2/4/6); the last slot is AudioMana's migration flag (0 not yet, -1 done).
	/// </summary>
	public int[] volumeA;
	public int[] enemyDropItemInfo;
	public float admobAspectRatio;
	/// <summary>
	/// Chosen language + 1; 0 while none was chosen.
	/// </summary>
	public int setLange;

	/// <summary>
	/// nidA has changes not yet written; FSave_nidA writes them at once.
	/// </summary>
	public bool save_nidA = false;

	/* ディスクからの取り出し */
	private void load()
	{
		startTime = ES2VarFennozo.LoadDoubleArrayTag(startTimeLength, FileNum, "startTime");
		nidA = ES2VarFennozo.LoadDoubleArrayTag(nidALength, FileNum, "nidA");
		crystalBuyIDZyun = ES2VarFennozo.LoadStringTag(string.Empty, FileNum, "crystalBuyIDZyun");
		crystalBuyIDTimes = ES2VarFennozo.LoadIntArrayTag(crystalBuyIDTimesLength, FileNum, "crystalBuyIDTimes");
		volumeA = ES2VarFennozo.LoadIntArrayTag(volumeALength, FileNum, "volumeA");
		enemyDropItemInfo = ES2VarFennozo.LoadIntArrayTag(enemyDropItemInfoLength, FileNum, "enemyDropItemInfo");
		// 6.4 is the 320x50 banner, the ratio chNendAspect sets.
		admobAspectRatio = ES2VarFennozo.LoadFloatTag(6.4f, FileNum, "admobAspectRatio");
		setLange = ES2VarFennozo.LoadIntTag(0, FileNum, "setLange");
	}

	/// <summary>
	/// Always len slots: stored values up to len, 0 in the rest.
	/// </summary>
	private static int[] fixLen(int[] t, int len)
	{
		int[] re = new int[len];
		if (t == null) { return re; }
		for (int i = 0; i < len && i < t.Length; i++)
		{ re[i] = t[i]; }
		return re;
	}

	private static double[] fixLen(double[] t, int len)
	{
		double[] re = new double[len];
		if (t == null) { return re; }
		for (int i = 0; i < len && i < t.Length; i++)
		{ re[i] = t[i]; }
		return re;
	}

	private bool dataLoad_dataRefactoringOK = false;
	/// <summary>
	/// Once per run, at start-up (SaveDataVFennozoMana.Awake). The old volume keys are moved in by
	/// AudioMana.dataLoad_dataRefactoring; what is left is dataSyori.
	/// </summary>
	public void dataLoad_dataRefactoring()
	{
		if (dataLoad_dataRefactoringOK) { return; }
		dataLoad_dataRefactoringOK = true;

		dataSyori();
	}

	/// <summary>
	/// Runs at start-up and after a cloud restore (DataStrSaveLoad.hukugen), which puts in arrays
	/// of whatever length the backup text held: they are brought back to their fixed lengths, and
	/// the start time is recorded.
	/// </summary>
	public void dataSyori()
	{
		startTime = fixLen(startTime, startTimeLength);
		nidA = fixLen(nidA, nidALength);
		crystalBuyIDTimes = fixLen(crystalBuyIDTimes, crystalBuyIDTimesLength);

		bool ch = false;
		if (startTime[0] <= 0)
		{
			startTime[0] = GALBETIATime.getNowTime();
			ch = true;
		}
		if (startTime[1] <= 0 || startTime[1] > startTime[0])
		{
			startTime[1] = startTime[0];
			ch = true;
		}
		if (startTime[2] < startTime[0])
		{
			startTime[2] = startTime[0];
			ch = true;
		}
		if (ch)
		{
			DelaySAVE();
		}
	}

	/// <summary>
	/// Raises every change flag (there is one, save_nidA) after a cloud restore replaced all data.
	/// </summary>
	public void AllSaveON()
	{
		save_nidA = true;
	}

	/// <summary>
	/// Writes nidA at once if it has changes, without writing the rest of the store.
	/// </summary>
	public void FSave_nidA()
	{
		if (save_nidA)
		{
			save_nidA = false;
			ES2VarFennozo.SaveTag(nidA, FileNum, "nidA");
		}
	}



	private float delaySaveTimer = 0;
	private bool delaySaveOn = false;

	/// <summary>
	/// Writes after delaySaveTime seconds of UPD. A later call restarts the wait.
	/// </summary>
	public void DelaySAVE()
	{
		delaySaveTimer = delaySaveTime;
		delaySaveOn = true;
	}

	public void SAVE()
	{
		SAVEData();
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
		save_nidA = false;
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
			writer.Write(startTime, "startTime");
			writer.Write(nidA, "nidA");
			writer.Write(crystalBuyIDZyun, "crystalBuyIDZyun");
			writer.Write(crystalBuyIDTimes, "crystalBuyIDTimes");
			writer.Write(volumeA, "volumeA");
			writer.Write(enemyDropItemInfo, "enemyDropItemInfo");
			writer.Write(admobAspectRatio, "admobAspectRatio");
			writer.Write(setLange, "setLange");

			writer.Save();
		}
	}

}
