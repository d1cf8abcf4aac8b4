/*
 * Runs a timed quest in which the player earns crystals and red chests by reaching floor goals
 * before a countdown ends. kuesutoStartHantei rolls whether a quest is offered.
 * OpenStartKuesutoWindow then asks the player, and its button calls startKuesut, which builds four
 * 50-entry tables of goal floors and rewards, stamps the start time and saves. Update ticks every
 * half second: it refreshes the timer, calls checkFloor, and ends the quest through endKuesto,
 * which pays out every tier whose goal floor was reached. Fields mirror the shared keO12 slots and
 * persist only after setKeO12 plus saveKeO12; Start reads them back and resumes a running quest.
 */
using System;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;


/// <summary>
/// Runs the timed floor quest. State lives in DataVFennozo7.inst.keO12: 0 crystals earned from quests,
/// 1 quest starts, 2 highest quest floor, 3 state (0 off, 1 normal, 2 rekisen), 4 start time, 5
/// last clock check, 6 length in seconds, 7 best floor this quest, 8 rekisen runs. The four
/// 50-entry goal tables are saved separately under tag 98.
/// </summary>
public class KuesutoMana : MonoBehaviour
{

	public MainGame mainC;

	public KuestHousyuBlock kuestHousyuBlock;

	private KuestHousyuBlock[] kuestHousyuBlockA;

	public KuestWindow kuestWindowC;

	public Image kuesutoButtonIcoImage;

	public Sprite sr1;

	public Sprite sr2;



	/// <summary>
	/// Set to the lottery result by kuesutoStartHantei and cleared by startKuesut and endKuesto, so
	/// it is true only while an offered quest has not yet been started.
	/// </summary>
	[HideInInspector]
	public bool kuestuStartMati;

	private bool isRekisenKuesutoON;

	private int kuestGetCrystal;

	/// <summary>
	/// Highest floor reached during the current quest; checkFloor raises it but never lowers it,
	/// and it is reset to 0 when a new quest starts.
	/// </summary>
	private int kuesutoBestFloor;

	/// <summary>
	/// Best kuesutoBestFloor over all finished quests; it feeds the difficulty scaling in
	/// startKuesut, so higher past results push goal floors further apart.
	/// </summary>
	private int kuesutoBestFloorSum;

	/// <summary>
	/// 0 when no quest runs, 1 for a normal quest, 2 for a rekisen quest; Update and
	/// saveAllSaveFunc do nothing while it is 0.
	/// </summary>
	private int kuesutoOn;

	private double kuestStartTime;

	/// <summary>
	/// Time seen at the last half-second tick; a current time below it makes Update end the quest.
	/// </summary>
	private double kuesutoChTime;

	private int kuestMaxTime;

	/// <summary>
	/// Goal floor for each of the 50 tiers, built in ascending order so the scans in checkFloor,
	/// getHousyuTimes and endKuesto can stop at the first tier not reached.
	/// </summary>
	private int[] kuriaLine;

	/// <summary>
	/// Per tier, the floor value handed on for each red chest; endKuesto passes it minus one.
	/// </summary>
	private int[] housyuRedBoxFloor;

	/// <summary>
	/// Per tier, how many red chests clearing that tier grants; 0 means none.
	/// </summary>
	private int[] housyuRedBoxTimes;

	/// <summary>
	/// Per tier, how many crystals clearing that tier grants.
	/// </summary>
	private int[] housyuCrystal;

	private int kueStartTimes;

	private int rekisenTimes;

	/// <summary>
	/// Last tier index drawn by kuestWindowC; checkFloor compares it with getFloorListID to redraw
	/// only when a new tier is reached.
	/// </summary>
	private int tempGetFloorListID;

	/// <summary>
	/// Index of the highest tier whose goal floor is reached, or -1 before the first tier;
	/// checkFloor resumes its scan from here.
	/// </summary>
	private int getFloorListID;



	//dataリファクタリングで使っている
	private bool dataLoad_dataRefactoringOK;


