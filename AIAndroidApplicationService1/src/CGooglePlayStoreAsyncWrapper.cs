/*
 * Collects Google Play catalogue and ownership data through a Xamarin.InAppBilling connection. It
 * queries product details for every key of iProducts as both "inapp" and "subs" items, then reads
 * current purchases of both types. Everything is merged into one SGooglePlayStoreStoreInfo, with
 * in-app entries before subscription entries, and any null list is skipped.
 */
using AIPortableApplicationService1;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.InAppBilling;

namespace AIAndroidApplicationService1
  {
  internal static class CGooglePlayStoreAsyncWrapper
    {
    public static async Task<SGooglePlayStoreStoreInfo> StoreInformationGetAsync(InAppBillingServiceConnection iConnection, Dictionary<string, SProductInfo> iProducts)
      {
      SGooglePlayStoreStoreInfo clsResult = new SGooglePlayStoreStoreInfo();

      // Only the dictionary keys are used; the SProductInfo values are ignored here.
      List<string> lstProductIDs = new List<string>(iProducts.Keys);

      IList<Product> lstProductsInApp = await iConnection.BillingHandler.QueryInventoryAsync(lstProductIDs, "inapp").ConfigureAwait(false);
      if (lstProductsInApp != null)
        {
        clsResult.Products.AddRange(lstProductsInApp);
        }

      IList<Product> lstProductsSubs = await iConnection.BillingHandler.QueryInventoryAsync(lstProductIDs, "subs").ConfigureAwait(false);
      if (lstProductsSubs != null)
        {
        clsResult.Products.AddRange(lstProductsSubs);
        }

      // Unlike the inventory queries, purchases are read synchronously.
      IList<Purchase> lstPurchasesInApp = iConnection.BillingHandler.GetPurchases("inapp");
      if (lstPurchasesInApp != null)
        {
        clsResult.Purchases.AddRange(lstPurchasesInApp);
        }

      IList<Purchase> lstPurchasesSubs = iConnection.BillingHandler.GetPurchases("subs");
      if (lstPurchasesSubs != null)
        {
        clsResult.Purchases.AddRange(lstPurchasesSubs);
        }

      return clsResult;
      }
    }
  }
