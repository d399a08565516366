// Stand-in for the Android native plug-in's share sheet: prints the caption, the text and the image size.
using System;
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
    {
        string image = texture != null ? "image " + texture.width + "x" + texture.height : "no image";
        Console.WriteLine("[share] " + caption + ": \"" + message + "\" with " + image);
    }
}
