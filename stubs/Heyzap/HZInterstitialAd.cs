// Stand-in for Heyzap's interstitial: one ad fetched, shown and reported as HZAd does.
namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static readonly HZAd _ad = new HZAd();

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            _ad.Listener = listener.Invoke;
        }

        public static void Fetch()
        {
            _ad.Fetch();
        }

        public static void Show()
        {
            _ad.Show("[ads] interstitial shown");
        }
    }
}
