// Stand-in for the Android native plug-in's AndroidNativeUtility: package check (never installed here) and the rating page, printed.
using System;
using UnityEngine;

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult;

    /// <summary>
    /// Answers at once through OnPackageCheckResult: no app is installed here.
    /// </summary>
    public void CheckIsPackageInstalled(string packageName)
    {
        Console.WriteLine("[package] " + packageName + " is not installed");
        if (OnPackageCheckResult != null)
            OnPackageCheckResult(new AN_PackageCheckResult(false));
    }

    public static void OpenAppRatingPage(string url)
    {
        Console.WriteLine("[store] opened rating page " + url);
    }
}

public class AN_PackageCheckResult
{
    readonly bool _isSucceeded;

    public AN_PackageCheckResult(bool isSucceeded)
    {
        _isSucceeded = isSucceeded;
    }

    public bool IsSucceeded
    {
        get { return _isSucceeded; }
    }
}
