/*
 * Shows a time-ranking result panel inside an ExtWindow. openTimeRankingRes opens the window and
 * fills the title, floor, rank, next league and reward text from the housyu object, then sizes it
 * to 546x500. inst is set only when awakeInit is called. Closing hides both the window and the
 * result panel, then runs yesFunc if one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SelectOneWindow_HousyuKakutokuWindow : ExtWindow
{
    public static SelectOneWindow_HousyuKakutokuWindow inst;

    UnityEngine.Events.UnityAction yesFunc;

    public GameObject timeRankingResWindowObj;
    public RectTransform windowRTF;


    public Text titleText;
    public Text buttonText;

    public Text resTitleText;
    public Text resFloorText;
    public Text resRankText;
    public Text resLeagueText;
    public TextMeshProUGUI resSetumeiTMP;
    public Text[] textLabelList;
    bool isInit = false;

    public void awakeInit()
    {
        inst = this;
    }

    public override void Open()
    {
        WinActiveTrueAndEscape();
        // The three column labels are filled once per instance, on the first Open.
        if (!isInit)
        {
            isInit = true;
            textLabelList[0].text = L.g("記録");
            textLabelList[1].text = L.g("順位");
            textLabelList[2].text = L.g("リーグ");
        }
    }

    public override void Close()
    {
        WinActiveFalse();
        timeRankingResWindowObj.SetActive(false);
        if (yesFunc != null)
        {
            yesFunc();
        }
    }

    public void openTimeRankingRes(string titleStr, int floor, int rank, string nextLeague, TimeRankingHousyuMana.RankingHousyu housyu)
    {
        Open();
        titleText.text = L.g("結果");
        buttonText.text = L.g("閉じる");

        resTitleText.text = titleStr;
        resFloorText.text = floor.ToString();
        // Rank is shown as a percentage, e.g. 12 becomes "12%".
        resRankText.text = rank + "%";
        resLeagueText.text = nextLeague;

        resSetumeiTMP.text = "<size=115%>" + L.gTMP("獲得報酬") +"</size>\n"+ housyu.GetRichStr();
        timeRankingResWindowObj.SetActive(true);
        settingWH();

    }
    /// <summary>
    /// Takes height before width, the reverse of CommonPopWindow.SetWH; sizeDelta widens to Vector3
    /// here and drops z when assigned back.
    /// </summary>
    public void settingWH(float sizeH = 500f, float sizeW = 546f)
    {
        Vector3 windowSize= windowRTF.sizeDelta;
        windowSize.y = sizeH;
        windowSize.x = sizeW;
        windowRTF.sizeDelta = windowSize;
    }

    public void BUTTON_yes()
    {
        Close();
    }
}
