/*
 * Stand-in for the AppLovin banner ad service (no ad is fetched or shown): it keeps the banner's
 * state and prints one line for each change.
 */
using System;

public static class AppLovin
{
    internal static bool bannerShown;
    internal static int bannerWidth;

    internal static void Reset() => bannerShown = false;

    public static void ShowAd()
    {
        bannerShown = true;
        Console.WriteLine("AppLovin: banner shown");
    }

    public static void SetAdWidth(int width)
    {
        bannerWidth = width;
        Console.WriteLine("AppLovin: banner width " + width);
    }

    public static void HideAd()
    {
        bannerShown = false;
        Console.WriteLine("AppLovin: banner hidden");
    }
}
