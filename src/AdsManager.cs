/*
 * Runs in-app billing through OpenIAB and ad display for a Unity game as one object that persists
 * across scene loads. Awake keeps the first instance and destroys later copies, OnEnable and
 * OnDisable attach and detach the billing event handlers, and Start maps the SKUs and then
 * initializes OpenIAB once. Purchases and banners go through Adunion4Unity, and purchase success
 * is routed back through AdPayCallback to purchaseSucceededEvent. Inventory queries store the last
 * non-null result in _inventory, which ConsumeProduct reads. Interstitials go through Appodeal
 * unless the RemoveAds preference is "true", and many ad and game-event hooks have empty bodies.
 */
using OnePF;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



/*********************************
 *  he services used in this demo
 *  * appodeal
 *  * chartboost
*********************************/

public partial class AdsManager : MonoBehaviour, AppodealAds.Unity.Common.IRewardedVideoAdListener, AdsPlacement
{
    [Header("Appodeal ID")]
    public string appkey;

    [Header("Chartboost IDs")]
    public string AppID;
    public string AppSignature;

    /// <summary>
    /// Public key passed by InitializeOpenIAB as the store key for Google, Yandex and SlideMe
    /// alike.
    /// </summary>
    [Header("Base64 key")]
    public string base64Key;

    /// <summary>
    /// Start maps each SKU to the identical name for the Google store before billing is
    /// initialized.
    /// </summary>
    [Header("InApps SKUs")]
    public string[] skus;

    [HideInInspector]
    public int rewardAmount;
    [HideInInspector]
    public string rewardAmountType = "rewardType";

    public delegate void OnPurchaseSucceed(string sku);
    public delegate void OnRewardedVideo(int _valueOfReward, string _rewardAmountType);

    OnPurchaseSucceed onPurchaseSucceed;

    OnRewardedVideo onRewardedVideo;

    protected static AdsManager _instance = null;

    /// <summary>
    /// Finds an AdsManager in the scene on first access and caches it, so it returns null while
    /// none is loaded.
    /// </summary>
    public static AdsManager Instance {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
            }

