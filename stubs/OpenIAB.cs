// Stand-in for the OpenIAB billing plug-in, which can't be had here: only the members that
// InAppManager calls. It is a store that answers unpaid: a purchase fails unless a test's own call
// sets paying.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public enum OptionsVerifyMode { VERIFY_EVERYTHING }

    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public record Purchase(string Sku);

    public class Inventory
    {
        private readonly Dictionary<string, Purchase> purchases;

        public Inventory(Dictionary<string, Purchase> purchases)
        {
            this.purchases = purchases;
        }

        public Purchase GetPurchase(string sku)
        {
            return purchases.GetValueOrDefault(sku);
        }
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class OpenIAB
    {
        // Only a test's own call sets this; the store answers unpaid otherwise.
        public static bool paying;
        private static readonly HashSet<string> mapped = new HashSet<string>();
        private static readonly Dictionary<string, Purchase> owned = new Dictionary<string, Purchase>();

        /// <summary>
        /// Ignores sku and storeName and keeps only storeSku, so purchaseProduct accepts a SKU only
        /// if it was passed as the store SKU; OpenIAB instead maps the app's SKU to each store's
        /// SKU.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
            mapped.Add(storeSku);
        }

        public static void init(Options options)
        {
            if (string.IsNullOrEmpty(options.storeKeys.GetValueOrDefault(OpenIAB_Android.STORE_GOOGLE)))
                OpenIABEventManager.billingNotSupportedEvent?.Invoke("no public key for " + OpenIAB_Android.STORE_GOOGLE);
            else
                OpenIABEventManager.billingSupportedEvent?.Invoke();
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!mapped.Contains(sku))
            {
                OpenIABEventManager.purchaseFailedEvent?.Invoke(-1, "unknown SKU " + sku);
            }
            else if (!paying)
            {
                OpenIABEventManager.purchaseFailedEvent?.Invoke(-1, "not paid: " + sku);
            }
            else
            {
                owned[sku] = new Purchase(sku);
                OpenIABEventManager.purchaseSucceededEvent?.Invoke(owned[sku]);
            }
        }

        public static void queryInventory()
        {
            OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory(new Dictionary<string, Purchase>(owned)));
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (owned.Remove(purchase.Sku))
                OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
            else
                OpenIABEventManager.consumePurchaseFailedEvent?.Invoke("not owned: " + purchase.Sku);
        }
    }
}
