/*
 * Flies a pooled item icon to the screen corner lt with the same two-phase motion as the coin
 * effect. It uses a fixed rightward drift of 10 and a height factor of 1.2 instead of random ones.
 * Camera data and lt are cached in statics by the first Awake. onFuncItem staggers items by their
 * index, and Update returns each item to the pool once it passes the corner.
 */
using System;
/// <summary>
/// アイテムゲットした時のエフェクト
/// </summary>
using UnityEngine;

public class GetItem : PoolObjMana<GetItem> {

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

    public SpriteRenderer sr;

    /// <summary>
    /// Index i shifts the start 24–32 units right per step and delays it by 0.05·i s through a
    /// negative time. For example, i=2 starts 48–64 units right and 0.1 s late.
    /// </summary>
    public void onFuncItem(Vector3 pos,int i) {

        pos.y -= 10;
        pos.x += UnityEngine.Random.Range(3f, 4f)*i*8;

        transform.position = tempPos = pos;
        time = - i*0.05f;
        tempPos2 = Vector3.zero;
        dx = 10;
        dybai = 1.2f;
        gameObject.SetActive(true);
    }

    void Update() {
        time += Time.deltaTime;
        Vector3 p = GameCameraTF.position;
        p.y -= cameraH;

        // tt stays 0 until time passes 0.7 s, so delayed items keep scattering longer before
        // flying.
        float tt = time - 0.7f;
        if (tt < 0) {
            tt = 0;
        }
        else {
            if (tempPos2 == Vector3.zero) {
                tempPos2 = GALBETIAVector.MinusXY_Z10(transform.position, p);
            }
        }
        if (tt == 0) {//平行移動中
            Vector3 pos = GALBETIAVector.MinusXY_Z10(tempPos, p);
            pos.x += dx * time;
            // With dybai 1.2, the lift at t=0.5 is (100−43.75)·1.2=67.5.
            pos.y -= time * time * time * 350 * dybai - time * 200 * dybai;
            pos.z = 10;

            transform.position = GALBETIAVector.PlusXY_Z10(pos, p);

        }
        else {//移動中
            float i1 = tt * 0.6f + tt * tt * 1.5f;//徐々に加速
            float i1b = 1 - i1;
            Vector3 flyPos = GALBETIAVector.Wariai(tempPos2, i1b, ltd, i1);


            float i2 = tt * 2;
            float i2b = 1 - i2;
            i2 *= i2b;
            if (i2 < 0) {
                i2 = 0;
            }
            // With dybai 1.2, this dip peaks at 60 units when tt=0.25.
            flyPos.y -= 200 * i2 * dybai;//エフェクトの放物線

            if (flyPos.x < lt.x || flyPos.y > lt.y) {
                ReturnPool();
                gameObject.SetActive(false);
                return;
            }

            transform.position = GALBETIAVector.PlusXY_Z10(flyPos, p);
        }

    }
}