	//dataリファクタリングで使っている
	public void dataLoad_dataRefactoring()
	{

		//旧クエストのデータからの移行
		//旧クエストはespのファイルに分かれていたが、クエストデータはvFennozo7のDoubleArrayの中に入れた
		if (!dataLoad_dataRefactoringOK)
		{
			// Set first so the migration runs at most once per instance, even if a later step
			// throws.
			dataLoad_dataRefactoringOK = true;
			// The old separate files are copied under tag 98, where Start and kuesutoInfoSave
			// expect them.
			if (ES2Sousa.fileCheck("kuriaLine"))
			{
				// If any load or save throws, the old files are kept, so the copy can be retried
				// on a later run.
				bool downgrade = false;
				try
				{
					//Tag98につける
					var LoadInt2 = ES2VarFennozo.LoadIntArray(0, "kuriaLine");
					ES2VarFennozo.SaveTag(LoadInt2, 98, "kuriaLine");
					var LoadInt3 = ES2VarFennozo.LoadIntArray(0, "housyuRedTkarabakoFloor");
					ES2VarFennozo.SaveTag(LoadInt3, 98, "housyuRedTkarabakoFloor");
					var LoadInt4 = ES2VarFennozo.LoadIntArray(0, "housyuRedTkarabakoTimes");
					ES2VarFennozo.SaveTag(LoadInt4, 98, "housyuRedTkarabakoTimes");
					var LoadInt5 = ES2VarFennozo.LoadIntArray(0, "housyuKurisutaru");
					ES2VarFennozo.SaveTag(LoadInt5, 98, "housyuKurisutaru");
				}
				catch
				{
					downgrade = true;
				}
				if (!downgrade)
				{
					//移行後のデータを削除
					ES2Sousa.Delete("kuriaLine");
					ES2Sousa.Delete("housyuRedTkarabakoFloor");
					ES2Sousa.Delete("housyuRedTkarabakoTimes");
					ES2Sousa.Delete("housyuKurisutaru");
				}
			}

			// A zero in the last slot is treated as keO12 not yet filled, so the array is first
			// taken from the older "kuesutoOn" file.
			if (DataVFennozo7.inst.keO12[DataVFennozo7.inst.keO12.Length - 1] == 0)
			{
				DataVFennozo7.inst.keO12 = ES2VarFennozo.LoadDoubleArray(12, "kuesutoOn");
				ES2Sousa.Delete("kuesutoOn");
			}

			// Still zero means no usable array was found. Every slot is set to -1, then slots 0-7
			// are filled, so slot 8 and above stay -1. That keeps the last slot nonzero and stops
			// this block on later loads; rekisenTimes then starts at -1, which startKuesut treats
			// like 0.
			if (DataVFennozo7.inst.keO12[DataVFennozo7.inst.keO12.Length - 1] == 0)
			{
				for (int i = 0; i < DataVFennozo7.inst.keO12.Length; i++)
				{
					DataVFennozo7.inst.keO12[i] = -1;
				}
				DataVFennozo7.inst.keO12[0] = ES2VarFennozo.LoadInt(0, "kuestGetCrystal");
				DataVFennozo7.inst.keO12[1] = ES2VarFennozo.LoadInt(0, "kueStartTimes");
				DataVFennozo7.inst.keO12[2] = ES2VarFennozo.LoadInt(0, "kuesutoBestFloorSum2");
				DataVFennozo7.inst.keO12[3] = 0;
				DataVFennozo7.inst.keO12[4] = 0;
				DataVFennozo7.inst.keO12[5] = 0;
				DataVFennozo7.inst.keO12[6] = 0;
				DataVFennozo7.inst.keO12[7] = 0;
				// Leftover single-value files are deleted only when the crystal file still exists.
				if (ES2Sousa.fileCheck("kuestGetCrystal"))
				{
					//生き残ってるデータを削除
					ES2Sousa.Delete("kueStartTimes");
					ES2Sousa.Delete("kuesutoBestFloorSum2");
					ES2Sousa.Delete("kuestStartTime");
					ES2Sousa.Delete("kuesutoChTime");
					ES2Sousa.Delete("kuestMaxTime");
					ES2Sousa.Delete("kuesutoBestFloor");
				}
				// Only schedules a delayed save; the values above are already in memory.
				saveKeO12();
			}
		}
	}


	// Start is called before the first frame update
	void Start()
	{
		// Slots 4-7 and the tag 98 tables are read only when a quest was running, since they are
		// stale otherwise.
		kuestGetCrystal = (int)getKeO12(0);
		kueStartTimes = (int)getKeO12(1);
		kuesutoBestFloorSum = (int)getKeO12(2);
		kuesutoOn = (int)getKeO12(3);
		rekisenTimes = (int)getKeO12(8);
		if (kuesutoOn >= 1)
		{
			kuestStartTime = (double)getKeO12(4);
			kuesutoChTime = (double)getKeO12(5);
			kuestMaxTime = (int)getKeO12(6);
			kuriaLine = ES2VarFennozo.LoadIntArrayTag(0, 98, "kuriaLine", null);
			housyuRedBoxFloor = ES2VarFennozo.LoadIntArrayTag(0, 98, "housyuRedTkarabakoFloor", null);
			housyuRedBoxTimes = ES2VarFennozo.LoadIntArrayTag(0, 98, "housyuRedTkarabakoTimes", null);
			housyuCrystal = ES2VarFennozo.LoadIntArrayTag(0, 98, "housyuKurisutaru", null);
			kuesutoBestFloor = (int)getKeO12(7);
			// State 2 marks a rekisen quest, which also picks the sr2 icon in LoadReKuesuto.
			if (kuesutoOn == 2)
			{
				isRekisenKuesutoON = true;
			}
			else
			{
				isRekisenKuesutoON = false;
			}

			// Without goal tables checkFloor would index a null array, so the quest is dropped in
			// memory instead of resumed; slot 3 is left as it is.
			if (kuriaLine == null || kuriaLine.Length == 0)
			{
				kuesutoOn = 0;
			}
			else
			{
				LoadReKuesuto();
			}
		}
	}

	// 便利関数
	private void setKeO12(int set, double value)
	{
		DataVFennozo7.inst.keO12[set] = value;
	}

	private void saveKeO12()
	{
		// Marks keO12 for saving after a 0.1 second delay rather than writing at once.
		DataVFennozo7.inst.DelaySAVE(0.1f);
	}

	private double getKeO12(int setnum)
	{
		return DataVFennozo7.inst.keO12[setnum];
	}

	private void kuesutoInfoSave()
	{
		// The tables go to their own tag 98 entries, not keO12, and are saved only here, when a
		// quest starts.
		ES2VarFennozo.SaveTag(kuriaLine, 98, "kuriaLine");
		ES2VarFennozo.SaveTag(housyuRedBoxFloor, 98, "housyuRedTkarabakoFloor");
		ES2VarFennozo.SaveTag(housyuRedBoxTimes, 98, "housyuRedTkarabakoTimes");
		ES2VarFennozo.SaveTag(housyuCrystal, 98, "housyuKurisutaru");
	}


