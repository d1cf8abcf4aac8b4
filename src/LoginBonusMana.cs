/*
 * Runs the daily login bonus. A half-hourly timer compares today's day number with the last
 * claimed day in slot 14 and lights a button. LoguinBonusOpenCheckStart routes network time
 * through GetTIME to RoguinBounasGetCheck, which picks the popup to open. The normal bonus grants
 * crystals from a streak counter in slot 15. The plus bonus, open when parameter 57 is at least 1,
 * advances a panel index in slot 0 and grants that panel's rewards. Both claim paths end in
 * UpdateLastDay.
 */
using UnityEngine;

public class LoginBonusMana : MonoBehaviour
{
	public MainGame mainC;
	public LoguinBonusPlusWindow loguinBonusPlusWindow;
	/// <summary>
	/// Starts 4 below the 1800 threshold, so the first check runs about four seconds after UPD is
	/// first called. After that it runs every 1800 seconds of scaled game time.
	/// </summary>
	float rouginBounasTime = 1796;
	public void UPD()
	{
		rouginBounasTime += Time.deltaTime;
		if (rouginBounasTime > 1800)
		{
			roguinBounasCheck();
			rouginBounasTime = 0;
		}
	}

	void roguinBounasCheck()
	{
		double nowTime = GALBETIATime.getNowTime();
		// The day number is whole days of the time value, truncated. A later day than the last
		// claim only lights the button; nothing is granted here.
		int currentNetDay = (int)(nowTime / GALBETIATime.oneday);
		int lastDay = (int)DataVFennozo81Wrapper.inst.getPto15(14);
		if (currentNetDay > lastDay)
		{
			mainC.mainGameUIC.leftTopButtonUIMana.BoxGreen_ON();
		}
	}

