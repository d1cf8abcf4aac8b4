/*
 * Drives a hat sprite through three stages: Anime0 resets it to the first sprite at scale 1,
 * Anime1 is called repeatedly to flicker between two sprites when isRekisen is set, and Anime2
 * ends with a scale tween. The mode field links them, so Anime2 acts only after Anime1 has run
 * since the last reset.
 */
using UnityEngine;
using DG.Tweening;

public class GuildHat : MonoBehaviour
{
    public SpriteRenderer sr;
    public Sprite guildHat;
    public Sprite guildHat2;
    int mode=0;
    float time;
    bool isRekisen = false;


    /// <summary>
    /// Keeps the camera's x, sets z to 0 and raises y by addY.
    /// </summary>
    public void SetPosFromCameraPos(Vector3 cammeraPos, float addY)
    {
        Vector3 wPos = cammeraPos;
        wPos.z = 0;
        wPos.y += addY;
        transform.position = wPos;
    }
    public void Anime0(bool isRekisen)
    {
        this.isRekisen = isRekisen;
        mode = 0;
        time = 0;
        transform.setScale(1);
        sr.sprite = guildHat;
    }
    public void Anime1(float endWariai)
    {
        mode = 1;
        if (isRekisen)
        {
            time += Time.deltaTime;
            float setTime = 0.05f;
            if (endWariai < 0.5f) setTime = 0.1f;
            if(time > setTime)
            {
                // The chance of a flip rises with endWariai: none below about 0.33, 0.2 at 0.5 and
                // 0.8 at 1.
                if(UnityEngine.Random.value < -0.4f+endWariai * 1.2f)
                {
                    if(sr.sprite == guildHat)
                    {
                        sr.sprite = guildHat2;
                    }
                    else
                    {
                        sr.sprite = guildHat;
                    }
                    time = 0;
                }
                else
                {
                    if (sr.sprite == guildHat2)
                    {
                        sr.sprite = guildHat;
                    }
                    // A negative restart delays the next try. With setTime 0.1, time restarts at
                    // -0.02, so 0.12 s pass before another check.
                    time = -0.03f+setTime * 0.1f;
                }
            }
        }
    }
    public void Anime2()
    {
        if(mode == 1)
        {
            mode = 2;
            if(isRekisen)
            {
                sr.sprite = guildHat2;
            }
            transform.DOScale(1.1f, 0.5f).SetEase(Ease.OutBack);
        }
    }
}