	/// <summary>
	/// Seconds gathered since the last tick; Update runs its checks when this reaches 0.5 and then
	/// resets it.
	/// </summary>
	private float eefi;

	// Update is called once per frame
	void Update()
	{

		if (kuesutoOn > 0)
		{
			//実行中

			eefi += Time.deltaTime;
			if (eefi >= 0.5f)
			{
				//0.5秒に一回更新
				eefi = 0f;
				// num2 is the elapsed time since the quest started, in the units GALBETIATime
				// returns, which are compared directly with kuestMaxTime seconds.
				double num = GALBETIATime.getNowTime();
				double num2 = num - kuestStartTime;

				if (num - kuesutoChTime < 0)
				{
					//セーブの改ざんを防止
					endKuesto(1);
				}
				else
				{
					// Stored only after the backward-time check passes, so the next tick compares
					// against the newest valid time.
					kuesutoChTime = num;
					// Remaining whole seconds; 125 left shows as 2:5, because the seconds part is
					// not zero-padded.
					int num3 = kuestMaxTime - (int)num2;
					kuestWindowC.numFloorText.text = kuesutoBestFloor + string.Empty;
					kuestWindowC.numTimeText.text = num3 / 60 + ":" + num3 % 60;
					// Runs before the expiry check, so a floor reached on the last tick still
					// counts toward the payout.
					checkFloor();
					if (num2 > (double)kuestMaxTime)
					{
						endKuesto(0);
					}
				}
			}
		}
	}


	//データ通信ではないが、ゲームを閉じた場合のセーブ
	public void saveAllSaveFunc()
	{
		// Only slots 5 and 7 change during a quest; all other quest slots were saved when it
		// started.
		if (kuesutoOn >= 1)
		{
			setKeO12(5, kuesutoChTime);
			setKeO12(7, kuesutoBestFloor);
			saveKeO12();
		}
	}


	//クエスト開始抽選
	public bool kuesutoStartHantei()
	{
		//クエスト中なら次のクエストは起動できない
		if (kuesutoOn >= 1)
		{
			return false;
		}

		// Reset after the running-quest check, so a running quest keeps its rekisen flag and no
		// later early false return leaves the flag set.
		isRekisenKuesutoON = false;

		//仙霊タコ子が入手済か
		if (mainC.mainParaMana.kakeraParaMana.GetDataFromIID(39, false).lv == 0)
		{
			return false;
		}

		//エリメ100以降から
		if (DataVFennozo81Wrapper.bestFloor < 100)
		{
			return false;
		}



		//抽選1回目
		bool isOK = false;
		//確率は0.85倍して、7.5%加えたもの
		float startRate = mainC.mainParaMana.kakeraParaMana.getPara(39) * 0.01f * 0.85f+0.075f;
		// The roll runs over 0 to 1.1, so the real chance is startRate/1.1; with getPara(39) = 20,
		// startRate is 0.2*0.85+0.075 = 0.245, about a 22% chance.
		if (UnityEngine.Random.Range(0f, 1.1f) < startRate)
		{
			isOK = true;
		}
		// The lv check repeats the one above, so it always passes here; on a first start it makes
		// the offer certain.
		if (kueStartTimes == 0 && mainC.mainParaMana.kakeraParaMana.GetDataFromIID(39, false).lv != 0)
		{
			//初回は必ず起動
			isOK = true;
		}


		//抽選2回目
		if (isOK)
		{
			//クエスト時間をここで決定
			int randomTime = UnityEngine.Random.Range(8, 12);
			kuestMaxTime = randomTime * 60;
			if (kuestMaxTime == 660)
			{
				//11分のばあいはどっちかが選ばれる

				int ran = UnityEngine.Random.Range(0, 2 + UnityEngine.Random.Range(0, 2));
				kuestMaxTime += ran * 60;
			}
			// Runs after the 11-minute adjustment, so it overrides it.
			if (kueStartTimes == 0)
			{
				//10分縛り
				kuestMaxTime = 600;
			}
			// The rekisen chance is getPara(54) percent, for example 5 gives 0.05; it is only
			// rolled when the offer passed.
			if (UnityEngine.Random.value < (mainC.mainParaMana.kakeraParaMana.getPara(54) * 0.01f))
			{
				//2度目の確率を超えたらレアクェスト
				isRekisenKuesutoON = true;
			}
			else
			{
				// Before any rekisen quest has run, a nonzero rekisen parameter above 1% gets an
				// extra 30% chance.
				if (rekisenTimes <= 0)
				{
					//歴戦クエストが開始されてないなら 30%
					float sk = mainC.mainParaMana.kakeraParaMana.getPara(54) * 0.01f;
					if (sk > 0.01f && UnityEngine.Random.value < 0.3f)
					{
						isRekisenKuesutoON = true;
					}
				}
			}
		}

		kuestuStartMati = isOK;
		return isOK;
	}

	//このクエストは歴戦クエストか
	public bool IsRekisenKuesuto()
	{
		return isRekisenKuesutoON;
	}

	//クエストがくるよ
	public void OpenStartKuesutoWindow()
	{
		// Quest length in whole minutes, inserted at the [0] placeholder of the localized text.
		int mm = kuestMaxTime / 60;
		string ssss = L.g("クエストが発生しました") + "\n" + L.gTMP("新ダンジョンから10分後、").Replace("[0]", mm + string.Empty);

		// The button callback is startKuesut, so the quest state only changes once the player
		// presses it.
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(L.g("クエスト"), ssss, L.gTMP("開始"), startKuesut);
		commonPopWindow.SetWH(540, 400);
	}

