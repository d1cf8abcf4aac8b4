/*
 * Sends a store purchase to a server for verification and reports the server's reply through a
 * callback supplied by the caller. checkSend (with an iOS receipt) and checkSendAndroid (with
 * order and signature data) store the product and callback in shared fields. Each then builds a
 * request from player and store data and posts it, with Receive_Buy as the reply handler.
 * Receive_Buy passes the stored product and a status code to the stored callback. Each new call
 * overwrites the shared fields, so a reply is reported against the most recent product and
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopWrite : MonoBehaviour
{
    public MainGame mainC;
    private ReWWW reWWW_iOS = null;  
               
    private Product checkProduct;  
    public delegate void Func1(Product i, int ch );

    /// <summary>
    /// Set by both send methods and invoked only from Receive_Buy.
    /// </summary>
    public Func1 func;

    //1.checkSend：    目標 把剛買好的東西，傳到server 去驗證    驗證回來後再發獎勵
    public void Receive_Buy(Dictionary<string, string> dict)
    {
        if (dict != null)
        {
            if(dict.ContainsKey("\uFEFFch"))
                func(checkProduct, int.Parse( dict["\uFEFFch"] ));
        }
        else
        {
            func(checkProduct, 1);
        }
    }
    public void Receive_Info(Dictionary<string, string> dict)
    {
    }
    public void checkSend( Product   checkProduct , int storeIntID  , string iosReceipt , Func1 func)
    {
        this.checkProduct = checkProduct;
        this.func = func;      
        double checkID = PlayerIDMana.GetID();
        int checkVar = mainC.mainParaMana.getCurrentVarInt();      
                         
        if (reWWW_iOS == null)
            reWWW_iOS = new ReWWW(TTKURL.url_buyios181, 5);

        // Cleared first so that fields of the previous request, such as s_debug, are not sent
        // again.
        reWWW_iOS.SendDict.Clear();
        reWWW_iOS.SendDict.Add("s_key", "YOUR_HEADER_KEY");        
        reWWW_iOS.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
        reWWW_iOS.SendDict.Add("s_nid", GetNIDMana.inst.GetNIDStr());
        reWWW_iOS.SendDict.Add("s_id", checkID + "");
        reWWW_iOS.SendDict.Add("s_var", checkVar + "");
        reWWW_iOS.SendDict.Add("s_storeID", storeIntID + "");
        reWWW_iOS.SendDict.Add("s_receipt", iosReceipt + "");


        //設定測試
        if (DebugMana.inst.isDebugKAKIN_SandBox)     //新沙箱
        {
            // Added only in sandbox debug mode; otherwise the field is absent.
            reWWW_iOS.SendDict.Add("s_debug", "1");
        }

        // Receive_Buy handles the reply, reading the product and callback stored at the top of
        // this method.
        reWWW_iOS.POST(Receive_Buy, 2);
    }

  

    ReWWW reWWW_Android = null;
    public void checkSendAndroid(Product checkProduct   , int storeIntID , string orderID, string packageName , string productId ,  string signature , string signatureData , Func1 func)
    {
        this.checkProduct = checkProduct;
        this.func = func;        
        double checkID = PlayerIDMana.GetID();
        int checkVar = mainC.mainParaMana.getCurrentVarInt();
        
        // Created and reused the same way as the iOS request, but with its own instance and
        // endpoint.
        if (reWWW_Android == null)        
            reWWW_Android = new ReWWW(TTKURL.url_buyand181, 5);
        

        // Cleared for the same reason as the iOS request. This body carries order and signature
        // fields instead of a receipt.
        reWWW_Android.SendDict.Clear();
        reWWW_Android.SendDict.Add("s_key", "YOUR_HEADER_KEY");
        reWWW_Android.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
        reWWW_Android.SendDict.Add("s_nid", GetNIDMana.inst.GetNIDStr());
        reWWW_Android.SendDict.Add("s_id", checkID + "");
        reWWW_Android.SendDict.Add("s_var", checkVar + "");
        reWWW_Android.SendDict.Add("s_storeID", storeIntID + "");
        reWWW_Android.SendDict.Add("s_orderID", orderID + "");
        reWWW_Android.SendDict.Add("s_packageName", packageName + "");
        reWWW_Android.SendDict.Add("s_productId", productId + "");
        reWWW_Android.SendDict.Add("s_signature", signature + "");
        reWWW_Android.SendDict.Add("s_signatureData", signatureData + "");

        //設定測試
        if (DebugMana.inst.isDebugKAKIN_SandBox)     //新沙箱
        {
            reWWW_Android.SendDict.Add("s_debug", "1");
        }

        reWWW_Android.POST(Receive_Buy, 2);
    }
}
