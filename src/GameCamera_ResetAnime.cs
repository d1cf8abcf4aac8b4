/*
 * Runs two frame-driven sequences from UPD. The first is a reset that shows screenOverRideWall and
 * fades it out, with the guild hat slide, spin and fade in between when resetAnimeKuesutoOn is
 * set. The second is a magic lamp animation that rises, hands out a batch of items, spawns item
 * effects and sinks away. The start methods only set flags and timers that UPD reads;
 * girudoBousi_startAnime chooses which reset branch runs. The lamp advances only while no reset is
 * running, so a lamp started during a reset waits until the reset ends.
 */
using UnityEngine;

public class GameCamera_ResetAnime : MonoBehaviour
{
    /// <summary>ゲーム内カメラ</summary>
    public Camera gameCamera;

    /// <summary>メインUIコンポ</summary>
    public MainGameUI mainUIC;
    /// <summary>メインのRT</summary>
    RectTransform mainUIRT;

    /// <summary>自分のシネマシーンの透明度と黒さを決める</summary>
    public ScreenTranslationOverRideWall screenOverRideWall;

    /// <summary>トランスフォーム</summary>
    Transform TF;

    /// <summary>リセットアニメの再生のオンオフ</summary>
    bool resetAnimeOn;

    /// <summary>リセットアニメのアニメ時間</summary>
    float resetAnimeTime;

    /// <summary>攻守ギルドの帽子アニメ用オブジェ</summary>
    public GuildHat girudoBousiObj;

    /// <summary>攻守ギルドオンオフ</summary>
    bool resetAnimeKuesutoOn;

    /// <summary>魔法のランプアニメのコンポーネント</summary>
    MyManager myManaC;

    /// <summary>魔法のランプアニメ・アイテムを振らせる回数</summary>
    int mahouRanpu_getItemTimes;

    /// <summary>魔法のランプアニメ・そのプレイヤーのベスト深度</summary>
    int mahouRanpu_bestFloor;

    /// <summary>魔法のランプアニメのしていオンオフ</summary>
    bool mahouRanpuAnimeOn;

    /// <summary>ランプアニメでアイテム一斉受け渡し済みか</summary>
    bool mahouRanpuItemKakutokuzumi;

    /// <summary>魔法のランプアニメの時間</summary>
    float mahouRanpuTime;

    /// <summary>魔法のランプアニメの表示モード</summary>
    int mahouRanpuMode;

    /// <summary>魔法のランプアニメ移動させるオブジェ</summary>
    public GameObject mahouRanpuObj;
    /// <summary>魔法のランプアニメフェードアウトさせるオブジェ</summary>
    public SpriteRenderer mahouRanpuSR;

    MainParameMana mainParaManaC;
    KuesutoMana kuestMana;

    /// <summary>
    /// Caches references reached through mainUIC that UPD and the start methods rely on, so it must
    /// run before them.
    /// </summary>
    void Start()
    {
        TF = transform;
        mainUIRT = mainUIC.transform as RectTransform;
        mainParaManaC = mainUIC.mainParaMana;
        kuestMana = mainParaManaC.mainC.kuestMana;
        myManaC = mainParaManaC.mainC.myMana;
    }

    /// <summary>戻ったとき用リセットアニメ開始</summary>
    public void StartResetAnime()
    {
        // resetAnimeKuesutoOn is left untouched here, so the branch UPD takes comes from the
        // latest girudoBousi_startAnime call.
        resetAnimeOn = true;
        resetAnimeTime = 0;
        screenOverRideWall.sr.color = GALBETIAColor.c1111;
        screenOverRideWall.ON(true);
    }

    /// <summary>攻守ギルドアニメ開始</summary>
    public void girudoBousi_startAnime()
    {
        // The result decides both whether the hat is shown and which reset branch UPD follows.
        resetAnimeKuesutoOn = kuestMana.kuesutoStartHantei();
        if (resetAnimeKuesutoOn)
        {
            // The start offset, half the pixel height plus 150, equals the value UPD's slide
            // produces when haba is 1, so the hat does not jump.
            girudoBousiObj.SetPosFromCameraPos(TF.position, (gameCamera.pixelHeight * 0.5f + 150));
            girudoBousiObj.gameObject.SetActive(true);
            girudoBousiObj.sr.color = GALBETIAColor.c1111;
            girudoBousiObj.Anime0(kuestMana.IsRekisenKuesuto());
        }
        else
        {
            girudoBousiObj.gameObject.SetActive(false);
        }
    }

