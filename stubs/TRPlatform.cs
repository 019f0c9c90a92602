// Stand-in for the maker's SDK (its ad, analytics and billing services are not rebuilt): each
// call prints what a player would notice. Remote switches come from the setting TR_SWITCHES, a
// video is always ready and watched to the end, and billing always answers unpaid.
using System;
using System.Linq;

public static class TRPlatform
{
    public static Action FinishWatchVideo;

    public static bool getSwichState(string name) =>
        (Environment.GetEnvironmentVariable("TR_SWITCHES") ?? "").Split(',').Contains(name);

    public static bool HasRewardAd(string page) => true;

    public static void ShowRewardAd(string page)
    {
        Console.WriteLine("ad: rewarded video " + page);
        FinishWatchVideo?.Invoke();
    }

    public static void cleanFinishWatchVideo() => FinishWatchVideo = null;

    public static void ShowStartCustomNativeAd() => Console.WriteLine("ad: start native ad");

    public static void ShowInterstitial(string page) => Console.WriteLine("ad: interstitial " + page);

    public static void CustomEventPopup(EventId id, EventKey key) => Console.WriteLine("event: " + id + " " + key);

    public static void StatisticsCustomEvent(string name) => Console.WriteLine("event: " + name);

    public static void onPlayerlevel(int level) => Console.WriteLine("event: player level " + level);

    public static void PurchaseItem(string item)
    {
        Console.WriteLine("purchase: " + item);
        Console.WriteLine("purchase answer: unpaid");
    }

    public static void ShowCannotPay() => Console.WriteLine("pay: cannot pay");
}

public static class ADPlatform
{
    public const string PAGE_DOUBLE = "PAGE_DOUBLE";
    public const string PAGE_SIGNIN = "PAGE_SIGNIN";
    public const string PAGE_NOACTION = "PAGE_NOACTION";
}

public enum EventId { popup_signin }

public enum EventKey { click }
