using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shows a long list through a fixed pool of row slots inside a mask. Drag input moves
/// contentViewRT, and a slot that scrolls past the top or bottom edge jumps by the full pool height
/// to the other end. It is then refilled through listContentMane.itemUpdate with the next or
/// previous item index, tracked by scrollNum.
/// </summary>
public class UIScroll : MonoBehaviour
{
  public MainGame mainGameC;
  public RectTransform maskRT;
  public ExtendsListContentMane listContentMane;
  public GameObject contentView;
  public RectTransform contentViewRT;
  /// <summary>
  /// Pool of cloned slots; slot i starts at y = -i * contentSpaceH.
  /// </summary>
  private UIScrollContent[] contentList;
  /// <summary>
  /// Item index each slot currently displays; it is written only when the slot is shown.
  /// </summary>
  private int[] contentListID;
  /// <summary>
  /// Item index each slot is assigned even when it is out of range and hidden, so setSeigenTime can
  /// re-evaluate it later.
  /// </summary>
  private int[] realContentListID;
  public UIScrollContent content;
  private float contentH;
  /// <summary>
  /// Row pitch: row height plus a 20-unit gap.
  /// </summary>
  private float contentSpaceH;
  private float maskH;
  [HideInInspector]
  public int itemTimes;
  /// <summary>
  /// Slot count, fixed in Awake.
  /// </summary>
  private int makeListTimes;
  public ButtonScriptEnter canvasBSEnter;
  /// <summary>
  /// Index the next slot wrapped to the bottom will take; after setItemTimes it equals
  /// makeListTimes.
  /// </summary>
  private int scrollNum;
  /// <summary>
  /// Content view local y from the previous processed frame, used to find scroll direction.
  /// </summary>
  private float tempCSRTLPosY;
  /// <summary>
  /// Highest item index shown; slots show indexes 0 through seigenTimes inclusive.
  /// </summary>
  private int seigenTimes;
  /// <summary>
  /// Last frame's drag delta, reapplied and decayed after release for inertia.
  /// </summary>
  private float globalDY;
  /// <summary>
  /// Static, so every UIScroll instance shares one hover flag.
  /// </summary>
  private static bool mouseOver;
  /// <summary>
  /// Per-finger state: 0 not tracking, 1 pressed but under the drag threshold, 2 dragging. Finger
  /// IDs of 4 or more are ignored.
  /// </summary>
  private int[] tTouchOn;
  private Vector2[] tMousePos;
  private Vector2[] tMouseFirstPos;

  public UIScroll()
  {
    tTouchOn = new int[4];
    tMousePos = new Vector2[4];
    tMouseFirstPos = new Vector2[4];
  }

  private void Awake()
  {
    this.contentH = this.contentViewRT.rect.height;
    this.contentSpaceH = this.contentH + 20f;
    this.canvasBSEnter.enter = new ButtonScriptEnter.enterFunc(this.buttonEnter);
    this.canvasBSEnter.exit = new ButtonScriptEnter.exitFunc(this.buttonExit);
    this.maskH = this.maskRT.rect.height;
    // Enough slots to fill the mask plus spares for partly visible rows, e.g. mask 600 and pitch
    // 120 give 600/120 = 5, plus 3 = 8 slots.
    this.makeListTimes = (int) ((double) this.maskH / (double) this.contentSpaceH) + 3;
    this.contentList = new UIScrollContent[this.makeListTimes];
    this.contentListID = new int[this.makeListTimes];
    this.realContentListID = new int[this.makeListTimes];
    // The template is deactivated before cloning so clones start hidden until contentUpdMax
    // activates the ones in range.
    this.content.gameObject.SetActive(false);
    this.content.transform.localScale = GALBETIATemp.v3_111;
    Vector3 slotPos = GALBETIATemp.v31;
    slotPos.z = 0f;
    slotPos.x = 0f;
    for (int index = 0; index < this.makeListTimes; ++index)
    {
      UIScrollContent slot = UnityEngine.Object.Instantiate<UIScrollContent>(this.content, this.contentView.transform);
      slotPos.y = (float) (-(double) index * (double) this.contentSpaceH);
      slot.transform.localPosition = slotPos;
      this.contentList[index] = slot;
    }
    // Only the clones remain; the template is no longer needed.
    UnityEngine.Object.Destroy(this.content.gameObject);
    Vector3 localPosition = this.contentViewRT.localPosition;
    // -100 is the top scroll limit, matching the clamp in Update.
    localPosition.y = -100f;
    this.contentViewRT.localPosition = localPosition;
    this.listContentMane.setContentList(this.contentList);
  }

