// Stand-in for Heyzap's interstitial: Fetch makes one ready, Show prints it and reports its states to the listener.
using System;

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener _listener;
        static bool _ready;

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            _listener = listener;
        }

        public static void Fetch()
        {
            _ready = true;
        }

        public static bool IsAvailable()
        {
            return _ready;
        }

        /// <summary>
        /// When ready: "show" then "hide", and the ad is used up. Otherwise "failed".
        /// </summary>
        public static void Show()
        {
            if (!_ready)
            {
                Report("failed");
                return;
            }
            _ready = false;
            Console.WriteLine("[ads] interstitial shown");
            Report("show");
            Report("hide");
        }

        static void Report(string adState)
        {
            if (_listener != null)
                _listener(adState, "default");
        }
    }
}
