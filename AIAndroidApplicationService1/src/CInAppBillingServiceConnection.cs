/*
 * Subclasses InAppBillingServiceConnection with value-style equality based on a private object
 * that each instance creates for itself. Because every instance owns a distinct object compared by
 * reference, every Equals overload, the == operator and GetHashCode behave like identity
 * comparison.
 */
using Android.App;
using System;
using Xamarin.InAppBilling;

namespace AIAndroidApplicationService1
  {
  public class CInAppBillingServiceConnection : InAppBillingServiceConnection
    {
    /// <summary>
    /// Identity token for equality and hashing. It is never shared between instances.
    /// </summary>
    private object mclsObject = new object();

    public CInAppBillingServiceConnection(Activity iActivity, string iPublicKey)  : base (iActivity, iPublicKey)
      {
      }

    /// <summary>
    /// This is the constructor Xamarin's runtime uses to wrap a Java handle. It ignores the handle
    /// and builds the connection on CAndroidApplication.MainActivity with a null public key.
    /// </summary>
    public CInAppBillingServiceConnection(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(AIAndroidGeneralService1.CAndroidApplication.MainActivity, null)
      {
      }

    public override int GetHashCode()
      {
      return (this.mclsObject.GetHashCode());
      }

    /// <summary>
    /// Overrides the Java-object Equals so Java-side comparisons give the same result as the .NET
    /// ones.
    /// </summary>
    public override bool Equals(global::Java.Lang.Object iObject)
      {
      bool blnResult = false;
      if (iObject != null)
        {
        CInAppBillingServiceConnection clsObject = iObject as CInAppBillingServiceConnection;
        if (clsObject != null)
          {
          blnResult = this.mclsObject.Equals(clsObject.mclsObject);
          }
        }
      return (blnResult);
      }

    public override bool Equals(object iObject)
      {
      bool blnResult = false;
      if (iObject != null)
        {
        CInAppBillingServiceConnection clsObject = iObject as CInAppBillingServiceConnection;
        if (clsObject != null)
          {
          blnResult = this.mclsObject.Equals(clsObject.mclsObject);
          }
        }
      return (blnResult);
      }

    public bool Equals(CInAppBillingServiceConnection iObject)
      {
      bool blnResult = false;
      if (iObject != null)
        {
        blnResult = this.mclsObject.Equals(iObject.mclsObject);
        }
      return (blnResult);
      }

    /// <summary>
    /// Handles the same reference and null cases first, so two nulls are equal and one null is
    /// never equal to an instance.
    /// </summary>
    public static bool operator ==(CInAppBillingServiceConnection iObject1, CInAppBillingServiceConnection iObject2)
      {
      bool blnResult = false;
      if (ReferenceEquals(iObject1, iObject2))
        {
        blnResult = true;
        }
      else if ((((object)iObject1) == null) || (((object)iObject2) == null))
        {
        blnResult = false;
        }
      else
        {
        blnResult = iObject1.mclsObject == iObject2.mclsObject;
        }
      return (blnResult);
      }

    public static bool operator !=(CInAppBillingServiceConnection iObject1, CInAppBillingServiceConnection iObject2)
      {
      return (!(iObject1 == iObject2));
      }

    public override string ToString()
      {
      return (this.GetType().FullName);
      }
    }
  }
