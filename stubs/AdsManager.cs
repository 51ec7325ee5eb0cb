// Stand-in for the ad service: no ad is fetched or shown; each call prints the ad that would show.
using System;

public class AdsManager
{
    static readonly AdsManager shared = new AdsManager();

    public static AdsManager SharedObject() => shared;

    public void ShowBanner() => Console.WriteLine("ad: banner");
    public void ShowAdmobInterstitial() => Console.WriteLine("ad: AdMob interstitial");
    public void ShowHeyzapInterstitial() => Console.WriteLine("ad: Heyzap interstitial");
}
