// Stand-in for Heyzap's rewarded video: Fetch makes one ready, Show prints it and reports its states (complete unless ADS_VIDEO_INCOMPLETE=1).
using System;

namespace Heyzap
{
    public static class HZIncentivizedAd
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
        /// When ready: "show", the result ("incentivized_result_complete", or
        /// "incentivized_result_incomplete" when ADS_VIDEO_INCOMPLETE is "1"), then "hide"; the
        /// video is used up. Otherwise "failed".
        /// </summary>
        public static void Show()
        {
            if (!_ready)
            {
                Report("failed");
                return;
            }
            _ready = false;
            bool complete = Environment.GetEnvironmentVariable("ADS_VIDEO_INCOMPLETE") != "1";
            Console.WriteLine("[ads] rewarded video shown, " + (complete ? "watched to the end" : "closed early"));
            Report("show");
            Report(complete ? "incentivized_result_complete" : "incentivized_result_incomplete");
            Report("hide");
        }

        static void Report(string adState)
        {
            if (_listener != null)
                _listener(adState, "default");
        }
    }
}
