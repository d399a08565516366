// Stand-in for Soomla's store-assets types: the interface the game's StoreAssets implements and the goods it declares.
namespace Soomla.Store
{
    public interface IStoreAssets
    {
    }

    public abstract class PurchaseType
    {
    }

    /// <summary>
    /// Bought through the platform's market for real money.
    /// </summary>
    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price)
        {
        }
    }

    public abstract class PurchasableVirtualItem
    {
        public string ItemId { get; private set; }

        protected PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
        }
    }

    /// <summary>
    /// A good bought once and kept for ever (such as ad removal).
    /// </summary>
    public class LifetimeVG : PurchasableVirtualItem
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(itemId)
        {
        }
    }
}
