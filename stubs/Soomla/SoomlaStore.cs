// Stand-in for Soomla's SoomlaStore: keeps the game's goods; restoring never finds a purchase.
using System;

namespace Soomla.Store
{
    public static class SoomlaStore
    {
        static PurchasableVirtualItem[] _goods = new PurchasableVirtualItem[0];

        /// <summary>
        /// Keeps the goods and raises OnSoomlaStoreInitialized. Balances are left as they are.
        /// </summary>
        public static void Initialize(IStoreAssets storeAssets)
        {
            _goods = storeAssets.GetGoods();
            StoreEvents.RaiseSoomlaStoreInitialized();
        }

        public static bool TransactionsAlreadyRestored()
        {
            return false;
        }

        /// <summary>
        /// Finishes at once with nothing restored: OnRestoreTransactionsFinished(false).
        /// </summary>
        public static void RestoreTransactions()
        {
            Console.WriteLine("[billing] restore purchases: nothing to restore");
            StoreEvents.RaiseRestoreTransactionsFinished(false);
        }

        internal static PurchasableVirtualItem GetGood(string itemId)
        {
            for (int i = 0; i < _goods.Length; i++)
            {
                if (_goods[i] != null && _goods[i].ItemId == itemId)
                    return _goods[i];
            }
            return null;
        }
    }
}
