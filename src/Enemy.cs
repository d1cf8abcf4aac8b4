/*
 * Runs one enemy on a floor. setData picks its sprite, sizes its attack window and HP gauge, and
 * stores hp, hpm and atk; it relies on Awake having already fetched the shared managers. Update
 * plays a rise-in animation and, after death, a shrink-and-fade before destroying the object.
 * FixedUpdate moves the sprite's local y for knock-up and falling. DamageOn is the hit entry point
 * and can start the death path, while kaihukuTimeFunc is driven from outside to regenerate HP and
 * flash the tint. spriteROn follows a camera visibility check and gates effects and the update
 * rate.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public bool startAnime;
    public bool dead;
    private Transform TF;
    public Transform spTF;
    public Transform gaugeBack;
    public Transform gauge;
    /// <summary>
    /// hp, hpm and atk are readonly instances changed in place through set, so each enemy keeps the
    /// same objects for its whole life.
    /// </summary>
    public readonly BigDoubleGALBETIA hp = new BigDoubleGALBETIA(0);//＊
    public readonly BigDoubleGALBETIA hpm = new BigDoubleGALBETIA(0);//＊
    public readonly BigDoubleGALBETIA atk = new BigDoubleGALBETIA(0);//＊
    private static MainGame mainC;
    private EnemyFloorManager enemyFloorMana;
    private Effect effectC;
    public SpriteRenderer spriteRenderer;
    public bool spriteROn = true;//＊
    private Camera gameCamera;
    /// <summary>
    /// Viewport y outside the range -0.1 to 1.1 counts as off screen; x is not checked.
    /// </summary>
    private float negativeMargin = -0.1f;
    private float positiveMargin = 1.1f;
    private bool takarabako;
    private int getItemTimes;
    private int getGoldItemTimes;
    public int currentFloorNum;
    public int enemyNum;
    public bool floorBoss;
    private float currentFloorY;
    public BoxCollider2D boxCollider2d;
    private Vector3 VecD = new Vector3();
    private float h;
    private float statAnimeBaisoku = 1;

    private float tempAttackX;//＊
    private float tempAttackW05;//＊
    /// <summary>
    /// True when localX lies strictly inside tempAttackX ± tempAttackW05; with a centre of 100 and
    /// a half-width of 30.8 the open range is (69.2, 130.8).
    /// </summary>
    public bool GetAttackArea(float localX)
    {
        return (tempAttackX - tempAttackW05 < localX && localX < tempAttackX + tempAttackW05);
    }

    void Awake()
    {
        // mainC is static, so it is shared by every enemy and taken from MainGame.inst only once.
        if (mainC == null) mainC = MainGame.inst;
        enemyFloorMana = mainC.enemyFloorMana;
        effectC = mainC.effectC;
        gameCamera = mainC.gameCamera;
        TF = transform;
        // While startAnime is set, kaihukuTimeFunc and FixedUpdate do nothing and Update runs the
        // rise-in animation.
        startAnime = true;//数値見方をする
    }
    public void setData(int currentFloorNum, int enemyNum, bool floorBoss, double thp, double tatk, float baisokuOAnime, bool takarabako, int getItemTimes, int getGoldItemTimes)
    {
        this.currentFloorNum = currentFloorNum;
        this.enemyNum = enemyNum;
        this.floorBoss = floorBoss;
        currentFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor(currentFloorNum);
        this.takarabako = takarabako;
        this.getItemTimes = getItemTimes;
        this.getGoldItemTimes = getGoldItemTimes;

        int muki = 1;
        // Odd floors mirror the sprite and set muki to -1, which flips the side the attack centre
        // shifts toward.
        if (currentFloorNum % 2 == 1)
        {
            Vector3 vec = spTF.localScale;
            vec.x *= -1;
            spTF.localScale = vec;
            muki = -1;
        }

        //画像
        if (!takarabako)
        {
            spriteRenderer.sprite = mainC.enemyGraMane.getSprite(currentFloorNum, enemyNum);
        }
        else
        {
            spriteRenderer.sprite = mainC.enemyGraMane.getTakarabakoSprite();
        }
        //攻撃可能範囲他
        float w = spriteRenderer.bounds.size.x;
        h = spriteRenderer.bounds.size.y;

        // Half-width is the clamp of w*0.77 to 58..74, then halved; w=80 gives 61.6, so 30.8, and
        // w=120 gives 92.4, capped to 74, so 37.
        tempAttackW05 = w;
        tempAttackW05 *= 0.77f;
        if (tempAttackW05 > 74) tempAttackW05 = 74;
        else if (tempAttackW05 < 58) tempAttackW05 = 58;
        tempAttackW05 *= 0.5f;
        tempAttackX = TF.localPosition.x;
        // The centre moves against muki by w minus the half-width, at most 5; w=80 gives 49.2,
        // capped to 5, so on an even floor x drops by 5.
        float d = w - tempAttackW05;
        if (d > 5) d = 5;
        if (d > 0) tempAttackX -= muki * d;

        //HPゲージ
        Vector3 vec2 = gaugeBack.localScale;
        // Gauge width starts at w*0.1 and is compressed twice, then capped at 10; w=120 gives 12,
        // then 9, then 8.5.
        vec2.x = w * 0.125f * 0.8f;
        if (vec2.x > 6)
        {
            vec2.x = vec2.x * 0.5f + 3;
            if (vec2.x > 8)
            {
                vec2.x = vec2.x * 0.5f + 4;
                if (vec2.x > 10) vec2.x = 10;
            }
        }
        gaugeBack.localScale = vec2;
        Vector3 vec3 = gaugeBack.localPosition;
        vec3.x = -5 * vec2.x * 0.8f;

        float high = h;
        if (high > 100) high = 100;
        // Height is capped at 100, and a random 10 to 20 is added to the gauge's height.
        vec3.y = (high + 65) * 0.5f + Random.Range(10f, 20f);
        gaugeBack.localPosition = vec3;

        //パラメータ
        hp.set(thp);
        // hpm is set from hp after hp is set, so the enemy starts at full HP.
        hpm.set(hp);
        atk.set(tatk);

        statAnimeBaisoku = baisokuOAnime;
    }

    /// <summary>
    /// Resets the flash timer and mode so kaihukuTimeFunc alternates the blue channel starting from
    /// 0.65.
    /// </summary>
    public void skillOugonkaOn()
    {
        skillOugonka = true;
        skillOugonkaTime = skillOugonkaMode = 0;
        Color vecC = spriteRenderer.color;
        vecC.b = 0.65f;
        spriteRenderer.color = vecC;
    }
    public void skillOugonkaOff()
    {
        skillOugonka = false;
        Color vecC = spriteRenderer.color;
        vecC.b = 1f;
        spriteRenderer.color = vecC;
    }

    void Start()
    {
        // A y scale of 0 makes the rise-in animation in Update grow the enemy from flat to 1.
        Vector3 v = transform.localScale;
        v.y = 0;
        transform.localScale = v;
    }

    /// <summary>
    /// Returns true when hp ends at or below 0 after this hit; myDead true skips the floor manager
    /// notice.
    /// </summary>
    public bool DamageOn(BigDoubleGALBETIA damage, int muki, bool myDead)//＊
    {
        if (spriteROn)
        {
            Vector3 v = transform.position;
            float high = h;
            if (high > 100) high = 100;
            v.y += (high + 60) * 0.5f - Random.Range(5f, 10f);
            v.x += Random.Range(-10f, 10f);
            effectC.OnDamegeText(damage, v, 0);
        }
        hp.mainasu(damage);

        Vector3 v2 = gauge.localScale;
        v2.x = (float)BigDoubleGALBETIA.GetWariai(hp, hpm);
        // The fill ratio is floored at 0 so the gauge scale never goes negative.
        if (v2.x < 0) v2.x = 0;
        gauge.localScale = v2;

        // Each hit adds 140 to the knock-up; past 140 it is compressed, so 100 becomes 240 and
        // then 150.
        VecD.y += 140;
        if (VecD.y > 140)
        {
            VecD.y = VecD.y * 0.1f + 126;
        }

        if (hp <= 0)
        {
            jmpTime = 0;
            // A nonzero VecD.y, together with dead, keeps enableOk false, so the component stays
            // enabled for the death animation.
            VecD.y = 200;

            if (spriteROn)
            {
                effectC.OnGetCoin(transform.position, enemyFloorMana.getCoin(currentFloorNum, enemyNum, takarabako, true, true), takarabako);//現在のフロア番号、今の敵Numで、コインを得る。 
                if (getItemTimes != 0) effectC.OnGetItem(transform.position, getItemTimes);
                if (getGoldItemTimes != 0) effectC.OnGetGoldItem(transform.position, getItemTimes + 1);
            }
            if (!myDead) enemyFloorMana.deadEnemyAndNotDeadMy(currentFloorNum, enemyNum);

            dead = true;
            // False means deleteObj will call deleteEnemy on the floor manager before destroying.
            deadAnimeStartFromDeadOn = false;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the same death animation with no damage, rewards or manager notice, and deleteObj
    /// then skips deleteEnemy.
    /// </summary>
    public void deadAnimeStartFromDead()
    {
        jmpTime = 0;
        VecD.y = 200;

        dead = true;
        deadAnimeStartFromDeadOn = true;
    }

    private bool deadAnimeStartFromDeadOn;

    private void deleteObj()
    {
        if (!deadAnimeStartFromDeadOn) enemyFloorMana.deleteEnemy(currentFloorNum, enemyNum, spriteROn, takarabako);//敵ゲームオブジェクトの削除。
        Destroy(gameObject);
    }

    bool skillOugonka;
    float skillOugonkaTime;
    int skillOugonkaMode;

    float kaihukuTime;
    float statAnimeTime;
    float jmpTime;
    private bool isOutOfScreen()
    {
        Vector3 viewpos = gameCamera.WorldToViewportPoint(transform.position); // 0-1が画面内、それ以外が画面外

        if (viewpos.y <= negativeMargin || viewpos.y >= positiveMargin)
        {
            return true;
        }

        return false;
    }
    private bool enableOk()
    {
        // Idle means the rise-in is over, the enemy is alive, and both knock-up and fall time are
        // zero.
        if (!startAnime && !dead && VecD.y + jmpTime == 0) return true;
        else return false;
    }
    /// <summary>
    /// Once disabled, Update no longer checks visibility, so the check is also done here.
    /// </summary>
    public void setEnebleFlase()
    {
        if (enableOk()) enabled = false;
        bool newOutOfS = isOutOfScreen();
        if ((spriteRenderer.enabled && newOutOfS) || (!spriteRenderer.enabled && !newOutOfS))
        {
            spriteROn = spriteRenderer.enabled = !newOutOfS;
        }
    }
    public void setEnebleTrue()
    {
        enabled = true;
    }

    public void kaihukuTimeFunc(float deltaTime)
    {
        // No regeneration during the rise-in or after death.
        if (startAnime || dead) return;
        kaihukuTime += deltaTime;

        //HP回復＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        if (hp != hpm)
        {

            if (kaihukuTime > 3)
            {
                // After 3.3 s the timer becomes 1.1, which heals 11% of hpm; the result is capped
                // at hpm and the timer is reset.
                kaihukuTime = kaihukuTime / 3;
                hp.plu(hpm * (0.1 * kaihukuTime));

                if (hp > hpm)
                {
                    hp.set(hpm);
                }

                Vector3 v = gauge.localScale;
                v.x = (float)BigDoubleGALBETIA.GetWariai(hp, hpm);
                gauge.localScale = v;

                kaihukuTime = 0;
            }
        }
        else kaihukuTime = 0;

        //☆ｽｷﾙ用＆敵が見えてるときのみ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        if (spriteROn && skillOugonka)
        {
            skillOugonkaTime += deltaTime;
            // Every 0.2 s while visible, the blue channel toggles between 0.9 and 0.65.
            if (skillOugonkaTime > 0.2f)
            {
                skillOugonkaTime = 0;

                if (skillOugonkaMode == 0)
                {
                    Color vecC = spriteRenderer.color;
                    vecC.b = 0.9f;
                    spriteRenderer.color = vecC;
                    skillOugonkaMode = 1;
                }
                else
                {
                    Color vecC = spriteRenderer.color;
                    vecC.b = 0.65f;
                    spriteRenderer.color = vecC;
                    skillOugonkaMode = 0;
                }
            }
        }
    }

    private float updateTime;
    void Update()
    {
        // While the game is paused, no time accumulates.
        if (mainC.pouse) return;
        updateTime += Time.deltaTime;
        // Work runs in batches, about every 0.122 s off screen and every 0.03 s on screen; the
        // accumulated updateTime is used as the step, so the animation rate stays the same.
        float cycleTime = 0.122f;
        if (spriteROn) cycleTime = 0.03f;
        if (updateTime > cycleTime)
        {
            Vector3 vec = this.transform.position;

            //登場アニメ==============================
            if (startAnime)
            {
                // The rise ends when the y scale reaches 1 or after 0.67 s of scaled time; at
                // speed 1, a growth rate of 1.6 per second reaches 1 at about 0.625 s.
                statAnimeTime += updateTime * statAnimeBaisoku;
                vec.y += 15 * updateTime * statAnimeBaisoku;
                if (vec.y > currentFloorY) vec.y = currentFloorY;
                Vector3 vec2 = transform.localScale;
                vec2.y += 1.6f * updateTime * statAnimeBaisoku;
                if (vec2.y >= 1)
                {
                    startAnime = false;
                    vec.y = currentFloorY;
                    vec2.y = 1f;
                }
                else if (statAnimeTime > 0.67f)
                {
                    startAnime = false;
                    vec.y = currentFloorY;
                    vec2.y = 1f;
                }
                transform.localScale = vec2;
                transform.position = vec;
            }
            //死亡アニメ==============================
            else if (dead)
            {
                Vector3 vec2 = transform.localScale;
                vec2.y -= 2.5f * updateTime;
                // The x scale follows y and keeps the mirror sign from setData.
                vec2.x = vec2.y * ((vec2.x < 0) ? -1 : 1);
                SpriteRenderer sp = spriteRenderer;
                Color vecC = sp.color;
                vecC.b = vecC.g = vecC.r = vec2.x;
                sp.color = vecC;
                transform.localScale = vec2;
                // Shrinking at 2.5 per second from 1 reaches the 0.01 cutoff after about 0.4 s.
                if (vec2.y < 0.01f)
                {
                    deleteObj();
                }
            }

            //いる場所がカメラが映す範囲外ならなにもしない
            bool newOutOfS = isOutOfScreen();
            //現在と反対の値になるときのみ代入
            if ((spriteRenderer.enabled && newOutOfS) || (!spriteRenderer.enabled && !newOutOfS))
            {
                spriteROn = spriteRenderer.enabled = !newOutOfS;
            }
            updateTime = 0;
        }
    }

    void FixedUpdate()
    {
        if (startAnime || mainC.pouse)
        {
            return;
        }
        //ジャンプ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        Vector3 vec2 = spTF.localPosition;
        // While the sprite is above 0 it falls faster each step; jmpTime grows by 0.1 and the drop
        // is 1.15*9.81*jmpTime. On landing, both knock-up and jmpTime are reset.
        if (0 < vec2.y)
        {
            jmpTime += 0.1f;
            vec2.y -= 1.15f * jmpTime * 9.81f;
            if (0 > vec2.y)
            {
                vec2.y = 0;
                VecD.y = jmpTime = 0;
            }
            spTF.localPosition = vec2;
        }

        //吹っ飛び＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        if (dead || VecD.y == 0) return;

        // A knock-up of 140 lifts the sprite by 6.02, then decays to 140*0.965-0.01 = 135.09 and
        // stops at 0.
        vec2.y += VecD.y * 0.043f;
        spTF.localPosition = vec2;
        if (VecD.y > 0)
        {
            VecD.y *= 0.965f;
            VecD.y -= 0.01f;
            if (VecD.y <= 0) VecD.y = 0;
        }
        else if (VecD.y < 0)
        {
            VecD.y *= 0.965f;
            VecD.y += 0.01f;
            if (VecD.y >= 0) VecD.y = 0;
        }
    }
}
