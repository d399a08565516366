// Stand-in for Heyzap's rewarded video: one video fetched, shown and reported as HZAd does, watched to the end unless
// ADS_VIDEO_INCOMPLETE=1.
using System;

namespace Heyzap
{
    public static class HZIncentivizedAd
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

        public static bool IsAvailable()
        {
            return _ad.IsAvailable();
        }

        /// <summary>
        /// Reports "incentivized_result_complete", or "incentivized_result_incomplete" when ADS_VIDEO_INCOMPLETE is "1",
        /// between "show" and "hide".
        /// </summary>
        public static void Show()
        {
            bool complete = Environment.GetEnvironmentVariable("ADS_VIDEO_INCOMPLETE") != "1";
            _ad.Show("[ads] rewarded video shown, " + (complete ? "watched to the end" : "closed early"),
                complete ? "incentivized_result_complete" : "incentivized_result_incomplete");
        }
    }
}