	//クエスト終了ポップアップ
	private void OpenEndKuesutoWindow(int[] kuestuHousyu)
	{
		// Only the first two entries of getHousyuTimes are used: crystals, then red chests.
		int getCrystal = kuestuHousyu[0];
		int getRedBox = kuestuHousyu[1];
		string mozi = L.g("クエストが終了し") + "\n";
		if (getCrystal != 0 || getRedBox != 0)
		{
			mozi = mozi + L.gTMP("以下を獲得しました") + "\n";
		}
		if (getCrystal != 0)
		{
			mozi = mozi + " <sprite=\"GALBETIAEmoji\" index=4> x " + getCrystal + "\n";
		}
		if (getRedBox != 0)
		{
			mozi = mozi + " <sprite=\"GALBETIAEmoji\" index=6> x " + getRedBox;
		}
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(L.g("クエスト"), mozi, L.gTMP("はい"), null);
		commonPopWindow.SetWH(560, 420);
		MainGameUI.CloseBotMainListWindow();
	}


	//フロアを確認して 獲得素材を 表示する
	private void checkFloor()
	{
		// Tables are fixed at 50 tiers, matching the allocation in startKuesut.
		int kazu = 50;
		int needRedraw = 0;
		int hanteiFloor = DataVFennozo81Wrapper.bestFloor;
		// Uses the larger of the global best floor and the quest best, so progress never goes
		// backward within a quest.
		if (hanteiFloor > kuesutoBestFloor)
		{
			//最高に達していたら記録される
			kuesutoBestFloor = hanteiFloor;
		}
		if (kuesutoBestFloor > hanteiFloor)
		{
			//クエスト限定最高まで行った場合は特別にそっちをとる
			hanteiFloor = kuesutoBestFloor;
		}
		// Scans upward from the last reached tier. With goals 30, 60, 90 and floor 65, it starts
		// at -1, clamps to 0, marks 0 and 1, then breaks at 90, leaving 1.
		for (int i = getFloorListID; i < kazu; i++)
		{
			if (i < 0)
			{
				i = 0;
			}
			if (hanteiFloor >= kuriaLine[i])
			{
				getFloorListID = i;
			}
			else
			{
				break;
			}
		}

		// tempGetFloorListID starts at -2, so the first call after ReInit always redraws, even
		// when no tier is reached (-1).
		if (tempGetFloorListID != getFloorListID)
		{
			needRedraw = 1;
			tempGetFloorListID = getFloorListID;
		}
		if (needRedraw == 1)
		{
			int[] hosyuTimes = getHousyuTimes();
			kuestWindowC.SetBlock(getFloorListID, kuriaLine, housyuCrystal, housyuRedBoxTimes, housyuRedBoxFloor, hosyuTimes);
		}
	}

	//獲得したクリスタルと赤宝箱の数を求める
	private int[] getHousyuTimes()
	{
		// Recounts from tier 0 each time rather than using getFloorListID, so the totals do not
		// depend on earlier checkFloor calls.
		int kazu = 50;
		int hanteiFloor = DataVFennozo81Wrapper.bestFloor;
		if (kuesutoBestFloor > hanteiFloor)
		{
			//クエスト限定最高まで行った場合は特別にそっちをとる
			hanteiFloor = kuesutoBestFloor;
		}
		// Four entries are allocated, but only 0 (crystals) and 1 (red chests) are filled.
		int[] hosyuTimes = new int[4];
		for (int i = 0; i < kazu; i++)
		{
			if (hanteiFloor >= kuriaLine[i])
			{
				hosyuTimes[0] += housyuCrystal[i];
				hosyuTimes[1] += housyuRedBoxTimes[i];
			}
			else
			{
				break;
			}
		}
		return hosyuTimes;
	}

	//クエストを終了させる
	public void endKuesto(int cheat)
	{
		kuestuStartMati = false;
		int[] hosyuTimes = getHousyuTimes();
		// Crystals are paid first and added to the lifetime total in slot 0.
		mainC.mainParaMana.addCrP(hosyuTimes[0], -1, string.Empty);
		kuestGetCrystal += hosyuTimes[0];
		setKeO12(0, kuestGetCrystal);

		int num = 50;
		int num2 = DataVFennozo81Wrapper.bestFloor;
		if (kuesutoBestFloor > num2)
		{
			//クエスト限定最高まで行った場合は特別にそっちをとる
			num2 = kuesutoBestFloor;
		}
		for (int i = 0; i < num; i++)
		{
			if (num2 >= kuriaLine[i])
			{
				// One array entry per chest, all with the tier's chest floor minus one; 2 chests
				// at floor 300 send {299, 299}.
				int num3 = housyuRedBoxTimes[i];
				int[] array = new int[num3];
				for (int j = 0; j < num3; j++)
				{
					array[j] = housyuRedBoxFloor[i] - 1;
				}
				mainC.mainParaMana.setNotGetItem(array, true, true);
			}
			else
			{
				break;
			}
		}
		// Keeps the lifetime best, which raises the spacing of goal floors in later quests.
		if (kuesutoBestFloor > kuesutoBestFloorSum)
		{
			kuesutoBestFloorSum = kuesutoBestFloor;
		}

		setKeO12(2, kuesutoBestFloorSum);

		// Writing slot 3 as 0 stops Start from resuming this quest after a reload.
		kuesutoOn = 0;
		setKeO12(3, kuesutoOn);
		saveKeO12();

		// The window is closed before the result popup opens.
		ForceCloseKuestWindow();
		OpenEndKuesutoWindow(hosyuTimes);
		mainC.mainGameUIC.leftTopButtonUIMana.Kuesuto_OFF();
	}

