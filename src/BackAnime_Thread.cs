/*
 * Animates a background behind an object that moves vertically. Two fog layers follow the object's
 * height and slowly pulse in scale, while a set of cloud sprites drifts with parallax. Start
 * scatters the clouds at random and hides the last eleven. Update brings the hidden clouds back
 * one at a time as height grows, recycles clouds that end up more than 860 units away, sways them
 * sideways and shifts each by part of the object's vertical movement. No sprite pick repeats
 * either of the two picks before it.
 */
using UnityEngine;

public class BackAnime_Thread : MonoBehaviour
{
    public Camera gameCamera;

    public Transform fog;

    public Transform fog2;

    int offKumoTimes = 11;

    private float fogTimeX;
    private float fogTimeY;

    public void init()
    {
        this.enabled = true;
    }

    private Vector3 topLeftV;

    void Start()
    {
        // Samples the viewport's left edge at mid height while this object's y equals the camera's
        // orthographic size, then restores the position. The fog is later placed at that point
        // plus the object's current y.
        Vector3 tempBackupPos = transform.position;
        Vector3 tempV3 = tempBackupPos;
        tempV3.y = gameCamera.orthographicSize;
        this.transform.position = tempV3;

        topLeftV = gameCamera.ViewportToWorldPoint(new Vector3(0, 0.5f));
        transform.position = tempBackupPos;


        topLeftV.z = 0;

        int sLen = kumoSR.Length;

        kumo = new Transform[sLen];
        for (int j = 0; j < sLen; j++)
        {
            kumo[j] = kumoSR[j].transform;
        }
        kumoXtime = new float[sLen];
        kumoFirxtX = new float[sLen];
        kumoMaxX = new float[sLen];
        kumoPosV3 = new Vector3[sLen];

        float basicY = transform.position.y;
        tempY = basicY;
        for (int i = 0; i < sLen; i++)
        {

            // Each cloud gets a base x of ±90 to 259, a sway phase from 0 to 100 and a sway width
            // from 18 to 36.
            float rdnD = (Random.Range(0f, 1f) < 0.5f) ? (1) : (-1);
            kumoFirxtX[i] = Random.Range(90, 260) * rdnD;
            kumoXtime[i] = Random.Range(0f, 100f);



            kumoMaxX[i] = Random.Range(18f, 36f);

            kumoSR[i].sprite = kumoSP[getKumoSPNum()];


            Color tempColor = kumoSR[i].color;
            // Later clouds come out fainter and smaller; for example, cloud 10 gets an alpha
            // between 0.2 and 0.7.
            tempColor.a = 1f - Random.Range(0.2f + i * 0.01f, 0.3f + i * 0.05f);
            kumoSR[i].color = tempColor;

            Vector3 tempLoS = kumo[i].localScale;
            tempLoS.x = Random.Range(1.3f, 1.55f) - Random.Range((i * 0.03f), (i * 0.08f)) * 0.75f;
            tempLoS.y = tempLoS.x - Random.Range(0f, 0.3f);
            kumo[i].localScale = tempLoS;

            Vector3 tempPos = kumo[i].position;

            tempPos.x = kumoFirxtX[i] + Mathf.Sin(kumoXtime[i]) * kumoMaxX[i];


            // Random.value is drawn again in the else-if, so the three height bands get about 50%,
            // 25% and 25% of the clouds.
            if (Random.value<0.5f)
            {
                tempPos.y = basicY + Random.Range(-300, -400);
            }
            else if (Random.value < 0.5f)
            {
                tempPos.y = basicY + Random.Range(-400, 400);
            }
            else
            {
                tempPos.y = basicY + Random.Range(300, 400);

            }

            
            kumo[i].position = tempPos;
            kumoPosV3[i] = tempPos;
        }

        // Hides the last offKumoTimes clouds, so kumoSR needs at least that many entries.
        for (int i = 0; i < offKumoTimes; i++)
        {
            kumo[kumo.Length - 1 - i].gameObject.SetActive(false);
        }
    }

    int offKumoTimesOnTimes;

    Transform[] kumo;
    Vector3[] kumoPosV3;


    public SpriteRenderer[] kumoSR;
    public Sprite[] kumoSP;
    float[] kumoXtime;
    float[] kumoFirxtX;
    float[] kumoMaxX;


    float tempY;
    float backSoraTime = 4f;
    float backSoraTime2 = 4f;

    float backSoraTime3;

    int parentKumoNum;
    int parentKumoNum2;

