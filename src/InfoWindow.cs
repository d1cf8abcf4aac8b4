/*
 * Fills a status window: infoStart caches the manager, rebuilds the item icon grid through
 * infoSetItem, shows the hero's HP and ATK, derives the values of two stronger forms, and masks
 * the forms not yet owned. infoUpdFunc refreshes the title and data text from mainParaMana, and
 * kougekiryokuSetumeiButtonON builds a rich-text breakdown of attack bonuses from item levels and
 * opens it in a popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class InfoWindow : MonoBehaviour
{
	public MainParameMana mainParaMana;
	/// <summary>
	/// Set from mainParaMana.mainC.myMana at the start of each infoStart call and stays null before
	/// the first call.
	/// </summary>
	private MyManager myManaC;
	public Text atkLabel1;
	public Text atkLabel2;
	public Text atkLabel3;
	public Text windowInfoText;
	public Text windowInfoAnsText;

	public GameObject infoItemObj;
	public GameObject infoItemMiniObj;
	public GameObject maskObj;
	public TextMeshProUGUI heroHP;
	public TextMeshProUGUI heroATK;
	public TextMeshProUGUI basakaHP;
	public TextMeshProUGUI basakaATK;
	public TextMeshProUGUI mazinHP;
	public TextMeshProUGUI mazinATK;
	public Image basakaIm;
	public Image mazinIm;

	/// <summary>
	/// Vector3.zero means the template position has not been read yet, so a template placed exactly
	/// at the origin would be read again on every rebuild.
	/// </summary>
	private Vector3 firstPos = Vector3.zero;

	private Color basakaColor = new Color(225f / 255f, 0, 0);

	// Use this for initialization
	void Start()
	{
		//ここは説明だけのウィンドウなので、windowInfoTextには値を入力しない。

		atkLabel3.text = atkLabel2.text = atkLabel1.text = L.g("攻撃力");

	}

	public void infoUpdFunc()
	{
		// Does nothing while the window is hidden; the title is filled only when empty, but the
		// data text is rewritten on every call.
		if (gameObject.activeInHierarchy)
		{ //อยู่หรือไม่อยู่?
			if (windowInfoText.text == string.Empty)
			{
				windowInfoText.text = mainParaMana.getInfoTitle();
			}
			windowInfoAnsText.text = mainParaMana.getInfoData();
		}
	}

	public void infoStart()
	{
		myManaC = mainParaMana.mainC.myMana;

		infoSetItem();

		dataMyPrame heroParame = myManaC.getLvMyHeroParame();

		BigDoubleGALBETIA hp = heroParame.hp;
		BigDoubleGALBETIA atk = heroParame.atk;

		heroHP.text = L.Tani(hp);
		heroATK.text = L.Tani(atk);

		BigDoubleGALBETIA formHP;
		BigDoubleGALBETIA formATK;

		// baersakaからって bersaka　変更
		formHP = new BigDoubleGALBETIA(hp);
		// With N = item7BaersakaNouryoku, the berserk values are HP × 3N and ATK × 5N, so N = 1
		// turns HP 100 into 300.
		formHP.kakeru(3 * myManaC.item7BaersakaNouryoku);
		formATK = new BigDoubleGALBETIA(atk);
		formATK.kakeru(5 * myManaC.item7BaersakaNouryoku);
		basakaHP.text = L.Tani(formHP);
		basakaATK.text = L.Tani(formATK);

		// Mazin form is HP × 18N + HP × 14 and ATK × 10N + ATK × 5; with N = 1, HP 100 becomes
		// 3200. formHP and formATK are reused after their text has already been taken.
		formHP.set(hp);
		formHP.kakeru(18 * myManaC.item7BaersakaNouryoku);
		formHP.plu(hp.getKakeru(14));
		formATK.set(atk);
		formATK.kakeru(10 * myManaC.item7BaersakaNouryoku);
		formATK.plu(atk.getKakeru(5));
		mazinHP.text = L.Tani(formHP);
		mazinATK.text = L.Tani(formATK);

		// 2 shows both forms, 1 shows only berserk, and any other value masks both; the text
		// computed above is then replaced by the "?" placeholder.
		int baMazi = myManaC.getHeroBsakaMazinNum();
		if (baMazi == 2)
		{ //バサカマジン備えてる
			basakaIm.color = basakaColor;
			mazinIm.color = Color.white;
		}
		else if (baMazi == 1)
		{ //バサカ備えてる
			basakaIm.color = basakaColor;
			mazinIm.color = Color.black;
			mazinATK.text = mazinHP.text = "?  ?  ?  ?  ?";
		}
		else
		{
			basakaIm.color = Color.black;
			mazinIm.color = Color.black;
			basakaATK.text = basakaHP.text = "?  ?  ?  ?  ?";
			mazinATK.text = mazinHP.text = "?  ?  ?  ?  ?";
		}


	}
	/// <summary>
	/// KakeraParaManaから、KakeraDataの値を読み込んで、それを元にinfoItemの情報を整理して、
	/// 更に、それをUIに表示上の反映をする
	/// </summary>
	public void infoSetItem()
	{

		// Both templates are hidden first, so clones start inactive and only the slots that get
		// filled are switched on.
		infoItemObj.SetActive(false);
		infoItemMiniObj.SetActive(false);


		int itemLength = ItemFuncExtends.inst.getItemIDTypeSum();

		// Rounds up to whole rows of 11: 22 items gives (21.9999 / 11) truncated to 1, plus 1, so
		// 2 rows; 0 items gives 1.
		int itemRawNum = (int)((itemLength - 0.0001f) / 11) + 1;
		// One more row than the rounded-up count: 22 items gives 32 / 11 = 2, plus 1, so 3 rows; 0
		// items gives 1.
		int itemRawNum2 = (itemLength + 10) / 11 + 1;

		float NowXInterval = 68.55f;

		infoItemObj.name = infoItemMiniObj.name = "moto";

		GameObject dukomi = infoItemObj;

		// From five rows upward the mini template is used with a tighter row spacing of 62.
		if (itemRawNum >= 5)
		{
			NowXInterval = 62.0f;
			dukomi = infoItemMiniObj;
		}

		// Total slots including the spare row, e.g. 3 rows give 33 slots.
		int naibuCount = itemRawNum2 * 11;

		//ScrollRectの親Sizeを調整

		float liSize = 30.0f + itemRawNum2 * NowXInterval - 4.55f;

		// The parent height is 30 + rows × spacing − 4.55, e.g. 3 rows at 68.55 give 231.1.
		RectTransform window = dukomi.transform.parent.gameObject.GetComponent<RectTransform>();
		window.sizeDelta = new Vector2(window.sizeDelta.x, liSize);


		Sprite[] spran = mainParaMana.skillTounokakeraGraMane.item;
		dukomi.name = "moto";


		// The position is read from whichever template is in use on the first call and then kept
		// for later rebuilds.
		if (firstPos == Vector3.zero)
		{ //最初なら最初の値を入力してあげる
			firstPos = dukomi.transform.localPosition;
		}
		//親の取得 /親の値を元に初期位置を最初の値から作成
		foreach (Transform child in dukomi.transform.parent)
		{
			// Clones from earlier rebuilds are removed; both templates were renamed "moto" above,
			// so both survive with the mask.
			if (child.name != "moto" && child.name != "mask")
			{
				Destroy(child.gameObject);
			}
		}

		// With no item types the whole grid parent is hidden.
		dukomi.transform.parent.gameObject.SetActive(itemLength != 0);


		//そして、兵隊の数だけ、初期作成したものからInstantiateする

		int maxItemButtonNum = mainParaMana.kakeraParaMana.getItemSyuMaxTimes();
		// Never creates more buttons than the grid has slots.
		if (maxItemButtonNum > naibuCount)
		{
			maxItemButtonNum = naibuCount;
		}

		for (int count = 0; count < maxItemButtonNum; count++)
		{
			GameObject go = Instantiate(dukomi, Vector3.one, Quaternion.identity);
			go.transform.SetParent(dukomi.transform.parent);
			go.transform.localScale = Vector3.one;
			// Columns always step by 68.55, while rows step by the template's spacing; count 13
			// lands in column 2, row 1.
			go.transform.localPosition = firstPos + new Vector3(68.55f * (count % 11), -NowXInterval * (count / 11));
			InfoItem infoItem = go.GetComponent<InfoItem>();
			if (count < itemLength)
			{
				int nowKakeraID = ItemFuncExtends.inst.getItemID(count);

				// A negative ID leaves the clone inactive, so that slot stays empty.
				if (nowKakeraID >= 0)
				{
					int nowKakeraLv = ItemFuncExtends.inst.getItemLV(nowKakeraID);
					// For ID 46 the shown level is reduced by fireSorwdHenkinTimes.
					if (nowKakeraID == 46)
					{ //サージ系の時は、返還した回数を実質Lvから引く
					  //ソードゲージ系の減る回数は、ステデータを参照しているので、大丈夫。
						nowKakeraLv -= KakeraParameMane.fireSorwdHenkinTimes;
					}
					// The sprite array is indexed directly by item ID, so it needs an entry for
					// every ID returned.
					infoItem.ico.sprite = spran[nowKakeraID];
					infoItem.lv.text = nowKakeraLv + "LV";
					go.SetActive(true);
				}
			}
			else
			{ //無効なかけらに対してはか?を表示
				// Slots past the owned item types show the "?" marker instead of an icon and
				// level.
				infoItem.hatena.gameObject.SetActive(true);
				infoItem.ico.gameObject.SetActive(false);
				infoItem.lv.gameObject.SetActive(false);
				go.SetActive(true);
			}
		}
		// The mask is moved to the end of the sibling list so it draws above the new clones, and
		// the template is hidden again.
		maskObj.transform.SetAsLastSibling();
		dukomi.SetActive(false);
	}


	/// <summary>
	/// kougekiryokuSetumeiButtonON　攻撃力　説明　
	/// </summary>
	public void kougekiryokuSetumeiButtonON()
	{

		AudioMana.ok();

		int nusinKakeraFontSize = 20;

		string textOut = string.Empty;

		ItemParame hitoGumi = mainParaMana.kakeraParaMana.GetDataFromIID(2);
		ItemParame infi = mainParaMana.kakeraParaMana.GetDataFromIID(30);
		ItemParame fiso = mainParaMana.kakeraParaMana.GetDataFromIID(32);
		ItemParame frt = mainParaMana.kakeraParaMana.GetDataFromIID(35);
		ItemParame fst = mainParaMana.kakeraParaMana.GetDataFromIID(38);
		ItemParame frs = mainParaMana.kakeraParaMana.GetDataFromIID(48);
		ItemParame adk = mainParaMana.kakeraParaMana.GetDataFromIID(46);

		// Used as a plain percentage and printed without L.Tani formatting.
		float para48 = mainParaMana.kakeraParaMana.getPara48_49_50_tubo(48);

		//装備アイテム名下段、カッコ内

		textOut += L.g("■") + "<b>" + L.g("装備アイテム") + "</b>\n";

		string hitoGumiAns = L.Tani(hitoGumi.getParaP1) + "%";
		string infiAns = L.Tani(infi.getParaP1) + "%";
		string fisoAns = L.Tani(fiso.getParaP1) + "%";
		string frtAns = L.Tani(frt.getParaP1) + "%";
		string fstAns = L.Tani(fst.getParaP1) + "%";
		string adkAns = L.Tani(adk.getParaP2) + "%";
		string frsAns = para48 + "%";

		string hatena = " ?  ?  ?  ?  ?\n";

		// Each item shows its name and bonus only when its level is nonzero, and the "?" line
		// otherwise; the listing puts 46 before 48, 35 and 38.
		if (hitoGumi.lv != 0)
		{
			textOut += " " + hitoGumi.name + " " + "( " + hitoGumiAns + " )" + "\n";
		}
		else
		{
			textOut += hatena;
		}
		if (infi.lv != 0)
		{
			textOut += " " + infi.name + " " + "( " + infiAns + " )" + "\n";
		}
		else
		{
			textOut += hatena;

		}
		if (fiso.lv != 0)
		{
			textOut += " " + fiso.name + " " + "( " + fisoAns + " )" + "\n";
		}
		else
		{
			textOut += hatena;
		}
		if (adk.lv != 0)
		{
			textOut += " " + adk.name + " " + "( " + adkAns + " )" + "\n";
		}
		else
		{
			textOut += hatena;
		}
		if (frs.lv != 0)
		{
			textOut += " " + frs.name + " " + "( " + frsAns + " )" + "\n";
		}
		else
		{
			textOut += hatena;
		}
		if (frt.lv != 0)
		{
			textOut += " " + frt.name + " " + "( " + frtAns + " )" + "\n";
		}
		else
		{
			textOut += hatena;
		}
		if (fst.lv != 0)
		{
			textOut += " " + fst.name + " " + "( " + fstAns + " )" + "\n";
		}
		else
		{
			textOut += hatena;
		}
		textOut += "\n";

		//基本値下段

		float basicAns = ((1.0f + hitoGumi.getParaP1 * 0.01f + infi.getParaP1 * 0.01f + fiso.getParaP1 * 0.01f + adk.getParaP2 * 0.01f) * (1 + para48 * 0.01f) * 100) - 100;

		//今表示しようとしている最終的な結果を、かっこが省略されて出る形に計算する
		string basicAns2 = L.Tani(basicAns) + "%";

		// Like basicAns, the additive bonuses are summed and then multiplied; with P1 values 10
		// and 20, para48 50 and frt 100, (1.3 × 2 × 1.5 × 100) − 100 gives 290%.
		float frtAns2 = ((1.0f + hitoGumi.getParaP1 * 0.01f + infi.getParaP1 * 0.01f + fiso.getParaP1 * 0.01f + adk.getParaP2 * 0.01f) * (1 + frt.getParaP1 * 0.01f) * (1 + para48 * 0.01f) * 100) - 100;

		//今表示しようとしている最終的な結果を、かっこが省略されて出る形に計算する →　間違えた、これは1000LV以上なので、まじんそうびがなし、バーサカとあわせて計算する
		string frtAns21 = L.Tani(frtAns2) + "%";

		// Adds the 38 multiplier on top of the previous value for the highest tier.
		float frtAns3 = ((1.0f + hitoGumi.getParaP1 * 0.01f + infi.getParaP1 * 0.01f + fiso.getParaP1 * 0.01f + adk.getParaP2 * 0.01f) * (1 + frt.getParaP1 * 0.01f) * (1 + fst.getParaP1 * 0.01f) * (1 + para48 * 0.01f) * 100) - 100;

		//今表示しようとしている最終的な結果を、かっこが省略されて出る形に計算する
		string frtAns31 = L.Tani(frtAns3) + "%";


		textOut += L.g("■") + "<b>" + L.g("基本値") + "</b>\n";
		// The first term is always printed, while the other terms appear only when leveled,
		// although the totals above include every value regardless of level.
		textOut += "  ( " + hitoGumiAns;

		if (infi.lv != 0)
		{
			textOut += " + " + infiAns;
		}
		if (fiso.lv != 0)
		{
			textOut += " + " + fisoAns;
		}
		if (adk.lv != 0)
		{
			textOut += " + " + adkAns;
		}
		textOut += " )";

		if (frs.lv != 0)
		{
			textOut += " x " + frsAns;
		}
		textOut += "\n" + "  = " + basicAns2 + "\n";
		textOut += "\n";

		//1000LV以上の兵士の下段、かっこ内
		textOut += L.g("■") + "<b>" + L.g("1000LV以上の兵士") + "</b>\n";
		// This tier's formula is shown only once item 35 has a level, otherwise a "?" line.
		if (frt.lv != 0)
		{
			textOut += "  ( " + hitoGumiAns;
			if (infi.lv != 0)
			{
				textOut += " + " + infiAns;
			}
			if (fiso.lv != 0)
			{
				textOut += " + " + fisoAns;
			}
			if (adk.lv != 0)
			{
				textOut += " + " + adkAns;
			}
			textOut += " )";

			if (frs.lv != 0)
			{
				textOut += " x " + frsAns;
			}
			if (frt.lv != 0)
			{
				textOut += " x " + frtAns;
			}
			textOut += "\n" + " = " + frtAns21 + "\n";
		}
		else
		{
			textOut += hatena;
		}

		//１０００LV以上の兵士で最大値下段
		textOut += "\n";
		textOut += L.g("■") + "<b>" + L.g("10000LV以上の兵士") + "</b>\n";
		// The top tier is shown only once item 38 has a level.
		if (fst.lv != 0)
		{
			textOut += "  ( " + hitoGumiAns;
			if (infi.lv != 0)
			{
				textOut += " + " + infiAns;
			}
			if (fiso.lv != 0)
			{
				textOut += " + " + fisoAns;
			}
			if (adk.lv != 0)
			{
				textOut += " + " + adkAns;
			}
			textOut += " )";

			if (frs.lv != 0)
			{
				textOut += " x " + frsAns;
			}
			if (frt.lv != 0)
			{
				textOut += " x " + frtAns;
			}
			if (fst.lv != 0)
			{
				textOut += " x " + fstAns;
			}
			textOut += "\n" + " = " + frtAns31 + "\n";
		}
		else
		{
			textOut += hatena;
		}

		// Opens a single-button popup with a close label and a null callback, sized 720 × 700 with
		// font size 20 and tighter line spacing.
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(L.g("攻撃力"), textOut, L.gTMP("閉じる"), null);
		commonPopWindow.SetWH(720, 700f);
		commonPopWindow.SetTextSize(nusinKakeraFontSize);
		commonPopWindow.SetTextAutoMax(nusinKakeraFontSize);
		commonPopWindow.SetLineSpacing(-10f);

	}


}
