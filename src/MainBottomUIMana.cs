/*
 * Runs the bottom menu bar. It labels four buttons at Start and refreshes two alert markers from
 * parameMane about every 1.1 s of the time passed to UPD. Button presses are forwarded to
 * bottomMainListWindowMana as window types.
 */
using TMPro;
using UnityEngine;

public class MainBottomUIMana : MonoBehaviour
{
	public MainGameUI mainGameUI;

	public BottomMainListWindowMana bottomMainListWindowMana;

	public TextMeshProUGUI b1;

	public TextMeshProUGUI b2;

	public TextMeshProUGUI b3;

	public TextMeshProUGUI b4;

	public GameObject heroBikkuri;

	public GameObject soldierBikkuri;

	private float bikkuriUpadateTime;

	private void Start()
	{
		b1.text = L.gTMP("yuupawa");
		b2.text = L.gTMP("兵士");
		b3.text = L.gTMP("装備アイテムn");
		b4.text = L.gTMP("ショップ");
	}

	/// <summary>
	/// Driven by an outside caller with a frame time. The timer restarts at 0 after each check, so
	/// time beyond 1.1 s is dropped.
	/// </summary>
	public void UPD(float dTime)
	{
		bikkuriUpadateTime += dTime;
		if (bikkuriUpadateTime >= 1.1f)
		{
			heroBikkuri.SetActive(mainGameUI.parameMane.heroBikkuriyouKakunin());
			soldierBikkuri.SetActive(mainGameUI.parameMane.soldierBikkuriyouKakunin());
			bikkuriUpadateTime = 0f;
		}
	}

	public void BUTTON_HeroWindow()
	{
		// Presses are ignored unless MainTuchCheck allows menu touches, and the other three
		// buttons follow this same pattern. The last argument is passed as true.
		if (MainTuchCheck.inst.IsMenuTouch())
		{
			AudioMana.ok();
			bottomMainListWindowMana.ListWindowClick(BottomMainListWindowMana.WindowType.HeroWindow, true);
		}
	}

	public void BUTTON_SoldierWindow()
	{
		if (MainTuchCheck.inst.IsMenuTouch())
		{
			AudioMana.ok();
			bottomMainListWindowMana.ListWindowClick(BottomMainListWindowMana.WindowType.SoldierWindow, true);
		}
	}

	public void BUTTON_ItemWindow()
	{
		if (MainTuchCheck.inst.IsMenuTouch())
		{
			AudioMana.ok();
			bottomMainListWindowMana.ListWindowClick(BottomMainListWindowMana.WindowType.ItemWindow, true);
		}
	}

	public void BUTTON_ShopWindow()
	{
		if (MainTuchCheck.inst.IsMenuTouch())
		{
			AudioMana.ok();
			bottomMainListWindowMana.ListWindowClick(BottomMainListWindowMana.WindowType.ShopWindow, true);
		}
	}
}