  /// <summary>
  /// Returns the view to the top, lays every slot back at its start position, then refills them
  /// with items 0 onward. tempCSRTLPosY is synced so Update sees no movement.
  /// </summary>
  public void reset()
  {
    this.scrollNum = 0;
    Vector3 localPosition = this.contentViewRT.localPosition;
    localPosition.y = this.tempCSRTLPosY = -100f;
    this.contentViewRT.localPosition = localPosition;
    Vector3 slotPos = GALBETIATemp.v31;
    slotPos.z = 0f;
    slotPos.x = 0f;
    for (int index = 0; index < this.makeListTimes; ++index)
    {
      slotPos.y = (float) (-(double) index * (double) this.contentSpaceH);
      this.contentList[index].transform.localPosition = slotPos;
    }
    this.setItemTimes(this.itemTimes);
  }

  /// <summary>
  /// Sets both the item count and the limit to t, then assigns item k to slot k in pool order.
  /// scrollNum ends at makeListTimes. This does not move slots, so it assumes they sit at their
  /// start positions as reset leaves them.
  /// </summary>
  public void setItemTimes(int t)
  {
    this.seigenTimes = this.itemTimes = t;
    this.scrollNum = 0;
    for (int contentId = 0; contentId < this.makeListTimes; ++contentId)
    {
      this.contentUpdMax(this.contentList[contentId].gameObject, contentId);
      ++this.scrollNum;
    }
  }

  /// <summary>
  /// Lowers the visible limit, clamped to itemTimes, and re-shows or hides each slot from its
  /// recorded realContentListID without moving anything.
  /// </summary>
  public void setSeigenTime(int t)
  {
    this.seigenTimes = t;
    if (this.seigenTimes > this.itemTimes)
      this.seigenTimes = this.itemTimes;
    for (int contentId = 0; contentId < this.makeListTimes; ++contentId)
      this.contentReUpdMax(this.contentList[contentId].gameObject, contentId);
  }

  public int[] getContentListID()
  {
    // Returns the live array, so callers see later updates and can alter it.
    return this.contentListID;
  }

  public int getContentIDFromListID(int i)
  {
    return this.contentListID[i];
  }

