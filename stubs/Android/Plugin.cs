// Stand-in for Plugin.CurrentActivity and Plugin.InAppBilling (v4 API) as far as this app calls them.
// Billing answers as for a user who has paid nothing: the products are the store's catalogue
// (store-products.json, installed next to this assembly: ID, name, description, price), purchases
// come only from a test's own Billing.SetPurchased call (none by default), and PurchaseAsync of any
// other product ends as a purchase the user cancelled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        sealed class CurrentActivityImplementation : ICurrentActivity
        {
            public Activity Activity { get; set; }
        }

        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }
}

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase,
        Subscription,
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Refunded,
        Purchasing,
        Failed,
        Restored,
        Deferred,
        FreeTrial,
        PaymentPending,
        Unknown,
    }

    public enum PurchaseError
    {
        UserCancelled = 4,
        ServiceUnavailable = 11,
        NotOwned = 13,
    }

    public class InAppBillingProduct
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public DateTime TransactionDateUtc { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public PurchaseState State { get; set; }
        public string Payload { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error) : base("Unable to process purchase.")
        {
            PurchaseError = error;
        }

        public InAppBillingPurchaseException(PurchaseError error, string message) : base(message)
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }

    public interface IInAppBilling : IDisposable
    {
        Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase);
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload);
        Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, ItemType itemType, string payload);
    }
}

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        static readonly Lazy<IInAppBilling> Implementation = new Lazy<IInAppBilling>(() => new InAppBillingImplementation());

        public static bool IsSupported => true;

        public static IInAppBilling Current => Implementation.Value;
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        bool mblnConnected;

        /// <summary>The purchase flow's activity result; the purchase has already ended here.</summary>
        public static void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase)
        {
            mblnConnected = true;
            // Always connects and succeeds, whereas the plugin reaches Google Play and can report
            // false.
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            mblnConnected = false;
            return Task.CompletedTask;
        }

        void ConnectedCheck()
        {
            if (!mblnConnected) throw new InAppBillingPurchaseException(PurchaseError.ServiceUnavailable, "You are not connected to the Google Play App store.");
        }

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            ConnectedCheck();
            IEnumerable<InAppBillingProduct> result;
            // itemType is ignored, so products and subscriptions come from one catalogue, and IDs
            // not in it are simply left out.
            lock (HeadlessAndroid.Billing.Products) result = HeadlessAndroid.Billing.Products.Where(p => productIds.Contains(p.ProductId)).ToList();
            return Task.FromResult(result);
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            ConnectedCheck();
            IEnumerable<InAppBillingPurchase> result;
            // itemType is ignored, so every purchase a test set comes back for either type.
            lock (HeadlessAndroid.Billing.Products) result = HeadlessAndroid.Billing.Purchases.ToList();
            return Task.FromResult(result);
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
        {
            ConnectedCheck();
            lock (HeadlessAndroid.Billing.Products)
            {
                HeadlessAndroid.Billing.PurchaseRequests.Add(productId);
                var owned = HeadlessAndroid.Billing.Purchases.FirstOrDefault(p => p.ProductId == productId);
                if (owned == null) throw new InAppBillingPurchaseException(PurchaseError.UserCancelled);
                if (payload != null) owned.Payload = payload;
                return Task.FromResult(owned);
            }
        }

        public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, ItemType itemType, string payload)
        {
            ConnectedCheck();
            lock (HeadlessAndroid.Billing.Products)
            {
                var owned = HeadlessAndroid.Billing.Purchases.FirstOrDefault(p => p.ProductId == productId);
                if (owned == null) throw new InAppBillingPurchaseException(PurchaseError.NotOwned);
                HeadlessAndroid.Billing.Purchases.Remove(owned);
                return Task.FromResult(owned);
            }
        }

        public void Dispose()
        {
        }
    }
}

namespace HeadlessAndroid
{
    /// <summary>The store's side of billing: its catalogue, and the purchases only a test sets.</summary>
    public static class Billing
    {
        /// <summary>The products the store sells (its catalogue).</summary>
        internal static List<InAppBillingProduct> Products { get; } = JsonSerializer.Deserialize<List<InAppBillingProduct>>(
            File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(Billing).Assembly.Location), "store-products.json")));

        /// <summary>The user's purchases: only those a test added with SetPurchased.</summary>
        public static List<InAppBillingPurchase> Purchases { get; } = new List<InAppBillingPurchase>();

        /// <summary>The product IDs the app asked to buy, in order.</summary>
        public static List<string> PurchaseRequests { get; } = new List<string>();

        /// <summary>A test's own call: the user has paid for the product (a purchase the store reports,
        /// and what PurchaseAsync of it returns).</summary>
        public static InAppBillingPurchase SetPurchased(string productId, PurchaseState state = PurchaseState.Purchased)
        {
            lock (Products)
            {
                var p = new InAppBillingPurchase
                {
                    Id = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 16),
                    ProductId = productId,
                    PurchaseToken = Guid.NewGuid().ToString("N"),
                    State = state,
                    TransactionDateUtc = DateTime.UtcNow,
                };
                Purchases.RemoveAll(x => x.ProductId == productId);
                Purchases.Add(p);
                return p;
            }
        }

        public static void Reset()
        {
            lock (Products)
            {
                Purchases.Clear();
                PurchaseRequests.Clear();
            }
        }
    }
}
