// Stand-in for the Android native plug-in's message box: prints the title and text.
using System;

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Console.WriteLine("[message] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message);
        return new AndroidMessage();
    }
}
