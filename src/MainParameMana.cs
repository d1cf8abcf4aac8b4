/*
 * Keeps the player's coin and crystal totals in DataVFennozo7 and DataVFennozo81Wrapper, and
 * refreshes MainGameUI after changing them. firstInit moves old per-key saves into the new store
 * and sets counters. Start seeds coin when no real value is stored, and Update adds up play time.
 * Drop methods queue unopened boxes by floor and later open them through KakeraParameMane, showing
 * a treasure window. A dungeon reset runs SkillReset, then skill1Reset_Ranking, then
 * start2GameReset, which pauses the worker thread, resets each manager in turn, saves and can
 * report a run of step markers to a server.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainParameMana : MonoBehaviour
{
	public static readonly string currentVar = "1.9.8";
	public static readonly int currentVarInt = 198;

	public static readonly int rebyuMinVarInt = 196;

	public MainGame mainC;
	public MainGameUI mainGaUIC;

	public WindowUIMana windowUIMana;
	public KakeraParameMane kakeraParaMana;
	public ParameMane parameMane;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;
	public Save2Mana save2Mana;
	public ShopParameMane shopParameMane;
	public GetTIME getTIMEC;

	public LoginBonusMana loginBonusMana;



	private int crystalBuyTimes;
	/// <summary>
	/// Four counters loaded in firstInit. setSNS indexes them with sns - 1, so it takes sns values
	/// 1 to 4.
	/// </summary>
	private int[] snsTimes;

	/// <summary>
	/// Update skips the login bonus until tyutoriaruEndFunc sets this.
	/// </summary>
	private bool tyutoriaruEnd;


	[HideInInspector]
	public bool parentTimeUpdateOK;


	public TimeRankingMana timeRankingMana;

	/// <summary>
	/// start2GameReset sets this to "Y" and appends a marker after each finished step, so the text
	/// shows how far a reset got before it stopped.
	/// </summary>
	public string errorCheckStr169;
	public string errorCheckStr174;
	/// <summary>
	/// Marker strings already reported, stored under "irana/errorCheck169dict" so that each
	/// distinct string is sent only once.
	/// </summary>
	public Dictionary<string, int> errorCheckCount;

	public bool errorBugHoukokuON;



	public int getCrystalBuyTimes()
	{
		return this.crystalBuyTimes;
	}


	public int getCurrentVarInt()
	{
		return currentVarInt;
	}


	public void tyutoriaruEndFunc()
	{
		this.tyutoriaruEnd = true;
	}


	public void firstInit()
	{
		// Old per-key saves move into DataVFennozo7 only while the new value is still 0. The key is
		// then deleted so the move happens once.
		if (DataVFennozo7.inst.coinRuikeiExp.getMonitorData() == 0.0 && ES2Sousa.fileCheck("coinRuikei"))
		{
			double oldCoinRuikei = ES2VarFennozo.LoadDouble(0.0, "coinRuikei", false, 0.0);
			DataVFennozo7.inst.coinRuikeiExp.set(oldCoinRuikei);
			ES2Sousa.Delete("coinRuikei");
		}
		if (DataVFennozo7.inst.coinRuikeiSumExp.getMonitorData() == 0.0 && ES2Sousa.fileCheck("coinRuikeiSum"))
		{
			double oldCoinRuikeiSum = ES2VarFennozo.LoadDouble(0.0, "coinRuikeiSum", false, 0.0);
			DataVFennozo7.inst.coinRuikeiSumExp.set(oldCoinRuikeiSum);
			ES2Sousa.Delete("coinRuikeiSum");
		}
		if (DataVFennozo7.inst.coinExp.getMonitorData() == 0.0 && ES2Sousa.fileCheck("coin"))
		{
			double oldCoin = ES2VarFennozo.LoadDouble(0.0, "coin", true, -999999.0);
			DataVFennozo7.inst.coinExp.set(oldCoin);
			ES2Sousa.Delete("coin");
		}
		// The crystal value is pushed to kakeraParaMana before dataSyori reads shop counts.
		this.kakeraParaMana.setCrystalValue(DataVFennozo81Wrapper.crystalBfo25);
		this.dataSyori();
		this.snsTimes = ES2Load.LoadIntArray(4, "snsTimes");
		// Slot 6 of getPto15 is read as kidouTimes. When it is 1 or less and lifetime coins total
		// under 2, the save counts as new and is stamped with the current version as its reset
		// version.
		int kidouTimes = (int)DataVFennozo81Wrapper.inst.getPto15(6);
		if (kidouTimes <= 1 && DataVFennozo7.inst.coinRuikeiExp + DataVFennozo7.inst.coinRuikeiSumExp < 2.0)
		{
			DataVFennozo81Wrapper.gameResetVarInt = MainParameMana.currentVarInt;
		}
		DataVFennozo81.inst.DelaySAVE(1f);
		GetMIDMana.inst.GetMID(true);
	}


	/// <summary>
	/// Rebuilds the total from scratch by summing, for each index, the shop count times
	/// crystalBuyIDTimes[i]. For example, counts {2, 0, 1} with weights {100, 500, 1200} give 2*100
	/// + 1*1200 = 1400.
	/// </summary>
	public void dataSyori()
	{
		this.crystalBuyTimes = 0;
		for (int i = 0; i < DataVFennozo13.inst.crystalBuyIDTimes.Length; i++)
		{
			this.crystalBuyTimes += this.shopParameMane.getCrystalTimes(i) * DataVFennozo13.inst.crystalBuyIDTimes[i];
		}
	}


	private void Start()
	{
		// A result of 0 or less means the stored coin is not above -99999, so no real value is
		// stored. Coin then starts at five times the coin value of the best floor.
		if (DataVFennozo7.inst.coinExp.isMyBig(-99999.0) <= 0)
		{
			DataVFennozo7.inst.coinExp.set(this.mainC.enemyFloorMana.getCoin(DataVFennozo81Wrapper.bestFloor, 0, false, true, true, null) * 5.0);
		}
		this.mainGaUIC.setCoin(DataVFennozo7.inst.coinExp);
		this.mainGaUIC.setCrystalValue(DataVFennozo81Wrapper.crystalBfo25);
	}


	private void Update()
	{
		// Adds each frame's seconds, whether or not the tutorial is over.
		DataVFennozo81Wrapper.playTime += Time.deltaTime;
		if (this.tyutoriaruEnd)
		{
			this.loginBonusMana.UPD();
		}
	}


	/// <summary>
	/// Returns the time passed since the value saved in slot 9, then always stores the current time
	/// there. A slot value of -1 falls back to the old "saveTime" key and deletes it. The result is
	/// 0 when there is no earlier time, or when netStartTime is set and differs from now by 9000 or
	/// more either way. Example: saved 1000 and now 4600 give 3600.
	/// </summary>
	public double getParentTimeSa(double netStartTime)
	{
		
		double num = DataVFennozo81Wrapper.inst.getPto15(9);
		this.parentTimeUpdateOK = true;
		if (num == -1.0)
		{
			num = ES2Load.LoadDouble(0.0, "saveTime", false, 0.0);
			ES2Load.Delete("saveTime");
		}
		
		
		double maxNowTime_NetOrDvice = GetTIME.inst.GetMaxNowTime_NetOrDvice();
		double num2 = maxNowTime_NetOrDvice - num;
		if (num == 0.0)
		{
			num2 = 0.0;
		}
		if (netStartTime > 0.0)
		{
			double num3 = maxNowTime_NetOrDvice - netStartTime;
			if (num3 <= -9000.0 || num3 >= 9000.0)
			{
				num2 = 0.0;
			}
		}
		DataVFennozo81Wrapper.inst.setPto15Save(9, maxNowTime_NetOrDvice);
		return num2;
	}


	public int getKidouTimes()
	{
		return DataVFennozo81Wrapper.kidouTimes;
	}


	/// <summary>
	/// Positive infinity is clamped to double.MaxValue, and negative infinity is ignored. Only
	/// positive amounts raise the lifetime total coinRuikeiExp, so spending with a negative t
	/// lowers the current coin but not the lifetime total.
	/// </summary>
	public void addCoinP(double t)
	{
		if (double.IsInfinity(t))
		{
			if (double.IsPositiveInfinity(t))
			{
				t = double.MaxValue;
			}
			else
			{
				return;
			}
		}
		DataVFennozo7.inst.coinExp.plu(t);
		if (t > 0.0)
		{
			DataVFennozo7.inst.coinRuikeiExp.plu(t);
		}
		this.mainGaUIC.setCoin(DataVFennozo7.inst.coinExp);
	}


	/// <summary>
	/// Has no infinity check. It follows the same rule that only positive amounts reach the
	/// lifetime total.
	/// </summary>
	public void addCoinP(BigDoubleGALBETIA t)
	{
		DataVFennozo7.inst.coinExp.plu(t);
		if (t > 0.0)
		{
			DataVFennozo7.inst.coinRuikeiExp.plu(t);
		}
		this.mainGaUIC.setCoin(DataVFennozo7.inst.coinExp);
	}


	/// <summary>
	/// Lowers only the current coin; the lifetime totals stay as they are.
	/// </summary>
	public void reduceCoinP(BigDoubleGALBETIA t)
	{
		DataVFennozo7.inst.coinExp.mainasu(t);
		this.mainGaUIC.setCoin(DataVFennozo7.inst.coinExp);
	}


	/// <summary>
	/// An isMyBig result of 0 or more counts as enough coin.
	/// </summary>
	public bool coinIsUP(double t)
	{
		return DataVFennozo7.inst.coinExp.isMyBig(t) >= 0;
	}


	public bool coinIsUP(BigDoubleGALBETIA t)
	{
		return DataVFennozo7.inst.coinExp.isMyBig(t) >= 0;
	}


	public void setNotGetGlodItem()
	{
		this.mainGaUIC.leftTopButtonUIMana.BoxGoldLV1_ONOFFCheck();
	}


	/// <summary>
	/// Registers each floor as an unopened box. Only successful registrations that are not from a
	/// quest, lamp or ranking raise the best drop floor. After that, the pending count is copied to
	/// the wrapper, a save is requested and the red box button is rechecked.
	/// </summary>
	public void setNotGetItem(int[] floor, bool kuest_mahouRanpu_ranking, bool bfoSaveOn)
	{
		int floorLength = floor.Length;
		for (int i = 0; i < floorLength; i++)
		{
			int dropFloor = floor[i];
			if (ItemFuncExtends.inst.setFloor_NotGetItem(dropFloor) && !kuest_mahouRanpu_ranking)
			{
				this.mainC.enemyFloorMana.setBestDropGetFloor(dropFloor);
			}
		}
		DataVFennozo81Wrapper.notGetItemTimes = ItemFuncExtends.inst.getNotGetItemTimes();
		DataVFennozo81.inst.DelaySAVE(0.3f);
		this.mainGaUIC.leftTopButtonUIMana.BoxRed_ONOFFCheck();
	}


	/// <summary>
	/// Returns null when no boxes are pending. A floor of -1 opens nothing, but the count is still
	/// synced and saved. If the item lookup returns null, the method returns early and skips both
	/// the sync and the save.
	/// </summary>
	public ItemParame getOnGetItem()
	{
		if (ItemFuncExtends.inst.getNotGetItemTimes() == 0)
		{
			return null;
		}
		ItemParame result = null;
		int floor_And_Set0_NotGetItem = ItemFuncExtends.inst.getFloor_And_Set0_NotGetItem();
		if (floor_And_Set0_NotGetItem != -1)
		{
			ItemParame itemParame = this.kakeraParaMana.LVUPITEM_GetItemFromFloorLevel(floor_And_Set0_NotGetItem, true);
			if (itemParame == null)
			{
				return null;
			}
			result = itemParame;
			this.windowUIMana.onTakarabakoWindow(itemParame, this.skillTounokakeraGraMane.item[itemParame.itemID]);
		}
		DataVFennozo81Wrapper.notGetItemTimes = ItemFuncExtends.inst.getNotGetItemTimes();
		DataVFennozo81.inst.DelaySAVE(0.3f);
		return result;
	}


	/// <summary>
	/// Grants getTimes - 1 copies without a window and then one final copy that shows the window.
	/// getTimes = 3 gives two silent copies and one shown. A getTimes of 0 or 1 still grants one
	/// copy.
	/// </summary>
	public void getGoldItem(int itemID, int getTimes)
	{
		ItemParame itemParame = null;
		for (int i = 0; i < getTimes - 1; i++)
		{
			this.kakeraParaMana.LVUPITEM_GetItemFromItemID(itemID, false, true);
		}
		itemParame = this.kakeraParaMana.LVUPITEM_GetItemFromItemID(itemID, true, false);
		if (itemParame != null)
		{
			this.windowUIMana.onTakarabakoWindow(itemParame, this.skillTounokakeraGraMane.item[itemParame.itemID]);
		}
	}


	/// <summary>
	/// Same pattern for item 46. It also records the highest level reached in slot 11 and saves it.
	/// </summary>
	public void getItem46FromShop(int itemTimes)
	{
		ItemParame itemParame = null;
		for (int i = 0; i < itemTimes - 1; i++)
		{
			this.kakeraParaMana.LVUPITEM_GetItemFromItemID(46, false, true);
		}
		itemParame = this.kakeraParaMana.LVUPITEM_GetItemFromItemID(46, true, false);
		if (itemParame != null)
		{
			int bestLv = (int)DataVFennozo81Wrapper.inst.getPto15(11);
			if (itemParame.lv > bestLv)
			{
				DataVFennozo81Wrapper.inst.setPto15Save(11, itemParame.lv);
			}
			this.windowUIMana.onTakarabakoWindow(itemParame, this.skillTounokakeraGraMane.item[itemParame.itemID]);
		}
	}

	/// <summary>
	/// Slot 11 is updated without its own save. Slot 12 adds up the purchased count, treating a
	/// negative value as 0, and is saved. lastIAPFunc runs only when an item came back, and the
	/// window and sound follow 0.1 seconds later through DOVirtual.
	/// </summary>
	public void getItem46FromStore_Success(int itemTimes, UnityAction lastIAPFunc)
	{
		ItemParame itemParame = null;
		for (int i = 0; i < itemTimes - 1; i++)
		{
			this.kakeraParaMana.LVUPITEM_GetItemFromItemID(46, false, true);
		}
		itemParame = this.kakeraParaMana.LVUPITEM_GetItemFromItemID(46, true, false);
		if (itemParame != null)
		{
			int num = (int)DataVFennozo81Wrapper.inst.getPto15(11);
			if (itemParame.lv > num)
			{
				DataVFennozo81Wrapper.inst.setPto15notSave(11, (double)itemParame.lv);
			}
			int num2 = (int)DataVFennozo81Wrapper.inst.getPto15(12);
			if (num2 < 0)
			{
				num2 = 0;
			}
			num2 += itemTimes;
			DataVFennozo81Wrapper.inst.setPto15Save(12, (double)num2);
			lastIAPFunc();
			DOVirtual.DelayedCall(0.1f,()=>
			{
				this.windowUIMana.onTakarabakoWindow(itemParame, this.skillTounokakeraGraMane.item[itemParame.itemID]);
				AudioMana.FBuyOnSE();
			});
		}
	}


	/// <summary>
	/// Each floor is drawn from 110 up to targetMaxFloor - 50, excluding the top value. It is
	/// rounded down to a multiple of 5, clamped to the range 110 to 990, then reduced by 1. For
	/// example, a target of 300 and a draw of 237 give 235, then 234. Passing true as the second
	/// argument of setNotGetItem keeps these drops from raising the best drop floor.
	/// </summary>
	public void GetBoxRed_SiteiTimes(int times, int targetMaxFloor = -1)
	{
		if (times <= 0)
		{
			return;
		}
		if (targetMaxFloor == -1)
		{
			targetMaxFloor = DataVFennozo81Wrapper.bestFloorOrBestFloorSum;
		}
		int[] floorArray = new int[times];
		for (int i = 0; i < floorArray.Length; i++)
		{
			int dropFloor = UnityEngine.Random.Range(110, targetMaxFloor - 50);
			dropFloor -= dropFloor % 5;
			if (dropFloor < 110)
			{
				dropFloor = 110;
			}
			if (dropFloor > 990)
			{
				dropFloor = 990;
			}
			dropFloor--;
			floorArray[i] = dropFloor;
		}
		this.setNotGetItem(floorArray, true, true);
	}


	public void GetBoxGoldLV2(int targetMaxFloor = -1)
	{
		if (targetMaxFloor == -1)
		{
			targetMaxFloor = DataVFennozo81Wrapper.bestFloorOrBestFloorSum;
		}
		// Packs the floor and a random 0 to 998 into one int. Floor 250 with a draw of 37 gives
		// 250037.
		int item = targetMaxFloor * 1000 + UnityEngine.Random.Range(0, 999);
		DataVFennozo73.inst.boxGoldLV2Stack.Add(item);
		DataVFennozo73.inst.SAVEFAST_boxGoldLV2Stack();
		this.mainC.mainGameUIC.leftTopButtonUIMana.BoxGoldLV2_ONOFFCheck();
	}


	/// <summary>
	/// Spending (t &lt; 0) with storeID -1 adds the amount spent to useCrystal and sends player
	/// data. Gains and losses with storeID -1 are also counted in notBuyGetCrystal. A full save
	/// follows every call.
	/// </summary>
	public void addCrP(int t, int storeID = -1, string orderID_iosReceipt = "")
	{
		DataVFennozo81Wrapper.crystalBfo25 += t;
		if (t < 0 && storeID == -1)
		{
			DataVFennozo81Wrapper.useCrystal -= t;
			ServerPlayer181.SendPlayerData_OnTimer();
		}
		this.mainGaUIC.setCrystalValue(DataVFennozo81Wrapper.crystalBfo25);
		this.save2Mana.dddStartFunc();
		if (storeID == -1)
		{
			DataVFennozo81Wrapper.notBuyGetCrystal += t;
		}
		DataVFennozo81.inst.SAVE();
	}


	public bool isCrUP(int t)
	{
		return DataVFennozo81Wrapper.crystalBfo25 >= t;
	}


	/// <summary>
	/// Each line here pairs with the line at the same position in getInfoData, so the two methods
	/// must change together.
	/// </summary>
	public string getInfoTitle()
	{
		string infoTitle = string.Empty;
		infoTitle = infoTitle + L.g("現在") + "\n";
		infoTitle = infoTitle + "　" + L.g("コイン") + "\n";
		infoTitle = infoTitle + "　" + L.g("プレイ時間") + "\n";
		infoTitle = infoTitle + "　" + L.g("最上階") + "\n";
		infoTitle = infoTitle + "　+" + L.g("攻撃力") + "\n\n";
		infoTitle = infoTitle + L.g("累積") + "\n";
		infoTitle = infoTitle + "　" + L.g("コイン") + "\n";
		infoTitle = infoTitle + "　" + L.g("プレイ時間") + "\n";
		infoTitle = infoTitle + "　" + L.g("勇者召喚数") + "\n";
		infoTitle = infoTitle + "　" + L.g("最上階") + "\n";
		infoTitle = infoTitle + "　" + L.g("獲得アイテム") + "\n";
		return infoTitle + "　" + L.g("別世界") + "\n";
	}


	public string getInfoData()
	{
		ItemParame dataFromIID = this.kakeraParaMana.GetDataFromIID(2, false);
		ItemParame dataFromIID2 = this.kakeraParaMana.GetDataFromIID(30, false);
		ItemParame dataFromIID3 = this.kakeraParaMana.GetDataFromIID(32, false);
		ItemParame dataFromIID4 = this.kakeraParaMana.GetDataFromIID(46, false);
		float para48_49_50_tubo = this.kakeraParaMana.getPara48_49_50_tubo(48);
		// Adds the item bonus percentages, multiplies by the jar bonus, and turns the result back
		// into a percentage. Bonuses summing to 50 with a jar bonus of 20 give 1.5 * 1.2 * 100 -
		// 100 = 80.
		float attackPercent = ((1f + dataFromIID.getParaP1 * 0.01f + dataFromIID2.getParaP1 * 0.01f + dataFromIID3.getParaP1 * 0.01f + dataFromIID4.getParaP2 * 0.01f) * (1f + para48_49_50_tubo * 0.01f) * 100f - 100f);
		string attackText = L.Tani((double)attackPercent);
		int bestFloor = DataVFennozo81Wrapper.bestFloor;
		string infoData = string.Empty;
		// A blank line lines up with the header line of getInfoTitle; the two blank lines below
		// match its "\n\n".
		infoData += "\n";
		infoData = infoData + L.Tani(DataVFennozo7.inst.coinExp) + "\n";
		infoData = infoData + GALBETIATime.timeStringFromSec((int)DataVFennozo81Wrapper.playTime) + "\n";
		infoData = infoData + bestFloor + "\n";
		infoData = infoData + attackText + "%\n";
		infoData += "\n";
		infoData += "\n";
		infoData = infoData + L.Tani(DataVFennozo7.inst.coinRuikeiExp + DataVFennozo7.inst.coinRuikeiSumExp) + "\n";
		infoData = infoData + GALBETIATime.timeStringFromSec((int)(DataVFennozo81Wrapper.playTime + DataVFennozo81Wrapper.playTimeSum)) + "\n";
		infoData = infoData + L.Tani((double)DataVFennozo81Wrapper.heroMakeSum) + "\n";
		// The lifetime best floor is the larger of the current best and the summed best.
		infoData = infoData + ((bestFloor <= DataVFennozo81Wrapper.bestFloorSum) ? DataVFennozo81Wrapper.bestFloorSum : bestFloor) + "\n";
		infoData = infoData + ItemFuncExtends.inst.getItemIDTypeSum() + "\n";
		return infoData + DataVFennozo81Wrapper.resetTimes + "\n";
	}


	/// <summary>
	/// sns is 1-based and maps onto the four counters. The whole array is saved each time.
	/// </summary>
	public void setSNS(int sns)
	{
		sns--;
		this.snsTimes[sns]++;
		ES2Load.Save<int>(this.snsTimes, "snsTimes");
	}


	public int getPlayTime()
	{
		return (int)(DataVFennozo81Wrapper.playTime + DataVFennozo81Wrapper.playTimeSum);
	}




	/// <summary>
	/// Sets coin to the floor of parameter 36. It folds the current lifetime coins and play time
	/// into their sums and zeroes them, then counts the reset and stamps the version.
	/// </summary>
	private void gameReset()
	{
		DataVFennozo7.inst.coinExp.set(Math.Floor((double)this.kakeraParaMana.getPara(36)));
		this.mainGaUIC.setCoin(DataVFennozo7.inst.coinExp);
		DataVFennozo7.inst.coinRuikeiSumExp.plu(DataVFennozo7.inst.coinRuikeiExp);
		DataVFennozo7.inst.coinRuikeiExp.set(0.0);
		DataVFennozo81Wrapper.playTimeSum += DataVFennozo81Wrapper.playTime;
		DataVFennozo81Wrapper.playTime = 0f;
		DataVFennozo81Wrapper.resetTimes++;
		DataVFennozo81Wrapper.gameResetVarInt = MainParameMana.currentVarInt;
	}


	/// <summary>
	/// Shows the confirm popup only when CheckAppUPD returns false. Choosing yes continues in
	/// SkillResetOK.
	/// </summary>
	public void SkillReset()
	{
		Debug.Log("skillReset");
		if (!UNM_AppUpd_AppNew_Mess.inst.CheckAppUPD())
		{
			string mm = L.g("装備アイテムとクリスタルを引き継ぎ");
			CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("新しいダンジョンに移動する"), mm, L.gTMP("はい"), L.gTMP("閉じる"), new UnityAction(this.SkillResetOK), null);
			commonPopWindow.SetWH(570f, 430f);
			commonPopWindow.SetTextAutoMax(24f);
		}
	}


	private void SkillResetOK()
	{
		skill1Reset_Ranking();
	}


	private void skill1Reset_Ranking()
	{
		// When the cheat check is true and the debug flag is off, only the animation and a coin
		// reset run before returning. With the debug flag on, the method just logs and carries on
		// with a normal reset.
		if (kakeraParaMana.GetCheckCheat() == true)
		{
			if (DebugMana.inst.isDebugDisabledCheat == true)
			{
				GALBETIALog.red("チートしてる");
			}
			else
			{
				AudioMana.inst.gameReset();
				mainC.gameCameraC.resetAnime.StartResetAnime();
				DataVFennozo7.inst.coinExp.set(Math.Floor((double)kakeraParaMana.getPara(36)));
				mainGaUIC.setCoin(DataVFennozo7.inst.coinExp);
				return;
			}
		}
		
		// The first reset goes straight to the full reset. Later resets offer the time-limited
		// battle, with yes disabled and dimmed below floor 170; choosing no resets directly.
		if (DataVFennozo81Wrapper.resetTimes == 0)
		{
			start2GameReset();
		}
		else
		{
			int bestFloorOrBestFloorSum = DataVFennozo81Wrapper.bestFloorOrBestFloorSum;
			CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("新しいダンジョンに移動する"), L.g("時間制限バトルに参加しますか") + "\n" + L.g("170階以上必要です"), L.gTMP("はい"), L.gTMP("いいえ"), new UnityAction(this.start2RankingSelect), new UnityAction(this.start2GameReset));
			if (bestFloorOrBestFloorSum < 170)
			{
				commonPopWindow.button1.interactable = false;
				commonPopWindow.button1.image.setColorA(0.3f);
			}
		}
	}


	private void start2RankingSelect()
	{
		Debug.Log("startRankingSelect");
		// The ranking window is given start2GameReset to run afterwards.
		this.timeRankingMana.openRankingWindow_newDungeon(new UnityAction(this.start2GameReset));
	}


	public void setErrorBugHoukokuServer(int t)
	{
		
		
		
		// Only 1 turns reporting on. Other values leave the flag unchanged.
		if (t == 1)
		{
			errorBugHoukokuON = true;
		}
	}


	private void start2GameReset()
	{
		Debug.Log("startGameReset");

		bool isData1_20OK = false;
		
		// Stays true for the whole reset and is cleared only after the backups.
		ThreedSyori.inst.threadPause = true;
		
		
		this.windowUIMana.houtiCoinWindowKyouseiClose();
		
		this.mainC.gameCameraC.resetAnime.StartResetAnime();
		this.mainC.gameCameraC.resetAnime.girudoBousi_startAnime();
		this.mainC.gameCameraC.resetAnime.mahouRanpu_startAnime();


		// Coin, lifetime totals, play time and resetTimes are reset before the managers below.
		// ItemListSave later keys its entry by the new resetTimes.
		this.gameReset();

		errorCheckStr169 = "Y";


		try
		{
			KakeraParameMane.GetItemGaibuPowerUPMana().GameReset();
		}
		catch
		{
			// If the external power-up reset throws, its error reset runs instead.
			KakeraParameMane.GetItemGaibuPowerUPMana().GameResetError();
		}
		
		// Any exception ends this block silently. isData1_20OK then stays false, the backups are
		// skipped, and the marker string shows the last step that finished.
		try
		{
			
			
			this.parameMane.gameReset();
			this.mainC.myMana.gameReset();
			this.mainC.enemyFloorMana.gameReset();
			this.mainC.zikkouSkillManeC.gameReset();
			this.mainC.gameReset();
			
			errorCheckStr169 += "X";
			
			
			this.parameMane.myLvUpItem25_47Senyou();
			
			this.mainC.mainGameUIC.gameReset();
			AudioMana.inst.gameReset();
			
			
			My.gameReset();
			
			errorCheckStr169 += "W";
			
			#region //セーブ
			
			this.mainC.allSave();
			
			errorCheckStr169 += "V";

			DataVFennozo13.inst.SAVE();
			errorCheckStr169 += "U";

			ItemListSave();
			errorCheckStr169 += "1";

			#endregion

			
			//メインブロックを成功させる
			errorCheckStr169 += "2";
			isData1_20OK = true;
			errorCheckStr169 += "T";
		}
		catch
		{
			
		}

		// Backups are written only after the whole block above has succeeded.
		if (isData1_20OK)
		{
			DataVFennozo7.inst.BackUpSAVE();
			DataVFennozo73.inst.BackUpSAVE();
			DataVFennozo81.inst.BackUpSAVE();
		}
		
		
		
		
		ThreedSyori.inst.threadPause = false;
		
		// Reports only when the server has enabled it. The two marker strings below end it early,
		// and any other string is sent once. If saving the dictionary fails, the in-memory copy
		// still stops repeats for the rest of the session.
		if (errorBugHoukokuON)
		{
			// 共通ならやらない
			if (errorCheckStr169 == "Ye1234ef1fg1g2g3g412345abcdef678g5hhiiXJabciJl1lnnWk123kVU12T") return;
			if (errorCheckStr169 == "Ye1234ef1fg1g2g3g412345abcdef678g5hhiiXJabcdefghiJl1lnnWk123kVU12T") return;
			
			if (errorCheckCount == null)
			{
				errorCheckCount = ES2Load.LoadDict<string, int>("irana/errorCheck169dict");
			}
			
			if (errorCheckCount == null)
			{
				errorCheckCount = new Dictionary<string, int>();
			}
			
			if (errorCheckCount.ContainsKey(errorCheckStr169))
			{
				return;
			}
			
			errorCheckCount.Add(errorCheckStr169, 1);

			try
			{
				ES2Load.Save(errorCheckCount, "irana/errorCheck169dict");
			}
			catch
			{
				
			}
			
			
			
			// 0 for other platforms, 1 for iOS, 2 for Android. The subject and OS line treat every
			// value other than 1 as Android.
			int osNum = 0;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				osNum = 1;
			}
			else
			if (Application.platform == RuntimePlatform.Android)
			{
				osNum = 2;
			}
			
			// Counts the item slots whose ID is 0 or more.
			int kakuninItemIDTimes = 0;
			for (int ii = 0; ii < DataVFennozo73.inst.itemID.Length; ii++)
			{
				if (DataVFennozo73.inst.itemID[ii] >= 0)
				{
					kakuninItemIDTimes++;
				}
			}
			
			
			// Indexed by L.getContry() to turn the language number into a code.
			string[] contry_SendMailS = {"ja", "en", "zh-CN", "zh-TW", "ko", "sp", "id"};
			
			// The subject holds the marker length, an OS letter, the version, the language code
			// and the item count.
			string subject = $"勇者の塔リセットバグ,{errorCheckStr169.Length}:{(osNum == 1 ? "I" : "A")},{mainC.mainParaMana.getCurrentVarInt()},{contry_SendMailS[L.getContry()]},{kakuninItemIDTimes}";
			
			
			
			string message = string.Empty;
			message += "ID : " + PlayerIDMana.GetID() + "\n";
			message += "MID: " + GetMIDMana.inst.GetMID(true) + "\n";
			message += "BID: " + Application.identifier + "\n";
			
			message += $"OS : {osNum},{(osNum == 1 ? "iOS" : "Android")}" + "\n";
			
			message += "L  : " + L.getContry() + "," + contry_SendMailS[L.getContry()] + "\n";
			message += "RL : " + Application.systemLanguage + "\n";
			message += $"V  : {mainC.mainParaMana.getCurrentVarInt()} First{VerasionMana.inst.firstVarInt} MAX{VerasionMana.inst.maxVarInt}" + "\n";
			message += $"DM : [{SystemInfo.deviceModel}][{SystemInfo.operatingSystem}]" + "\n";
			
			message += $"FK : {DataVFennozo81Wrapper.inst.getPto15(12)}\n";
			message += $"CBF: {DataVFennozo81Wrapper.bestFloor}\n";
			message += $"SBF: {DataVFennozo81Wrapper.bestFloorSum}\n";
			
			message += $"Ite: {kakuninItemIDTimes}\n";
			if (osNum == 2)
			{
				message += $"API: {SystemData.GetAndroidAPI()}\n";
				message += $"FRE: {SystemData.GetAkiryouryouMB()}MB\n";
			}
			
			message += "\n" + errorCheckStr169;
			message += "\n" + errorCheckStr174;
			if (isData1_20OK == false)
			{
				message += "\nError";
			}
			
			// tempDict is shared, so it is cleared before being filled. POST is sent with no
			// callback.
			WWWMana.inst.tempDict.Clear();
			WWWMana.inst.tempDict.Add("s_key"  , "SEND_MAIL_KEY_PLACEHOLDER"); 
			WWWMana.inst.tempDict.Add("subject", subject);
			WWWMana.inst.tempDict.Add("message", message);
			
			WWWMana.inst.tempDict.Add("mid"    , GetMIDMana.inst.GetMID(true) + string.Empty); 
			WWWMana.inst.tempDict.Add("s_time" , GALBETIATime.getNowTime() + string.Empty); //バグ報告も時間制限
			
			
			WWWMana.inst.POST(null, TTKURL.url_SendMail, WWWMana.inst.tempDict);
			
		}

	}

	/// <summary>
	/// Copies the current item IDs into DataVFennozoIranai. It records the item level string under
	/// the current resetTimes only if that key is new, then saves. It returns without saving when
	/// either source is null.
	/// </summary>
	public void ItemListSave()
	{
		var mainFennozo = DataVFennozoIranai.Inst;
		if (mainFennozo == null) return;
		
		if (DataVFennozo73.inst.itemID == null)
		{
			return;
		}
		
		mainFennozo.ZukanItemIDList = DataVFennozo73.inst.itemID.DeepCopy();

		if (mainFennozo.ZukanResetTimes_ItemLV == null)
		{
			mainFennozo.ZukanResetTimes_ItemLV = new Dictionary<int, string>();
		}
		
		if (mainFennozo.ZukanResetTimes_ItemLV.ContainsKey(DataVFennozo81Wrapper.resetTimes))
		{
			
		}
		else
		{
			mainFennozo.ZukanResetTimes_ItemLV.Add(DataVFennozo81Wrapper.resetTimes, DataVFennozo73.inst.itemLV.ChengeTA_String());
		}
		
		
		mainFennozo.SAVE();
	}
	
}
