// Stand-in for the iOS native plug-in's SharedApplication: no app scheme is handled here; opening a URL is printed.
namespace SA.IOSNative.System
{
    public static class SharedApplication
    {
        public static bool CheckUrl(string url)
        {
            return false;
        }

        public static void OpenUrl(string url)
        {
            global::System.Console.WriteLine("[url] opened " + url);
        }
    }
}
