/*
 * Reads store data and performs purchases and consumption through Plugin.InAppBilling's shared
 * CrossInAppBilling.Current instance. Every operation connects for one item type, does its work,
 * and disconnects in a finally block, so each connect attempt is paired with a disconnect even on
 * failure. Where caught, InAppBillingPurchaseException is wrapped in a CException that carries the
 * original as a child and records its PurchaseError as a parameter.
 */
using GalroRio;
using AIPortableApplicationService1;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AIAndroidApplicationService1
  {
  internal class CGooglePlayStoreAsyncWrapper2
    {
    public static async Task<SGooglePlayStoreStoreInfo2> StoreInformationGetAsync(Dictionary<string, SProductInfo> iProducts)
      {
      SGooglePlayStoreStoreInfo2 clsResult = new SGooglePlayStoreStoreInfo2();

      IInAppBilling clsBilling = CrossInAppBilling.Current;
      List<string> lstProductIDs = new List<string>(iProducts.Keys);

      // The in-app pass has no catch, so its exceptions propagate unwrapped after the disconnect,
      // and the subscription pass never runs.
      try
        {
        // If connecting returns false, nothing is added for this item type, but the disconnect in
        // finally still runs.
        if (await clsBilling.ConnectAsync(ItemType.InAppPurchase))
          {
          IEnumerable<InAppBillingProduct> aclsProducts = await clsBilling.GetProductInfoAsync(ItemType.InAppPurchase, lstProductIDs.ToArray());
          IEnumerable<InAppBillingPurchase> aclsPurchases = await clsBilling.GetPurchasesAsync(ItemType.InAppPurchase);

          foreach (InAppBillingProduct clsProduct in aclsProducts)
            {
            clsResult.Products.Add(clsProduct);
            }

          foreach (InAppBillingPurchase clsPurchase in aclsPurchases)
            {
            clsResult.Purchases.Add(clsPurchase);
            }
          }
        }
      finally
        {
        await clsBilling.DisconnectAsync();
        }

      // The second pass sends the same product IDs as subscriptions and appends to the same lists.
      // Products therefore holds in-app items first, then subscriptions.
      try
        {
        if (await clsBilling.ConnectAsync(ItemType.Subscription))
          {
          IEnumerable<InAppBillingProduct> aclsProducts = await clsBilling.GetProductInfoAsync(ItemType.Subscription, lstProductIDs.ToArray());
          IEnumerable<InAppBillingPurchase> aclsPurchases = await clsBilling.GetPurchasesAsync(ItemType.Subscription);

          foreach (InAppBillingProduct clsProduct in aclsProducts)
            {
            clsResult.Products.Add(clsProduct);
            }

          foreach (InAppBillingPurchase clsPurchase in aclsPurchases)
            {
            clsResult.Purchases.Add(clsPurchase);
            }
          }
        }
      catch (InAppBillingPurchaseException clsPurchaseException)
        {
        CException clsException = CExceptionService.SystemExceptionCreate("Исключение при работе с магазином.");
        clsException.ChildExceptionAdd(clsPurchaseException);
        clsException.ParameterAdd("clsPurchaseException.PurchaseError", clsPurchaseException.PurchaseError);

        throw clsException;
        }
      finally
        {
        await clsBilling.DisconnectAsync();
        }

      return clsResult;
      }

    /// <summary>
    /// Returns null when the connection cannot be made. Otherwise it returns the plugin's purchase
    /// result for iProductID with iPayload passed through.
    /// </summary>
    public static async Task<InAppBillingPurchase> ProductPurchaseAsync(string iProductID, string iPayload, ItemType iItemType)
      {
      InAppBillingPurchase clsResult = null;

      IInAppBilling clsBilling = CrossInAppBilling.Current;
      try
        {
        if (await clsBilling.ConnectAsync(iItemType))
          {
          clsResult = await clsBilling.PurchaseAsync(iProductID, iItemType, iPayload);
          }
        }
      catch (InAppBillingPurchaseException clsPurchaseException)
        {
        CException clsException = CExceptionService.SystemExceptionCreate("Исключение при работе с магазином.");
        clsException.ChildExceptionAdd(clsPurchaseException);
        clsException.ParameterAdd("clsPurchaseException.PurchaseError", clsPurchaseException.PurchaseError);

        throw clsException;
        }
      finally
        {
        await clsBilling.DisconnectAsync();
        }

      return clsResult;
      }

    /// <summary>
    /// Consumption is requested only for the in-app item type. The method returns null when
    /// connecting fails.
    /// </summary>
    public static async Task<InAppBillingPurchase> ConsumePurchaseAsync(string iProductID, string iPayload)
      {
      InAppBillingPurchase clsResult = null;

      IInAppBilling clsBilling = CrossInAppBilling.Current;
      try
        {
        if (await clsBilling.ConnectAsync(ItemType.InAppPurchase))
          {
          clsResult = await clsBilling.ConsumePurchaseAsync(iProductID, ItemType.InAppPurchase, iPayload);
          }
        }
      catch (InAppBillingPurchaseException clsPurchaseException)
        {
        CException clsException = CExceptionService.SystemExceptionCreate("Исключение при работе с магазином.");
        clsException.ChildExceptionAdd(clsPurchaseException);
        clsException.ParameterAdd("clsPurchaseException.PurchaseError", clsPurchaseException.PurchaseError);

        throw clsException;
        }
      finally
        {
        await clsBilling.DisconnectAsync();
        }

      return clsResult;
      }
    }
  }