    /// <summary>魔法のランプアニメ開始</summary>
    public void mahouRanpu_startAnime()
    {
        //魔法のランプレベルが0だったらアニメしない
        //魔法のランプレベルが上がって来ると獲得できる個数の期待値は上がる
        if (mainUIC.mainParaMana.kakeraParaMana.GetDataFromIID(44, false).lv == 0)
            return;
        // The best floor is kept for the item picks later on; bon is best floor / 100, so a best
        // floor below 100 gives no lamp (350 gives 3.5).
        float bestF = mahouRanpu_bestFloor = DataVFennozo81Wrapper.bestFloor;
        float bon = bestF * 0.01f;
        if (bon < 1f) return;
        float hi = mainUIC.mainParaMana.kakeraParaMana.getPara(44) * 0.01f;
        // hi is lamp parameter / 100, and the draw range widens with depth: with a best floor of
        // 500, bon is 5 and the range is 1.5 to 4.5, so with hi 1 a draw of 3.2 gives 3 items.
        float bon2 = hi * Random.Range(1f + bon * 0.1f, bon * 0.9f);
        // When bon is above 2, at least 2 items are guaranteed before truncation.
        if (bon > 2 && bon2 < 2)
        {
            bon2 = 2;
        }

        int boni = (int)bon2;
        // The item count is clamped to 1..9.
        if (boni <= 0) boni = 1;
        if (boni > 9) boni = 9;
        mahouRanpuAnimeOn = true;
        mahouRanpuItemKakutokuzumi = false;
        mahouRanpu_getItemTimes = boni;
        mahouRanpuMode = 0;
        mahouRanpuTime = 0;
        //マップからはみ出さないようにx座標決定
        float x = Random.Range(-185f, -170f);
        // The lamp starts at the lower y and fully transparent; UPD raises it to the upper y.
        float f = item_mahounoRanpu_y1();
        mahouRanpuObj.transform.position = new Vector3(x, f, 0);
        Color c = mahouRanpuSR.color;
        c.a = 0;
        mahouRanpuSR.color = c;
        mahouRanpuSR.gameObject.SetActive(true);
    }

    /// <summary>魔法のランプアニメのY座標決定1</summary>
    float item_mahounoRanpu_y1()
    {
        // Scales a UI offset into world units by 1260 / main UI height and adds it to the world y
        // of the camera's bottom edge: a UI height of 1260 gives scale 1, so y1 is 5 below that
        // edge.
        float kaizod = 1260 / mainUIRT.sizeDelta.y;
        float yArea = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
        return -5 * kaizod + yArea;
    }

    /// <summary>魔法のランプアニメのY座標決定2</summary>
    float item_mahounoRanpu_y2()
    {
        // Same scale, 58 above the bottom edge; both values are recomputed every frame, so the
        // lamp follows the camera.
        float kaizod = 1260 / mainUIRT.sizeDelta.y;
        float yArea = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
        return 58 * kaizod + yArea;
    }

