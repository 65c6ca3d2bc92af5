/*
 * Wraps the in-app billing plugin for a single premium product: buying it, restoring it from the
 * store, and caching ownership in the "purchased" preference. Both store operations connect first
 * through Connect and disconnect in a finally block. Results come back as Result<bool>, with a
 * Message to show the user. HasPurchased reconciles the cached preference with the store's answer,
 * while HasPurchasedCached reads only the preference and never contacts the store.
 */
using Microsoft.AppCenter.Crashes;
using Plugin.InAppBilling;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Dradavex.MyBoardGameCollection
{
    public static class PurchaseHelper
    {
        /// <summary>
        /// Store product identifier, compared against purchase records and passed to PurchaseAsync.
        /// </summary>
        private static string ProductId = "dradavex.myboardgamecollection.premium";

        /// <summary>
        /// ResultValue holds the answer and Message a reason for the user, null on success.
        /// IsFailed is set only by the exception path of RestorePurchases.
        /// </summary>
        public class Result<T>
        {
            public bool IsFailed { get; set; }
            public string Message { get; set; }

            public T ResultValue { get; set; }
        }

        /// <summary>
        /// Returns null when the store is ready and a failure Result otherwise, so callers return
        /// any non-null value as it is. These failures leave IsFailed false.
        /// </summary>
        private static async Task<Result<bool>> Connect()
        {
            if (!CrossInAppBilling.IsSupported)
                return new Result<bool> { Message = "In App Purchase is not support on the current platform.", ResultValue = false };

            if (!await CrossInAppBilling.Current.ConnectAsync(true))
            {
                return new Result<bool> { Message = "Could not connect to the Store", ResultValue = false };
            }

            return null;
        }

        public static async Task<Result<bool>> RestorePurchases()
        {
            try
            {
                //make sure to make the connection before doing anything else
                var preCheck = await Connect();
                if (preCheck != null)
                    return preCheck;

                //check purchases
                var item =
                    (await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase)).FirstOrDefault(x =>
                        x.ProductId == ProductId);
                if (item != null)
                {
                    // Finalizes a purchase the store still lists as unacknowledged; a null
                    // IsAcknowledged counts as not acknowledged.
                    if (!item.IsAcknowledged.GetValueOrDefault())
                    {
                        await CrossInAppBilling.Current.FinalizePurchaseAsync(item.PurchaseToken);
                    }


                    return new Result<bool> { Message = null, ResultValue = true };
                }
                else
                {
                    return new Result<bool> { Message = "No purchases found.", ResultValue = false };
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                // This is the only path that sets IsFailed, and HasPurchased then keeps its
                // current state instead of using the result.
                return new Result<bool> { Message = $"An error occured: {e.Message}", ResultValue = false, IsFailed = true };
            }
            finally
            {
                // Runs on every return path, including the early return after a failed connect.
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }

        public static async Task<Result<bool>> Purchase()
        {
            if (!CrossInAppBilling.IsSupported)
                return new Result<bool> { Message = "Not supported", ResultValue = false };

            try
            {

                //make sure to make the connection before doing anything else
                var preCheck = await Connect();
                if (preCheck != null)
                    return preCheck;

                var purchaseResult = await CrossInAppBilling.Current.PurchaseAsync(ProductId, ItemType.InAppPurchase);

                if (purchaseResult == null)
                {
                    return new Result<bool> { Message = "Not purchased.", ResultValue = false };
                }
                else if (purchaseResult.State == PurchaseState.Purchased || purchaseResult.State == PurchaseState.PaymentPending)
                {
                    //Save the receipt and the information you need about the purchase
                    var purchaseinfo = $"{purchaseResult.Id}___{purchaseResult.PurchaseToken}___{purchaseResult.State}";
                    // A pending payment is treated like a completed one. The stored value joins
                    // id, token and state with triple underscores, and any non-blank value counts
                    // as owned for HasPurchasedCached.
                    Preferences.Set("purchased", purchaseinfo);

                    if (!purchaseResult.IsAcknowledged.GetValueOrDefault())
                    {
                        await CrossInAppBilling.Current.FinalizePurchaseAsync(purchaseResult.PurchaseToken);
                    }

                    return new Result<bool> { Message = null, ResultValue = true };
                }
                else
                {
                    return new Result<bool> { Message = $"Not purchased:{purchaseResult.State}", ResultValue = false };
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                Crashes.TrackError(purchaseEx);
                // Neither catch sets IsFailed, so a thrown error reads the same as a declined
                // purchase.
                return new Result<bool> { Message = $"An error occured: {purchaseEx.PurchaseError}", ResultValue = false };
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                return new Result<bool> { Message = $"An error occured: {e.Message}", ResultValue = false };
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }

        public static bool HasPurchasedCached()
        {
            // Any non-whitespace value counts as owned, whether it is the purchase-info string or
            // "purchase_restored".
            return !string.IsNullOrWhiteSpace(Preferences.Get("purchased", null));
        }

        public static async Task<bool> HasPurchased()
        {
            // Offline, the current App.HasBoughtPremium is returned and the preference is left
            // untouched.
            if (!Helper.HasInternet())
                return App.HasBoughtPremium;

            var result = await RestorePurchases();

            if (result.IsFailed)
            {
                //restore failed, return same state as currently
                return App.HasBoughtPremium;
            }

            // The preference changes only when the store's answer differs from
            // App.HasBoughtPremium. A connect failure comes back with IsFailed false and
            // ResultValue false, so it is taken as not owned.
            if (App.HasBoughtPremium != result.ResultValue)
            {
                if (result.ResultValue)
                {
                    Preferences.Set("purchased", "purchase_restored");
                }
                else
                {
                    Preferences.Remove("purchased");
                }
            }

            return result.ResultValue;

        }
    }
}
