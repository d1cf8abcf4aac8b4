/*
 * Runs a feedback dialog made of three panels: a question, a yes panel and a no panel.
 * ouenWinStart picks the entry point: mode 0 starts at the question and mode 1 goes straight to
 * the yes panel. Each panel registers an Android back-key handler when it opens and removes it
 * before moving on or closing. Some exits pass 1 or 2 to snsFunc.cVarRebyuOFF, and the report
 * buttons open the options report screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class OuenWindowC : MonoBehaviour
{
	public SnsFunc snsFunc;

	public GameObject win1;

	public GameObject winYES;

	public GameObject winNO;

	public Text yesSetumei;

	public Text atodeText;

	public Text[] textLabelList1;

	public Text[] textLabelList2;

	public Text[] textLabelList3;

	private int mode;

	private void Start()
	{
		textLabelList1[0].text = L.g("このゲームは面白いですか");
		textLabelList1[1].text = L.g("はい！");
		textLabelList1[2].text = L.g("いいえ");
		textLabelList2[0].text = L.g("レビュー");
		textLabelList2[1].text = L.g("応援報告");
		textLabelList3[0].text = L.g("不具合があれば");
		textLabelList3[1].text = L.g("応援報告");
		textLabelList3[2].text = L.g("閉じる");
	}

	public void ouenWinStart(int mode)
	{
		// Kept so winYES_atode can choose the value it passes to cVarRebyuOFF.
		this.mode = mode;
		win1.SetActive(false);
		winYES.SetActive(false);
		winNO.SetActive(false);
		if (mode == 0)
		{
			atodeText.text = L.g("後で");
			win1Start();
		}
		else if (mode == 1)
		{
			atodeText.text = L.g("閉じる");
			win1Start();
			// Mode 1 goes through the question panel, so win1YES removes that handler before the
			// yes panel adds its own.
			win1YES();
		}
		yesSetumei.text = "\n" + L.g("応援してくれると嬉しい") + "<size=21>\n\n\n" + L.g("不具合があれば") + "</size>";
	}

	private void win1Start()
	{
		base.gameObject.SetActive(true);
		win1.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(base.gameObject, win1NO);
	}

	public void win1YES()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		win1.SetActive(false);
		winYesStart();
	}

	public void win1NO()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		win1.SetActive(false);
		winNoStart();
		snsFunc.cVarRebyuOFF(2);
	}

	private void winYesStart()
	{
		winYES.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(base.gameObject, winYES_atode);
	}

	public void winYES_rebyu()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		snsFunc.rebyu();
		winYES.SetActive(false);
		base.gameObject.SetActive(false);
	}

	public void winYES_houkoku()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		// The options screen is opened before its report action runs.
		snsFunc.mainParaMana.windowUIMana.optionMana.optionStart();
		snsFunc.mainParaMana.windowUIMana.optionMana.BUTTON_Houkoku();
		winYES.SetActive(false);
		base.gameObject.SetActive(false);
		snsFunc.cVarRebyuOFF(2);
	}

	public void winYES_atode()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		winYES.SetActive(false);
		base.gameObject.SetActive(false);
		// Example: from mode 0 this passes 1, and from mode 1 it passes 2.
		if (mode == 0)
		{
			snsFunc.cVarRebyuOFF(1);
		}
		else
		{
			snsFunc.cVarRebyuOFF(2);
		}
	}

	private void winNoStart()
	{
		winNO.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(base.gameObject, winNO_close);
	}

	public void winNO_houkoku()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		snsFunc.mainParaMana.windowUIMana.optionMana.optionStart();
		snsFunc.mainParaMana.windowUIMana.optionMana.BUTTON_Houkoku();
		winNO.SetActive(false);
		base.gameObject.SetActive(false);
	}

	public void winNO_close()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		winNO.SetActive(false);
		base.gameObject.SetActive(false);
	}
}
