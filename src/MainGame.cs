/*
 * Drives the main loop from UPD, which is called from outside. It waits 0.2 seconds, starts each
 * subsystem in a fixed order, then handles hero-spawning taps, an ad timer that starts a blue box,
 * and a save after each minute without a tap. allSave writes the subsystems and both data stores,
 * gated by a countdown that blocks it for 1.8 seconds after each save and 5 seconds after start.
 * Pause, focus loss, quit, disable and destroy all save. On start and resume, network time yields
 * an idle-coin bonus that is either paid at once or stored behind a button.
 */
using UnityEngine;

public class MainGame : MonoBehaviour
{
	public static MainGame inst;

	public MyManager myMana;
	public EnemyFloorManager enemyFloorMana;
	public WindowUIMana windowUIMana;
	public ParameMane parameMane;
	public HeroGraMane heroGraMane;
	public EnemyGraMane enemyGraMane;
	public MainParameMana mainParaMana;
	public KuesutoMana kuestMana;
	public Save2Mana save2Mana;
	public Camera gameCamera;
	public GameCamera gameCameraC;
	public Effect effectC;
	public ZikkouSkillManager zikkouSkillManeC;
	public RectTransform mainUIRT;

	public MainGameUI mainGameUIC;

	public TopFloorLogo topFloorLogo;

	[HideInInspector]
	public bool gameStartOn = false;
	float gameStartTime = 0;

	[HideInInspector]
	public bool pouse = false;

	[HideInInspector]
	public int item26HeroDouziSyoukan = 0;

	public KumoTakarabako kumoTakarabakoC;
	float dougaBounus = 0;
	float dougaBounusMax = 0;
	int localDougaTimes = 0;
	float notTouchTime = 0;
	float notTouchSaveTime = 0;

	float allSaveTimer = 4;

	[HideInInspector]
	public bool mouseDown = false;
	void Awake()
	{
		inst = this;
		
	}
	void Start()
	{

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		allSaveTimer = 5;
	}

	void gameStart()
	{
		myMana.kakeraParaMana.gameStart();
		enemyFloorMana.gameStart();
		myMana.gameStart();
		zikkouSkillManeC.gameStart();
		windowUIMana.gameStart();
		gameStartOn = true;

		mainGameUIC.gameStart2();

		getDougaAdStartTime();

		kidouBounus_skillTimeCheck();

		mainParaMana.tyutoriaruEndFunc();

		allSaveTimer = 5;
	}

	public void updateItem()
	{
		item26HeroDouziSyoukan = (int)parameMane.kakeraParaMana.getPara(26);

		// With this clamp, 5 and 6 both give six heroes per tap, since UPD checks levels only up
		// to 5.
		if (item26HeroDouziSyoukan > 6)
		{
			item26HeroDouziSyoukan = 0;
		}
	}

