/*
 * Makes a dropped item hop over and over. After a random 1–6 s start delay, each hop spends half a
 * second on a sine-shaped height above the position saved on the first hop. It then rests for 0.7
 * s and waits a fresh random delay of up to 0.5 s before the next hop.
 */
using UnityEngine;

public class DropItemAnim : MonoBehaviour {
    int mode = 0;
    float time = 0;
    float time2 = 0;
    private Vector3 tempPos;
    private bool t =false;
	// Use this for initialization
	void Start () {
        time += -UnityEngine.Random.Range(1f, 6f);
    }
	
	// Update is called once per frame
	void Update () {

        if (mode == 0) {
            time += Time.deltaTime;
            if (time >= 0) {
                if (!t) {
                   tempPos = transform.position;
                    t = true;
                }
                Vector3 p = transform.position;
                float y = Mathf.Sin(time * 10) + 1;
                y *= 0.52f;
                // The sine term starts at 0.52 and ends near 0.02. For example, y=0.52 gives
                // 0.07+0.26=0.33, which is a 2.3-unit lift after the ×7 below; values under 0.14
                // snap to the ground.
                y = y * y * y*0.5f + y * 0.5f;
                if (y < 0.14f) {
                    y = 0;
                }
                if (time >= 0.5f) {
                    mode = 1;
                }
                p.y = tempPos.y + y * 7;
                transform.position = p;
            }
        } else {
            time2 += Time.deltaTime;
            if (time2 >= 0.7f) {
                time2 = 0;
                mode = 0;
                time = -UnityEngine.Random.Range(0, 0.5f);
            }
        }
    }
}
