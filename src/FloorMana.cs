/*
 * Builds floor objects in blocks of 20 and stores each floor and its number object in
 * EnemyFloorManager's floorA and floorNumA arrays. FirstInit2FromEneFloorMana must run first to
 * create the parent anchors. SetFloorFast builds blocks at once, while SetFloor only queues them
 * and UPD builds one queued block per call, chosen by a ratio from GameCamera. makedFloor20 counts
 * blocks already built or queued by either method, and makedFloorHash stops a block from being
 * built twice.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>床を無限に作れるクラス</summary>
public class FloorMana : MonoBehaviour
{
    /// <summary>エネミーフロアマネージャ</summary>
    public EnemyFloorManager eneFloorMana;

    /// <summary>床アンカー</summary>
    GameObject floorObjLayer;

    /// <summary>床番号アンカー</summary>
    GameObject floorNumberObjLayer;

    /// <summary>床アンカー</summary>
    Transform floorObjLayerTF;

    /// <summary>床番号アンカー</summary>
    Transform floorNumberObjLayerTF;

    /// <summary>床オブジェクト</summary>
    public FloorMatome PFloor;

    /// <summary>5の倍数階の壁の素材</summary>
    public Sprite floor3Sp;
    /// <summary>床番号素材</summary>
    public Sprite[] numSp;
    /// <summary>まだ作っていない床を20階単位で入れておき
    /// カメラの位置に応じた床から作成する</summary>
    List<int> notMakeFloor = new List<int>();

    /// <summary>いくつの床を20で割って作ったか知らせるカウント</summary>
    int makedFloor20;

    /// <summary>作成済みの番号を記録するHashSet</summary>
    HashSet<int> makedFloorHash = new HashSet<int>();

    /// <summary>最大階数までの床をすぐに作成する</summary>
    public void SetFloorFast(int max)
    {
        // Adding 20 before dividing includes the block that holds max, plus one more when max is a
        // multiple of 20: max 45 gives 65/20 = 3 blocks, and max 40 gives 60/20 = 3 blocks,
        // covering indices 0-59.
        max += 20;
        int mx = max / 20, count = makedFloor20;
        for (int i = count; i < mx; i++)
        {
            MakeFloor(i);
        }
        // makedFloor20 is shared with SetFloor, so the next call of either method starts at the
        // first block not yet handled.
        makedFloor20 = mx;
    }

    /// <summary>最大階数までの床を未作成リストに入れ、１フレームごとに作成する</summary>
    public void SetFloor(int max)
    {
        max += 20;
        int mx = max / 20, count = makedFloor20;
        // Returns without queuing when every block up to max is already built or queued.
        if (count >= mx) return;
        for (int i = count; i < mx; i++)
        {
            notMakeFloor.Add(i);
        }
        makedFloor20 = mx;
    }

    /// <summary>EnemyFloorManagerからインスタンスを生成した後に呼ばれる</summary>
    public void FirstInit2FromEneFloorMana()
    {
        // Must run before MakeFloor, which parents the floors and number objects under these two
        // anchors.
        floorObjLayer = new GameObject();
        floorObjLayer.name = "floorObj";
        floorObjLayerTF = floorObjLayer.transform;
        floorNumberObjLayer = new GameObject();
        floorNumberObjLayer.name = "floorNumberObj";
        floorNumberObjLayerTF = floorNumberObjLayer.transform;
    }

    /// <summary>床を２０個作成する i20は(階数/20)の数</summary>
    public void MakeFloor(int i20)
    {
        // HashSet.Add returns false for a block number already seen, so a block requested twice is
        // built only once.
        if (!makedFloorHash.Add(i20))
        {
            return;
        }
        //作成済みの番号ならスルー
        int f20 = i20 * 20, limit = f20 + 20;
        for (int i = f20; i < limit; i++)
        {
            FloorMatome flo = Instantiate(PFloor, floorObjLayerTF);
            Vector3 v;
            v = flo.transform.position;
            v.x = 0;
            // Each floor sits 128 units above the previous one.
            v.y = 128 * i;
            flo.transform.position = v;

            Transform tra = flo.transform;
            // floorA must be long enough for every index that is built.
            eneFloorMana.floorA[i] = flo.gameObject;
            //偶数階のとき階段のx座標を通常と逆にする
            if (i % 2 == 1)
            {
                // An odd index is an even floor number: index 1 is floor 2, and its stairs are
                // moved to x 129.
                Transform kaidan = flo.kaidanTF;
                v = kaidan.position;
                v.x = 129;
                kaidan.position = v;
            }
            //5の倍数の階は壁を明るくして素材を変える
            if ((i + 1) % 5 == 0)
            {
                // Index 4 is floor 5; 0.3 is added to each colour channel and the sprite is
                // replaced with floor3Sp.
                SpriteRenderer kabe = flo.kabeSR;
                Color c = kabe.color;
                c.r = c.r + 0.3f;
                c.g = c.g + 0.3f;
                c.b = c.b + 0.3f;
                kabe.color = c;
                kabe.sprite = floor3Sp;
            }
            //床の番号の表示のためGameObjectを表示,オブジェクトも入れておく
            int floorNum = i + 1;
            GameObject floNumO;
            // Digits are picked by place value from numSp, so numSp needs entries 0-9. The number
            // object is shifted left as the digit count grows (x 35, 20, 0, -15), and unused digit
            // slots are passed to Destroy. For example, floor 1234 uses sprites 1, 2, 3, 4.
            if (floorNum >= 1000)
            {
                FloorNum flo4 = flo.floorNum;
                v = flo4.transform.position;
                v.x = -15;
                flo4.transform.position = v;
                floNumO = flo4.gameObject;

                flo4.a1.sprite = numSp[floorNum / 1000];
                flo4.a2.sprite = numSp[(floorNum % 1000) / 100];
                flo4.a3.sprite = numSp[(floorNum % 100) / 10];
                flo4.a4.sprite = numSp[floorNum % 10];
            }
            else if (floorNum >= 100)
            {
                FloorNum flo3 = flo.floorNum;
                v = flo3.transform.position;
                v.x = 0;
                flo3.transform.position = v;
                floNumO = flo3.gameObject;

                // Floor 305 gives 305/100 = 3, 5/10 = 0 and 5.
                flo3.a1.sprite = numSp[floorNum / 100];
                flo3.a2.sprite = numSp[(floorNum % 100) / 10];
                flo3.a3.sprite = numSp[floorNum % 10];
                Destroy(flo3.a4);
            }
            else if (floorNum >= 10)
            {
                FloorNum flo2 = flo.floorNum;
                v = flo2.transform.position;
                v.x = 20;
                flo2.transform.position = v;
                floNumO = flo2.gameObject;

                // Floor 47 gives 4 and 7.
                flo2.a1.sprite = numSp[floorNum / 10];
                flo2.a2.sprite = numSp[floorNum % 10];
                Destroy(flo2.a3);
                Destroy(flo2.a4);
            }
            else
            {
                FloorNum flo1 = flo.floorNum;
                v = flo1.transform.position;
                v.x = 35;
                flo1.transform.position = v;
                floNumO = flo1.gameObject;

                flo1.a1.sprite = numSp[floorNum % 10];
                Destroy(flo1.a2);
                Destroy(flo1.a3);
                Destroy(flo1.a4);
            }
            // Number objects go under their own anchor, apart from the floors, and are stored at
            // the same index i as the floor.
            floNumO.transform.parent = floorNumberObjLayerTF;
            eneFloorMana.floorNumA[i] = floNumO;


            //アクティブな最大階より上の床はスケールを0にして隠す
            if (eneFloorMana.activeFloorMax < i + 1)
            {
                // A floor above activeFloorMax stays in the scene but is flattened to y-scale 0;
                // the floor and its number share the same scale vector.
                Vector3 v2;
                v2 = tra.localScale;
                v2.y = 0;
                tra.localScale = v2;
                floNumO.transform.localScale = v2;
            }
            else
            {
                // Floors within range get y-scale 1 explicitly, so scale is set on every new floor
                // either way.
                Vector3 v2;
                v2 = tra.localScale;
                v2.y = 1f;
                tra.localScale = v2;
                floNumO.transform.localScale = v2;
            }
        }
    }

    /// <summary>
    /// Builds at most one queued block per call.
    /// </summary>
    public void UPD()
    {
        int count = notMakeFloor.Count;
        if (count != 0)
        {
            // The camera ratio scaled by the queue length picks an entry: ratio 0.5 with 6 queued
            // blocks gives index 3. The clamp below handles ratios outside 0-1.
            int i = (int)(GameCamera.inst.GetWariaiY() * notMakeFloor.Count);

            //はみ出さないよう制限
            if (i < 0)
            {
                i = 0;
            }
            else if (i >= notMakeFloor.Count)
            {
                i = notMakeFloor.Count - 1;
            }

            int n = notMakeFloor[i];
            MakeFloor(n);
            // Remove deletes the first entry equal to n, which is the one just built.
            notMakeFloor.Remove(n);
        }
    }
}
