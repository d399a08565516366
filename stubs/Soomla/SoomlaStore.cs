// Stand-in for Soomla's SoomlaStore: initializes at once; restoring never finds a purchase.
using System;

namespace Soomla.Store
{
    public static class SoomlaStore
    {
        /// <summary>
        /// Raises OnSoomlaStoreInitialized. Balances are left as they are.
        /// </summary>
        public static void Initialize(IStoreAssets storeAssets)
        {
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
    }
}