	//クエストを開始する
	public void startKuesut()
	{
		kuestuStartMati = false;
		// Counted before the tables are built; a kueStartTimes of 0 is what gives the first quest
		// its guaranteed offer and 10-minute length.
		kueStartTimes++;

		int kazu = 50;
		// New tables replace the previous quest's; every tier starts with no rewards and a goal of
		// 0.
		kuriaLine = new int[kazu];
		housyuRedBoxFloor = new int[kazu];
		housyuRedBoxTimes = new int[kazu];
		housyuCrystal = new int[kazu];



		int kuestMaxTime10minKaifu = 0;
		// 11 minutes or longer uses the wider goal spacing in the else branch below.
		if (kuestMaxTime >= 660)
		{
			//11分以上
			kuestMaxTime10minKaifu = 1;
		}

		// Skill figure from both best-floor totals. With bestFloorSum 1000 and quest best 200,
		// (1+450+150)/300 is about 2.0; jitter of ±0.2 and *10 gives about 18 to 22, floored to 10
		// or 20, and capped at 20.
		float randmoKaifu = (1 + DataVFennozo81Wrapper.bestFloorSum * 0.45f + kuesutoBestFloorSum * 0.75f) / 300f;
		randmoKaifu += UnityEngine.Random.Range(-0.2f, 0.2f);
		int randaaa = (int)(randmoKaifu * 10f);
		randaaa -= randaaa % 10;
		if (randaaa > 20)
		{
			randaaa = 20;
		}

		//二段落目
		float randomKaifu2 = (1 + DataVFennozo81Wrapper.bestFloorSum * 0.45f + kuesutoBestFloorSum * 0.75f) / 300;
		randomKaifu2 += UnityEngine.Random.Range(-0.2f, 0.2f);
		// Same figure as randaaa, floored to tens but capped at 10, so it is 0 or 10.
		int randaaa2 = (int)(randomKaifu2 * 10);
		randaaa2 -= randaaa2 % 10;
		if (randaaa2 > 10)
		{
			randaaa2 = 10;
		}

		//間隔
		float randomKaifu3 = 1 + DataVFennozo81Wrapper.bestFloorSum * 0.45f + kuesutoBestFloorSum * 0.75f;
		randomKaifu3 /= 500;
		randomKaifu3 += UnityEngine.Random.Range(-0.25f, 0.25f);
		int randaaa3 = (int)(randomKaifu3 * 10);
		randaaa3 -= randaaa3 % 10;

		float inverseKaitou = (1 + kuesutoBestFloorSum) / 170;
		inverseKaitou += UnityEngine.Random.Range(-0.25f, 0.25f);
		// randInK is the same value not floored to tens, for example 13; below zero it is forced
		// to 1.
		int randInK = (int)(randomKaifu3 * 10);
		if (randInK < 0)
		{
			randInK = 1;
		}




		// First tier index the reward loop below will fill; lower tiers keep the fixed rewards set
		// in each branch.
		int startCrystalRedCheck = 0;
		if (isRekisenKuesutoON)
		{
			//最初が大事
			kuriaLine[0] = 100 + randm10(randaaa) + randm10(randInK * 0.2f, randInK * 0.8f);
			kuriaLine[1] = kuriaLine[0] + 20 + randm10(randInK * 0.25f, randInK * 0.8f);
			kuriaLine[2] = kuriaLine[1] + 20 + randaaa2 + randm10(randaaa) + randm10(randInK * 0.45f, randInK * 0.9f + 1f);
			kuriaLine[3] = kuriaLine[2] + 30 + randm10(randaaa + 5) + randm10(randInK * 0.5f, randInK * 0.95f + 1f);
			kuriaLine[4] = kuriaLine[3] + 20 + randaaa3 + randm10(randaaa3 + randaaa2 + 7) + randm10(randInK * 0.6f, randInK + 6);
			// From tier 5 each step is at least 20 and usually 70 plus bonuses; a random value
			// below 0.2, 0.4, 0.5 or 0.7 picks a shorter step.
			for (int i = 5; i < kazu; i++)
			{
				float randRe0 = UnityEngine.Random.value;
				int rande4 = 70 + randm10(randaaa3 + randaaa2) + randm10(randInK * 0.3f, randInK * 0.6f);
				if (randRe0 < 0.2f)
				{
					rande4 = 50 + randm10(randaaa3 + randaaa2 + 4) + randm10(randInK * 0.35f, randInK * 0.75f);
				}
				else
				{
					if (randRe0 < 0.4f)
					{
						rande4 = 50 + randm10(randaaa3 + randaaa2 + 6) + randm10(randInK * 0.35f, randInK * 0.8f);
					}
					else
					{
						if (randRe0 < 0.5f)
						{
							rande4 = 30 + randm10(randaaa3 + randaaa2 + 6) + randm10(randInK * 0.35f, randInK * 0.8f);
						}
						else
						{
							if (randRe0 < 0.7f)
							{
								rande4 = 20 + randm10(randaaa3 + randaaa2 + 7) + randm10(randInK * 0.35f, randInK * 0.8f);
							}
						}
					}
				}
				// The entry is still 0 from allocation, so += sets it to the previous goal plus
				// the step.
				kuriaLine[i] += kuriaLine[i - 1] + rande4;
			}

			//確定赤宝箱
			housyuCrystal[0] = 1;
			housyuCrystal[1] = 1;
			housyuRedBoxTimes[2] = 2;
			// The chest floor lies 120 above a random value between goal+80 and 2*goal+80, floored
			// to tens; a goal of 100 gives 300 to 390.
			housyuRedBoxFloor[2] = 120 + UnityEngine.Random.Range(kuriaLine[2] + 80, kuriaLine[2] * 2 + 80);
			housyuRedBoxFloor[2] -= housyuRedBoxFloor[2] % 10;

			//赤宝箱出現フラグ
			startCrystalRedCheck = 3;
		}
		else
		{
			// Quests under 11 minutes get six fixed opening tiers and steps of 50 to 80 plus
			// bonuses.
			if (kuestMaxTime10minKaifu == 0)
			{
				//最初が大事
				kuriaLine[0] = 20 + randm10(randaaa) + randm10(randInK * 0.25f, randInK * 0.8f);
				kuriaLine[1] = kuriaLine[0] + 20 + randm10(randInK * 0.25f, randInK * 0.8f);
				kuriaLine[2] = kuriaLine[1] + 10 + randaaa2 + randm10(randaaa) + randm10(randInK * 0.45f, randInK * 0.9f + 1f);
				kuriaLine[3] = kuriaLine[2] + 20 + randm10(randaaa + 5) + randm10(randInK * 0.5f, randInK * 0.9f + 1f);
				kuriaLine[4] = kuriaLine[3] + 30 + randm10(randaaa3 + randaaa2 + 6) + randm10(randInK * 0.55f, randInK + 2);
				kuriaLine[5] = kuriaLine[4] + 40 + randaaa3 + randm10(randaaa3 + randaaa2 + 7) + randm10(randInK * 0.6f, randInK + 6);
				for (int i = 6; i < kazu; i++)
				{
					float randRe = UnityEngine.Random.value;
					int rande = 80 + randm10(randaaa3 + randaaa2) + randm10(randInK * 0.35f, randInK * 0.7f);
					if (randRe < 0.2f)
					{
						rande = 70 + randm10(randaaa3 + randaaa2 + 4) + randm10(randInK * 0.35f, randInK * 0.8f);
					}
					else
					{
						if (randRe < 0.5f)
						{
							rande = 60 + randm10(randaaa3 + randaaa2 + 6) + randm10(randInK * 0.35f, randInK * 0.8f);
						}
						else
						{
							if (randRe < 0.65f)
							{
								rande = 50 + randm10(randaaa3 + randaaa2 + 8) + randm10(randInK * 0.35f, randInK * 0.8f);
							}
						}
					}

					kuriaLine[i] += kuriaLine[i - 1] + rande;
				}

				//確定赤宝箱
				//赤宝箱は抽選にしない場合、時短を狙っている人には残念な結果となる。よって確定します
				housyuCrystal[0] = 1;
				housyuCrystal[1] = 1;
				housyuCrystal[2] = 1;
				housyuRedBoxTimes[3] = 1;
				// At 9 minutes or less the tier 3 chest count becomes 2 with a 60% chance; at 8
				// minutes it always does.
				if ((kuestMaxTime <= 540 && UnityEngine.Random.value < 0.60f) || kuestMaxTime <= 480)
				{
					housyuRedBoxTimes[3] = 2;
				}
				housyuRedBoxFloor[3] = 120 + UnityEngine.Random.Range(kuriaLine[3] + 80, kuriaLine[3] * 2 + 80);
				housyuRedBoxFloor[3] -= housyuRedBoxFloor[3] % 10;

				//赤宝箱出現フラグ
				startCrystalRedCheck = 4;
			}
			else
			{
				//最初が大事
				kuriaLine[0] = 30 + randm10(randaaa) + randm10(randInK * 0.2f, randInK * 0.8f);
				kuriaLine[1] = kuriaLine[0] + 20 + randm10(randInK * 0.25f, randInK * 0.8f);
				kuriaLine[2] = kuriaLine[1] + 10 + randaaa2 + randm10(randaaa) + randm10(randInK * 0.45f, randInK * 0.9f + 1f);
				kuriaLine[3] = kuriaLine[2] + 40 + randm10(randaaa + 5) + randm10(randInK * 0.5f, randInK * 0.95f + 1f);
				kuriaLine[4] = kuriaLine[3] + 40 + randaaa3 + randm10(randaaa3 + randaaa2 + 7) + randm10(randInK * 0.6f, randInK + 6);
				for (int i = 5; i < kazu; i++)
				{
					float randRe = UnityEngine.Random.value;
					int rande = 90 + randm10(randaaa3 + randaaa2) + randm10(randInK * 0.3f, randInK * 0.6f);
					if (randRe < 0.2f)
					{
						rande = 80 + randm10(randaaa3 + randaaa2 + 4) + randm10(randInK * 0.35f, randInK * 0.75f);
					}
					else
					{
						if (randRe < 0.5f)
						{
							rande = 70 + randm10(randaaa3 + randaaa2 + 6) + randm10(randInK * 0.35f, randInK * 0.8f);
						}
						else
						{
							if (randRe < 0.65f)
							{
								rande = 60 + randm10(randaaa3 + randaaa2 + 7) + randm10(randInK * 0.35f, randInK * 0.8f);
							}
						}
					}
					kuriaLine[i] += kuriaLine[i - 1] + rande;
				}

				//確定赤宝箱
				//赤宝箱は抽選にしない場合、時短を狙っている人には残念な結果となる。よって確定します
				housyuCrystal[0] = 1;
				housyuCrystal[1] = 1;
				housyuRedBoxTimes[2] = 1;
				housyuRedBoxFloor[2] = 120 + UnityEngine.Random.Range(kuriaLine[2] + 80, kuriaLine[2] * 2 + 80);
				housyuRedBoxFloor[2] -= housyuRedBoxFloor[2] % 10;

				//赤宝箱出現フラグ
				startCrystalRedCheck = 3;
			}
		}




		// Random rewards for every tier from startCrystalRedCheck up; each tier gets crystals, red
		// chests, or both.
		for (int i = startCrystalRedCheck; i < kazu; i++)
		{
			int kuestLV = kuriaLine[i];
			// The roll range widens by 0.05 per tier and reaches 1 at tier 6. At tier 3 (0.85), a
			// roll under 0.48 gives crystals, 0.48 to 0.82 gives chests, and above that gives
			// both.
			float rRR = 0.70f + i * 0.05f;
			if (rRR > 1f)
			{
				rRR = 1f;
			}

			float rand0 = UnityEngine.Random.Range(0f, rRR);
			if (isRekisenKuesutoON)
			{
				// Rekisen shifts the roll up, moving odds from crystals toward chests.
				rand0 += 0.05f;
			}
			if (rand0 < 0.48)
			{
				// The count grows with the goal floor: goal 500 gives Range(0, 1.6), so 1 or 2
				// before the cap below.
				housyuCrystal[i] = 1 + (int)UnityEngine.Random.Range(0, kuestLV * 0.0032f);
			}
			else
			{
				if (rand0 < 0.82)
				{
					housyuRedBoxTimes[i] = 1 + (int)UnityEngine.Random.Range(0, kuestLV * 0.0065f);
				}
				else
				{
					//二段宝箱
					housyuRedBoxTimes[i] = 1 + (int)UnityEngine.Random.Range(0, kuestLV * 0.005f);
					housyuCrystal[i] = 1 + (int)UnityEngine.Random.Range(0, kuestLV * 0.0024f);
				}
			}

			// The chest floor lies between goal+150 and 1.35*goal+300, then is compressed in steps
			// at 800, 1200 and 1600. For example 1000 becomes 950, and anything still at 2000 or
			// above becomes 2000 to 2069.
			if (housyuRedBoxTimes[i] != 0)
			{
				//赤宝箱のフロア
				int bott = 150 + UnityEngine.Random.Range(kuestLV, (int)(kuestLV * 1.35f + 150));//* 1.35とか変えるのは危険
				if (bott >= 800)
				{
					bott = (int)(bott * 0.75f + 200);
				}
				if (bott >= 1200)
				{
					bott = (int)(bott * 0.75f + 300);
				}
				if (bott >= 1600)
				{
					bott = (int)(bott * 0.75f + 400);
				}
				if (bott >= 2000)
				{
					bott = 2000 + UnityEngine.Random.Range(0, 70);
				}

				// Usually floored to tens; at 200 or more, some rolls floor it to fifties instead.
				if (UnityEngine.Random.Range(0f, rRR) < 0.75 || bott < 200)
				{
					bott -= bott % 10;
				}
				else
				{
					bott -= bott % 50;
				}
				// A multiple of 50 gets +10 with a 30% chance, so round values such as 300
				// sometimes become 310.
				if (bott % 50 == 0 && UnityEngine.Random.value < 0.30f)
				{
					//50の倍数を避ける
					bott += 10;
				}
				housyuRedBoxFloor[i] = bott;
			}

			if (i < 2)
			{
				if (housyuCrystal[i] > 1)
				{
					housyuCrystal[i] = 1;
				}
				if (housyuRedBoxTimes[i] > 1)
				{
					housyuRedBoxTimes[i] = 1;
				}
			}
			else
			{
				//最大2
				if (housyuCrystal[i] > 2)
				{
					housyuCrystal[i] = 2;
				}
				if (housyuRedBoxTimes[i] > 2)
				{
					housyuRedBoxTimes[i] = 2;
				}
			}
		}




		// Rekisen only: chest counts are raised, empty tiers may gain chests, then counts are
		// trimmed.
		if (isRekisenKuesutoON)
		{
			//ここから歴戦クエスト専用調整


			if (rekisenTimes <= 0)
			{
				// Clamps the -1 left by the data migration to 0, so the later increment makes the
				// first rekisen quest count 1.
				rekisenTimes = 0;
			}

			//赤宝箱+1
			for (int i = 0; i < kazu; i++)
			{
				if (housyuRedBoxTimes[i] != 0)
				{
					housyuRedBoxTimes[i]++;
					if (UnityEngine.Random.value < 0.35f)
					{
						housyuRedBoxTimes[i] += 1;
					}
					if (UnityEngine.Random.value < 0.15f)
					{
						housyuRedBoxTimes[i] += 1;
					}
				}
			}

			// On the first rekisen quest, or with a 25% chance later, tiers without chests get 1
			// or 2. From tier 5 a 22.5% skip roll applies, and a second one from tier 12.
			if (rekisenTimes == 0 || UnityEngine.Random.value < 0.25f)
			{
				//赤宝箱生成
				for (int i = 0; i < kazu; i++)
				{
					if (housyuRedBoxTimes[i] == 0)
					{
						if (i >= 5 && UnityEngine.Random.value < 0.225f)
						{
							continue;
						}
						if (i >= 12 && UnityEngine.Random.value < 0.225f)
						{
							continue;
						}

						housyuRedBoxTimes[i]++;
						if (UnityEngine.Random.value < 0.40f)
						{
							//連続生成
							housyuRedBoxTimes[i]++;
						}

						// Added chest floors sit 0 to 99 above the tier goal, floored to tens,
						// with the same 2000 limit and 50-avoidance rule as above.
						int ga4 = kuriaLine[i] + UnityEngine.Random.Range(0, 100);
						if (ga4 >= 2000)
						{
							ga4 = 2000 + UnityEngine.Random.Range(0, 70);
						}
						ga4 -= ga4 % 10;
						if (ga4 % 50 == 0 && UnityEngine.Random.value < 0.30f)
						{
							//50の倍数を避ける
							ga4 += 10;
						}

						housyuRedBoxFloor[i] = ga4;
					}
				}
			}


			//赤宝箱の整理
			bool get4Gai = false;
			// Only the first tier with 4 or more chests keeps that count; later ones drop to 3.
			// Each tier with 3 or more after the first may fall to 2, with higher odds the more
			// such tiers came before.
			int donno = 0;
			for (int i = 0; i < kazu; i++)
			{
				if (housyuRedBoxTimes[i] >= 4)
				{
					if (get4Gai)
					{
						housyuRedBoxTimes[i] = 3;
					}
					get4Gai = true;
				}
				if (housyuRedBoxTimes[i] >= 3)
				{
					if (donno >= 1 && UnityEngine.Random.value < 0.26f)
					{
						housyuRedBoxTimes[i] = 2;
					}
					if (donno >= 2 && UnityEngine.Random.value < 0.22f)
					{
						housyuRedBoxTimes[i] = 2;
					}
					if (donno >= 3 && UnityEngine.Random.value < 0.30f)
					{
						housyuRedBoxTimes[i] = 2;
					}
					donno++;
				}
			}


			// Counts finished rekisen setups; a value above 0 removes the extra 30% rekisen chance
			// and the guaranteed chest filling.
			rekisenTimes++;
			setKeO12(8, rekisenTimes);
		}





		// The start time is taken after the tables are built, so setup time does not count against
		// the quest.
		kuestStartTime = GALBETIATime.getNowTime();
		kuesutoOn = 1;
		if (isRekisenKuesutoON)
		{
			//2:歴戦クエスト
			kuesutoOn = 2;
		}

		//新規のクエストウィンドウのためInit
		getFloorListID = -1;
		tempGetFloorListID = -2;
		kuesutoBestFloor = 0;
		kuestWindowC.ReInit(kuestMaxTime, isRekisenKuesutoON);
		checkFloor();

		// Saves the 0 set above, so a reload does not bring back the previous quest's best floor.
		setKeO12(7, kuesutoBestFloor);

		setKeO12(1, kueStartTimes);
		setKeO12(3, kuesutoOn);
		setKeO12(4, kuestStartTime);
		setKeO12(6, kuestMaxTime);
		saveKeO12();
		// The tables are saved by this call alone; saveKeO12 only covers the keO12 slots.
		kuesutoInfoSave();
		mainC.mainGameUIC.leftTopButtonUIMana.Kuesuto_ON();
		if (!isRekisenKuesutoON)
		{
			kuesutoButtonIcoImage.sprite = sr1;
		}
		else
		{
			kuesutoButtonIcoImage.sprite = sr2;
		}
	}


