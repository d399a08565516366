/*
 * Subscribes to store events once in Start and then reacts to them. When the store finishes
 * initializing, it fetches a promotion if the no-ads item is not owned, or hides the IAP buttons
 * if it is. A purchase hides the buttons and tells AdsController to stop ads, and a failed restore
 * shows a localized message. NoAds and RestoreTransactions are the calls the UI makes.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;

public static class IAPController
{
    /// <summary>
    /// Read from the store inventory balance, so this is true once at least one no-ads item is
    /// held.
    /// </summary>
    public static bool NoAdsPurchased { get { return StoreInventory.GetItemBalance(StoreAssets.NO_ADS.ItemId) > 0; } }

    #region Unity lifecycle methods
    public static void Start()
    {
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;

        // Handlers are attached before initialization, so they are in place when the initialized
        // event arrives.
        SoomlaStore.Initialize(new StoreAssets());
    }
    #endregion

    #region Event Handlers
    /**
     * This event will be called whenever SoomlaStore is initialized.
     * Good idea to start using SoomlaStore here.
     */
    private static void OnSoomlaStoreInitialized()
    {
        Debug.Log("[OnSoomlaStoreInitialized]  NoAdsPurchased::" + NoAdsPurchased);
        if (!NoAdsPurchased)
        {
            KetchappPromo.FetchKetchappSquare();
        }
        else
        {
            MonoSingleton<GUIController>.Instance.HideIAPButtons();
        }
    }

    private static void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        // Any market purchase runs the no-ads response; the purchased item is not inspected.
        MonoSingleton<GUIController>.Instance.HideIAPButtons();
        MonoSingleton<AdsController>.Instance.OnNoAds();
    }

    private static void OnRestoreTransactionsFinished(bool state)
    {
        if (!state)
          MonoSingleton<NativeAndroid>.Instance.OpenMessage("RESTORE_PURSHASE_NO_EFFECT");
    }

    #endregion

    #region Methods
    public static void NoAds()
    {
        StoreInventory.BuyItem(StoreAssets.NO_ADS.ItemId);
    }

    public static void RestoreTransactions()
    {
        // Skips the request when the store reports that transactions were already restored.
        if (!SoomlaStore.TransactionsAlreadyRestored()) 
        {
         	SoomlaStore.RestoreTransactions();
        }
    }
    #endregion

}
