/*
 * Fills a reusable scroll list with item rows. setContentList caches each row's icon and text
 * widgets in parallel arrays, sets the list's item count and applies a limit. itemUpdate then
 * fills a visible row from the data entry it is given, and the limit is recomputed each time the
 * object is enabled.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ListKakeraContentMane : ExtendsListContentMane {
    public KakeraParameMane kakeraParameMane;
    public SkillTounokakeraGraMan skillTounokakeraGraMane;
    private Image[] imageIcon;
    private RectTransform[] imageIconRT;
    private TextMeshProUGUI[] textName;
    private TextMeshProUGUI[] textSetumei;

    public Image soubiSetumeiImage;
    public TextMeshProUGUI soubiSetumeiText;
    private int seigenID;

    public ListKakeraContentMane() { }

    public override void setContentList(UIScrollContent[] contentList) {
        this.contentList = contentList;
        int tmpContentNum = contentList.Length;
        imageIcon = new Image[tmpContentNum];
        imageIconRT = new RectTransform[tmpContentNum];
        textName = new TextMeshProUGUI[tmpContentNum];
        textSetumei = new TextMeshProUGUI[tmpContentNum];
        for (int i = 0; i < tmpContentNum; i++) {
            UIScrollContent tmpContent = contentList[i];
            KakeraListContent tmpListContent = tmpContent.itemListContent;
            imageIcon[i] = tmpListContent.imageIcon;
            imageIconRT[i] = tmpListContent.imageIconRT;
            textName[i] = tmpListContent.textName;
            textSetumei[i] = tmpListContent.textSetumei;
        }

        // The list's item count comes from the parameter manager's maximum, not from how many row
        // widgets exist.
        uiScrollC.setItemTimes(kakeraParameMane.getItemSyuMaxTimes());
        seigen();
        return;
    }

    public void seigen() {
        // A type sum of 3 gives a limit of 2, while a sum of 0 gives -1.
        seigenID = ItemFuncExtends.inst.getItemIDTypeSum() - 1;

        // Only a limit of -1 shows the explanation image and text.
        if (seigenID == -1) {
            soubiSetumeiText.enabled = soubiSetumeiImage.enabled = true;
        } else {
            soubiSetumeiText.enabled = soubiSetumeiImage.enabled = false;
        }

        uiScrollC.setSeigenTime(seigenID);
    }

    public override void itemUpdate(GameObject content, int listID, int contentID) {
        // contentID selects the data entry, and listID selects the cached row widgets it is drawn
        // into.
        var itemParame = kakeraParameMane.getData(contentID);
        // The item's itemID indexes the sprite table directly.
        imageIcon[listID].sprite = skillTounokakeraGraMane.item[itemParame.itemID];
        setTextButtonUpdate(listID, itemParame);
        return;
    }

    public void OnEnable() {
        seigen();
    }

    private void setTextButtonUpdate(int listID, ItemParame itemParame) {
        textName[listID].text = itemParame.name;
        // The description and parameter string go on separate lines of one text field.
        textSetumei[listID].text = itemParame.setumei + "\n" + itemParame.paraStr;
    }
}
