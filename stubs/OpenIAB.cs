// Stand-in for the OpenIAB plugin and the app stores behind it (a billing service, not rebuilt):
// no store is reached, and the store owns nothing unless a test's own call puts a SKU in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "google";
        public const string STORE_YANDEX = "yandex";
        public const string STORE_SLIDEME = "slideme";
    }

    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public class Purchase
    {
        public readonly string sku;

        public Purchase(string sku)
        {
            this.sku = sku;
        }

        public override string ToString()
        {
            return "Purchase " + sku;
        }
    }

    public class Inventory
    {
        readonly List<Purchase> purchases;

        public Inventory(IEnumerable<Purchase> purchases)
        {
            this.purchases = purchases.ToList();
        }

        public bool HasPurchase(string sku)
        {
            return GetPurchase(sku) != null;
        }

        public Purchase GetPurchase(string sku)
        {
            return purchases.Find(purchase => purchase.sku == sku);
        }
    }

    public static class OpenIAB
    {
        // The SKUs the store owns, the options init was given, and each (sku, store) mapping.
        public static readonly HashSet<string> ownedSkus = new HashSet<string>();
        public static Options options;
        public static readonly Dictionary<(string, string), string> skuMap = new Dictionary<(string, string), string>();

        public static void mapSku(string sku, string storeName, string storeSku)
        {
            skuMap[(sku, storeName)] = storeSku;
        }

        public static void init(Options options)
        {
            OpenIAB.options = options;
            // The billing-supported event is raised here at once, inside init; the real plugin
            // raises billing events later, when a store answers.
            OpenIABEventManager.billingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            // Only requested SKUs that are in ownedSkus go into the inventory, and success is
            // raised at once; the real plugin asks a store and can also raise
            // queryInventoryFailedEvent.
            var inventory = new Inventory(skus.Where(ownedSkus.Contains).Select(sku => new Purchase(sku)));
            OpenIABEventManager.queryInventorySucceeded(inventory);
        }

        public static void consumeProduct(Purchase purchase)
        {
            // Consuming just removes the SKU from ownedSkus, and the result is raised during the
            // call; the real plugin waits for the store's answer.
            if (ownedSkus.Remove(purchase.sku))
                OpenIABEventManager.consumePurchaseSucceeded(purchase);
            else
                OpenIABEventManager.consumePurchaseFailed(purchase + " is not owned");
        }
    }

    public static class OpenIABEventManager
    {
#pragma warning disable CS0067 // raised only by a store, which this stand-in never reaches
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

        internal static void billingSupported()
        {
            billingSupportedEvent?.Invoke();
        }

        internal static void queryInventorySucceeded(Inventory inventory)
        {
            queryInventorySucceededEvent?.Invoke(inventory);
        }

        internal static void consumePurchaseSucceeded(Purchase purchase)
        {
            consumePurchaseSucceededEvent?.Invoke(purchase);
        }

        internal static void consumePurchaseFailed(string error)
        {
            consumePurchaseFailedEvent?.Invoke(error);
        }
    }
}
