// Stand-in for the publisher's promo-square plug-in: prints the square shown, removed or fetched.
using System;
using System.Globalization;

public static class KetchappPromo
{
    public static void ShowKetchappSquare(float x, float y)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[promo] square shown at ({0}, {1})", x, y));
    }

    public static void RemoveKetchappSquare()
    {
        Console.WriteLine("[promo] square removed");
    }

    public static void FetchKetchappSquare()
    {
        Console.WriteLine("[promo] square fetched");
    }
}
