// Stand-in for Heyzap's HeyzapAds: the SDK start and the mediation test suite, printed.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags)
        {
            Console.WriteLine("[ads] started, publisher " + publisherId);
        }

        public static void ShowMediationTestSuite()
        {
            Console.WriteLine("[ads] mediation test suite shown");
        }
    }
}