            return _instance;
        }
    }
    /// <summary>
    /// Set by Start right after InitializeOpenIAB and also by billingSupportedEvent, so Start never
    /// initializes twice on the same instance.
    /// </summary>
    bool _isInitialized;
    /// <summary>
    /// Null until a successful inventory query arrives, and ConsumeProduct does nothing while it is
    /// null.
    /// </summary>
    Inventory _inventory;
    //====================================FUNCTIONS=================================
    #region functions
    static bool ObjCreated = false;
    /// <summary>
    /// ObjCreated is static, so it outlives scene changes: the first instance is kept and every
    /// later one destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (!ObjCreated)
        {
            DontDestroyOnLoad(gameObject);
            ObjCreated = true;
        }
        else
            Destroy(this.gameObject);
    }

    /// <summary>
    /// The OpenIAB events are static, so every handler added here must be removed in OnDisable or
    /// it would stay attached after this object is gone.
    /// </summary>
    void OnEnable()
    {
        // Listen to all events for illustration purposes
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        // Remove all event handlers
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void Start()
    {
        for (int i = 0; i < skus.Length; i++)
            OpenIAB.mapSku(skus[i], OpenIAB_Android.STORE_GOOGLE, skus[i]);

        if (!_isInitialized)
        {
            InitializeOpenIAB();
            _isInitialized = true;
        }
    }

    /// <summary>
    /// Inventory checking is off, with 60000 ms (60 s) for inventory and 10000 ms (10 s) for store
    /// discovery. Only the Google store is preferred and available, even though keys are also
    /// registered for Yandex and SlideMe.
    /// </summary>
    void InitializeOpenIAB()
    {
        string key_play = base64Key;
        string key_yandex = base64Key;
        string key_slideme = base64Key;

        var options = new Options();
        options.checkInventoryTimeoutMs = 60000;
        options.discoveryTimeoutMs = 10000;
        options.checkInventory = false;
        options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
        options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        options.availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        options.storeKeys = new Dictionary<string, string> {
            { OpenIAB_Android.STORE_GOOGLE, key_play },
            { OpenIAB_Android.STORE_YANDEX, key_yandex },
            { OpenIAB_Android.STORE_SLIDEME, key_slideme }
        };
        options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
        OpenIAB.init(options);
    }
    /// <summary>
    /// Payment starts through Adunion4Unity with the id and SKU, and purchaseSucceededEvent is
    /// registered with AdPayCallback as the success callback.
    /// </summary>
    public void PurchaseProduct(string sku, int id)
    {
        Debug.LogError("*** purchase");
        
        Adunion4Unity.Instance.Pay(id, sku);
        AdPayCallback.Instance.SetCallback(AdsManager._instance.purchaseSucceededEvent);
    }

    /// <summary>
    /// Only acts when an earlier query stored an inventory holding this SKU, and otherwise returns
    /// without any signal.
    /// </summary>
    public void ConsumeProduct(string sku)
    {
        if (_inventory != null && _inventory.HasPurchase(sku))
            OpenIAB.consumeProduct(_inventory.GetPurchase(sku));
    }

    /// <summary>
    /// Results come back asynchronously through queryInventorySucceededEvent or
    /// queryInventoryFailedEvent, not as a return value.
    /// </summary>
    public void QueryInventory(string sku)
    {
        OpenIAB.queryInventory(new[] { sku });
    }
    //displays your default banner
    public void ShowBanner()
    {
        Adunion4Unity.Instance.ShowBanner("8");

        Debug.LogError("***BannerLocation");
    }
    //Hides your current default banner
    public void HideBanner()
    {
         Adunion4Unity.Instance.CloseBanner();
    }

    void ShowInterstitial()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so the ad is allowed
        // unless the value is exactly "true".
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        // Shows only an interstitial that is already loaded, and nothing is queued when none is.
        if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL))
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
    }

    /// <summary>
    /// Returns true without asking any ad network.
    /// </summary>
    public bool HasRewardedVideo()
    {
        return true;
    }


    /// <summary>
    /// Rewarded-video listener callbacks have empty bodies, so no reward delegate is invoked from
    /// them.
    /// </summary>
    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoClosed(bool Finished)
    {
    }




    #region Chartboost
    void StartChartboost()
    {
    }

    private void Chartboost_didCloseInterstitial(ChartboostSDK.CBLocation obj)
    {
    }


    void ShowChartBoost_Interstitial()
    {
    }

    /// <summary>
    /// Checks only the default Chartboost location.
    /// </summary>
    bool HasChartBoostInterstitial()
    {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            return true;
        return false;
    }

    /// <summary>
    /// Ends on its first step without doing any work.
    /// </summary>
    IEnumerator ChartboostCoroutine()
    {
        yield break;
    }
    #endregion

    #region custom ads priorities
    /// <summary>
    /// The priority strategies have empty bodies.
    /// </summary>
    void SpecialAds_AppodealPriority()
    {
    }

    void SpecialAds_ChartboostPriority()
    {
    }

    void SpecialAds_RandomPriority()
    {
    }

    #endregion

    #region billing
    void billingSupportedEvent()
    {
        _isInitialized = true;
        Debug.Log("billingSupportedEvent");
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    /// <summary>
    /// A null inventory is ignored, so the previously stored one stays in use.
    /// </summary>
    void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
        if (inventory != null)
        {
            _inventory = inventory;
        }
    }

    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }

    /// <summary>
    /// Only logs the purchase; this is also the callback handed to AdPayCallback by
    /// PurchaseProduct.
    /// </summary>
    void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
    }

    void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
    }

    void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }


    #endregion



    /// <summary>
    /// The AdsPlacement game-event hooks below all have empty bodies.
    /// </summary>
    public void OnGamePause()
    {

    }

    public void OnGameComplete()
    {

    }

    public void OnGameFail()
    {
       
    }

    public void OnMoreGames()
    {

     
    }

    public void OnSettings()
    {

    }

    public void OnReplayButton()
    {

    }

    public void OnMainMenuButton()
    {

    }

    public void OnNextButton()
    {

    }

    public void OnLoadingGameplay()
    {

    }

    public void OnExit()
    {
    }

    #endregion
}