	public void OnApplicationQuit()
	{
		pouse = true;
		allSave();
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			pouse = true;
			allSave();
			pouse = false;

			if (GetTIME.inst != null)
			{
				GetTIME.inst.GetAppPause();
			}
		}
		else
		{
			pouse = false;
			kidouBounus_skillTimeCheck();
		}
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus)
		{
			pouse = false;
		}
		else
		{
			pouse = true;
			allSave();
			pouse = false;
		}
	}
	private void OnDestroy()
	{
		pouse = true;
		allSave();
		pouse = false;
	}

	private void OnDisable()
	{
		pouse = true;
		allSave();
		pouse = false;
	}

	void onPause()
    {
		pouse = true;
		allSave();
		pouse = false;
    }

	void kidouBounus_skillTimeCheck()
    {
		mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();	
		mainParaMana.getTIMEC.StartFunc(kidouBounus_skillTimeCheck_OnNetTime);
	}

	public void kidouBounusSetFloor(int floor)
    {
		// Below floor 6, any stored idle coins are discarded and the button is hidden.
		if(floor < 6)
        {
			DataVFennozo81.inst.kidouBonusCoin.set(0);
			mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();
			
		}

    }

	void kidouBounus_skillTimeCheck_OnNetTime(int mode, double realTime)
    {
		double sa = mainParaMana.getParentTimeSa(realTime);
		zikkouSkillManeC.kidouziParentTimeSkillKaihuku(sa);

		// sa divided by 3600 must exceed 0.033 for any bonus, so sa must be above about 119.
		double saTime = sa / 3600.0;
		if (saTime > 0.033)
		{
			float baiKa = 1 + parameMane.kakeraParaMana.getPara(24) * 0.01f;


			// Example: 12 becomes 11. 30 becomes 20 here and is then capped to 16 below.
			if(saTime > 10)
            {
				//10以上は5割
				saTime = saTime * 0.5f + 5;
            }
			if (saTime > 16)
			{
				//上限
				saTime = 16;
			}


			// The best-floor coin value is put through plu and kakeru with the hero level sum plus
			// 1, 6*(0.08+saTime), the parameter-24 percent multiplier and ten times the best
			// floor. At the cap, the time factor is 96.48.
			BigDoubleGALBETIA add = enemyFloorMana.getCoin(DataVFennozo81Wrapper.bestFloor, 0, false, false, false, null);
			add.kakeru(0.99);//敵13匹分→12半分ｘ2

			add.plu(parameMane.omomitukiSumLV() + 1);
			add.kakeru(6 * (0.08 + saTime));
			add.kakeru(baiKa);
			add.plu(DataVFennozo81Wrapper.bestFloor * 10);

			bool saveOk = false;
			// With network time the coins are shown and the store is cleared. Otherwise they are
			// kept only if larger than the stored amount, together with the local time in slot 21
			// for the later claim check.
			if (mode == 1)//OK
			{
				windowUIMana.houtiCoinKakutokuWindow(add);
				DataVFennozo81.inst.kidouBonusCoin.set(0);
			}
			else if (DataVFennozo81.inst.kidouBonusCoin < add)
			{
				DataVFennozo81.inst.kidouBonusCoin.set(add);

				double nowTime = GALBETIATime.getNowTime();
				DataVFennozo81Wrapper.inst.setGEI_NotSave(21, nowTime);
				saveOk = true;

			}

			if (saveOk)
			{
				DataVFennozo81.inst.SAVE();
			}
		}

		// The button needs stored coins, no time ranking being played, and a last time check that
		// passed.
		if (DataVFennozo81.inst.kidouBonusCoin > 0 && !mainParaMana.timeRankingMana.getPlayNowTimeRanking() && GetTIME.inst.IsOKLastTime())
        {
			//ランキングでなわない時
			//正しい時間

			mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_ON();
		}
		else
        {
			mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();
		}
		
	}

	public void KidouBounsFromButton()
    {
		mainParaMana.getTIMEC.StartFunc(kidouBonusFromButton_OnNetTime);
	}

	void kidouBonusFromButton_OnNetTime(int mode, double realTime)
    {
		if (mode == 1)
        {
			double prevTime = DataVFennozo81Wrapper.inst.getGEI(21);

			//受け取り時の 直近のチェックから短い時間しか経ってなくて、時間確認が正常
			if (prevTime < realTime + 120 && GetTIME.inst.IsOKLastTime())
            {
				windowUIMana.houtiCoinKakutokuWindow(DataVFennozo81.inst.kidouBonusCoin);
			}
			else
			{
				windowUIMana.houtiCoinKakutokuWindow(new BigDoubleGALBETIA(0), "\n\n" + L.g("正しい時間"));
            }
			

			DataVFennozo81.inst.kidouBonusCoin.set(0);
		}
		else
        {
			windowUIMana.notNetWarning(true, false);
			mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_ON();

		}
    }

	public void gameReset()
    {
		mainParaMana.errorCheckStr169 += "i";
		DataVFennozo81.inst.kidouBonusCoin.set(0);
		mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();
		// -1 lets normal saves through but blocks allSaveFromMenuCloseFunc until the countdown
		// passes -10, about nine seconds later.
		allSaveTimer = -1;

		mainParaMana.errorCheckStr169 += "i";
	}
	public void allSaveFromMenuCloseFunc()
    {
		if (allSaveTimer < -10)
		{
			allSave();
		}
	}
	public void allSave()
	{
		mainParaMana.errorCheckStr169 += "k";
		// 22 minutes without a tap blocks every save. Any tap in UPD clears this count.
		if (notTouchTime >= 22f * 60)
        {
			//放置が長い時はリセット中のセーブなので破壊しない
			return;
        }
		if (allSaveTimer > 0)
		{
			return;
		}

		myMana.saveFromAllSaveFunc();
		zikkouSkillManeC.skillDataSyori();

		mainParaMana.errorCheckStr169 += "1";

		gameCameraC.saveAllSaveFunc();
		kuestMana.saveAllSaveFunc();

		// The parent time in slot 9 is updated only when allowed, and the value is written without
		// saving; the DataVFennozo81 save below persists it.
		if (mainParaMana.parentTimeUpdateOK)
		{
			DataVFennozo81Wrapper.inst.setPto15notSave(9, GetTIME.inst.GetMaxNowTime_NetOrDvice());
		}

		mainParaMana.errorCheckStr169 += "2";

		DataVFennozo7.inst.SAVE();

		mainParaMana.errorCheckStr169 += "3";

		DataVFennozo81.inst.SAVE();
		allSaveTimer = 1.8f;
		mainParaMana.errorCheckStr169 += "k";
	}

	void getDougaAdStartTime()
	{
		// For the first interval, a launch count of 1 or less draws 540 to 660 seconds, and
		// otherwise 120 to 180. A floor sum over 200 adds 36 seconds, and over 500 adds 18 more.
		if (localDougaTimes == 0)
		{
			if (mainParaMana.getKidouTimes() <= 1)//バトル未ノータイム起動
			{
				dougaBounusMax = Random.Range(9 * 60f, 11 * 60f);//10
			}
			else
			{
				dougaBounusMax = Random.Range(2 * 60f, 3 * 60f);//2.5

			}

			if (DataVFennozo81Wrapper.bestFloorSum > 200)
			{
				dougaBounusMax += 0.6f * 60;
			}
			if (DataVFennozo81Wrapper.bestFloorSum > 500)
			{
				dougaBounusMax += 0.3f * 60;
			}
		}
		else
		{
			// Example for count 1: the range is 312 to 414.6, and the 0.62 factor brings it to
			// about 193 to 257.
			dougaBounusMax = Random.Range((4.2f + localDougaTimes * 1.0f) * 60, (5.4f + localDougaTimes * 1.5f) * 60 + localDougaTimes * localDougaTimes * 0.6f);

			if (DataVFennozo81Wrapper.bestFloorSum > 180)
			{
				dougaBounusMax += Random.Range(0.0f, 0.5f) * 60;
			}
			if (DataVFennozo81Wrapper.bestFloorSum > 300)
			{
				dougaBounusMax += Random.Range(0.0f, 1.0f) * 60;
			}

			if (localDougaTimes == 1)
			{
				dougaBounusMax *= 0.62f;
			}
			else if (localDougaTimes == 2)
			{
				dougaBounusMax *= 0.74f;
			}
			else if (localDougaTimes == 3)
			{
				dougaBounusMax *= 0.7f;
			}
			else if (localDougaTimes == 4)
			{
				dougaBounusMax *= 0.84f;
			}
			else if (localDougaTimes == 5)
			{
				dougaBounusMax *= 0.92f;
			}

		}


		// Every path is scaled by 1.14 and raised by 15 to 25 seconds, so count 1 ends at about
		// 235 to 318 seconds.
		dougaBounusMax *= 1.14f;
		dougaBounusMax += 15 + Random.Range(0f, 1f) * 10;//下限を上げる
	}
	public void UPD()
	{

		float deltaTime = Time.deltaTime;

		allSaveTimer -= deltaTime;


		// Until start, frames only add time. gameStart runs on the first frame past 0.2 seconds,
		// and gameStartOn keeps it from running again.
		if (gameStartOn == false)
		{
			gameStartTime += deltaTime;
			if (gameStartTime > 0.2f)
			{
				gameStart();
			}
			return;
		}

		notTouchSaveTime += deltaTime;
		// A tap resets this count, so the save fires after a full minute without a tap.
		if (notTouchSaveTime >= 1 * 60)
		{
			allSave();
			notTouchSaveTime = 0f;
		}

		notTouchTime += deltaTime;

		bool down = Input.GetMouseButtonDown(0);
		if (down)
        {
			notTouchSaveTime = 0;
			notTouchTime = 0;
        }

		//タイトルでデバッグを放置したら、開始時間が短くなるバグ
		if (DebugMana.inst.isDebugDisabledSyutugen)
		{
			// While this flag is set, touch handling and the ad timer are both skipped.
			return;
		}
		Vector3 mPos = Input.mousePosition;
		if (bottomUIKyoukai(mPos)
			&& MainTuchCheck.inst.IsGameTouch() && MainTuchCheck.inst.IsSkillButtonTouch() == false)
		{



			if (down)
			{

				mouseDown = true;

				mPos.z = 10;
				mPos = gameCamera.ScreenToWorldPoint(mPos);


				// Heroes spawn only when x is between -170 and 170 and y is above 0. Each tap
				// makes one hero plus one per level of item26HeroDouziSyoukan, up to five extra.
				if (mPos.x > -170 && mPos.x < 170 && mPos.y > 0)
				{

					myMana.makeMy(mPos);

					if (item26HeroDouziSyoukan >= 1)
					{
						myMana.makeMy(mPos);
					}
					if (item26HeroDouziSyoukan >= 2)
					{
						myMana.makeMy(mPos);
					}
					if (item26HeroDouziSyoukan >= 3)
					{
						myMana.makeMy(mPos);
					}
					if (item26HeroDouziSyoukan >= 4)
					{
						myMana.makeMy(mPos);
					}
					if (item26HeroDouziSyoukan >= 5)
					{
						myMana.makeMy(mPos);
					}
				}

				if (kumoTakarabakoC.on)
				{
					kumoTakarabakoC.setMpos(mPos);
				}

			}
			else if (Input.GetMouseButtonUp(0))
			{
				mouseDown = false;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			mouseDown = false;
		}

		// The ad timer stands still while the box is on. When it expires, the count rises before
		// the next interval is drawn.
		if (kumoTakarabakoC.on == false)
        {

			dougaBounus += Time.deltaTime;

			if (dougaBounus > dougaBounusMax)
			{
				dougaBounus = 0;
				localDougaTimes++;
				getDougaAdStartTime();

				kumoTakarabakoC.startBlueBox();
			}
		}
	}

	/// <summary>
	/// Returns true when the tap is above the bottom list band, and also above the window band if
	/// the bottom window is open. At a UI height of 1260 the rate is 1, putting the bands 21 and
	/// 361 units above the screen bottom.
	/// </summary>
	bool bottomUIKyoukai(Vector3 mPos)
	{
		mPos.z = 1;
		mPos = gameCamera.ScreenToWorldPoint(mPos);

		float rate = 1260f / mainUIRT.sizeDelta.y;//最大1280最低720

		float backupY = gameCamera.ViewportToWorldPoint(Vector3.zero).y;

		float localKyoukai = 21 * (rate * 3.524f - 2.524f) + backupY;//BottomUIList

		if (localKyoukai > mPos.y)
		{
			return false;
		}

		float localKyoukai2 = 361 * (rate * 1.14f - 0.14f) + backupY;//BottomUIWinsow

		if (localKyoukai2 >= mPos.y && BottomMainListWindowMana.IsActive())
		{
			return false;

		}

		return true;
	}
	/// <summary>
	/// Returns true only between the two bands; the window's state is not checked.
	/// </summary>
	public bool bottomUIKyoukai_List(Vector3 mPos)
	{
		mPos.z = 1;
		mPos = gameCamera.ScreenToWorldPoint(mPos);

		float rate = 1260f / mainUIRT.sizeDelta.y;//最大1280最低720

		float backupY = gameCamera.ViewportToWorldPoint(Vector3.zero).y;

		float localKyoukai = 21 * (rate * 3.524f - 2.524f) + backupY;//BottomUIList

		if (localKyoukai > mPos.y)
		{
			return false;
		}

		float localKyoukai2 = 361 * (rate * 1.14f - 0.14f) + backupY;//BottomUIWinsow

		if (localKyoukai2 >= mPos.y)
		{
			return true;

		}

		return false;
	}
}
