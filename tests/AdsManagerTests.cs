/*
 * Tests AdsManager by calling it and the OpenIAB, Appodeal, PlayerPrefs and payment classes
 * directly, then reading what was written to the console. Each test's constructor redirects the
 * console into that test's own StringWriter. A line that starts with an event name is counted as
 * proof that AdsManager handled that event. One AdsManager, made in the static constructor, serves
 * every test. Static state such as OpenIAB.ownedSkus, Appodeal's loaded set and PlayerPrefs
 * carries over from test to test.
 */
using AppodealAds.Unity.Api;
using OnePF;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsManagerTests
{
    // Awake's flag is never reset, so the first AdsManager created is the only one that stays:
    // every test shares it.
    static readonly AdsManager manager;
    /// <summary>
    /// xUnit creates a new instance for each test, so each test's Debug.Log output lands in its own
    /// writer.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    static AdsManagerTests()
    {
        manager = new GameObject().AddComponent<AdsManager>();
        manager.base64Key = "key";
        manager.skus = new[] { "coins", "no_ads" };
    }

    public AdsManagerTests()
    {
        System.Console.SetOut(log);
    }

    string[] Lines()
    {
        // Empty entries are dropped, such as the one after the final newline, so an empty log
        // gives an empty array.
        return log.ToString().Split(System.Environment.NewLine).Where(line => line != "").ToArray();
    }

    int Count(string start)
    {
        return Lines().Count(line => line.StartsWith(start));
    }

    [Fact]
    public void InstanceFindsTheAdsManagerInTheScene()
    {
        Assert.Same(manager, AdsManager.Instance);
    }

    [Fact]
    public void LaterCopyDestroysItselfAndOnlyTheFirstHandlesEvents()
    {
        // If this copy also handled events, one unowned consume would log two failure lines; the
        // count of 1 shows that only manager reacts.
        new GameObject().AddComponent<AdsManager>();
        OpenIAB.consumeProduct(new Purchase("unowned"));

        Assert.Same(manager, AdsManager.Instance);
        Assert.Equal(1, Count("consumePurchaseFailedEvent"));
    }

    [Fact]
    public void StartMapsEachSkuToGoogleAndInitsOnce()
    {
        // Start is sent twice on purpose. Each init raises billingSupported during the call, so a
        // single billingSupportedEvent line means the second Start did not init again.
        manager.gameObject.SendMessage("Start");
        manager.gameObject.SendMessage("Start");

        foreach (var sku in manager.skus)
            Assert.Equal(sku, OpenIAB.skuMap[(sku, OpenIAB_Android.STORE_GOOGLE)]);
        Assert.Equal(1, Count("billingSupportedEvent"));
        var google = new[] { OpenIAB_Android.STORE_GOOGLE };
        Assert.Equal(google, OpenIAB.options.availableStoreNames);
        Assert.Equal(google, OpenIAB.options.prefferedStoreNames);
        // The one base64Key is expected for all three stores, although only google is listed as
        // available and preferred.
        var keys = new Dictionary<string, string> {
            { OpenIAB_Android.STORE_GOOGLE, "key" },
            { OpenIAB_Android.STORE_YANDEX, "key" },
            { OpenIAB_Android.STORE_SLIDEME, "key" }
        };
        Assert.Equal(keys, OpenIAB.options.storeKeys);
        Assert.False(OpenIAB.options.checkInventory);
    }

    [Fact]
    public void PurchaseIsLoggedOnlyOnceThePaymentIsReportedPaid()
    {
        // Exactly one line, the Pay call with id 7, shows that nothing about the purchase is
        // logged before the payment is reported paid.
        AdsManager.Instance.PurchaseProduct("coins", 7);
        Assert.Equal(new[] { "Adunion4Unity.Pay: 7 coins" }, Lines());

        AdPayCallback.Instance.OnPaySucceeded("coins");
        Assert.Equal("purchaseSucceededEvent: Purchase coins", Lines().Last());
    }

    [Fact]
    public void ConsumeProductConsumesOnlyWhatTheLastQueryFound()
    {
        OpenIAB.ownedSkus.Add("coins");
        OpenIAB.ownedSkus.Add("no_ads");
        // No query has run yet, so this consume leaves coins owned.
        AdsManager.Instance.ConsumeProduct("coins");
        Assert.Contains("coins", OpenIAB.ownedSkus);

        // queryInventory raises its success event during the call. AdsManager therefore now holds
        // an inventory with coins, which is both owned and asked for, but not no_ads.
        AdsManager.Instance.QueryInventory("coins");
        // A null inventory is also delivered straight to the non-public handler. The asserts below
        // show coins is still consumed after it.
        typeof(AdsManager).GetMethod("queryInventorySucceededEvent", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(manager, new object[] { null });
        AdsManager.Instance.ConsumeProduct("no_ads");
        AdsManager.Instance.ConsumeProduct("coins");

        Assert.Contains("no_ads", OpenIAB.ownedSkus);
        Assert.DoesNotContain("coins", OpenIAB.ownedSkus);
        Assert.Equal(1, Count("consumePurchaseSucceededEvent: Purchase coins"));
    }

    [Fact]
    public void ShowBannerShowsAt8AndHideBannerClosesIt()
    {
        // The expected log shows ShowBanner passing position 8 unchanged to Adunion4Unity.
        AdsManager.Instance.ShowBanner();
        AdsManager.Instance.HideBanner();

        Assert.Equal(new[] { "Adunion4Unity.ShowBanner: 8", "Adunion4Unity.CloseBanner" }, Lines());
    }

    [Fact]
    public void ShowInterstitialShowsOnlyALoadedInterstitial()
    {
        // Sent as a message, so it reaches ShowInterstitial even if that is not public.
        // Appodeal.show removes the type from its loaded set, so a show needs a cache call first.
        AdsManager.Instance.gameObject.SendMessage("ShowInterstitial");
        Assert.Equal(0, Count("Appodeal.show"));

        Appodeal.cache(Appodeal.INTERSTITIAL);
        AdsManager.Instance.gameObject.SendMessage("ShowInterstitial");
        Assert.Equal(new[] { "Appodeal.show: " + Appodeal.INTERSTITIAL }, Lines());
    }

    [Fact]
    public void RemoveAdsStopsTheInterstitialOnlyWhenExactlyTrue()
    {
        Appodeal.cache(Appodeal.INTERSTITIAL);
        PlayerPrefs.SetString("RemoveAds", "true");
        AdsManager.Instance.gameObject.SendMessage("ShowInterstitial");
        Assert.Equal(0, Count("Appodeal.show"));

        // The value "True" does not stop the interstitial: only the exact string "true" does.
        PlayerPrefs.SetString("RemoveAds", "True");
        AdsManager.Instance.gameObject.SendMessage("ShowInterstitial");
        Assert.Equal(new[] { "Appodeal.show: " + Appodeal.INTERSTITIAL }, Lines());
    }
}