	public bool IsPlusBonus()
	{
		float plusLV = mainC.mainParaMana.kakeraParaMana.getPara(57);
		if (plusLV >= 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void PlusLoginBonusWinStart(int currentNetDay)
	{
		int lastDay = (int)DataVFennozo81Wrapper.inst.getPto15(14);
		int dayNum = (int)DataVFennozo81Wrapper.inst.GetSin50(0);
		int dayNumNext;
		// -1 marks an unset panel index, so both the current and the next index become 0.
		if (dayNum == -1)
		{
			dayNum = 0;
			dayNumNext = 0;
		}
		else
		{
			dayNumNext = dayNum + 1;
		}

		// Example: with stored index 3 and last day 100, today 101 opens panel 3 and stores 4.
		// Today 103 with level 2 or lower stores 0 instead. Today 100 grants nothing.
		if (lastDay == currentNetDay)
		{
			return;
		}
		else if (lastDay == currentNetDay - 1)
		{
			var kakeraP = mainC.mainParaMana.kakeraParaMana.GetDataFromIID(57, false);
			loguinBonusPlusWindow.Open(dayNum, dayNumNext, kakeraP.lv);
		}
		else
		{
			var kakeraP = mainC.mainParaMana.kakeraParaMana.GetDataFromIID(57, false);
			if (kakeraP.lv <= 2)//ペンダント2年目以降
			{
				dayNumNext = 0;
			}
			loguinBonusPlusWindow.Open(dayNum, dayNumNext, kakeraP.lv);
		}
		// Rewards come from the panel Open selected, so Open must run first. Gold boxes are
		// granted one call per count.
		LoguinBonusPlusDayPanalOne pan = loguinBonusPlusWindow.GetCurrentPanel();
		if (pan.getCry >= 1)
		{
			mainC.mainParaMana.addCrP(pan.getCry);
		}

		if (pan.getRed >= 1)
		{
			mainC.mainParaMana.GetBoxRed_SiteiTimes(pan.getRed, -1);
		}

		if (pan.GetGold >= 1)
		{
			for (int i = 0; i < pan.GetGold; i++)
			{
				mainC.mainParaMana.GetBoxGoldLV2(-1);
			}
		}

		dayNum = dayNumNext;
		DataVFennozo81Wrapper.inst.SetSin50_NotSave(0, dayNum);
		UpdateLastDay(currentNetDay);
	}

	public void LoguinBonusOpenCheckStart()
	{
		GetTIME.inst.StartFunc(RoguinBounasGetCheck);
	}
	void RoguinBounasGetCheck(int mode, double time)
	{
		WindowUIMana gameUIManeC = mainC.windowUIMana;
		MainParameMana mainParaMana = mainC.mainParaMana;

		// Without network time the window opens in its no-network form. A day that was already
		// claimed opens it with day 0 and the flag set.
		if (mode == 1)//getTime OK
		{

			int lastDay = (int)DataVFennozo81Wrapper.inst.getPto15(14);

			double nowTime = time;
			int currentNetDay = (int)(nowTime / GALBETIATime.oneday);

			if (currentNetDay > lastDay)
			{
				gameUIManeC.roguinBounasuKakutokuWindowStart(currentNetDay);
			}
			else
			{
				gameUIManeC.roguinBounasuKakutokuWindowStart(0, true);
			}
		}
		else
		{
			gameUIManeC.roguinBounasuKakutokuWindowStart(0, false,true);
		}
	}
	/// <summary>
	/// Crystal amount for streak count c starts at 8. Count 1 gives 10, multiples of 10 add 7, and
	/// other multiples of 5 add 2. For example, 7 gives 8, 5 gives 10 and 20 gives 15.
	/// </summary>
	int getRoguinBounasNum(int c)
	{
		int getNum = 8;
		//1~ 9
		if (c == 0)
		{
			return getNum;
		}
		else if (c == 1)
		{
			getNum += 2;//10
		}

		if (c % 10 == 0)//10 30
		{
			getNum += 7;
		}
		else if (c % 30 == 0)//30 90
		{
			getNum += 12;
		}
		else if (c % 5 == 0)//5 25
		{
			getNum += 2;
		}

		return getNum;
	}
	int getRoguinBounasKyou()
	{
		int kakurenbo = (int)DataVFennozo81Wrapper.inst.getPto15(15);
		if (kakurenbo == -1)
		{
			kakurenbo = 0;
		}
		return getRoguinBounasNum(kakurenbo);
	}

	int getRoguinBounasAsita()
	{
		int kakurenbo = (int)DataVFennozo81Wrapper.inst.getPto15(15);
		if (kakurenbo == -1)
		{
			kakurenbo = 0;
		}
		kakurenbo++;
		return getRoguinBounasNum(kakurenbo);
	}

	/// <summary>
	/// Slot 14 only moves forward, but the counter in slot 15 rises on every call, with -1 counting
	/// as 0.
	/// </summary>
	void UpdateLastDay(int currentNetDay)
	{
		int lastDay = (int)DataVFennozo81Wrapper.inst.getPto15(14);
		if (currentNetDay > lastDay)
		{
			lastDay = currentNetDay;
			DataVFennozo81Wrapper.inst.setPto15notSave(14, lastDay);
		}

		int kakurenbo = (int)DataVFennozo81Wrapper.inst.getPto15(15);
		if (kakurenbo == -1)
		{
			kakurenbo = 0;
		}
		kakurenbo++;
		DataVFennozo81Wrapper.inst.setPto15Save(15, kakurenbo);
	}

	public void NormalRoguinBonusGetWinStart(int day, UnityEngine.Events.UnityAction closeFunc)
	{
		var EPOCH = new System.DateTime(2000,1,1,0,0,0,System.DateTimeKind.Utc);
		// The UTC offset is added to a fixed midnight and printed as a clock time. +9 hours prints
		// 09:00:00 and -5 hours prints 19:00:00. A zero offset shows no time.
		System.TimeSpan ofs = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
		string title = L.g("デイリーボーナス");
		string button1Str = L.gTMP("閉じる");

		int getNum = getRoguinBounasKyou();
		int getNextNum = getRoguinBounasAsita();
		if (getNum >= 50)
		{
			return;
		}

		mainC.mainParaMana.addCrP(getNum);

		string str = L.g("[0]を獲得しました！");
		str = str.Replace("[0]", "  <sprite=\"GALBETIAEmoji\" index=4>x" + getNum + " ");
		str += "\n\n" + L.g("明日のデイリーボーナス") + "";
		if (ofs.TotalSeconds != 0) { str += "<size=19> (" + L.g("更新時間") + " " + (EPOCH.Add(ofs).ToString("HH:mm:ss")) + ")</size>"; }
		str += "\n  <sprite=\"GALBETIAEmoji\" index=4>x" + getNextNum;

		str += "\n\n";
		str += "<size=75%>" + L.gTMP("ログインボーナスはアイテム取得報酬強化").Replace("[0]", L.gTMP("予言の書"));

		CommonPopWindow popWindow = OverloadWindowMana.inst.ComMesageButton1(title, str, button1Str, closeFunc);


		popWindow.SetWH(620 + L.LZ(0, 0, 0, 0, 0, 30, -30),420);
		popWindow.SetTextSize(26);

		UpdateLastDay(day);
	}

	public void NormalRoguinBonusNoGetWinStart(UnityEngine.Events.UnityAction closeFunc)
	{
		var EPOCH = new System.DateTime(2000, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		System.TimeSpan ofs = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
		string title = L.g("デイリーボーナス");
		string button1Str = L.gTMP("閉じる");

		// The last claim has already incremented the counter, so this is what the next claim
		// grants.
		int getNum = getRoguinBounasKyou();
		string str = L.g("今日のデイリーボーナスは");
		str += "\n\n\n" + L.g("明日のデイリーボーナス") + "";
		if (ofs.TotalSeconds != 0) { str += "<size=19> (" + L.g("更新時間") + " " + (EPOCH.Add(ofs).ToString("HH:mm:ss")) + ")</size>"; }
		str += "\n  <sprite=\"GALBETIAEmoji\" index=4>x" + getNum;


		str += "\n\n";
		str += "<size=75%>" + L.gTMP("ログインボーナスはアイテム取得報酬強化").Replace("[0]", L.gTMP("予言の書"));

		CommonPopWindow popWindow = OverloadWindowMana.inst.ComMesageButton1(title, str, button1Str, closeFunc);
		popWindow.SetWH(620 + L.LZ(0, 0, 0, 0, 0, 30, -30), 460);
	}

	public void NormalRoguinBonusNoNetWinStart()
	{
		string title = L.g("デイリーボーナス");
		string button1Str = L.gTMP("閉じる");

		string str = L.g("デイリーボーナスはインターネットに");
		str += "\n\n" + L.g("ネットに接続している場合、正しい時間では");

		CommonPopWindow popWindow = OverloadWindowMana.inst.ComMesageButton1(title, str, button1Str, null);
		popWindow.SetTextAutoMax(24);
		popWindow.SetWH(560, 500);
	}
}
