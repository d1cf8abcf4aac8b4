using UnityEngine;

/// <summary>
/// Shows the native-ad panel (ADS_NENDObjMatome) when the server has turned native ads on: it
/// comes up when a login bonus window closes and when the last active skill ends, hides while the
/// options are open, and gives a small bounce when a list closes.
/// </summary>
public class NativeAdMana : MonoBehaviour
{
    public ADS_NENDObjMatome nendObjMatome;

    //サーバー設定
    int nativeAdOn = 0;         //1で表示
    int nAdOnNA = 0;            //1でリストを閉じた時にアクション
    float nAdNAPT = 0f;         //アクションの間隔(秒)

    bool isAdOn = false;
    float lastActionTime = -1f;

    public void SetServerInfo(int nativeAdOn, int nAdOnNA, float nAdNAPT)
    {
        this.nativeAdOn = nativeAdOn;
        this.nAdOnNA = nAdOnNA;
        this.nAdNAPT = nAdNAPT;

        // Turned off by the server: a panel already showing fades out.
        if (nativeAdOn != 1 && isAdOn)
        {
            isAdOn = false;
            nendObjMatome.setChangeAOff(null);
        }
    }

    public void adStartOn()
    {
        if (nativeAdOn != 1)
        {
            return;
        }
        isAdOn = true;
        nendObjMatome.setChangeAOn();
    }

    public void listClose()
    {
        if (!isAdOn || nAdOnNA != 1)
        {
            return;
        }
        // At most one bounce every nAdNAPT seconds.
        if (lastActionTime >= 0f && UpdateMana.TimeSUM - lastActionTime < nAdNAPT)
        {
            return;
        }
        lastActionTime = UpdateMana.TimeSUM;
        nendObjMatome.action();
    }

    public void optionOpen()
    {
        if (isAdOn)
        {
            nendObjMatome.tempOff();
        }
    }

    public void optionClose()
    {
        if (isAdOn)
        {
            nendObjMatome.tempOn();
        }
    }
}
