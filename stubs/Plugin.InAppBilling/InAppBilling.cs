// Stand-in for Plugin.InAppBilling (not served on NuGet): a store with nothing bought; only a test may add purchases through InAppBillingImplementation.TestPurchases.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        InAppPurchase
    }

    public enum PurchaseState
    {
        Purchased,
        PaymentPending
    }

    public enum PurchaseError
    {
        UserCancelled
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error) : base(error.ToString())
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public PurchaseState State { get; set; }
        public bool? IsAcknowledged { get; set; }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(bool enablePendingPurchases = true);
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType);
        Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier);
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        /// <summary>Test hook: product ids the store reports as bought (buying one of them succeeds). Empty unless a test adds to it.</summary>
        public static readonly HashSet<string> TestPurchases = new HashSet<string>();
        static readonly HashSet<string> _acknowledged = new HashSet<string>();

        /// <summary>
        /// This stub always reports a connection; the plugin gives false when the store's billing
        /// service can't be reached.
        /// </summary>
        public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            lock (TestPurchases)
            {
                return Task.FromResult<IEnumerable<InAppBillingPurchase>>(TestPurchases.Select(ToPurchase).ToList());
            }
        }

        /// <summary>Returns null (not purchased) unless a test put the product into TestPurchases.</summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
        {
            lock (TestPurchases)
            {
                return Task.FromResult(TestPurchases.Contains(productId) ? ToPurchase(productId) : null);
            }
        }

        public Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier)
        {
            lock (TestPurchases)
            {
                bool known = transactionIdentifier.All(t => TestPurchases.Any(p => ToPurchase(p).PurchaseToken == t));
                if (known)
                {
                    _acknowledged.UnionWith(transactionIdentifier);
                }
                return Task.FromResult(known);
            }
        }

        static InAppBillingPurchase ToPurchase(string productId)
        {
            string token = "test-token-" + productId;
            return new InAppBillingPurchase { Id = "test-order-" + productId, ProductId = productId, PurchaseToken = token, State = PurchaseState.Purchased, IsAcknowledged = _acknowledged.Contains(token) };
        }
    }

    public static class CrossInAppBilling
    {
        static readonly Lazy<IInAppBilling> _current = new Lazy<IInAppBilling>(() => new InAppBillingImplementation());

        /// <summary>
        /// This stub gives true on every platform; the plugin gives false where in-app billing has
        /// no implementation.
        /// </summary>
        public static bool IsSupported => true;

        public static IInAppBilling Current => _current.Value;
    }
}
