/*
 * Result type of CGooglePlayStoreAsyncWrapper2, holding Plugin.InAppBilling products and
 * purchases. Both lists start empty, ready to be appended to.
 */
using Plugin.InAppBilling.Abstractions;
using System.Collections.Generic;

namespace AIAndroidApplicationService1
  {
  public class SGooglePlayStoreStoreInfo2
    {
    public List<InAppBillingProduct> Products;
    public List<InAppBillingPurchase> Purchases;

    public SGooglePlayStoreStoreInfo2()
      {
      this.Products = new List<InAppBillingProduct>();
      this.Purchases = new List<InAppBillingPurchase>();
      }
    }
  }
