/*
 * Spawns the game's visual effects: floating damage and coin numbers, flying coin and item
 * pickups, summon and warp markers, and an all-attack sprite. firstInit2 must run first, because
 * it builds the num1/num2 glyph arrays, their per-glyph spacing tables and the effectObjLayerTF
 * parent that the pooled effects hang under. Fixed effect components are replayed through set.
 * Coins, items and numbers are drawn from PoolObjMana pools, which may return null. Floor
 * trackers, an alternation flag and smoothed text positions persist between calls and steer which
 * component or pool call is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect : MonoBehaviour {
    
    public List<Sprite> num1List;
    /// <summary>
    /// Per-glyph float for num1, index-aligned with it and passed to SetCount for each digit or
    /// letter.
    /// </summary>
    private float[] fontNum01ZureX;
    private Color damageTextColorSyu0= new Color(1f,0.3f,0.35f);

    public List<Sprite> num2NList;
    private float[] fontNum2ZureX;
    
    public DamegeText Num1P;
    public GetCoin GetCoinP;

    public GameObject PGetItem;
    public GameObject PGetGoldItem;
    public GetItem GetItemP;
    public GetItem GeteColdItemP;
    public Syoukan syoukanC;
    public Syoukan syoukan2C;
    public Syoukan syoukanYusyanoTeC;

    public Syoukan syoukanMiniC;
    public Syoukan eneWapusyoukanMiniC;
    /// <summary>
    /// Floors, as y/128, last routed to each summon component; both start at 0.
    /// </summary>
    private int syoukan1Floor;
    private int syoukan2Floor;
    public Wapu wapuC;
    public Wapu wapu2C;

    public Wapu eneWapuC;
    public Wapu eneWapu2C;
    private int wapu1Floor;
    private int wapu2Floor;

    public Wapu allAttackC;

    public GameCamera gameCamera;

    private GameObject effectObjLayer;
    private Transform effectObjLayerTF;

    /// <summary>
    /// Slots 10–13 of num1 depend on L.getContry(): 0 picks "Num1_j1".."Num1_j4", any other value
    /// picks K, M, B, T. A missing sprite name makes the dictionary lookup throw. Clearing num1List
    /// afterwards leaves num1 as the only reference to the sprites.
    /// </summary>
    public void firstInit2() {
        effectObjLayer = new GameObject();
        effectObjLayer.name = "effectObj";
        effectObjLayerTF = effectObjLayer.transform;

        var dic = GetSrpiteDict(num1List);
        num1 = new Sprite[40];
        for (int i = 0; i < 10; i++) {
            num1[i] = dic["Num1_" + (i)];
        }
        if (L.getContry() == 0) {
            for (int i = 0; i < 4; i++) {
                num1[i + 10] = dic["Num1_j" + (i + 1)];
            }
        } else {
            num1[10] = dic["Num1_K"];
            num1[11] = dic["Num1_M"];
            num1[12] = dic["Num1_B"];
            num1[13] = dic["Num1_T"];
        }
        for (int i = 0; i < 26; i++) {
            num1[i + 14] = dic["Num1_e" + (i + 1)];
        }

        num1List.Clear();
        fontNum01ZureX = new float[40];
        for (int i = 0; i < 40; i++) {
            fontNum01ZureX[i] = 9.7f;
        }
        fontNum01ZureX[1] = 7.5f;
        if (L.getContry() == 0)
        {
            for (int i = 10; i < 14; i++)
            {
                fontNum01ZureX[i] = 11.25f;
            }

        }
        else
        {
            for (int i = 10; i < 14; i++)
            {
                fontNum01ZureX[i] = 11f;
            }
        }
        // Slots 14–39 (the "Num1_e" glyphs) get 9.25, and a few of them are then reduced
        // individually.
        for (int i = 14; i < 40; i++) {
            fontNum01ZureX[i] = 9.25f;
        }

        fontNum01ZureX[16] -= 0.5f;
        fontNum01ZureX[18] -= 0.25f;
        fontNum01ZureX[22] -= 1.25f;
        fontNum01ZureX[23] -= 1.0f;
        fontNum01ZureX[25] -= 1.25f;
        fontNum01ZureX[33] -= 0.25f;

        // num2 is copied from num2NList by position. Slots 14–28 come from list 14–28 and slots
        // 29–39 from list 30–40, so list entry 29 is skipped. The list therefore needs 41 entries,
        // or 45 when the 41–44 branch runs.
        num2 = new Sprite[40];
        for (int i = 0; i < 10; i++) {
            num2[i] = num2NList[i];
        }
        if (L.getContry() == 0) {
            int i, j;
            for (i = 10, j = 0; i <= 13; i++, j++) {
                num2[j + 10] = num2NList[i];
            }
        } else {
            num2[10] = num2NList[41];
            num2[11] = num2NList[42];
            num2[12] = num2NList[43];
            num2[13] = num2NList[44];
        }
        for (int i = 14, j = 0; i <= 28; i++, j++) {
            num2[j + 14] = num2NList[i];
        }
        for (int i = 30, j = 0; i <= 40; i++, j++) {
            num2[j + 29] = num2NList[i];
        }
        num2NList.Clear();
        fontNum2ZureX = new float[40];
        for (int i = 0; i < 40; i++) {
            fontNum2ZureX[i] = 11.5f;
        }
        fontNum2ZureX[1] = 8.5f;
        fontNum2ZureX[6] = 12.0f;
        fontNum2ZureX[8] = 12.0f;
        fontNum2ZureX[9] = 12.0f;
        fontNum2ZureX[10] =12.75f;
        fontNum2ZureX[11] =12.75f;
        fontNum2ZureX[12] =12.75f;
        fontNum2ZureX[13] = 12.75f;
        fontNum2ZureX[16] -= 0.25f;
        fontNum2ZureX[19] -= 0.5f;
        fontNum2ZureX[22] -= 3.4f;
        fontNum2ZureX[23] -= 3.25f;
        fontNum2ZureX[25] -= 3.4f;
        // This shift comes after every other adjustment, so slot 22 ends at 11.5−3.4−0.25=7.85 and
        // slot 1 at 8.25.
        for (int i = 0; i < 40; i++) {
            fontNum2ZureX[i] -= 0.25f;
        }
    }

    /// <summary>
    /// An eneTimes of exactly 4 becomes 3.5, and anything above 4 becomes 3.8. For example,
    /// eneTimes 5 and muki −1 give an x offset of −(13+5.7)=−18.7 and an x scale of −1.9, which
    /// mirrors the sprite.
    /// </summary>
    public void OnAllAttack(Vector3 pos, int muki, float eneTimes) {
        pos.y += 38;
        if (eneTimes == 4) { eneTimes = 3.5f; }
        if(eneTimes >= 4) { eneTimes = 3.8f; }
        pos.x += (13+eneTimes * 1.5f) * muki;

        allAttackC.transform.setLocalScaleX(muki*eneTimes*0.5f);
        allAttackC.set(pos);
    }

    /// <summary>
    /// The floor index is y/128 truncated toward zero, so y=300 gives floor 2. A floor equal to
    /// wapu1Floor uses wapuC. Other floors use wapu2C, with a new floor stored in wapu2Floor. A
    /// repeat on wapu2Floor copies it into wapu1Floor, so the next warp there uses wapuC.
    /// </summary>
    public void OnWapu(Vector3 pos) {

        int floor = (int)(pos.y /128);
        pos.y -= 4;
        if (wapu1Floor == floor) {
            wapuC.set(pos);
        } else {
            if (wapu2Floor != floor) {
                wapu2Floor = floor;
                wapu2C.set(pos);
            } else {
                wapu1Floor = floor;
                wapu2C.set(pos);
            }
        }
    }

    private bool eneWapuChange = false;
    /// <summary>
    /// The flag starts false, so the first call plays eneWapu2C, the next plays eneWapuC, and so on
    /// alternately.
    /// </summary>
    public void OnEneWapu(Vector3 pos1,Vector3 pos2) {

        pos1.y += 24;
        eneWapusyoukanMiniC.set(pos1);

        pos2.y -= 35;
        if(eneWapuChange){
            eneWapuC.set(pos2);
        }else{
            eneWapu2C.set(pos2);
        }
        eneWapuChange = !eneWapuChange;
    }

    /// <summary>
    /// Same floor routing as OnWapu, with syoukanC for syoukan1Floor and syoukan2C otherwise.
    /// </summary>
    public void OnSyoukan(Vector3 pos) {
        int floor = (int)(pos.y / 128);
        pos.y += 16;
        if (syoukan1Floor == floor) {
            syoukanC.set(pos);
        } else {
            if (syoukan2Floor != floor) {
                syoukan2Floor = floor;
                syoukan2C.set(pos);
            } else {
                syoukan1Floor = floor;
                syoukan2C.set(pos);
            }
        }
    }

    public void OnSyoukan_YusyanoTe(Vector3 pos) {
        pos.y += 16;
        syoukanYusyanoTeC.set(pos);
    }

    public void OnMiniSyoukan(Vector3 pos) {
        pos.y += 16;
        syoukanMiniC.set(pos);
    }

    /// <summary>
    /// The coin count is 1, or 2 when coin is at least 3, or 2–3 when coin is at least 10 (the int
    /// Range excludes 4); takarabako adds 6. For example, coin 12 with takarabako gives 8 or 9, cut
    /// to 3 when the pool count is at least 15. The amount text is then drawn 15 units higher in
    /// the num2 style (syu 2).
    /// </summary>
    public void OnGetCoin(Vector3 pos, BigDoubleGALBETIA coin, bool takarabako) {
        int rnd = 1;
        if (coin >= 10) {
            rnd = Random.Range(2, 4);
        }
        else if (coin >= 3) {
            rnd = 2;
        }
        if (takarabako) {
            rnd += 6;
        }
        if (3 <= rnd && PoolObjMana<GetCoin>.GetPoolCount() >= 15) {
            rnd = 3;
        }

        for (int j = 0; j < rnd; j++) {
            var gc = (GetCoin)PoolObjMana<GetCoin>.GetObj(GetCoinP, effectObjLayerTF, 25);

            if (gc != null) {
                gc.onFunc(pos);
            }
        }

        pos.y += 15;
        OnDamegeText(coin, new Vector2(pos.x, pos.y), 2);
    }

    /// <summary>
    /// Twenty coins start at random x between lt.x and −2.5·lt.x. Their y is 0.35·lt.y below the
    /// camera, shifted by an integer from −100 to −1. They start through onFuncTimeTobasi, which
    /// shortens their scatter phase.
    /// </summary>
    public void OnKyuukyokuGetCoin() {
        int coinTimes = 20;
        Vector3 objBase = gameCamera.transform.position;
        Vector3 startPos = objBase;
        float ltX = gameCamera.lt.x;

        startPos.y += -gameCamera.lt.y * 0.35f;

        for (var i = 0; i < coinTimes; i++) {

            objBase.x = Random.Range(ltX, -ltX * 2.5f);
            objBase.y = startPos.y+Random.Range(-100, 0);

            var gc = (GetCoin)PoolObjMana<GetCoin>.GetObj(GetCoinP, effectObjLayerTF, 35);
            if (gc != null) {
                gc.onFuncTimeTobasi(objBase);
            }
        }
    }

    /// <summary>
    /// No null check is made here, unlike the coin paths. The sprite is reassigned from the prefab
    /// on every call, so a reused GetItem instance shows this prefab's sprite.
    /// </summary>
    public void OnGetItem(Vector3 pos, int getItemTimes) {
        for (int i = 0; i < getItemTimes; i++) {

            var gc = (GetItem)PoolObjMana<GetItem>.GetObj(GetItemP, effectObjLayerTF);
            gc.onFuncItem(pos, i);
            gc.sr.sprite = GetItemP.sr.sprite;
        }
    }

    public void OnGetGoldItem(Vector3 pos, int deleyTimes) {
        var gc = (GetItem)PoolObjMana<GetItem>.GetObj(GeteColdItemP, effectObjLayerTF);
        gc.onFuncItem(pos, deleyTimes);
        gc.sr.sprite = GeteColdItemP.sr.sprite;
    }

    /// <summary>
    /// Each call moves the position for its syu halfway toward v. For example, (0,0) and v=(100,0)
    /// give (50,0).
    /// </summary>
    private Vector2 textVtS0 = new Vector2();
    private Vector2 textVtS1 = new Vector2();
    public void OnDamegeText(BigDoubleGALBETIA damege, Vector2 v,int syu) {

        if (syu == 0) {
            textVtS0.x = textVtS0.x * 0.5f + v.x * 0.5f;
            textVtS0.y = textVtS0.y * 0.5f + v.y * 0.5f;

        } else if (syu == 1) {
            textVtS1.x = textVtS1.x * 0.5f + v.x * 0.5f;
            textVtS1.y = textVtS1.y * 0.5f + v.y * 0.5f;

        }


        // When the first pool request yields nothing, syu 0 and 1 retry with 10 only if v is at
        // least 62 units from the freshly averaged position. That distance is half the gap to the
        // previous average, so text closer than 124 units to the last spot is dropped. Any other
        // syu always retries.
        var dt = (DamegeText)PoolObjMana<DamegeText>.GetObj(Num1P, effectObjLayerTF, 5);
        if (dt == null) {
            bool setF = true;
            if (syu == 0) {
                if (GALBETIAMath.getLen2(textVtS0, v) < 3844) {//62*62=3844
                    setF = false;
                }
            } else if (syu == 1) {
                if (GALBETIAMath.getLen2(textVtS1, v) < 3844) {//62*62=3844
                    setF = false;
                }
            }
            if (setF) {
                dt = (DamegeText)PoolObjMana<DamegeText>.GetObj(Num1P, effectObjLayerTF, 10);
            }
        }

        if (dt != null) {
            var taniA = L.TaniA(damege);
            // A number with 90 or more sumKETA gets its TaniA result passed through TaniASprit.
            if (90 <= damege.sumKETA) {
                taniA = L.TaniASprit(taniA);
            }
            // syu 0 and 1 share the num1 glyphs and differ only in color. Any other syu uses num2
            // with its own spacing and 0.9, 1 and 0.55 arguments.
            if (syu == 0) {
                dt.SetCount(taniA, num1, GALBETIAColor.c1111, v, fontNum01ZureX, 1.0f, 0, 1f);
            } else if (syu == 1) {
                dt.SetCount(taniA, num1, damageTextColorSyu0, v, fontNum01ZureX, 1.0f, 0, 1f);
            } else {
                dt.SetCount(taniA, num2, GALBETIAColor.c1111, v, fontNum2ZureX, 0.9f, 1, 0.55f);
            }
        }
    }

    #region 手貼りソース
    Dictionary<string, Sprite> GetSrpiteDict(List<Sprite> spriteList) {
        // Returns the shared GALBETIATemp.dictStrSp after clearing it, so it stays valid only
        // until its next user clears it. Duplicate sprite names make Add throw ArgumentException.
        Dictionary<string, Sprite> dic = GALBETIATemp.dictStrSp;
        dic.Clear();

        foreach (Sprite s in spriteList) {
            dic.Add(s.name, s);
        }
        return dic;
    }

    #endregion


    /// <summary>
    /// Filled by firstInit2 and null until then.
    /// </summary>
    private Sprite[] num1, num2;

    
}