  private void Update()
  {
    // t1 keeps the largest upward move and t2 the largest downward move among all dragging fingers
    // this frame, each capped at one row height. Their sum is the applied delta.
    bool isDrag = false;
    float t1 = 0.0f;
    float t2 = 0.0f;
    if (MainTuchCheck.inst.IsGameTouch())
    {
      for (int index = 0; index < AppTouchUtil.TouchCount(); ++index)
      {
        AppTouch touch = AppTouchUtil.GetTouch(index);
        // Stops at the first missing touch rather than skipping it.
        if (touch == null)
          break;
        int fingerId = touch.FingerID;
        int[] tTouchOn = this.tTouchOn;
        if (fingerId < tTouchOn.Length)
        {
          Vector2 vec2 = touch.Vec2;
          switch (touch.Info)
          {
            case TouchPhase.Began:
              // A press starts tracking only while the pointer is over the scroll area and
              // bottomUIKyoukai_List accepts the position.
              if (UIScroll.mouseOver && this.mainGameC.bottomUIKyoukai_List(vec2))
              {
                tTouchOn[fingerId] = 1;
                this.tMouseFirstPos[fingerId] = this.tMousePos[fingerId] = vec2;
                continue;
              }
              tTouchOn[fingerId] = 0;
              continue;
            default:
              if (tTouchOn[fingerId] != 0)
              {
                if (touch.Info == TouchPhase.Ended || touch.Info == TouchPhase.Canceled)
                {
                  tTouchOn[fingerId] = 0;
                  continue;
                }
                if (tTouchOn[fingerId] == 1)
                {
                  // Distance is measured from the press point, so a tap that wobbles 6 units or
                  // less never scrolls; e.g. y 300 to 293 gives 7 and starts the drag.
                  double moveFromFirst = -(vec2.y - this.tMouseFirstPos[fingerId].y);
                  double absMoveFromFirst = moveFromFirst < 0.0 ? -moveFromFirst : moveFromFirst;
                  if (absMoveFromFirst > 6.0)
                    tTouchOn[fingerId] = 2;
                }
                if (tTouchOn[fingerId] >= 2)
                {
                  // Per-frame delta from the last position, negated so the content follows the
                  // finger.
                  float moveY = -(vec2.y - this.tMousePos[fingerId].y);
                  if (moveY > t1)
                  {
                    t1 = moveY;
                    if (t1 > this.contentH)
                      t1 = this.contentH;
                  }
                  if (moveY < t2)
                  {
                    t2 = moveY;
                    if (t2 < -this.contentH)
                      t2 = -this.contentH;
                  }
                  isDrag = true;
                }
                // The last position is updated even below the threshold, so the first drag frame
                // moves only by that frame's delta.
                this.tMousePos[fingerId] = vec2;
                continue;
              }
              continue;
          }
        }
        else
          continue;
      }
    }
    float moveSumY = t1 + t2;
    // While dragging, the content follows the delta. After release, the last delta keeps being
    // applied and shrinks by a factor of (1 - 8·deltaTime) each frame, about 0.87 at 60 fps.
    if (isDrag)
    {
      Vector3 position = this.contentViewRT.position;
      position.y -= moveSumY;
      this.contentViewRT.position = position;
      this.globalDY = moveSumY;
    }
    else
    {
      Vector3 position = this.contentViewRT.position;
      position.y -= this.globalDY;
      this.contentViewRT.position = position;
      this.globalDY -= this.globalDY * 8f * Time.deltaTime;
    }
    Vector3 localPosition = this.contentViewRT.localPosition;
    // Nothing moved, so clamping and slot recycling are skipped.
    if (this.tempCSRTLPosY == localPosition.y)
      return;
    int scrollDir = 0;
    // The bottom limit equals contentSpaceH*(seigenTimes+1) - maskH, e.g. 120*10 - 600 = 600, so
    // the last shown row ends at the mask's bottom.
    if ((double) localPosition.y > (double) this.contentSpaceH * (double) this.seigenTimes - (double) this.maskH + (double) this.contentH + 20.0)
    {
      localPosition.y = this.contentSpaceH * this.seigenTimes - this.maskH + this.contentH + 20f;
      this.contentViewRT.localPosition = localPosition;
    }
    if (localPosition.y < -100.0)
    {
      localPosition.y = -100f;
      this.contentViewRT.localPosition = localPosition;
    }
    if (this.tempCSRTLPosY < localPosition.y)
    {
      scrollDir = 1;
      // Movement per frame is capped just under one row pitch, so slots cross wrap thresholds
      // gradually and scrollNum advances step by step.
      if ((double) this.tempCSRTLPosY + (double) this.contentSpaceH * 0.990000009536743 < (double) localPosition.y)
      {
        localPosition.y = this.tempCSRTLPosY + this.contentSpaceH * 0.99f;
        this.contentViewRT.localPosition = localPosition;
      }
    }
    else if (this.tempCSRTLPosY > localPosition.y)
    {
      scrollDir = -1;
      if ((double) this.tempCSRTLPosY - (double) this.contentSpaceH * 0.990000009536743 > (double) localPosition.y)
      {
        localPosition.y = this.tempCSRTLPosY - this.contentSpaceH * 0.99f;
        this.contentViewRT.localPosition = localPosition;
      }
    }
    this.tempCSRTLPosY = localPosition.y;
    if (scrollDir == 0)
      return;
    // maskPos is the slot's position including the content offset. When scrolling up, a slot more
    // than contentH+40 above moves down by the pool height (e.g. 8*120 = 960) and takes index
    // scrollNum. When scrolling down, a slot below the lower bound moves up and takes scrollNum -
    // makeListTimes after the decrement.
    for (int i = 0; i < this.makeListTimes; ++i)
    {
      Vector3 slotLocalPos = this.contentList[i].transform.localPosition;
      Vector3 maskPos = slotLocalPos + localPosition;
      if (scrollDir == 1 && maskPos.y > this.contentH + 40.0)
      {
        Vector3 wrapPos = slotLocalPos;
        wrapPos.y -= this.contentSpaceH * this.makeListTimes;
        this.contentList[i].transform.localPosition = wrapPos;
        this.contentUpdMax(this.contentList[i].gameObject, i);
        ++this.scrollNum;
      }
      else if (scrollDir == -1 && (double) maskPos.y < -(double) this.contentSpaceH * ((double) this.makeListTimes - 1.10000002384186))
      {
        Vector3 wrapPos = slotLocalPos;
        wrapPos.y += this.contentSpaceH * this.makeListTimes;
        this.contentList[i].transform.localPosition = wrapPos;
        // Decrementing first makes the round trip exact: scrollNum 9 becomes 8, and the slot gets
        // 8 - 8 = 0 again.
        --this.scrollNum;
        this.contentUpdMin(this.contentList[i].gameObject, i);
      }
    }
  }

