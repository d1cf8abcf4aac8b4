/*
 * Flies a pooled coin from where it was picked up to the screen corner lt and returns it to the
 * pool once it passes that corner. The camera, its half-height and lt are cached in statics by the
 * first Awake and shared by every coin. For the first 0.7 s of time, the coin drifts in
 * camera-relative coordinates. After that it blends from the position captured at the switch
 * toward ltd, with an extra downward dip.
 */
using System;
/// <summary>
/// コインゲットした時のエフェクト
/// </summary>
//コインがゲットした時のエフェクト。コインを舞わせる感じ
using UnityEngine;

public class GetCoin :PoolObjMana<GetCoin>  {

    private Vector3 tempPos;
    private Vector3 tempPos2;

    static GameCamera gameCamerObj = null;
    static Transform GameCameraTF;
    static float cameraH;
    private void Awake() {
        if (gameCamerObj == null) {
            gameCamerObj = GameCamera.inst;
            cameraH = gameCamerObj.gameCamera.orthographicSize;
            GameCameraTF = gameCamerObj.transform;
        }
        if (lt == Vector3.zero) {
            lt = gameCamerObj.lt;
            ltd = gameCamerObj.lt;
        }
    }

    static Vector3 lt;
    static Vector3 ltd;

    private float dybai;
    private float dx;
    private float time;

    public void onFunc(Vector3 pos) {

        transform.position = tempPos = pos;
        time = 0;
        tempPos2 = Vector3.zero;
        dx = UnityEngine.Random.Range(-50f, 50f);
        dybai = UnityEngine.Random.Range(0.6f, 1);
        gameObject.SetActive(true);
    }

    public void onFuncTimeTobasi(Vector3 pos) {
        transform.position = tempPos = pos;
        // Starting time at 0.3–0.7 s cuts the scatter phase to between 0.4 s and 0 s.
        time = UnityEngine.Random.Range(0.3f, 0.7f);
        tempPos2 = Vector3.zero;
        dx = UnityEngine.Random.Range(-50f, 50f);
        dybai = UnityEngine.Random.Range(0.6f, 1);
        gameObject.SetActive(true);
    }

    void Update() {
        time += Time.deltaTime;
        Vector3 p = GameCameraTF.position;
        p.y -= cameraH;

        float tt = time - 0.7f;
        if (tt < 0) {
            tt = 0;
        } else {
            if (tempPos2 == Vector3.zero) {
                tempPos2 = GALBETIAVector.MinusXY_Z10(transform.position, p);
            }
        }
        if (tt == 0) {//平行移動中
            Vector3 pos = GALBETIAVector.MinusXY_Z10(tempPos, p);
            pos.x += dx * time;
            // The net lift is (200t−350t³)·dybai. With dybai 1, t=0.5 gives 100−43.75=56.25 and
            // t=0.7 gives about 20.
            pos.y -= time * time * time * 350 * dybai - time * 200 * dybai;
            pos.z = 10;

            transform.position = GALBETIAVector.PlusXY_Z10(pos, p);

        } else {//移動中
            // The weight on ltd reaches 1 at tt≈0.64, for example 0.315 at tt=0.3. Past that point
            // the blend overshoots beyond the corner, so the exit check below fires.
            float i1 = tt * 0.6f + tt * tt * 1.5f;//徐々に加速
            float i1b = 1 - i1;
            Vector3 flyPos = GALBETIAVector.Wariai(tempPos2, i1b, ltd, i1);


            // 2tt(1−2tt) peaks at 0.25 when tt=0.25, a 50·dybai dip, and is clamped to 0 from
            // tt=0.5 on.
            float i2 = tt * 2;
            float i2b = 1 - i2;
            i2 *= i2b;
            if (i2 < 0) {
                i2 = 0;
            }
            flyPos.y -= 200 * i2 * dybai;//エフェクトの放物線

            // Leaving left of lt.x or above lt.y ends the flight; ReturnPool runs before the
            // object is deactivated.
            if (flyPos.x < lt.x || flyPos.y > lt.y) {
                ReturnPool();
                gameObject.SetActive(false);
                return;
            }

            transform.position = GALBETIAVector.PlusXY_Z10(flyPos, p);
        }

    }
}
