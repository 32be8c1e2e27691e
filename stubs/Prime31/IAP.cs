// Stand-in for the Prime31 "IAP Combo" plug-in (in-app billing for iOS/Android): the static IAP
// facade, the product record it returns and its Utils.logObject helper. Only what src/ calls.
// Billing answers UNPAID: every purchase reports failure unless a test's own call has set
// IAP.TestPurchasesSucceed. Product listings are not payments and are always answered.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    /// <summary>One store product as reported by requestProductData.</summary>
    public class IAPProduct
    {
        public string productId;
        public string title;
        public string price;
        public string description;
        public string currencySymbol;
        public string currencyCode;

        public override string ToString()
        {
            return string.Format("<IAPProduct> productId: {0}, title: {1}, price: {2}, description: {3}",
                productId, title, price, description);
        }
    }

    /// <summary>Static billing facade. No store is reachable here: purchases are unpaid.</summary>
    public static class IAP
    {
        /// <summary>
        /// When false (the default) every purchase reports failure. Only a test's own call may set
        /// this; nothing in the game or the host may set it.
        /// </summary>
        public static bool TestPurchasesSucceed = false;

        /// <summary>Placeholder price shown for every listed product.</summary>
        public const string PlaceholderPrice = "0.00";

        private static bool initialized;
        private static readonly List<string> ownedNonConsumables = new List<string>();

        public static void init(string androidPublicKey)
        {
            initialized = true;
            Debug.Log("IAP: init");
        }

        /// <summary>
        /// Answers with one product per requested id (the Android SKUs on this platform, falling
        /// back to the iOS ids): title = id, price a placeholder. The callback runs at once.
        /// </summary>
        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus,
            Action<List<IAPProduct>> completionHandler)
        {
            string[] ids = androidSkus ?? iosProductIdentifiers ?? new string[0];
            var products = new List<IAPProduct>();
            foreach (string id in ids)
            {
                if (id == null)
                    continue;
                products.Add(new IAPProduct
                {
                    productId = id,
                    title = id,
                    price = PlaceholderPrice,
                    description = id,
                    currencySymbol = "$",
                    currencyCode = "USD"
                });
            }
            Debug.Log("IAP: requestProductData " + products.Count + " products" + (initialized ? "" : " (before init)"));
            if (completionHandler != null)
                completionHandler(products);
        }

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completion)
        {
            Purchase(productId, false, completion);
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completion)
        {
            Purchase(productId, true, completion);
        }

        /// <summary>
        /// Reports, one call per product id, the non-consumables bought successfully in this process
        /// (none while billing is unpaid).
        /// </summary>
        public static void restoreCompletedTransactions(Action<string> completionHandler)
        {
            Debug.Log("IAP: restoreCompletedTransactions (" + ownedNonConsumables.Count + " owned)");
            if (completionHandler == null)
                return;
            foreach (string id in ownedNonConsumables.ToArray())
                completionHandler(id);
        }

        private static void Purchase(string productId, bool nonConsumable, Action<bool, string> completion)
        {
            bool paid = TestPurchasesSucceed;
            string error = paid ? null : "billing unavailable: purchase not paid";
            if (paid && nonConsumable && productId != null && !ownedNonConsumables.Contains(productId))
                ownedNonConsumables.Add(productId);
            Debug.Log("IAP: purchase " + productId + (nonConsumable ? " (non-consumable)" : " (consumable)")
                + " -> " + (paid ? "paid" : "failed: " + error));
            if (completion != null)
                completion(paid, error);
        }
    }

    /// <summary>Prime31's debug helper.</summary>
    public static class Utils
    {
        /// <summary>Writes the object to the log.</summary>
        public static void logObject(object obj)
        {
            Debug.Log(obj);
        }
    }
}
