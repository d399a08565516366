// Stand-in for Soomla's StoreInventory: billing always answers unpaid; balances are only read here.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreInventory
    {
        // Nothing public writes this: only a test may give an item a balance (by reflection).
        static Dictionary<string, int> _balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            int balance;
            if (_balances.TryGetValue(itemId, out balance))
                return balance;
            return 0;
        }

        /// <summary>
        /// The store never takes payment here: nothing is bought and no event is raised.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            Console.WriteLine("[billing] purchase of " + itemId + " was not completed");
        }
    }
}