  /// <summary>
  /// Fills a slot wrapped to the top; a negative index means it lies above item 0, so it is hidden.
  /// </summary>
  private void contentUpdMin(GameObject content, int i)
  {
    if (this.scrollNum - this.makeListTimes >= 0)
    {
      if (!content.activeInHierarchy)
        content.gameObject.SetActive(true);
      this.contentListID[i] = this.scrollNum - this.makeListTimes;
      this.listContentMane.itemUpdate(content, i, this.scrollNum - this.makeListTimes);
    }
    else
      content.gameObject.SetActive(false);
    this.realContentListID[i] = this.scrollNum - this.makeListTimes;
  }

  /// <summary>
  /// Fills a slot wrapped to the bottom; indexes beyond seigenTimes are hidden.
  /// </summary>
  private void contentUpdMax(GameObject content, int i)
  {
    if (this.scrollNum <= this.seigenTimes)
    {
      if (!content.activeInHierarchy)
        content.gameObject.SetActive(true);
      this.contentListID[i] = this.scrollNum;
      this.listContentMane.itemUpdate(content, i, this.scrollNum);
    }
    else
      content.gameObject.SetActive(false);
    this.realContentListID[i] = this.scrollNum;
  }

  private void contentReUpdMax(GameObject content, int i)
  {
    int realID = this.realContentListID[i];
    // Both bounds are checked, since a recorded index may be negative or above the new limit.
    if (realID <= this.seigenTimes && realID >= 0)
    {
      if (!content.activeInHierarchy)
        content.gameObject.SetActive(true);
      this.contentListID[i] = realID;
      this.listContentMane.itemUpdate(content, i, realID);
    }
    else
      content.gameObject.SetActive(false);
  }

  /// <summary>
  /// The hover callbacks are wired to canvasBSEnter in Awake and gate new touches in Update.
  /// </summary>
  public void buttonEnter(int t)
  {
    UIScroll.mouseOver = true;
  }

  public void buttonExit(int t)
  {
    UIScroll.mouseOver = false;
  }

  public void buttonUp()
  {
    UIScroll.mouseOver = false;
  }

  public void buttonDown()
  {
    UIScroll.mouseOver = true;
  }
}

/// <summary>
/// Component on each cloned slot, holding references to the row view for each list kind plus a
/// button script.
/// </summary>
public class UIScrollContent : MonoBehaviour
{
  public ShopListContent shopListContent;
  public HeroListContent heroListContent;
  public SoldierListContent soldierListContent;
  public KakeraListContent itemListContent;
  public ButtonScriptUpDownExit buttonScript1;
}

/// <summary>
/// Forwards each EventSystem pointer event to its delegate with buttonId, doing nothing when that
/// delegate is unset, so one handler can serve many buttons told apart by id.
/// </summary>
public class ButtonScript : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IEventSystemHandler
{
  public int buttonId;
  public ButtonScript.exitFunc exit;
  public ButtonScript.enterFunc enter;
  public ButtonScript.downFunc down;
  public ButtonScript.upFunc up;
  public ButtonScript.clickFunc click;

  public void OnPointerEnter(PointerEventData e)
  {
    if (this.enter == null)
      return;
    this.enter(this.buttonId);
  }

  public void OnPointerDown(PointerEventData e)
  {
    if (this.down == null)
      return;
    this.down(this.buttonId);
  }

  public void OnPointerUp(PointerEventData e)
  {
    if (this.up == null)
      return;
    this.up(this.buttonId);
  }

  public void OnPointerClick(PointerEventData e)
  {
    if (this.click == null)
      return;
    this.click(this.buttonId);
  }

  public void OnPointerExit(PointerEventData e)
  {
    if (this.exit == null)
      return;
    this.exit(this.buttonId);
  }

  public delegate void clickFunc(int t);

  public delegate void downFunc(int t);

  public delegate void enterFunc(int t);

  public delegate void exitFunc(int t);

  public delegate void upFunc(int t);
}

/// <summary>
/// Enter/exit-only variant; UIScroll uses one to track whether the pointer is over the list.
/// </summary>
public class ButtonScriptEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IEventSystemHandler
{
  public int buttonId;
  public ButtonScriptEnter.exitFunc exit;
  public ButtonScriptEnter.enterFunc enter;

  public void OnPointerEnter(PointerEventData e)
  {
    if (this.enter == null)
      return;
    this.enter(this.buttonId);
  }

  public void OnPointerExit(PointerEventData e)
  {
    if (this.exit == null)
      return;
    this.exit(this.buttonId);
  }

  public delegate void enterFunc(int t);

  public delegate void exitFunc(int t);
}

