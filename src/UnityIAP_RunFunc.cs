/*
 * Wraps Unity IAP: registers four consumable products, tracks the initialization state, starts
 * purchases and passes delivered purchases through a server receipt check before handing them to
 * the mediator. isInit goes 0 → 1 while initializing → 2 once a controller arrives. A delivered
 * purchase travels PurchaseCheck1 → receipt parsing → ShopWrite → PurchaseCheck2 → mediator, and
 * PurchaseEnd confirms it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityIAP_RunFunc : MonoBehaviour
{
    public ShopWrite shopWrite;

    private UnityIAP_StoreListener storeListener;


    [SerializeField]
    UnityIAP_Mediator mediator;



    /// <summary>
    /// 0 means not started or reset, 1 means requested, and 2 means ready.
    /// </summary>
    int isInit;


    //ここがIAPストア側で設定したProductID。
    private readonly string[] ProductIDStrA = new string[]
    {
        "crystal1f",
        "crystal2f",
        "crystal3f",
        "crystal4f",
    };

    /// <summary>
    /// Maps each product id string to its index in ProductIDStrA; filled by Initialize.
    /// </summary>
    readonly Dictionary<string, int> ProductIDDict_StrIDintID = new Dictionary<string, int>();
    

    private IStoreController Controller { get; set; }
    private IExtensionProvider Extensions { get; set; }
    
    //初期化してるかどうか
    public bool IsInit()
    {
        if(2<=isInit)
            return true;
        return false;
    }

    void Start()
    {
        isInit = 0;
        Initialize();
    }

    public string GetProductID(int intID)
    {
        return ProductIDStrA[intID];
    }

    public int GetStoreIntID(Product product)
    {
        // The Dictionary indexer throws for an id that was not registered.
        return ProductIDDict_StrIDintID[product.definition.id];
    }


    public void Initialize()
    {
        storeListener = new UnityIAP_StoreListener(this);

        StandardPurchasingModule ins = StandardPurchasingModule.Instance();
        // Applies only when the fake store is in use.
        ins.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        var builder = ConfigurationBuilder.Instance(ins);

        for(int i=0; i<ProductIDStrA.Length; i++)
        {
            builder.AddProduct(ProductIDStrA[i], ProductType.Consumable);
            // Dictionary.Add throws on a duplicate key, so ReInit clears the map before
            // initializing again.
            ProductIDDict_StrIDintID.Add(ProductIDStrA[i], i);
        }
        
        // Set before the asynchronous initialization, which later sets 2 through InitializeComp.
        isInit = 1;
        UnityPurchasing.Initialize(storeListener, builder);

    }

    //失敗してたら使われる
    void ReInit()
    {
        isInit = 0;
        ProductIDDict_StrIDintID.Clear();
        Initialize();
    }



    public void InitializeComp(IStoreController Controller, IExtensionProvider Extensions)
    {
        // ストアコントローラとストア拡張機能を保持
        this.Controller = Controller;
        this.Extensions = Extensions;

        // 購入価格の設定
        Product[] productA = Controller.products.all;

        //購入可能数
        int a = 0;
        // Two passes: the first counts available products, the second fills their prices in
        // product order, skipping unavailable ones.
        foreach(Product p in productA)
        {
            if(p.availableToPurchase)
                a++;
        }

        string[] pCost = new string[a];
        a = 0;
        foreach(Product p in productA)
        {
            if(p.availableToPurchase)
                pCost[a++] = p.metadata.localizedPriceString;
        }


        mediator.SetCostStrA(pCost);


        if(Controller!=null)
        {
            // Purchases are allowed only after a non-null controller arrives.
            isInit = 2;
        }
        else
        {
            isInit = 0;
        }
    }

    // 購入
    public void Purchase(int intID)
    {
        string productID = GetProductID(intID);
        // Controller must be set, and Buy makes sure of that through IsInit.
        Controller.InitiatePurchase(productID);
    }



    public void PurchaseFailed(PurchaseFailureReason r)
    {
        // This reason reinitializes the store rather than calling Buy_Failed, so the lock and
        // loading screen are left as they are.
        if(r==PurchaseFailureReason.DuplicateTransaction)//国かIDの違いによる購入エラー
        {
            // 例：国が異なるアカウントでログインした際に一部商品が購入できない（"対象の商品は、現在購読しているプランに含まれているため、購入できません。")
            // 例：アプリ起動後に、日本アカウントで商品のリストが取得された際に決済が失敗（"エラーが発生しました。すでに開始されているトランザクションがあります。"）
            // 発生頻度が少なくないため、適時初期化
            ReInit();
        }
        else if(r==PurchaseFailureReason.UserCancelled)//ユーザーによるキャンセル
        {
            mediator.Buy_Failed(true, r);
        }
        else
        {
            mediator.Buy_Failed(true, r);
        }

    }


    //mediator.Buy_Successの前処理
    
    //前はすべてstr、今はProductIDのみで管理
    public void PurchaseCheck1(PurchaseEventArgs e)
    {

        // Locks first so the UI stays blocked while the receipt is checked.
        mediator.TotyuBuy();


        // 一度、Deserializeして、Payloadプロパティを取得する
        UnifiedReceipt unifiedReceipt = JsonUtility.FromJson<UnifiedReceipt>(e.purchasedProduct.receipt);
        // Proceeds only when the receipt parses and has a payload; otherwise no call reaches the
        // mediator.
        if ((unifiedReceipt != null) && !string.IsNullOrEmpty(unifiedReceipt.Payload))
        {
            //UnityChannelPurchaseReceiptは便利Class
            UnityChannelPurchaseReceipt uniDictRes = JsonUtility.FromJson<UnityChannelPurchaseReceipt>(unifiedReceipt.Payload);

            PurchaseCheck1_ANDROID(e, uniDictRes);
        }
    }



    void PurchaseCheck1_UNITYEDITOR(PurchaseEventArgs e)
    {
        Product checkProduct = e.purchasedProduct;

        PurchaseCheck2_Success(checkProduct);
    }

    void PurchaseCheck1_ANDROID(PurchaseEventArgs e, UnityChannelPurchaseReceipt purchaseReceipt)
    {
        // jsonをJSonUtilityを使ってClass変換し、処理を行う。
        AndroidReceipt receipt = JsonUtility.FromJson<AndroidReceipt>(purchaseReceipt.json);
        
        Product checkProduct = e.purchasedProduct;
        string productID = checkProduct.definition.id;
        // Converts the product id into the index used by fireSordTimes and the price list.
        int intID = ProductIDDict_StrIDintID[productID];
        string orderId = receipt.orderId;
        string packageName = receipt.packageName;
        string productId = receipt.productId;
        string signature = purchaseReceipt.signature;
        string json = purchaseReceipt.json;

        // ShopWrite sends the receipt fields to be checked and calls PurchaseCheck2 with the
        // result.
        shopWrite.checkSendAndroid(checkProduct, intID, orderId, packageName, productId, signature, json, PurchaseCheck2);
    }


    void PurchaseCheck1_IOS(PurchaseEventArgs e, string Payload)
    {
        Product checkProduct = e.purchasedProduct;
        string productID = checkProduct.definition.id;
        int intID = ProductIDDict_StrIDintID[productID];
        string inftransactionId = Payload;

        // The payload is sent as the transaction id.
        shopWrite.checkSend(checkProduct, intID, inftransactionId, PurchaseCheck2);
    }


    void PurchaseCheck2(Product checkProduct, int ch)
    {
        string productID = checkProduct.definition.id;

        // Only 1 counts as success; any other value goes to Buy_Cheat.
        if(ch == 1)
        {
            PurchaseCheck2_Success(checkProduct);
        }
        else
        {
            PurchaseCheck2_Cheat(checkProduct);
        }
    }









    void PurchaseCheck2_Success(Product checkProduct)
    {
        mediator.Buy_Success(checkProduct);
    }

    void PurchaseCheck2_Cheat(Product checkProduct)
    {
        mediator.Buy_Cheat(checkProduct);
    }





    public void PurchaseEnd(Product checkProduct)
    {
        if(checkProduct != null)
        {
            // Tells the store the consumable has been processed, which closes the Pending result
            // that ProcessPurchase returned.
            Controller.ConfirmPendingPurchase(checkProduct);
            checkProduct = null;
        }
    }


    // 各プラットフォームごとのレシート情報のJsonClass
    private class AndroidReceipt {
        /// <summary>
        /// JsonUtility fills fields by name, so these names must match the keys in the receipt
        /// json.
        /// </summary>
        public string orderId;
        public string packageName;
        public string productId;
        public string purchaseTime;
        public string purchaseState;
    }
}
