/*
 * Plays a pickup effect: a sprite fades in 70 units above the camera and, once faded in, launches
 * one pooled piece per crystal and per item, then fades out. Each piece flies along a three-point
 * curve toward the top-left of the camera view. It re-aims whenever the camera's integer y
 * changes. AnimeStart must run before the scale tween because it resets scale to 0.
 */
using UnityEngine;
using DG.Tweening;

public class BlueSuisyouAnime : MonoBehaviour
{
    public BlueSuisyouAnime_Crystal_Takarabako GetItemCryP;
    public Sprite itemSp;
    public Sprite crySp;

    public SpriteRenderer AoiSuisyouSR;
    //  取得演出
    public void AnimeOn(int getcry, int getitem)
    {
        var playerpos = (Vector2)GameCamera.inst.transform.position;
        playerpos.y += 70;
        AoiSuisyouSR.transform.setPosXY(playerpos);
        AoiSuisyouSR.setColorA(0);
        // Pieces are spawned inside the fade-in callback, so none appear until the badge is fully
        // visible; the 1.1 s fade-out also starts in this callback.
        AoiSuisyouSR.DOFade(1, 0.3f).OnComplete(() => {
            for (int i = 0; i < getcry; i++) {
                var cryPiece = BlueSuisyouAnime_Crystal_Takarabako.GetObj( GetItemCryP, transform ) as BlueSuisyouAnime_Crystal_Takarabako;
                cryPiece.sr.sprite = crySp;
                cryPiece.AnimeStart(72);
                // Crystals grow to scale 3 and items to 2 over 0.5 s, starting from the 0 that
                // AnimeStart set.
                cryPiece.transform.DOScale(3, 0.5f).SetEase(Ease.InOutSine);
            }
            for (int i = 0; i < getitem; i++) {
                var itemPiece = BlueSuisyouAnime_Crystal_Takarabako.GetObj( GetItemCryP, transform ) as BlueSuisyouAnime_Crystal_Takarabako;
                itemPiece.sr.sprite = itemSp;
                itemPiece.AnimeStart(72);
                itemPiece.transform.DOScale(2, 0.5f).SetEase(Ease.InOutSine);
            }
            AoiSuisyouSR.DOFade(0, 1.1f).SetEase(Ease.InExpo);
        });
    }
}

/// <summary>
/// 取得した水晶・アイテムが画面の隅へ飛んでいく演出
/// </summary>
public class BlueSuisyouAnime_Crystal_Takarabako : PoolObjMana<BlueSuisyouAnime_Crystal_Takarabako>
{
    public SpriteRenderer sr;

    CamrraScriptExt cse;
    Transform cTF;

    Vector2 t0;
    Vector2 t1;
    Vector2 t2;
    /// <summary>
    /// Random offset kept for the piece's whole flight, so re-aiming in LateUpdate reuses the same
    /// bend.
    /// </summary>
    Vector2 t1r;

    float plusposy;
    float time;
    int ty = -1;

    protected override void Init()
    {
        cse = GameCamera.inst.camrraScriptExt;
        cTF = cse.transform;
    }

    public void AnimeStart(float plusposy)
    {
        this.plusposy = plusposy;
        time = 0;

        //  途中の制御点のばらつき
        t1r = GALBETIATemp.v21;
        int sign = (int)GALBETIARandom.plusMinus();
        // One sign is used for both axes, so the offset is either (+,+) or (-,-), with each
        // component between 30 and 220.
        t1r.x = sign * Random.Range(30f, 220f);
        t1r.y = sign * Random.Range(30f, 220f);

        Vector3 startPos = cTF.position;
        ty = (int)startPos.y;
        startPos.y += plusposy;

        //  行き先は画面の左上
        t2 = GALBETIATemp.v31;
        t2.x = cse.cameraMin.x * 0.95f;
        // Example: with cameraMin.x = -200 and cameraMax.y = 300, the target is (-190, 205) before
        // startPos is combined in.
        t2.y = cse.cameraMax.y * 0.95f - 80;
        t2 = GALBETIAVector.PlusXY_Z10(t2, startPos);
        t1 = GALBETIAVector.Wariai(t2, 0.1f, startPos, 0.9f);
        t1.x += t1r.x;
        t1.y += t1r.y;

        t0 = startPos;
        transform.position = startPos;
        TransformExtension.setScale(transform, 0);
        gameObject.SetActive(true);
    }

    void LateUpdate()
    {
        if (IsPoolOK()) {
            return;
        }

        time += Time.deltaTime;
        // Before shaping, rate reaches 1 after 1.2 s; the piece is released once the shaped value
        // exceeds 1.
        float rate = time / 1.2f;
        rate = GALBETIAMath.GetBezier(0, 0.2f, 1, rate);
        if (rate > 1) {
            ReturnPool();
            gameObject.SetActive(false);
            return;
        }

        //  カメラが動いたら行き先を追従させる
        Vector3 camPos = cTF.position;
        // Only a change in the truncated y triggers re-aiming; t0 is left alone so the start point
        // does not jump.
        if ((int)camPos.y != ty) {
            ty = (int)camPos.y;
            camPos.y += plusposy;

            t2 = GALBETIATemp.v31;
            t2.x = cse.cameraMin.x * 0.95f;
            t2.y = cse.cameraMax.y * 0.95f - 80;
            t2 = GALBETIAVector.PlusXY_Z10(t2, camPos);
            t1 = GALBETIAVector.Wariai(t2, 0.1f, camPos, 0.9f);
            t1.x += t1r.x;
            t1.y += t1r.y;
        }

        transform.position = GALBETIAMath.GetBezier(t0, t1, t2, rate);
    }
}
