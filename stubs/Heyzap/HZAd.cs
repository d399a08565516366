// Stand-in shared by Heyzap's interstitial and rewarded video: Fetch makes one ad ready, Show prints it and reports its
// states to the display listener.
using System;

namespace Heyzap
{
    class HZAd
    {
        public Action<string, string> Listener;

        bool _ready;

        public void Fetch()
        {
            _ready = true;
        }

        public bool IsAvailable()
        {
            return _ready;
        }

        /// <summary>
        /// When ready: prints the line, reports "show", the results, then "hide", and the ad is used up. Otherwise "failed".
        /// </summary>
        public void Show(string line, params string[] results)
        {
            if (!_ready)
            {
                Report("failed");
                return;
            }
            _ready = false;
            Console.WriteLine(line);
            Report("show");
            foreach (string result in results)
                Report(result);
            Report("hide");
        }

        void Report(string adState)
        {
            if (Listener != null)
                Listener(adState, "default");
        }
    }
}
