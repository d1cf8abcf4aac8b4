/*
 * Builds floor-to-monster tables at start and loads each monster's boss sprites from Resources
 * prefabs, then serves enemy sprites by floor. Normal sprites are loaded only when first asked
 * for, through setSprite, into a jagged cache. A floor where floor+1 is divisible by 5 is a boss
 * floor, and the monster's mode decides how its sprite is chosen. Start must run before any
 * getter, because every table is created there.
 */
using UnityEngine;
using static GALBETIATemp;

public class EnemyGraMane : MonoBehaviour
{
    public DataEnemy dataEnemy;//モンスターデータ

    private Sprite takarabako;//宝箱モンスター

    /// <summary>
    /// Indexed by position in dataEnemy.param; holds the ID used in sprite file names.
    /// </summary>
    int[] monIDFromListID; //モンリストIDから0-600モンだったIDが分かるテーブル

    int[] monListIDFromFloor;//何階からどのモンスターが出るかのテーブル。これは自由に変えても良い
    /// <summary>
    /// Despite the name, indexed by monster list index and set from Mode: "b" 0, "rb" 1, "big" 2;
    /// any other mode stays 0.
    /// </summary>
    int[] modeFromFloor;//0 雑魚  1 超レア  2 まとめてbボス

    /// <summary>
    /// Entries stay null until setSprite fills them on demand.
    /// </summary>
    Sprite[][] enemyGraDataA;//モンスターの画像A[敵の総数][画像ごと]の２次元。ただし0yyは無い

    Sprite[][] enemyGraDataB;//ボスグラ
    void Start()
    {
        const int floorMax = 600;//ボスも含めて

        monListIDFromFloor = new int[floorMax];
        modeFromFloor = new int[floorMax];

        int monMax = dataEnemy.param.Count;//モンスターの総数
        enemyGraDataA = new Sprite[monMax][];
        enemyGraDataB = new Sprite[monMax][];
        monIDFromListID = new int[monMax];

        // The first 100 floor indices default to list entry 13; the rules below overwrite some of
        // them.
        for (int j = 0; j < 100; j++)
        {
            monListIDFromFloor[j] = 13;//最初スライム
        }

        for (int i = 0; i < monMax; i++)
        {
            //JsonからのIDを控える
            int id = dataEnemy.param[i].ID;
            monIDFromListID[i] = id;

            int aMax = dataEnemy.param[i].a;//Aメッセージの数
            int bMax = dataEnemy.param[i].b;//Bメッセージの数

            string mode = dataEnemy.param[i].Mode;//モード取得 通常かBossか
            if (mode == "b") modeFromFloor[i] = 0;
            else if (mode == "rb") modeFromFloor[i] = 1;
            else if (mode == "big") modeFromFloor[i] = 2;

            enemyGraDataA[i] = new Sprite[aMax];
            enemyGraDataB[i] = new Sprite[bMax];

         

            // Boss sprites are loaded eagerly, with files numbered from _b1.
            for (int j = 0; j < bMax; j++)//敵画像を登録する
            {
                string fileName = fStr64.CA("SpritesPacker/m").Append(id).Append("_b").Append(j + 1).ToString();
                enemyGraDataB[i][j] = GetSprite(fileName);
            }

            //モンスターの出没ルール
            //毎n階に出る
            int[] everyData = new int[2] { dataEnemy.param[i].Every1, dataEnemy.param[i].Every2 };
            for (int k = 0; k < 2; k++)
            {
                int ikurule = everyData[k];
                if (ikurule == -1) break;//-1は最初の階から出現　ただし20階くらいまではあまり出ない
                ikurule /= 5;//5で割る　FloorNumberに合わせたワープ処理がされているから～
                ikurule--;//1階だけセーブファイルでは特殊だからA=0にしたかったから
                // Example: Every1 of 10 gives 10/5-1 = 1, so indices 1, 21, 41 and 61 get this
                // monster; a later monster overwrites an earlier one.
                for (int j = ikurule; j < 80; j += 20)
                {
                    monListIDFromFloor[j] = i;//これは全ての階のを上書き　なので最後に易モンスター登場を作る
                }
            }
        }
        //階層固定出現
        for (int i = 0; i < monMax; i++)
        {
            // Fixed placements run after all Every rules, so they win; Kotei1 of 25 maps to index
            // 25/5-1 = 4.
            int kotei = dataEnemy.param[i].Kotei1;
            // Because this uses continue, Kotei2 is also skipped when Kotei1 is -1.
            if (kotei == -1) continue;//-1は最初の階から出現　ただし20階くらいまではあまり出ない
            kotei /= 5;//5で割る　FloorNumberに合わせたワープ処理がされているから～
            kotei--;//1階だけセーブファイルでは特殊だからA=0にしたかったから
            monListIDFromFloor[kotei] = i;

            kotei = dataEnemy.param[i].Kotei2;
            if (kotei == -1) continue;//-1は最初の階から出現　ただし20階くらいまではあまり出ない
            kotei /= 5;//5で割る　FloorNumberに合わせたワープ処理がされているから～
            kotei--;//1階だけセーブファイルでは特殊だからA=0にしたかったから
            monListIDFromFloor[kotei] = i;

        }
        //易モンスター後から
        for (int j = 80; j < floorMax; j++)
        {
            // Indices 80-599 repeat the block 60-79; for example, j = 85 copies index 65.
            monListIDFromFloor[j] = monListIDFromFloor[60 + (j % 20)];//ここも20範囲　最後の20で指定
        }

        takarabako = GetSprite("SpritesPacker/mon_takarabako");

    }