    private void Update()
    {
        float dTime = Time.deltaTime;

        //カメラに対して・・。
        float mya_y =  transform.position.y;
        Vector3 tempV = topLeftV;
        tempV.y += mya_y;
        fog.position = tempV;
        fog2.position = tempV;



        // About every 0.1 seconds, each fog axis is set to 1.66 plus 0.2 times a cosine or sine,
        // so it stays between 1.46 and 1.86. fog2 uses the mean of fog's two axes minus 0.40 on
        // both axes, so 1.66 gives 1.26.
        backSoraTime3 += dTime;
        if (backSoraTime3 > 0.1f)
        {
            Vector3 tempLocalScale = fog.transform.localScale;


            fogTimeX += backSoraTime3 * 1.5f * 1.1f;
            fogTimeY += backSoraTime3 * 1f * 1.1f;
            tempLocalScale.x = 1.7f + Mathf.Cos(fogTimeX * 0.1f) * 0.2f - 0.1f + 0.06f;
            tempLocalScale.y = 1.7f + Mathf.Sin(fogTimeY * 0.1f) * 0.2f - 0.1f + 0.06f;
            fog.transform.localScale = tempLocalScale;

            Vector3 tempLocalScale2 = tempLocalScale;
            tempLocalScale2.x = (tempLocalScale.y * 0.5f) + (tempLocalScale.x * 0.5f) - 0.44f + 0.04f;
            tempLocalScale2.y = (tempLocalScale.x * 0.5f) + (tempLocalScale.y * 0.5f) - 0.44f + 0.04f;
            fog2.transform.localScale = tempLocalScale2;


            backSoraTime3 = 0;
        }

        backSoraTime += dTime;
        backSoraTime2 += dTime;
        // The truncated value first reaches 1 near y = 29330. Each 0.7-second tick in which it
        // exceeds the number already shown shows one more hidden cloud, starting at index Length -
        // 11.
        if (backSoraTime > 0.7f)
        {
            backSoraTime = 0;
            float tempH = mya_y - 70f;
            float val = (tempH / 133 + 30);
            float offKumoTimesOn = ((val - 90f) / 80 - 1f);

            int oValInt = (int)offKumoTimesOn;
            if (oValInt > offKumoTimesOnTimes)
            {
                if (offKumoTimesOnTimes < offKumoTimes)
                {
                    int onKumoNum = kumo.Length - offKumoTimes + offKumoTimesOnTimes;
                    kumo[onKumoNum].gameObject.SetActive(true);
                    Vector3 tempV3 = kumo[onKumoNum].position;
                    tempV3.y = 0;
                    kumo[onKumoNum].position = tempV3;
                    offKumoTimesOnTimes++;
                }
            }



        }


        float basicY = transform.position.y;


        // Vertical movement since the last frame, negative when the object moved up.
        float depthV = tempY - basicY;

        // About every 0.1 seconds, a cloud more than 860 units away moves to 670 to 829 units on a
        // random side. It gets a new sway and sprite, and half the time each a new alpha (past
        // index 3) and a new scale. x is recomputed only here, so sideways sway moves in steps.
        if(backSoraTime2 >0.1f)
        {
            backSoraTime2 = 0;



            for (int i = 0; i < kumo.Length; i++)
            {
                // Caps the index at 12 for the alpha and scale spreads.
                int costIVal = i;
                if (costIVal > 12)
                {
                    costIVal = 12;
                }

                Vector3 tempMyaPos = kumoPosV3[i];

                if (tempMyaPos.y < basicY - 860f || tempMyaPos.y > basicY + 860f)
                {

                    float rdnD = (Random.Range(0f, 1f) < 0.5f) ? (1) : (-1);
                    float rdnD2 = (Random.Range(0f, 1f) < 0.5f) ? (1) : (-1);



                    kumoFirxtX[i] = tempMyaPos.x = Random.Range(70, 330) * rdnD2;
                    kumoXtime[i] = Random.Range(0f, 100f);
                    kumoMaxX[i] = Random.Range(18f, 36f);

                    tempMyaPos.y = basicY + Random.Range(670, 830) * rdnD;

                    kumoSR[i].sprite = kumoSP[getKumoSPNum()];



                    if (i > 3)
                    {
                        if (Random.Range(0f, 1f) < 0.5f)
                        {
                            Color tempColor = kumoSR[i].color;
                            tempColor.a = 1f - Random.Range(0.2f + costIVal * 0.008f, 0.3f + costIVal * 0.05f);
                            kumoSR[i].color = tempColor;
                        }
                    }

                    if(Random.Range(0f, 1f) < 0.5f)
                    {
                        Vector3 tempLoS = kumo[i].localScale;
                        float lsR = Random.Range((costIVal * 0.03f), (costIVal * 0.08f));
                        tempLoS.x = Random.Range(1.3f, 1.55f) - lsR * 0.75f;
                        tempLoS.y = tempLoS.x - Random.Range(0f, 0.3f);
                        kumo[i].localScale = tempLoS;

                    }


                }


                tempMyaPos.x = kumoFirxtX[i] + Mathf.Sin(kumoXtime[i]) * kumoMaxX[i];


                kumoPosV3[i] = tempMyaPos;

            }


        }


        for (int i = 0; i < kumo.Length; i++)
        {
            int costIVal = i;
            if (costIVal > 12)
            {
                costIVal = 12;
            }

            Vector3 tempMyaPos = kumoPosV3[i];


            //高い方が、移動速度遅く。
            float myDepthV = 1.5f - tempMyaPos.y / 5000f;
            if (myDepthV < 1f)
            {
                myDepthV = 1f;
            }

            // ik = 0.03c + 0.0025c², capped at 0.3: c = 6 gives 0.27 and c = 7 hits the cap.
            // myDepthV is 1.5 at y = 0 and 1 from y = 2500 up, so a cloud moves by (0.2 + ik) *
            // myDepthV of depthV.
            float ik = ((costIVal * 0.03f) + (costIVal * costIVal * 0.0025f));
            if (ik > 0.3f) { ik = 0.3f; }

            tempMyaPos.y -= depthV * (0.2f + ik) * myDepthV;


            kumoXtime[i] += dTime *0.3f;
            kumoPosV3[i] = tempMyaPos;
            kumo[i].position = tempMyaPos;

        }

        // Stores this frame's y for the next depthV.
        tempY = basicY;

    }

    /// <summary>
    /// Retries recursively until the pick differs from the last two. Both start at 0, so the first
    /// pick is never 0, and kumoSP needs at least three sprites for this to return.
    /// </summary>
    private int getKumoSPNum()
    {
        int spNum = Random.Range(0, kumoSP.Length);

        if(parentKumoNum == spNum)
        {
            return getKumoSPNum();
        }
        else if (parentKumoNum2 == spNum)
        {
            return getKumoSPNum();
        }

        parentKumoNum2 = parentKumoNum;
        parentKumoNum = spNum;

        return spNum;
    }
}
