// Stand-in for the iOS native plug-in's share sheet: prints the text and the image size.
using System;
using UnityEngine;

public class IOSSocialManager : SA.Common.Pattern.Singleton<IOSSocialManager>
{
    public void ShareMedia(string text, Texture2D texture)
    {
        string image = texture != null ? "image " + texture.width + "x" + texture.height : "no image";
        Console.WriteLine("[share] \"" + text + "\" with " + image);
    }
}
