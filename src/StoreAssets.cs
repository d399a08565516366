using Soomla.Store;

/// <summary>
/// The goods the store offers: only NO_ADS, a lifetime item bought once.
/// </summary>
public class StoreAssets : IStoreAssets
{
    public static PurchasableVirtualItem NO_ADS = new LifetimeVG(
        "No Ads",
        "Removes the ads",
        "no_ads",
        new PurchaseWithMarket("no_ads", 0.99));
}
