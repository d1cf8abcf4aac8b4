/*
 * Fits sprites to the bounds of a CamrraScriptExt camera. SpriteCameraXYSet.Set scales and
 * positions its sprite so that the chosen edges meet the camera's min and max, and records the
 * camera position; SetPos later moves the sprite only when that position has changed.
 * ScreenTranslationOverRideWall shows a sprite fitted this way and can re-place it every
 * LateUpdate. It can also fade the sprite to black, hold, fade it out and then hide it.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;
using Sirenix.OdinInspector;

public class ScreenTranslationOverRideWall : MonoBehaviour
{
    public SpriteRenderer sr;
    public SpriteCameraXYSet scxy;
    bool isLastUpdateON;

    public void ON(bool isLastUpdateON)
    {
        // With true, LateUpdate keeps the wall following camera movement.
        this.isLastUpdateON = isLastUpdateON;
        gameObject.SetActive(true);
        scxy.SetPos();
    }

    public void OFF()
    {
        gameObject.SetActive(false);
    }

    void LateUpdate()
    {
        if (isLastUpdateON)
        {
            scxy.SetPos();
        }
    }

    public void StartTitleScene_GameScene(float translationTime)
    {
        ON(true);

        Sequence seq = DOTween.Sequence();
        // The object is hidden by OFF after 0.2 + translationTime + 1 seconds in total.
        seq.Append(sr.DOColor(Color.black, 0.2f));
        seq.AppendInterval(translationTime);
        seq.Append(sr.DOFade(0, 1f));
        seq.AppendCallback(OFF);
    }
}

public class SpriteCameraXYSet : MonoBehaviour
{
    public SpriteRenderer sr;
    public CamrraScriptExt targetCamrraScript;
    public bool xmin;
    public bool xmax;
    public bool ymin;
    public bool ymax;

    public float drawModeTiledRatioW = 1f;
    public float drawModeTiledRatioH = 1f;

    [InfoBox("以下オプション", InfoMessageType.Info)]
    public float plusHScale;
    public bool aspectFix;

    /// <summary>
    /// If set, this component is enabled at the end of any Set call that passes the rect check.
    /// </summary>
    public MonoBehaviour statCompActive;

    Rect tempSpRect;
    Vector2 reCameraLocPos;

    [Button("セット")]
    public void Set()
    {

        var tSprite = sr.sprite;

        // Set returns early when the sprite rect equals the last one fitted, so pressing the
        // button again does nothing until the sprite changes.
        if (tempSpRect != tSprite.rect)
        {
            tempSpRect = tSprite.rect;
        }
        else if (tempSpRect == tSprite.rect)
        {
            return;
        }

        // init runs before cameraMin, cameraMax, cameraW and cameraH are read.
        targetCamrraScript.init();

        var cameraMin = targetCamrraScript.cameraMin;
        var cameraMax = targetCamrraScript.cameraMax;
        var cameraW = targetCamrraScript.cameraW;
        var cameraH = targetCamrraScript.cameraH;

        Vector2 cameraLocPos = targetCamrraScript.transform.localPosition;

        reCameraLocPos = cameraLocPos;


        //画像のサイズ
        //tSprite.rect.width/tSprite.pixelsPerUnit 　合致すると1　となる
        float spW1 = tSprite.rect.width / tSprite.pixelsPerUnit;
        float spH1 = tSprite.rect.height / tSprite.pixelsPerUnit;
        // This works out to 1 - pivot.x / rect.width; for example, a 200 px wide sprite with its
        // pivot at 50 gives 0.75.
        float spWMinus = 1 - (((tSprite.pivot.x / spW1) / (tSprite.pixelsPerUnit)));
        float spHMinus = 1 - (((tSprite.pivot.y / spH1) / (tSprite.pixelsPerUnit)));

        float spW2 = spW1 * this.transform.localScale.x;
        float spH2 = spH1 * this.transform.localScale.y;


        if (xmin && xmax)
        {
            // Example: cameraW 10 and spW1 2 give a scale of 5; with a centred pivot, x becomes
            // cameraMin.x + 5 + the camera's local x.
            float ratio = cameraW / spW1;
            transform.setScaleX(ratio);
            transform.setLocalX(cameraMin.x + cameraW * spWMinus + cameraLocPos.x);
            if (aspectFix) transform.setScaleY(ratio);
        }
        else if (xmax)
        {
            // Single-edge placement keeps the current scale and uses the scaled width spW2.
            transform.setLocalX(cameraMax.x - spW2 * spWMinus);
        }
        else if (xmin)
        {
            transform.setLocalX(cameraMin.x + spW2 * spWMinus);
        }

        if (ymax && ymin)
        {
            float baseRatio = cameraH / spH1;
            // plusHScale enlarges the fitted height, so 0.1 makes the sprite 10% taller than the
            // camera; aspectFix copies the same scale to x.
            float setRatio = baseRatio * (1 + plusHScale);
            transform.setScaleY(setRatio);
            transform.setLocalY(cameraMin.y + cameraH * spHMinus + cameraLocPos.y);
            if (aspectFix) transform.setScaleX(setRatio);
        }

        if (statCompActive != null)
        {
            statCompActive.enabled = true;
        }

    }

    public void SetPos()
    {
        Vector2 cameraLocPos = targetCamrraScript.transform.localPosition;

        // The last position comes from Set or from the previous SetPos. Only axes fitted to both
        // edges are moved, and scale is left unchanged.
        if (cameraLocPos != reCameraLocPos)
        {
            reCameraLocPos = cameraLocPos;

            var tSprite = sr.sprite;

            var cameraMin = targetCamrraScript.cameraMin;
            var cameraW = targetCamrraScript.cameraW;
            var cameraH = targetCamrraScript.cameraH;

            //画像のサイズ
            //tSprite.rect.width/tSprite.pixelsPerUnit 　合致すると1　となる
            float spW1 = tSprite.rect.width / tSprite.pixelsPerUnit;
            float spH1 = tSprite.rect.height / tSprite.pixelsPerUnit;
            float spWMinus = 1 - (((tSprite.pivot.x / spW1) / (tSprite.pixelsPerUnit)));
            float spHMinus = 1 - (((tSprite.pivot.y / spH1) / (tSprite.pixelsPerUnit)));


            if (xmin && xmax)
            {
                transform.setLocalX(cameraMin.x + cameraW * spWMinus + cameraLocPos.x);
            }

            if (ymax && ymin)
            {
                transform.setLocalY(cameraMin.y + cameraH * spHMinus + cameraLocPos.y);
            }
        }

    }

    void Start()
    {
        // Fits the sprite once when the scene starts.
        Set();
    }

}
