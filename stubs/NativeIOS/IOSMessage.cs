// Stand-in for the iOS native plug-in's message box: prints the title and text.
using System;

public class IOSMessage
{
    public static IOSMessage Create(string title, string message)
    {
        Console.WriteLine("[message] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message);
        return new IOSMessage();
    }
}
