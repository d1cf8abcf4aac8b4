/*
 * Shows a panel of crystal bonus lines and animates a separate crystal count toward a target
 * value. Open activates the panel and rebuilds the bonus text. SetCrystalDisplyChange stores a new
 * target and also rebuilds that text. Nothing here runs CrystalTextUPD, so its owner must call it
 * each frame with elapsed time.
 */
using UnityEngine;
using System;
using TMPro;

public class ShopCrystalBonusUIMana : MonoBehaviour
{
	public MainGameUI mainUIC;
	
	public GameObject crystalBack;
	public TextMeshProUGUI crystalText;
	
	public TextMeshProUGUI titleText;
	public TextMeshProUGUI crystalBounusVauleText;
	public TextMeshProUGUI crystalBounusSetumeiText;
	
	/// <summary>
	/// This is the value shown on crystalText. It starts at 0, so the first target animates up from
	/// zero.
	/// </summary>
	private float currentCrystalDispley;
	private int targetCrystal;
	
	void Start ()
	{
		titleText.text = L.gTMP ("クリパワー");
		crystalBounusSetumeiText.text = L.gTMP ("クリスタルボー特定の装備が");
	}
	
	public void Open ()
	{
		gameObject.SetActive (true);
		SetCrystalBounusValueText ();
	}
	
	public void Close ()
	{
		gameObject.SetActive (false);
	}
	
	private void SetCrystalBounusValueText ()
	{
		
		string tempStr = string.Empty;

		string kaminoTyousei=mainUIC.kakeraParaMana.getPara48_hinotybi_str();
		string seiginoTyousei=mainUIC.kakeraParaMana.getPara49_koorinotybi_str();
		string startCoinTyousei=mainUIC.kakeraParaMana.getPara50_coin_str();

		// Each non-empty line is put in front of the text built so far, so the final order from
		// the top is kamino, start coin, then seigino. The newline is only added when something is
		// already there.
		if(seiginoTyousei!=string.Empty){
			tempStr=seiginoTyousei+(tempStr!=string.Empty ? "\n" : string.Empty)+tempStr;
			
		}
		if(startCoinTyousei!=string.Empty){
			tempStr=startCoinTyousei+(tempStr!=string.Empty ? "\n" : string.Empty)+tempStr;
			
		}
		if(kaminoTyousei!=string.Empty){
			tempStr=kaminoTyousei+(tempStr!=string.Empty ? "\n" : string.Empty)+tempStr;
			
		}
		
		
		crystalBounusVauleText.text = tempStr;

		// With no bonus lines, the explanation text is shown in place of the empty value text.
		if (tempStr.Length == 0) {
			crystalBounusSetumeiText.gameObject.SetActive (true);
			crystalBounusVauleText.gameObject.SetActive (false);
		} else {
			crystalBounusVauleText.gameObject.SetActive (true);
			crystalBounusSetumeiText.gameObject.SetActive (false);
		}
		
	}
	
	public void SetCrystalDisplyChange (int t)
	{
		targetCrystal = t;
		
		SetCrystalBounusValueText ();
		
	}
	
	private float cryUpdateTime;

	public void CrystalTextUPD (float dTime)
	{

		cryUpdateTime += dTime;
		// Steps at most once per 0.03 s. Each step closes a quarter of the gap plus one, then
		// clamps to the target. From 0 toward 100 it goes to 26, then 45.5 (shown as 45), and it
		// never overshoots.
		if (cryUpdateTime > 0.03f) {
			cryUpdateTime = 0;
			if (currentCrystalDispley < targetCrystal) {
				currentCrystalDispley -= (currentCrystalDispley - targetCrystal) * 0.25f;
				currentCrystalDispley ++;
				if (currentCrystalDispley > targetCrystal) {
					currentCrystalDispley = targetCrystal;
				}
				crystalText.text = string.Empty + System.Math.Floor (currentCrystalDispley);
			} else if (currentCrystalDispley > targetCrystal) {
				currentCrystalDispley -= (currentCrystalDispley - targetCrystal) * 0.25f;
				currentCrystalDispley --;
				if (currentCrystalDispley < targetCrystal) {
					currentCrystalDispley = targetCrystal;
				}
				crystalText.text = string.Empty + System.Math.Floor (currentCrystalDispley);
			}
		}
		

		
	}
}
