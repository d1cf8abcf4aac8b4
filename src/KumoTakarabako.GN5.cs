/*
 * Shows a floating box once a rewarded movie is ready, and turns a nearby tap into opening a
 * window. startBlueBox activates the object in a waiting state. Update polls
 * MovieReward_GALBETIAMana.IsReady, then drops the box in from above the camera and bobs it.
 * setMpos hides the box and calls windowUIMana.dougaWindowStart when the given point is within 40
 * units of it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class KumoTakarabako : MonoBehaviour
{
    public GameCamera gameCamera;
    public WindowUIMana windowUIMana;

    public SpriteRenderer sp;

    public bool on = false;
    float fy;
    float tx, ty;
    float setTime;
    /// <summary>
    /// 0 is idle, 1 is waiting for the movie and 2 is shown and moving.
    /// </summary>
    int aoTkarabakoStartOk = 0;

    float time;

    void Awake()
    {
        this.gameObject.SetActive(false);
        on = false;
    }

    public void startBlueBox()
    {
        aoTkarabakoStartOk = 1;
        sp.enabled = false;
        this.gameObject.SetActive(true);
        on = true;
    }
    public void BUTTON_debug_BuleBoxStart()
    {
        startBlueBox();
    }

    void Update()
    {
        if (aoTkarabakoStartOk == 0)
        {
            return;
        }

        time += Time.deltaTime;

        // A step runs at most once per 0.01 s of accumulated time. setTime then grows by that
        // elapsed amount and drives the sine bob.
        if (time >= 0.01f)
        {
            //------- 表示条件待ち
            if (aoTkarabakoStartOk == 1)
            {
                if (MovieReward_GALBETIAMana.IsReady())
                {
                    aoTkarabakoStartOk = 2;
                    setTime = 0;
                    
                    if (SystemData.IsIphoneX())
                    {
                        // The integer overload of Random.Range excludes its upper bound, so x
                        // falls in -180..-158 here.
                        tx = Random.Range(-180, -157);
                    }
                    else
                    {
                        tx = Random.Range(-200, -157);
                    }
                    ty = Random.Range(-80, -40);
                    fy = 2000;
                    sp.enabled = true;
                }
                return;
            }
            Vector3 towPos = gameCamera.transform.position;
            towPos.x = tx;
            towPos.y += fy + ty - Mathf.Sin(setTime * 0.65f)*44;
            if (fy > 0)
            {
                // The drop offset shrinks by a factor and by a constant: 2000 becomes 1899, then
                // about 1803, until it is clamped at 0.
                fy *= 0.95f;
                fy--;
                if(fy < 0)
                {
                    fy = 0;
                }
            }
            
            towPos.z = 0;
            transform.position = towPos;
            setTime += time;
            time = 0;
        }
    }
    public void setMpos(Vector3 pos)
    {
        if (Vector3.Distance(pos, transform.position) < 40) {
            aoTkarabakoStartOk = 0;
            Vector3 towPos = transform.position;
            towPos.x = -2000;
            towPos.y = 0;
            towPos.z = 0;
            transform.position = towPos;
            this.gameObject.SetActive(false);
            on = false;
            windowUIMana.dougaWindowStart();
        }
    }

}
