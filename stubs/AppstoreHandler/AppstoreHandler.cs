// Stand-in for the in-app store page plug-in: prints the store page it would open.
using System;

public class AppstoreHandler : MonoSingleton<AppstoreHandler>
{
    public void openAppInStore(string appId)
    {
        Console.WriteLine("[store] opened store page of app " + appId);
    }
}