    /// <summary>
    /// Loads normal sprite r of list entry mlID from file m{ID}_a{r+1} into the cache; getSprite
    /// calls this when the slot is null.
    /// </summary>
    public void setSprite(int mlID, int r)
    {
        int id = monIDFromListID[mlID];
        string fileName = fStr64.CA("SpritesPacker/m").Append(id).Append("_a").Append(r + 1).ToString();
        enemyGraDataA[mlID][r] = GetSprite(fileName);
    }

    public Sprite getSprite(int floor, int eneNum)
    {
        // Floors 4, 9, 14 and so on are boss floors; floor 9 maps to index 9/5 = 1, the same index
        // as normal floors 5-8.
        if ((floor + 1) % 5 == 0)//ボスの場合 ここで画像入手
        {
            floor /= 5;
            int mID = monListIDFromFloor[floor];
            if (modeFromFloor[mID] == 0)
            {
                // eneNum counts back from the last boss sprite: 0 gives the last one, so eneNum
                // must be below the array length.
                int max = enemyGraDataB[mID].Length - 1;
                return enemyGraDataB[mID][max - eneNum];
            }
            else if (modeFromFloor[mID] == 1)
            {
                int r = Random.Range(0, enemyGraDataB[mID].Length);
                return enemyGraDataB[mID][r];
            }
            else
            { //モード２　通常の敵画像を使用
                int r = Random.Range(0, enemyGraDataA[mID].Length);
                if (enemyGraDataA[mID][r] == null) setSprite(mID, r);
                return enemyGraDataA[mID][r];
            }
        }
        floor /= 5;
        int monListID = monListIDFromFloor[floor];
        int rand = Random.Range(0, enemyGraDataA[monListID].Length);
        if (enemyGraDataA[monListID][rand] == null) setSprite(monListID, rand);
        return enemyGraDataA[monListID][rand];
    }

    /// <summary>
    /// Null until Start has loaded it.
    /// </summary>
    public Sprite getTakarabakoSprite()
    {
        return takarabako;
    }

    /// <summary>
    /// The path names a prefab whose SpriteRenderer holds the sprite.
    /// </summary>
    private Sprite GetSprite(string fileNamespriteName)
    {
        GameObject Sp = Resources.Load(fileNamespriteName) as GameObject;
        SpriteRenderer Ch = Sp.GetComponent<SpriteRenderer>();
        return Ch.sprite;
    }


}
