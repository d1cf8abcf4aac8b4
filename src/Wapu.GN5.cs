/*
 * Plays a one-shot sprite animation at 35 frames per second through every sprite in syoukanSp
 * after set places the object, then moves it off-screen.
 */
using UnityEngine;

public class Wapu : MonoBehaviour
{
    public Sprite[] syoukanSp;
    public SpriteRenderer sr;
    float time;
    int spritemax = 9;

    int nowSpNum = -1;

    Vector3 outPos = new Vector3(-1000, -1000);

    void Start()
    {
        // The frame count comes from the array and replaces the default of 9.
        spritemax = syoukanSp.Length;
    }

    public void set(Vector3 pos)
    {
        time = 0;
        transform.position = pos;
    }

    void Update()
    {
        time += Time.deltaTime;
        int spnum = (int)(time * 35);
        if (spnum >= spritemax)
        {
            if (spnum <= 19)
            {
                transform.position = outPos;
                // Jumping time ahead keeps spnum above 19, so the move happens once.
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
