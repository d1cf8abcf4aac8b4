/*
 * Runs the bottom list panel through one static instance, showing at most one of four content
 * lists (hero, soldier, item, shop) at a time. ListWindowClick is the single switch: asking for
 * the type already shown closes the panel, and every close reports the previous type to mainGaUI.
 * The same method sets the side controls for each type: the item help button, the level-up
 * multiplier button and the shop bonus UI. The multiplier itself cycles through five values on
 * each button press.
 */
using UnityEngine;

public class BottomMainListWindowMana : MonoBehaviour
{
  /// <summary>
  /// Set in Awake; every static method except CanvasRefresh uses it without a null check, so they
  /// must not run before Awake.
  /// </summary>
  static BottomMainListWindowMana inst;

  public MainGameUI mainGaUI;

  public Canvas closeButtonCanvas;

  public ItemKobetuEffectSetumeiOnDownItemListWindow itemKobetuEffectSetumeiOnDownItemListWindow;

  public ShopCrystalBonusUIMana shopCrystalBonusUIMana;

  public ListHeroContentMane listHeroContentMane;
  public ListSoldierContentMane listSoldierContentMana;
  public ListKakeraContentMane listKakeraContentMane;
  public ListShopContentMane listShopContentMane;

  public enum WindowType
  {
    NoneWindow,
    HeroWindow,
    SoldierWindow,
    ItemWindow,
    ShopWindow,
  }

  /// <summary>
  /// The list shown now, which ListWindowClick compares against to decide whether a request should
  /// toggle the panel closed.
  /// </summary>
  WindowType currentWindowType;

  public ButtonW itemHatenaBUttonW;

  // 0 = 1 1 = 10 2 = 100

  int lvupbairituMODE = 0;

  /// <summary>
  /// Set from lvupbairituMODE by SetLvupbairitu: mode 3 gives 1000 and mode 4 gives 5000.
  /// </summary>
  public int lvupbairitu = 1;
  public ButtonW lvupbairituButtonW;

  private void Awake()
  {
    inst = this;
  }

  // Start is called before the first frame update
  void Start()
  {
    SetLvupbairitu();
  }

  public static bool IsActive()
  {
    return inst.gameObject.activeInHierarchy;
  }

  public static void CanvasRefresh()
  {
    // Does nothing if no instance has woken yet.
    if (inst != null)
    {
      inst.closeButtonCanvas.sortingOrder = inst.closeButtonCanvas.sortingOrder;
    }
  }
  public static  ListKakeraContentMane GetListKakeraContentMane()
  {
    return inst.listKakeraContentMane;
  }


  public void GameStart()
  {
    ListWindowClick( WindowType.NoneWindow,false);
  }

  public void GameReset()
  {
    listHeroContentMane.uiScrollC.reset();
    listSoldierContentMana.uiScrollC.reset();

    listSoldierContentMana.seigen();

    ListWindowClick( WindowType.NoneWindow,false);
    
  }

  public void ListWindowClick(WindowType winType,bool fromBottomUI)
  {
    // An inactive panel forgets its last type, so the next request opens a list instead of
    // toggling it closed.
    if (!gameObject.activeSelf)
    {
      currentWindowType = WindowType.NoneWindow;

    }
    
    // Clicking the open list's button again closes the panel.
    if( currentWindowType ==  winType)
    {
      winType = WindowType.NoneWindow;
    }

    // Exactly one list is active, or none when the panel is closing.
    listHeroContentMane.gameObject.SetActive(winType == WindowType.HeroWindow);
    listSoldierContentMana.gameObject.SetActive(winType == WindowType.SoldierWindow);
    listKakeraContentMane.gameObject.SetActive(winType == WindowType.ItemWindow);
    listShopContentMane.gameObject.SetActive(winType == WindowType.ShopWindow);

    if (winType != WindowType.NoneWindow)
    {
      gameObject.SetActive(true );
      AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_ListClose);
    }
    else
    {

      gameObject.SetActive(false);
      // currentWindowType still holds the previous type here, because it is only updated at the
      // end.
      mainGaUI.onListClose(false, currentWindowType, fromBottomUI );
      AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
    }

  

    if (winType == WindowType.ItemWindow)
    {
      itemHatenaBUttonW.gameObject.SetActive(true);
      itemKobetuEffectSetumeiOnDownItemListWindow.OpenCheck();
    }
    else
    {
      itemHatenaBUttonW.gameObject.SetActive(false);
      itemKobetuEffectSetumeiOnDownItemListWindow.Close();
    }

    if (winType == WindowType.HeroWindow|| winType == WindowType.SoldierWindow)
    {
      // A setting of 1 hides the multiplier button, even on the hero and soldier lists.
      if ( DataVFennozoIranai.Inst.LVUPButtonType == 1)
      {
        lvupbairituButtonW.gameObject.SetActive(false);
      }else
      {
        lvupbairituButtonW.gameObject.SetActive(true);
      }
     

     
    }
    else
    {
      lvupbairituButtonW.gameObject.SetActive(false);
    }


    if (winType == WindowType.ShopWindow)
    {
      shopCrystalBonusUIMana.Open();
    }
    else
    {
      shopCrystalBonusUIMana.Close();
    }



    // Updated last so that the close path above can report the list that was open.
    currentWindowType = winType;
  }

  public void BUTTON_ListClose()
  {
    AudioMana.ok();
    ListWindowClick(WindowType.NoneWindow,true);
  }

  public void BUTTON_onListSoubiItemHatena()
  {
    AudioMana.ok();

    // The list closes before the help message opens.
    ListWindowClick(WindowType.NoneWindow, false);

    // The base size of 23 is adjusted by the L.LZ value.
    int textSize = (23 +L.LZ(0, -2, 2, 2, 0, -4,0));

  
    
      var m = OverloadWindowMana.inst.ComMesageButton1(L.g("装備アイテム"), L.g_item("setumei2"), L.gTMP("閉じる"), null);

    m.SetWH(600, 600);
    m.SetTextSize(textSize);
  


  }



  //------------------------------------------------------------------------
  public void BUTTON_lvupbairitu()
  {
    // The mode wraps from 4 back to 0, so the multiplier goes 5000 → 1.
    lvupbairituMODE++;
    if (lvupbairituMODE >= 5)
    {
      lvupbairituMODE = 0;
    }

    SetLvupbairitu();
    AudioMana.ok();
  }

  void SetLvupbairitu()
  {
    if (lvupbairituMODE == 0)
    {
      lvupbairitu = 1;
    }
    else if (lvupbairituMODE == 1)
    {
      lvupbairitu = 10;
    }
    else if (lvupbairituMODE == 2)
    {
      lvupbairitu = 100;
    }
    else if (lvupbairituMODE == 3)
    {
      lvupbairitu = 1000;
    }
    else if (lvupbairituMODE == 4)
    {
      lvupbairitu = 5000;
    }

    // For example, mode 2 shows "x100".
    lvupbairituButtonW.buttonTMP.text = "x" + lvupbairitu;
  }



}
