/*
 * Singleton holding a few persisted values: the first access to Inst creates the instance, and its
 * constructor reads each field by tag from save slot 284 under the "irana/" prefix. SAVE writes
 * everything through ES2Writer at once unless a write happened within about the last second;
 * otherwise it only marks a pending save. UPD must be called every frame so the timer counts down
 * and a pending save is written.
 */
using System;
using System.Collections.Generic;

#pragma warning disable

public class DataVFennozoIranai
{

	private DataVFennozoIranai() { load(); }
	private const string AddFileName = "irana/";
	private const int FileNum = 284;
	/// <summary>
	/// Built from the same prefix and number that load passes to the tag readers, giving
	/// "irana/viroD284".
	/// </summary>
	private readonly string FileName = AddFileName + "viroD" + FileNum;

	private static DataVFennozoIranai tInst = null;
	public static DataVFennozoIranai Inst
	{
		get
		{
			// Creating the instance runs load, so the first access reads every field from disk.
			if (tInst == null)
			{ tInst = new DataVFennozoIranai(); }
			return tInst;
		}
	}

    private void Log(string s)
    {
    }

    /* ディスクからの取り出し */
    private void load()
	{
		LVUPButtonType = ES2VarFennozo.LoadIntTag(0, FileNum, "LVUPButtonType", AddFileName); 
		ServerZyunTimes = ES2VarFennozo.LoadIntTag(0, FileNum, "ServerZyunTimes", AddFileName); 
		ServerPlaDataPlaUPDUnixTime = ES2VarFennozo.LoadDoubleTag(0, FileNum, "ServerPlaDataPlaUPDUnixTime", AddFileName); 
		tempBoxGoldLV2Hozon = ES2VarFennozo.LoadIntArrayTag(0, FileNum, "tempBoxGoldLV2Hozon", AddFileName); 
		ZukanItemIDList = ES2VarFennozo.LoadIntArrayTag(0, FileNum, "ZukanItemIDList", AddFileName); 
		ZukanResetTimes_ItemLV = ES2VarFennozo.LoadDictTag<int, string>(FileNum, "ZukanResetTimes_ItemLV", AddFileName);
		LoadOn = true;//★最後にこれを入れておくこと
	}

	public static bool LoadOn = false;



	private float saveOkTimer = -1;
	private bool saveOnWhenTimer = false;

	public void SAVE()
	{
		// The timer starts at -1, so the first SAVE writes immediately.
		if (saveOkTimer < 0)
		{
			SAVEData();
		}
		else
		{
			// Resetting to 1 means each deferred call pushes the write back by another second.
			saveOkTimer = 1;
			saveOnWhenTimer = true;
		}
	}




	public int[] ZukanItemIDList;
	public Dictionary<int, string> ZukanResetTimes_ItemLV;//濁点があると、SAVEできない！
	public int LVUPButtonType; //濁点があると、SAVEできない！
	public int ServerZyunTimes; //濁点があると、SAVEできない！
	public double ServerPlaDataPlaUPDUnixTime; //濁点があると、SAVEできない！
	public int[] tempBoxGoldLV2Hozon; //濁点があると、SAVEできない！

	private void SAVEData()
	{
		Log("DataVFennozo[" + FileName + "] Save");
		try
		{
			using (var writer = ES2Writer.Create(FileName))
			{
				// Null or empty collections are not written, so their tags are left out of the
				// file.
				if (ZukanItemIDList != null && ZukanItemIDList.Length > 0)
				{ writer.Write(ZukanItemIDList, "ZukanItemIDList"); }
				if (ZukanResetTimes_ItemLV != null && ZukanResetTimes_ItemLV.Count > 0)
				{ writer.Write(ZukanResetTimes_ItemLV, "ZukanResetTimes_ItemLV"); }
				writer.Write(LVUPButtonType, "LVUPButtonType");
				writer.Write(ServerZyunTimes, "ServerZyunTimes");
				writer.Write(ServerPlaDataPlaUPDUnixTime, "ServerPlaDataPlaUPDUnixTime");
				if (tempBoxGoldLV2Hozon != null && tempBoxGoldLV2Hozon.Length > 0)
				{ writer.Write(tempBoxGoldLV2Hozon, "tempBoxGoldLV2Hozon"); }

				writer.Save();
			}

		}
		catch (Exception)
		{
			// 壊れていて書き込めない場合は削除
			Log("DataVFennozo[" + FileName + "] 失敗");
			// The fallback writes the same fields to a fresh file; an exception here is not caught
			// and reaches the caller.
			ES2Sousa.Delete(FileName);
			using (var writer = ES2Writer.Create(FileName))
			{
				writer.Write(LVUPButtonType, "LVUPButtonType");
				writer.Write(ServerZyunTimes, "ServerZyunTimes");
				writer.Write(ServerPlaDataPlaUPDUnixTime, "ServerPlaDataPlaUPDUnixTime");
				if (tempBoxGoldLV2Hozon != null && tempBoxGoldLV2Hozon.Length > 0)
				{ writer.Write(tempBoxGoldLV2Hozon, "tempBoxGoldLV2Hozon"); }
				if (ZukanItemIDList != null && ZukanItemIDList.Length > 0)
				{ writer.Write(ZukanItemIDList, "ZukanItemIDList"); }
				if (ZukanResetTimes_ItemLV != null && ZukanResetTimes_ItemLV.Count > 0)
				{ writer.Write(ZukanResetTimes_ItemLV, "ZukanResetTimes_ItemLV"); }

				writer.Save();
			}
		}
		// Runs after either path, starting the one-second throttle.
		saveOkTimer = 1;
	}

	public void UPD()
	{
		// At 60 frames per second, about 60 calls take the timer from 1 to below 0.
		saveOkTimer = saveOkTimer - UnityEngine.Time.deltaTime;
		if (saveOkTimer < 0 && saveOnWhenTimer)
		{
			saveOnWhenTimer = false;
			SAVEData();
		}
	}
	


}