	//ランダムで10区切りにして出す
	private int randm10(int max)
	{
		// The upper bound is made inclusive, then the result is floored to tens: randm10(25) gives
		// 0, 10 or 20.
		int ran = UnityEngine.Random.Range(0, max + 1);
		ran -= ran % 10;
		if (ran < 0)
		{
			return 0;
		}
		return ran;
	}

	//ランダムで10区切りにして出す
	private int randm10(int min, int max)
	{
		int ran = UnityEngine.Random.Range(min, max + 1);
		ran -= ran % 10;
		if (ran < 0)
		{
			return 0;
		}
		return ran;
	}

	//ランダムで10区切りにして出す
	private int randm10(float minf, float maxf)
	{
		// Float bounds are truncated before rolling: randInK 13 with factors 0.2 and 0.8 gives
		// Range(2, 11), so 0 or 10.
		int min = (int)minf;
		int max = (int)maxf;
		int ran = UnityEngine.Random.Range(min, max + 1);
		ran -= ran % 10;
		if (ran < 0)
		{
			return 0;
		}
		return ran;
	}


	//データロード時に自動で起動
	private void LoadReKuesuto()
	{
		// Same window reset as in startKuesut, using the tables and times loaded by Start, without
		// rebuilding them or changing the saved state.
		getFloorListID = -1;
		tempGetFloorListID = -2;
		kuestWindowC.ReInit(kuestMaxTime, isRekisenKuesutoON);
		checkFloor();
		mainC.mainGameUIC.leftTopButtonUIMana.Kuesuto_ON();
		if (!isRekisenKuesutoON)
		{
			kuesutoButtonIcoImage.sprite = sr1;
		}
		else
		{
			kuesutoButtonIcoImage.sprite = sr2;
		}
	}


	//ウィンドウボタン
	public void BUTTON_OpenKuestWindow()
	{
		kuestWindowC.Open();
		MainGameUI.CloseBotMainListWindow();
	}

	public void ForceCloseKuestWindow()
	{
		// Hides the window object directly rather than through a close method of KuestWindow.
		kuestWindowC.gameObject.SetActive(false);
	}

	//デバッグ
	public void BUTTON_Debug_StartKuest()
	{
		if (DebugMana.inst.isDebugLogALL)
		{
			mainC.gameCameraC.resetAnime.StartResetAnime();
			mainC.gameCameraC.resetAnime.girudoBousi_startAnime();//リセットアニメとセットで起動してください
		}
	}

}
