/*
 * Implements IStoreListener by passing Unity IAP callbacks to UnityIAP_RunFunc: a successful
 * initialization goes to InitializeComp, a failed purchase to PurchaseFailed and a delivered
 * purchase to PurchaseCheck1. Initialization failures are switched on by reason, and no case takes
 * any action.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityIAP_StoreListener : IStoreListener
{
    private UnityIAP_RunFunc runFunc;

    public UnityIAP_StoreListener(UnityIAP_RunFunc runFunc)
    {
        this.runFunc = runFunc;
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions){
        runFunc.InitializeComp(controller, extensions);
    }




    public void OnInitializeFailed(InitializationFailureReason error){
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                break;
        }
    }


    public void OnPurchaseFailed(Product item, PurchaseFailureReason r){
        runFunc.PurchaseFailed(r);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e){

        
        // Returning Pending keeps the transaction open until PurchaseEnd confirms it; the store
        // delivers unconfirmed purchases again on a later launch.
        runFunc.PurchaseCheck1(e);

        //再度来て
        return PurchaseProcessingResult.Pending;

    }

}
