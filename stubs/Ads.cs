// Stand-ins for the ad and payment SDKs (services, not rebuilt), none of which reaches a network:
// Adunion4Unity (payments and the banner), Appodeal (the interstitial) and Chartboost.
using System.Collections.Generic;
using UnityEngine;

// Logs what it is asked. Pay answers unpaid: it never reports a payment.
public class Adunion4Unity
{
    public static readonly Adunion4Unity Instance = new Adunion4Unity();

    public void Pay(int id, string sku)
    {
        Debug.Log("Adunion4Unity.Pay: " + id + " " + sku);
    }

    public void ShowBanner(string position)
    {
        Debug.Log("Adunion4Unity.ShowBanner: " + position);
    }

    public void CloseBanner()
    {
        Debug.Log("Adunion4Unity.CloseBanner");
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoClosed(bool finished);
    }
}

namespace AppodealAds.Unity.Api
{
    // An ad type counts as loaded only once cache is called for it; show uses it up.
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;

        static readonly HashSet<int> loaded = new HashSet<int>();

        public static void cache(int adType)
        {
            loaded.Add(adType);
        }

        public static bool isLoaded(int adType)
        {
            return loaded.Contains(adType);
        }

        public static void show(int adType)
        {
            Debug.Log("Appodeal.show: " + adType + (loaded.Remove(adType) ? "" : " is not loaded"));
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    // No ad network is reached, so no interstitial is ever cached.
    public static class Chartboost
    {
        public static bool hasInterstitial(CBLocation location)
        {
            return false;
        }
    }
}
