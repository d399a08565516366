// Stand-in for Heyzap's banner: prints the banner shown at its position and its removal.
using System;

namespace Heyzap
{
    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";

        public string Position = POSITION_BOTTOM;
    }

    public static class HZBannerAd
    {
        static bool _shown;

        public static void ShowWithOptions(HZBannerShowOptions showOptions)
        {
            string position = showOptions != null ? showOptions.Position : HZBannerShowOptions.POSITION_BOTTOM;
            _shown = true;
            // Heyzap's ShowWithOptions displays a real banner ad; this stub only prints the
            // position.
            Console.WriteLine("[ads] banner shown at " + position);
        }

        public static void Destroy()
        {
            if (_shown)
                Console.WriteLine("[ads] banner removed");
            _shown = false;
        }
    }
}
