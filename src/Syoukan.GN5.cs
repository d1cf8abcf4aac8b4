/*
 * Plays a 10-frame sprite animation at 32 frames per second after set places the object, then
 * moves it off-screen.
 */
using UnityEngine;

public class Syoukan : MonoBehaviour
{
    public Sprite[] syoukanSp;
    public SpriteRenderer sr;
    float time;

    int nowSpNum = -1;

    Vector3 outPos = new Vector3(-1000, -1000);

    public void set(Vector3 pos)
    {
        time = 0;
        transform.position = pos;
    }

    void Update()
    {
        time += Time.deltaTime;
        int spnum = (int)(time * 32);
        if (spnum >= 10)
        {
            if (spnum <= 20)
            {
                transform.position = outPos;
                // Pushing time far ahead lifts spnum past 20, so the off-screen move runs only
                // once.
                time += 10000;
            }
        }
        else
        {
            if (nowSpNum != spnum)
            {
                sr.sprite = syoukanSp[spnum];
                nowSpNum = spnum;
            }
        }
    }
}
