// Stand-in for EasyMobile's in-app purchasing (EasyMobile.InAppPurchasing), a billing stand-in that
// answers unpaid: no store is reached, so a purchase fails on a later frame with
// PurchasingUnavailable (PurchaseFailed, then PurchaseFailedWithReason), nothing is owned, and a
// restore restores nothing (RestoreCompleted with no product). Prints one "[iap] ..." line per result.
// Test switch (a test's own call only; no start, setting, date or key reaches it):
//   InAppPurchasing.PayNextPurchaseForTest();  the next Purchase completes on a later frame
//     (PurchaseCompleted, then PurchaseCompletedWithProduct with a Google-style JSON receipt);
//     PayNextPurchaseForTest(false) takes that back.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;
        public static event Action<IAPProduct, Product> PurchaseCompletedWithProduct;
        public static event Action<IAPProduct, PurchaseFailureReason> PurchaseFailedWithReason;
        public static event Action RestoreCompleted;
        public static event Action<PurchaseFailureReason> RestoreFailedWithReason;

        static bool payNextPurchase;

        public static void PayNextPurchaseForTest(bool pay = true)
        {
            payNextPurchase = pay;
        }

        public static void Purchase(string productName)
        {
            bool paid = payNextPurchase;
            payNextPurchase = false;
            IAPProduct product = new IAPProduct(productName);
            Engine.Schedule(() =>
            {
                if (!paid)
                {
                    Console.WriteLine("[iap] purchase " + productName + " failed: " + PurchaseFailureReason.PurchasingUnavailable);
                    PurchaseFailed?.Invoke(product);
                    PurchaseFailedWithReason?.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
                    return;
                }
                Console.WriteLine("[iap] purchase " + productName + " completed");
                PurchaseCompleted?.Invoke(product);
                PurchaseCompletedWithProduct?.Invoke(product, PaidProduct(product));
            });
        }

        public static void RestorePurchases()
        {
            Engine.Schedule(() =>
            {
                Console.WriteLine("[iap] restore: nothing restored");
                RestoreCompleted?.Invoke();
            });
        }

        public static bool IsProductOwned(string productName)
        {
            return false;
        }

        // The store's record of a paid purchase, with a receipt shaped as Google Play's (unsigned).
        static Product PaidProduct(IAPProduct product)
        {
            string transactionId = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 20);
            var purchase = new Dictionary<string, string>
            {
                { "orderId", transactionId },
                { "productId", product.Id },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() },
                { "purchaseState", "0" },
                { "purchaseToken", Guid.NewGuid().ToString("N") }
            };
            var payload = new Dictionary<string, string>
            {
                { "json", JsonConvert.SerializeObject(purchase) },
                { "signature", "unsigned" }
            };
            var receipt = new Dictionary<string, string>
            {
                { "Store", "GooglePlay" },
                { "TransactionID", transactionId },
                { "Payload", JsonConvert.SerializeObject(payload) }
            };
            return new Product(new ProductDefinition(product.Id, product.Id, ProductType.Consumable),
                new ProductMetadata(product.Price, product.Name, product.Description, string.Empty, 0m),
                true, transactionId, JsonConvert.SerializeObject(receipt));
        }
    }
}
