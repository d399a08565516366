// Stand-in for the iOS native plug-in's IOSNativeUtility: the App Store rating page, printed.
using System;

public class IOSNativeUtility
{
    public static void RedirectToAppStoreRatingPage(string appId)
    {
        Console.WriteLine("[store] opened rating page of app " + appId);
    }
}
