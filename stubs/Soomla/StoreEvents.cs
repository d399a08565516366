// Stand-in for Soomla's StoreEvents: the store's events; a market purchase is never raised here.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    /// <summary>
    /// Soomla has many more store events, such as OnItemPurchased; only these three exist here.
    /// </summary>
    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static event Action<bool> OnRestoreTransactionsFinished;

        internal static void RaiseSoomlaStoreInitialized()
        {
            if (OnSoomlaStoreInitialized != null)
                OnSoomlaStoreInitialized();
        }

        internal static void RaiseRestoreTransactionsFinished(bool success)
        {
            if (OnRestoreTransactionsFinished != null)
                OnRestoreTransactionsFinished(success);
        }
    }
}
