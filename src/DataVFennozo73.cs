using System;
using System.Collections.Generic;

/// <summary>
/// Items: the equipped item IDs, the level of each item, the soul-rest floors and the pending
/// gold boxes, kept in the save file viroD73 (tags "viroD73?tag=name").
/// </summary>
public class DataVFennozo73
{

	/// <summary>
	/// The constructor loads from disk; the first inst access therefore does file I/O.
	/// </summary>
	private DataVFennozo73() { load(); }
	private const int FileNum = 73;
	private readonly string FileName = ES2VarFennozo.headname + FileNum;

	private static DataVFennozo73 tInst = null;
	public static DataVFennozo73 inst
	{
		get
		{
			if (tInst == null)
			{ tInst = new DataVFennozo73(); }
			return tInst;
		}
	}

	/// <summary>
	/// DataStrSaveLoad saves with 0.1 s (7), this, and 0.3 s (81), one after the other.
	/// </summary>
	private const float delaySaveTime = 0.2f;

	/// <summary>
	/// 150 slots can be equipped (ItemDataVarChange.itemCheck), and item IDs are below 150.
	/// </summary>
	private const int itemLength = 150;
	private const int notGetItemDataLength = 150;

	/// <summary>
	/// Slot to item ID in the order obtained; -1 is an empty slot.
	/// </summary>
	public int[] itemID;
	/// <summary>
	/// Level of each item, indexed by item ID.
	/// </summary>
	public int[] itemLV;
	/// <summary>
	/// Floors of items not taken (soul rest); 0 is an empty entry.
	/// </summary>
	public int[] notGetItemData;
	/// <summary>
	/// Gold boxes not yet opened, each floor * 1000 + a random 0..998.
	/// </summary>
	public List<int> boxGoldLV2Stack;
	/// <summary>
	/// Migration stage of ItemFuncExtends: 0 old data not moved in yet, 1 moved, 2 old keys deleted.
	/// </summary>
	public int activeData;

	/* ディスクからの取り出し */
	private void load()
	{
		// With the file gone, the copy BackUpSAVE left is put back first, so every tag is read from it.
		if (!ES2VarFennozo.fileCheck(FileName))
		{ ES2VarFennozo.hukugenTag(FileNum); }

		// Nothing stored gives all 0; ItemFuncExtends fills itemID with -1 as it moves the old data in.
		itemID = ES2VarFennozo.LoadIntArrayTag(itemLength, FileNum, "itemID");
		itemLV = ES2VarFennozo.LoadIntArrayTag(itemLength, FileNum, "itemLV");
		notGetItemData = ES2VarFennozo.LoadIntArrayTag(notGetItemDataLength, FileNum, "notGetItemData");
		boxGoldLV2Stack = ES2VarFennozo.LoadListIntTag(FileNum, "boxGoldLV2Stack");
		activeData = ES2VarFennozo.LoadIntTag(0, FileNum, "activeData");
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

	/// <summary>
	/// Writes only the boxGoldLV2Stack tag, at once.
	/// </summary>
	public void SAVEFAST_boxGoldLV2Stack()
	{
		ES2VarFennozo.SaveTag(boxGoldLV2Stack, FileNum, "boxGoldLV2Stack");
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
			writer.Write(itemID, "itemID");
			writer.Write(itemLV, "itemLV");
			writer.Write(notGetItemData, "notGetItemData");
			writer.Write(boxGoldLV2Stack, "boxGoldLV2Stack");
			writer.Write(activeData, "activeData");

			writer.Save();
		}
	}

}
