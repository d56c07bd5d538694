/*
 * Result type of CGooglePlayStoreAsyncWrapper. Both lists start empty so the wrapper can append to
 * them directly.
 */
using System.Collections.Generic;
using Xamarin.InAppBilling;

namespace AIAndroidApplicationService1
  {
  internal class SGooglePlayStoreStoreInfo
    {
    public List<Product> Products;
    public List<Purchase> Purchases;

    public SGooglePlayStoreStoreInfo()
      {
      this.Products = new List<Product>();
      this.Purchases = new List<Purchase>();
      }
    }
  }