    public void UPD()
    {
        if (resetAnimeOn)
        {
            // The capped delta keeps a long frame from jumping the timer; the alpha decay below
            // still uses the raw Time.deltaTime.
            float dt = Time.deltaTime;
            if (dt > 0.04f) dt = 0.04f;
            resetAnimeTime += dt;
            if (!resetAnimeKuesutoOn)
            {
                //攻守ギルドが開かない時リセットアニメの処理
                if (resetAnimeTime > 0.6f)
                {
                    Color c = screenOverRideWall.sr.color;
                    // The decay grows with elapsed time, so the fade speeds up: at 1 s with a
                    // 0.016 s frame it drops about 0.0026 per frame.
                    c.a -= Time.deltaTime * 0.02f + resetAnimeTime * 0.00225f;
                    screenOverRideWall.sr.color = c;

                    // Finishing order: the overlay is hidden before gameResetEnd and the player
                    // data send.
                    if (c.a <= 0.05f)
                    {
                        resetAnimeOn = false;
                        screenOverRideWall.OFF();
                        mainParaManaC.mainC.enemyFloorMana.seC.gameResetEnd();
                        ServerPlayer181.SendPlayerDataAndPlayerItem_OnTimer();
                    }
                }
            }
            else if (resetAnimeTime > 0.6f)
            {
                //攻守ギルドが開く時リセットアニメの処理
                float dt2 = resetAnimeTime - 0.6f;
                //帽子横にヌルヌル移動
                if (dt2 < 5f)
                {
                    // haba goes from 1 to 0 over 5 s, and the offset is multiplied by haba twice
                    // so the hat eases in: at dt2 2.5, haba is 0.5 and the offset is
                    // (height*0.5+75)*0.25. Anime1 receives progress 1-haba.
                    float haba = 1 - dt2 / 5f;
                    if (haba < 0) haba = 0;
                    girudoBousiObj.SetPosFromCameraPos(TF.position, (gameCamera.pixelHeight * 0.5f + 150 * haba) * haba * haba);
                    girudoBousiObj.Anime1(1 - haba);
                }
                else if (dt2 < 6f)
                {
                    //帽子回転アニメ
                    girudoBousiObj.SetPosFromCameraPos(TF.position, 0);
                    // For one second the hat sits at offset 0 while Anime2 runs.
                    girudoBousiObj.Anime2();
                }
                else
                {
                    //帽子フェードアウトアニメ
                    Color c = screenOverRideWall.sr.color;
                    // The decay constants are larger than in the plain branch.
                    c.a -= Time.deltaTime * 0.05f + resetAnimeTime * 0.004f;
                    screenOverRideWall.sr.color = c;

                    Color c2 = girudoBousiObj.sr.color;
                    // Hat alpha is (a²+a)/2 of the overlay alpha, so the hat fades ahead of it: a
                    // 0.5 gives 0.375.
                    c2.a = c.a * c.a * 0.5f + c.a * 0.5f;
                    girudoBousiObj.sr.color = c2;

                    if (c.a <= 0.05f)
                    {
                        resetAnimeOn = false;
                        girudoBousiObj.gameObject.SetActive(false);
                        screenOverRideWall.OFF();
                        // The quest window opens before gameResetEnd and the data send.
                        kuestMana.OpenStartKuesutoWindow();
                        mainParaManaC.mainC.enemyFloorMana.seC.gameResetEnd();
                        ServerPlayer181.SendPlayerDataAndPlayerItem_OnTimer();
                    }
                }
            }
        }


        //魔法のランプ飛び出しアニメがオンのとき
        if (mahouRanpuAnimeOn && !resetAnimeOn)
        {
            // Modes: 0 rises over 2 s, 1 hands out the item batch once, 2 spawns effects, 3 and 4
            // sink, and 5 ends.
            if (mahouRanpuMode == 0)
            {
                //０～2秒　上に登場
                if (mahouRanpuTime <= 2)
                {
                    Vector3 v = mahouRanpuObj.transform.position;
                    // mae goes from 0 to 1 over 2 s; y moves from y1 to y2 and alpha reaches 1 at
                    // 1.25 s (0.625*1.6).
                    float mae = mahouRanpuTime / 2;
                    v.y = item_mahounoRanpu_y2() * (mae) + item_mahounoRanpu_y1() * (1 - mae);
                    mahouRanpuObj.transform.position = v;
                    Color c = mahouRanpuSR.color;
                    c.a = (mae) * 1.6f;
                    if (c.a > 1)
                    {
                        c.a = 1;
                    }
                    mahouRanpuSR.color = c;
                }
                else
                {
                    Vector3 v = mahouRanpuObj.transform.position;
                    v.y = item_mahounoRanpu_y2();
                    mahouRanpuObj.transform.position = v;
                    mahouRanpuSR.color = Color.white;
                    // Presetting the time to 10 makes the 0.2 s check pass right away, so the
                    // first effect appears on the frame the items are handed out.
                    mahouRanpuTime = 10;
                    mahouRanpuMode = 1;
                }
            }
            else if (mahouRanpuMode == 1 || mahouRanpuMode == 2)
            {
                if (mahouRanpuMode == 1)
                {
                    //最初に１回だけ一斉受け渡し
                    if (!mahouRanpuItemKakutokuzumi)
                    {
                        // The whole batch goes to setNotGetItem at once, and the effects below are
                        // spawned separately, one per 0.2 s.
                        int max = mahouRanpu_getItemTimes;
                        int[] getItems = new int[max];
                        for (int i = 0; i < max; i++)
                        {
                            //100階からベスト記録までの10階単位の階のアイテムを選ぶ
                            int 床 = Random.Range(100, mahouRanpu_bestFloor);
                            床 = 床 - 床 % 10;
                            if (床 < 100)
                            {
                                床 = 100;
                            }
                            getItems[i] = 床 - 1;
                        }
                        mainUIC.mainParaMana.setNotGetItem(getItems, false, true);
                        mahouRanpuItemKakutokuzumi = true;
                    }

                    //１回だけ実行でモードをまとめて切り替える
                    mahouRanpuMode = 2;
                }

                //間隔が0.2秒未満の時はアイテムは出ない
                //ループさせる
                if (mahouRanpuTime >= 0.2f)
                {
                    // The spread shrinks as the count falls: 5 left gives f = 5.5 + 2.6*1.4 =
                    // 9.14, so x lies in -184.14..-165.86. y uses the int overload, giving -15 to
                    // 9.
                    float f = 5.5f + (mahouRanpu_getItemTimes * 0.4f + 0.6f) * 1.4f;
                    float x = Random.Range(-175 - f, -175 + f);
                    float y = Random.Range(-15, 10);
                    float baseY = item_mahounoRanpu_y2();
                    myManaC.effectC.OnGetItem(new Vector3(x, baseY + y, 0), 1);
                    mahouRanpuTime = 0;
                    // Each effect uses up one count; at zero the time resets and the sink phase
                    // begins.
                    mahouRanpu_getItemTimes--;
                    if (mahouRanpu_getItemTimes <= 0)
                    {
                        //ランプのアニメ終了
                        mahouRanpuTime = 0;
                        mahouRanpuMode = 3;
                    }
                }
            }
            else if (mahouRanpuMode == 3 || mahouRanpuMode == 4)
            {
                //0.8秒経過したらモード4にする
                if (mahouRanpuMode == 3 && mahouRanpuTime > 0.8f)
                {
                    // Modes 3 and 4 both run the sinking code below.
                    mahouRanpuMode = 4;
                }

                //終了アニメ
                if (mahouRanpuTime <= 2)
                {
                    Vector3 v = mahouRanpuObj.transform.position;
                    // This reverses the rise, moving from y2 to y1 over 2 s; alpha is 1.2*(1-mae)
                    // capped at 1, so it starts falling after about 0.33 s and reaches 0 at 2 s.
                    float mae = mahouRanpuTime / 2;
                    v.y = item_mahounoRanpu_y1() * (mae) + item_mahounoRanpu_y2() * (1 - mae);
                    mahouRanpuObj.transform.position = v;
                    Color c = mahouRanpuSR.color;
                    c.a = (1 - mae) * 1.2f;
                    if (c.a > 1)
                    {
                        c.a = 1;
                    }
                    mahouRanpuSR.color = c;
                }
                else
                {
                    // Hides the lamp and clears the flag, so the lamp block stops until
                    // mahouRanpu_startAnime runs again.
                    mahouRanpuSR.gameObject.SetActive(false);
                    mahouRanpuMode = 5;
                    mahouRanpuAnimeOn = false;
                }
            }
            // The time advances after the mode logic with the raw delta, so each phase's first
            // frame sees 0 or the preset 10.
            mahouRanpuTime += Time.deltaTime;
        }
    }
}
