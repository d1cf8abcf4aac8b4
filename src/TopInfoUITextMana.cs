/*
 * Updates the top bar counters: coins, best floor, seal count, hero count and soldier count. Most
 * setters ignore negative values, and the best floor and seal setters also remember what they last
 * showed. SetCoin only stores a target, and Update moves the shown coin value toward it in timed
 * steps. Setting the best floor also pushes it to the floor manager and the main game.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TopInfoUITextMana : MonoBehaviour
{
	
	public MainGameUI mainGameUIC;
	private MainGame mainC;
	
	private EnemyFloorManager enemyFloorMane;

	public TextMeshProUGUI CoinText;
	public TextMeshProUGUI BestFloorText;
	public TextMeshProUGUI HeroTimesText;
	public TextMeshProUGUI SoldierTimesText;
	public TextMeshProUGUI HuinTimesText;
	
	/// <summary>
	/// Holds -1 until a best floor has been shown; GetVisibleTextBestFloor returns this value.
	/// </summary>
	private int tBestFloor = -1;
	
	private int tempHuinTimes = -1;
	
	
	private bool heroTimesColorRedOn;
	
	private BigDoubleGALBETIA tcoinGALBETIA;
	
	
	void Awake ()
	{
		
		mainC = mainGameUIC.mainC;
		
		enemyFloorMane = mainC.enemyFloorMana;
		
		BestFloorText.text = string.Empty;
		HuinTimesText.text = string.Empty;
		SoldierTimesText.text = string.Empty;
		HeroTimesText.text = string.Empty;
		
		CoinText.text = "0";
		
		
	}
	
	public void SetCoin (BigDoubleGALBETIA t)
	{
		
			tcoinGALBETIA = t;
			
	}
	
	
	/// <summary>
	/// The color changes only when the count crosses the limit. 5 of 5 sets cFF4464FF, and dropping
	/// to 4 of 5 restores c1111.
	/// </summary>
	public void SetHeroTimes (int times, int syoukan)
	{
		if (times >= syoukan) {
			if (!heroTimesColorRedOn) {
				heroTimesColorRedOn = true;
				HeroTimesText.color = GALBETIAColor.cFF4464FF;
			}
		} else {
			if (heroTimesColorRedOn) {
				heroTimesColorRedOn = false;
				HeroTimesText.color = GALBETIAColor.c1111;
				
			}
		}
		
		HeroTimesText.text = times + "/" + syoukan;
		
		
		
	}
	
	public void SetSoldierTimes (int times)
	{
	
		if (times > -1) {

			SoldierTimesText.SetCharArray(GALBETIAExt.GetCharA_Num(times));
			
		}
		
	}
	
	public void SetBestFloor (int times)
	{
	
		if (times > -1) {

			BestFloorText.SetCharArray(GALBETIAExt.GetCharA_Num(times));
			tBestFloor = times;
			
			enemyFloorMane.updateActiveFloorMinAutoSet ();
			
			mainC.kidouBounusSetFloor (times);
			
			// Floors of 50 and up that are multiples of 5 request a delayed save: 50, 55 and 60
			// do, but 52 and 45 do not.
			if (times >= 50 && times % 5 == 0) {
				DataVFennozo81.inst.DelaySAVE_IFNotTime (8f);
			}
			
		}
		
	}
	
	public void SetHuinTimes (int times)
	{
		if (tempHuinTimes != times) {
			
			if (times > -1) {
				HuinTimesText.SetCharArray(GALBETIAExt.GetCharA_Num(times));
				tempHuinTimes = times;
				
				// A new seal count also reapplies the stored best floor.
				SetBestFloor (DataVFennozo81Wrapper.bestFloor);
				
			}
			
		}
		

		
	}
	
	
	public int GetVisibleTextBestFloor ()
	{
		return tBestFloor;
	}
	
	public int GetVisibleTextHuinTimes ()
	{
		return tempHuinTimes;
	}
	
	private float coinUpdateTime;

	private readonly BigDoubleGALBETIA tcoindispleyGALBETIA=new BigDoubleGALBETIA(0);
	void Update ()
	{
		
		coinUpdateTime += Time.deltaTime;
		// Steps at most once per 0.03 s. After each step the value is clamped to the target if it
		// passed it, and the text is only rewritten while the two values differ.
		if (coinUpdateTime > 0.03f) {
			coinUpdateTime = 0;
			
			if (tcoinGALBETIA != null) {
				if (tcoindispleyGALBETIA < tcoinGALBETIA) {
					
					tcoindispleyGALBETIA.mainasu ((tcoindispleyGALBETIA - tcoinGALBETIA).kakeru (0.7));
					tcoindispleyGALBETIA.plu (1);
					
					if (tcoindispleyGALBETIA > tcoinGALBETIA) {
						tcoindispleyGALBETIA.set (tcoinGALBETIA);
					}
					CoinText.text = L.Tani (tcoindispleyGALBETIA);
				} else if (tcoindispleyGALBETIA > tcoinGALBETIA) {
					
					tcoindispleyGALBETIA.mainasu ((tcoindispleyGALBETIA - tcoinGALBETIA).kakeru (0.7));
					tcoindispleyGALBETIA.plu (-1);
					
		
					
					if (tcoindispleyGALBETIA < tcoinGALBETIA) {
						tcoindispleyGALBETIA.set(tcoinGALBETIA);
					}
					CoinText.text =L.Tani (tcoindispleyGALBETIA);
				}
				
				
			}
			
			
		}
		
	}


}