/// <summary>
/// Variant forwarding only down, up and click.
/// </summary>
public class ButtonScriptUpDownClick : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
  public int buttonId;
  public ButtonScriptUpDownClick.downFunc down;
  public ButtonScriptUpDownClick.upFunc up;
  public ButtonScriptUpDownClick.clickFunc click;

  public void OnPointerDown(PointerEventData e)
  {
    if (this.down == null)
      return;
    this.down(this.buttonId);
  }

  public void OnPointerUp(PointerEventData e)
  {
    if (this.up == null)
      return;
    this.up(this.buttonId);
  }

  public void OnPointerClick(PointerEventData e)
  {
    if (this.click == null)
      return;
    this.click(this.buttonId);
  }

  public delegate void clickFunc(int t);

  public delegate void downFunc(int t);

  public delegate void upFunc(int t);
}

/// <summary>
/// Variant forwarding only down and up.
/// </summary>
public class ButtonScriptUpDownExit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
  public int buttonId;
  public ButtonScriptUpDownExit.downFunc down;
  public ButtonScriptUpDownExit.upFunc up;

  public void OnPointerDown(PointerEventData e)
  {
    if (this.down == null)
      return;
    this.down(this.buttonId);
  }

  public void OnPointerUp(PointerEventData e)
  {
    if (this.up == null)
      return;
    this.up(this.buttonId);
  }

  public delegate void downFunc(int t);

  public delegate void upFunc(int t);
}

/// <summary>
/// Confirmation window shown before a video ad. Closing it bumps one saved counter; choosing to
/// watch bumps another and hands off to AdsMana.
/// </summary>
public class DougaAdKakuninWindow : ExtWindow
{
  public TextMeshProUGUI[] textList;
  public GameObject AoiSuisyouHousyuIco;
  public GameObject tuuzouObj;
  public GameObject aoiSuisyouObj;
  private bool isInit;

  public override void Open()
  {
    this.WinActiveTrueAndEscape();
    if (!this.isInit)
    {
      this.isInit = true;
      // Static labels are filled once per window instance; textList needs entries 0 to 6.
      this.textList[0].text = L.gTMP("ボーナス！");
      this.textList[2].text = L.gTMP("動画を見る");
      this.textList[3].text = L.gTMP("獲得");
      this.textList[4].text = "x 2" + L.gTMP("～") + "4";
      this.textList[5].text = "x 0" + L.gTMP("～") + "2";
      this.textList[6].text = L.gTMP("動画を見る");
    }
    // kakeraParaMana parameter 55 at 1 or more selects the alternate reward layout and message.
    if (MainGame.inst.mainParaMana.kakeraParaMana.getPara(55) >= 1.0)
    {
      this.tuuzouObj.SetActive(false);
      this.aoiSuisyouObj.SetActive(true);
      this.AoiSuisyouHousyuIco.SetActive(true);
      this.textList[1].text = L.gTMP("動画広告を見たら以下獲得");
    }
    else
    {
      this.tuuzouObj.SetActive(true);
      this.aoiSuisyouObj.SetActive(false);
      this.AoiSuisyouHousyuIco.SetActive(false);
      this.textList[1].text = L.g("動画広告を見てク");
    }
  }

  public override void Close()
  {
    this.WinActiveFalse();
    // The stored value is read, truncated to int, incremented and saved.
    int closeTimes = (int) DataVFennozo81Wrapper.inst.getGEI(8);
    ++closeTimes;
    DataVFennozo81Wrapper.inst.setGEI_Save(8, closeTimes);
  }

  public void BUTTON_Close()
  {
    this.Close();
  }

  public void BUTTON_Show()
  {
    int showTimes = (int) DataVFennozo81Wrapper.inst.getGEI(7);
    ++showTimes;
    DataVFennozo81Wrapper.inst.setGEI_Save(7, showTimes);
    // Hides the window object directly instead of calling Close, so the counter at key 8 is not
    // bumped on this path.
    this.gameObject.SetActive(false);
    AdsMana.inst.dougaStart();
  }
}

/// <summary>
/// Base for list managers. UIScroll calls setContentList once from Awake with the slot pool, and
/// calls itemUpdate(slot, slot index, item index) whenever a slot is assigned a new item.
/// Subclasses override these empty hooks.
/// </summary>
public class ExtendsListContentMane : MonoBehaviour
{
  public MainGame mainC;
  public UIScroll uiScrollC;
  protected UIScrollContent[] contentList;

  public virtual void setContentList(UIScrollContent[] contentList)
  {
  }

  public virtual void itemUpdate(GameObject content, int listID, int contentID)
  {
  }
}

/// <summary>
/// Plain holder for an item's icon image, its hatena image and its level text.
/// </summary>
public class InfoItem : MonoBehaviour
{
  public Image ico;
  public Image hatena;
  public TextMeshProUGUI lv;
}
