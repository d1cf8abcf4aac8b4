/*
 * Connects the shop UI, the store wrapper UnityIAP_RunFunc and ShopParameMane. Buy checks
 * readiness and the lock, shows the loading screen, and asks the server through GetKakinSerber
 * before starting the store purchase. isBuyLock stays set from that point until Buy_Failed or
 * Buy_Success_GameON clears it. A delivered purchase goes to ShopParameMane to grant its items,
 * and only then is the pending purchase confirmed.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using DG.Tweening;

public class UnityIAP_Mediator : MonoBehaviour
{
    public static UnityIAP_Mediator inst;

    [SerializeField]
    UnityIAP_RunFunc runFunc;


    /// <summary>
    /// Store prices, one for each available product; null until the store finishes initializing.
    /// </summary>
    string[] costStrA;

    ShopParameMane shopParameMane;

    bool isBuyLock;


    //初期化なので
    public void InitInst()
    {
        // inst is set only here, so InitInst must run before other classes use it.
        inst = this;
    }

    public void SetCostStrA(string[] costStrA)
    {
        this.costStrA = costStrA;
    }

    public bool IsCostAvailable
    {
        get{ return (costStrA != null); }
    }

    public string GetCostStr(int id)
    {
        return costStrA[id];
    }

    public void SetShopParameMane(ShopParameMane shopParameMane)
    {
        this.shopParameMane = shopParameMane;
    }


    public void Buy(int intID)
    {

        if(runFunc.IsInit() == false)
            return;
            
        if(shopParameMane==null)
            return;

        if(isBuyLock)
            return;

        // Only ids that have a price can be bought.
        if(intID<0 || intID>=costStrA.Length)
            return;

        // Set before the loading screen's callback runs, so repeated taps return early.
        isBuyLock = true;

        LoadBackCanvas.inst.Open(0.75f, ()=>{
            GetKakinSerber.inst.Send_Second(DBServerCheckOK, intID);
        });

    }



    void DBServerCheckOK(int mode, int intID)
    {

        // Mode 1 from the server starts the store purchase; anything else unlocks and shows an
        // error.
        if(mode==1)
            runFunc.Purchase(intID);
        else
            Buy_Failed(true, PurchaseFailureReason.Unknown);
    }

    //購入中なら購入ロックする
    public void TotyuBuy()
    {
        // Runs when the store delivers a purchase; it locks only if no Buy is already in progress,
        // for example when a purchase arrives unprompted.
        if(isBuyLock == false)
        {
            isBuyLock = true;
            LoadBackCanvas.inst.Open();
        }
    }

    //UIからの初期化に使う
    public void Buy_Failed(bool openErrorWindow, PurchaseFailureReason r)
    {
        isBuyLock = false;
        LoadBackCanvas.inst.Close(true);

        if(openErrorWindow)
        {
            string st = string.Empty;
            string st1 = string.Empty;
            string st2 = L.gTMP("閉じる");

            // Apart from cancellation, every reason shows the same error text.
            if(r==PurchaseFailureReason.UserCancelled)//ユーザーによるキャンセル
            {
                st1 = L.gTMP("購入キャンセル");
            }
            else if(r==PurchaseFailureReason.Unknown)
            {
                st1 = L.g("エラー");
            }
            else
            {
                st1 = L.g("エラー");
            }

            CommonPopWindow pop = OverloadWindowMana.inst.ComMesageButton1(st, st1, st2, null);
            pop.SetWH(600, 380);
        }
    }

    public void Buy_Success(Product checkProduct)
    {
        if(shopParameMane != null)
        {
            //コンテンツ側の終了処理を扱う
            shopParameMane.Buy_Success(runFunc.GetStoreIntID(checkProduct), ()=>
            {
                Buy_Success_GameON(checkProduct);
            });
        }
        else
        {
            // If ShopParameMane has not registered yet, the call retries every 2 seconds, and the
            // purchase stays pending until it does.
            DOVirtual.DelayedCall(2f, ()=>
            {
                Buy_Success(checkProduct);
            });
        }
    }


    //コンテンツ側の終了処理が終わった後に呼ばれる復帰処理
    void Buy_Success_GameON(Product checkProduct)
    {
        // Confirming only after the items are granted leaves the purchase pending, so the store
        // delivers it again if the game stops first.
        runFunc.PurchaseEnd(checkProduct);

        isBuyLock = false;
        LoadBackCanvas.inst.Close(true);
    }


    /// <summary>
    /// Confirms the purchase without granting items, and leaves the lock and loading screen as they
    /// are.
    /// </summary>
    public void Buy_Cheat(Product checkProduct)
    {
        if(shopParameMane!=null)
        {
            runFunc.PurchaseEnd(checkProduct);
        }
        else
        {
            DOVirtual.DelayedCall(2f, ()=>
            {
                Buy_Cheat(checkProduct);
            });
        }
    }


}
