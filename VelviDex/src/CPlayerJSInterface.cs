/*
 * Bridges a WebView page and the managed player. Methods marked for JavaScript access take a JSON
 * string from page script and pass it unchanged through OnScriptNotifyInvoke to the OnScriptNotify
 * event. JavascriptExecute sends script the other way by loading a javascript: URL on the main
 * thread. The constructor, SettingsApply, each callback and JavascriptExecute first report
 * themselves to CExceptionService.BeforeBodyProcess, and the event itself is raised inside
 * CodeInCompositeErrorExecute. Disposal happens only after a caller sets IsInitialized to true,
 * and equality goes through a private per-instance object, so two instances are equal only when
 * they are the same instance.
 */
#region Using Directives

using System;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Webkit;

using Java.Lang;

using GalroRio;
using XAPlayer1;
using AIThreadingManager1;

#endregion

namespace VelviDex
{
    /// <summary>
    /// Derives from Java.Lang.Object so that an instance has a Java peer Android code can hold and
    /// call into. The IExceptionHandle members are implemented explicitly, so they can only be
    /// reached through that interface.
    /// </summary>
    internal class CPlayerJSInterface : Java.Lang.Object, IExceptionHandle
  {
    #region Event Handling

    public event OnErrorOccurredDelegate OnErrorOccurred;

    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
    {
      OnErrorOccurred(this, iException);
    }

    /// <summary>
    /// Returns the current combined delegate holding every subscriber, so a caller can inspect or
    /// invoke the whole list. It is null while nobody is subscribed.
    /// </summary>
    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
    {
      return OnErrorOccurred;
    }

    /// <summary>
    /// Subscribe and unsubscribe mirror += and -= on the event. Removing a handler that was never
    /// added leaves the list unchanged.
    /// </summary>
    void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      OnErrorOccurred += iOnErrorOccurredHandler;
    }

    void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      OnErrorOccurred -= iOnErrorOccurredHandler;
    }

    #endregion

    #region Dispose

    /// <summary>
    /// Hides the inherited parameterless Dispose rather than overriding it, so only calls made
    /// through a CPlayerJSInterface-typed reference reach this method. When IsInitialized is false
    /// the call does nothing and the base object is not disposed.
    /// </summary>
    public new void Dispose()
    {
      if (mblnIsInitialized == true)
        CExceptionService.DisposeProcess(this, BaseDispose);
    }

    /// <summary>
    /// Gives DisposeProcess a callback that reaches Java.Lang.Object's Dispose. Calling Dispose()
    /// here instead would re-enter the hiding method above.
    /// </summary>
    private void BaseDispose()
    {
      base.Dispose();
    }

    /// <summary>
    /// The finalizer only hands this instance to CExceptionService.DestructorProcess and does not
    /// itself call either dispose path above.
    /// </summary>
    ~CPlayerJSInterface()
    {
      CExceptionService.DestructorProcess(this);
    }

    /// <summary>
    /// Like the public Dispose, this skips the base call entirely unless IsInitialized is true. The
    /// base call is handed to DisposeProcess as an anonymous delegate rather than made directly.
    /// </summary>
    protected override void Dispose(bool iDisposing)
    {
      if (mblnIsInitialized == true)
        CExceptionService.DisposeProcess
        (
          this,
          delegate()
          {
            base.Dispose(iDisposing);
          }
        );
    }

    #endregion

    #region Field

    /// <summary>
    /// Gate for both dispose paths. It is set only through IsInitialized and never by the
    /// constructor, so it stays false until a caller sets it.
    /// </summary>
    private bool mblnIsInitialized;

    #endregion

    #region Private Field

    private Android.Content.Context mclsContext;
    /// <summary>
    /// The WebView whose current page JavascriptExecute runs script in. It is fixed at
    /// construction.
    /// </summary>
    private Android.Webkit.WebView mclsWebView;
    /// <summary>
    /// Holds the value last given to SettingsApply and is null until then.
    /// </summary>
    private XAPlayer1.SPlayerSettings mclsSettings;

    #endregion

    #region Properties

    public bool IsInitialized
    {
      set
      {
        mblnIsInitialized = value;
      }
      get
      {
        return mblnIsInitialized;
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Raised once per JavaScript callback, with this instance as sender and the callback's JSON
    /// string. Handlers run on whichever thread made the callback.
    /// </summary>
    public event OnScriptNotifyDelegate OnScriptNotify;

    #endregion

    #region Private Variables

    /// <summary>
    /// Identity token for the equality members below. Each instance gets its own object and the
    /// field is never reassigned, so the hash code stays stable for the instance's lifetime.
    /// </summary>
    private object mclsObject = new object();

    #endregion

    #region Constructors

    /// <summary>
    /// Stores the WebView and reads its Context. A null WebView throws a NullReferenceException
    /// when Context is read.
    /// </summary>
    public CPlayerJSInterface(WebView iWebView)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iWebView", iWebView}
		  };

      CExceptionService.BeforeBodyProcess
      (
        MethodErrorHandleTypesEnum.Constructor,
        this,
        this.GetType(), "CPlayerJSInterface(Android.Webkit.WebView)"
      );

      mclsWebView = iWebView;
      mclsContext = mclsWebView.Context;
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Replaces any previously applied settings with iSettings. It reports itself as a UI method
    /// but does no thread switching of its own.
    /// </summary>
    public void SettingsApply(XAPlayer1.SPlayerSettings iSettings)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iSettings", iSettings}
		  };

      CExceptionService.BeforeBodyProcess
      (
        MethodErrorHandleTypesEnum.UIMethod,
        this,
        this.GetType(), "SettingsApply(XAPlayer1.SPlayerSettings)"
      );

      mclsSettings = iSettings;
    }

    /// <summary>
    /// Like every callback below, this is exposed to page script by the two attributes. Export
    /// generates the Java-callable method, and JavascriptInterface marks it as reachable from
    /// JavaScript. Android invokes such methods on a WebView background thread, not the UI thread.
    /// </summary>
    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnMetadataLoadedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,]
      {
        {"iJSONParameters", iJSONParameters}
      };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnMetadataLoadedMethod(System.String)"
      );

      // Every callback forwards in the same way, so subscribers receive identical arguments
      // whichever callback fired. Any distinction between media events has to come from the JSON
      // text itself.
      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnAbortedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,]
      {
        {"iJSONParameters", iJSONParameters}
      };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnAbortedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnCanPlayMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnCanPlayMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnCanPlayThroughMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,]
      {
        {"iJSONParameters", iJSONParameters}
      };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnCanPlayThroughMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnDurationChangedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnDurationChangedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnEmptiedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnEmptiedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnEndedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnEndedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    /// <summary>
    /// This only forwards the page's JSON to OnScriptNotify. It does not raise OnErrorOccurred.
    /// </summary>
    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnErrorMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnErrorMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnLoadedDataMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnLoadedDataMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnLoadStartedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnLoadStartedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnPauseMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnPauseMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnPlayMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnPlayMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnPlayingMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnPlayingMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnProgressMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnProgressMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnRateChangedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnRateChangedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnSeekingMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnSeekingMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnSeekedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnSeekedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnStalledMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnStalledMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnSuspendedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnSuspendedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnTimeUpdatedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnTimeUpdatedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnVolumeChangedMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnVolumeChangedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnWaitingMethod(string iJSONParameters)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONParameters", iJSONParameters}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnWaitingMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONParameters); 
    }

    /// <summary>
    /// The four callbacks from here on name their parameter iJSONString but forward exactly as the
    /// media callbacks above do.
    /// </summary>
    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnTextTrackLoadedMethod(string iJSONString)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONString", iJSONString}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnTextTrackLoadedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONString);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnTraceMethod(string iJSONString)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONString", iJSONString}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnTraceMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONString);
    }

    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnTextTrackSupportedMethod(string iJSONString)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONString", iJSONString}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnTextTrackSupportedMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONString);
    }
    
    [Java.Interop.Export()]
    [Android.Webkit.JavascriptInterface()]
    public void OnSubtitleShowMethod(string iJSONString)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONString", iJSONString}
		  };

      CExceptionService.BeforeBodyProcess
      (
         MethodErrorHandleTypesEnum.BaseVoid,
        this,
        this.GetType(), "OnSubtitleShowMethod(System.String)"
      );

      OnScriptNotifyInvoke(iJSONString);
    }
    
    /// <summary>
    /// Runs iScript in the WebView's current page by loading a javascript: URL. For example,
    /// iScript "pause();" loads "javascript:pause();". LoadUrl returns nothing, so no script result
    /// comes back to the caller.
    /// </summary>
    public void JavascriptExecute(string iScript)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iScript", iScript}
		  };

      CExceptionService.BeforeBodyProcess
      (
        MethodErrorHandleTypesEnum.UIMethod,
        this,
        this.GetType(), "JavascriptExecute(System.String)"
      );
      
      // WebView methods must be called on the thread that owns the view, so the load is marshalled
      // to the main thread. This matters because OnScriptNotify handlers, which may call this
      // method, run on the JavaScript bridge thread.
      CThreadingManager.SyncMainThreadCodeExecute
      (
        delegate()
        {
          mclsWebView.LoadUrl("javascript:"+iScript);
        }
      );
    }
    
    #endregion

    #region Private Methods

    /// <summary>
    /// Single funnel for all exported callbacks. It is private, so only those callbacks raise
    /// OnScriptNotify.
    /// </summary>
    private void OnScriptNotifyInvoke(string iJSONResult)
    {
      object[,] liParameters = new object[,] 
		  {
		    {"iJSONResult", iJSONResult}
		  };

      CExceptionService.BeforeBodyProcess
      (
        MethodErrorHandleTypesEnum.BaseMethod,
        this,
        this.GetType(), "OnScriptNotifyInvoke(System.String)"
      );

      // The handler call is handed to CExceptionService.CodeInCompositeErrorExecute as a delegate,
      // so what happens to a handler exception is decided there rather than here.
      CExceptionService.CodeInCompositeErrorExecute
      (
        delegate()
        {
          // With no subscribers, the JSON is dropped without error.
          if (OnScriptNotify != null)
          {
            OnScriptNotify(this, iJSONResult);
          }
        }
      );
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Hashes the identity token, which keeps this consistent with the Equals overloads, since they
    /// also compare only tokens.
    /// </summary>
    public override int GetHashCode()
    {
      return mclsObject.GetHashCode();
    }

    /// <summary>
    /// Override of Java.Lang.Object's equality. It returns false for null or for any object that is
    /// not a CPlayerJSInterface, and otherwise compares identity tokens.
    /// </summary>
    public override bool Equals(Java.Lang.Object iObject)
    {
      if (object.ReferenceEquals(iObject, null))
        return false;

      CPlayerJSInterface otherObject = iObject as CPlayerJSInterface;

      if (object.ReferenceEquals(otherObject, null))
        return false;

      return mclsObject.Equals(otherObject.mclsObject);
    }

    /// <summary>
    /// Applies the same rule for CLR callers that pass a plain object.
    /// </summary>
    public override bool Equals(object iObject)
    {
      if (iObject == null)
        return false;

      CPlayerJSInterface otherObject = iObject as CPlayerJSInterface;

      if (object.ReferenceEquals(otherObject, null))
        return false;

      return mclsObject.Equals(otherObject.mclsObject);
    }

    /// <summary>
    /// The null test here goes through the overloaded == operator, which checks null with
    /// ReferenceEquals, so it cannot recurse back into Equals.
    /// </summary>
    public bool Equals(CPlayerJSInterface iObject)
    {
      if (iObject == null)
        return false;

      return mclsObject.Equals(iObject.mclsObject);
    }

    /// <summary>
    /// The same reference, including both null, gives true, and exactly one null gives false;
    /// otherwise the tokens are compared by reference. For example, a == a is true, two separately
    /// constructed instances give false, and null == null is true.
    /// </summary>
    public static bool operator ==(CPlayerJSInterface iObject1, CPlayerJSInterface iObject2)
    {
      if (object.ReferenceEquals(iObject1, iObject2))
        return true;

      if (object.ReferenceEquals(iObject1, null) || 
          object.ReferenceEquals(iObject2, null))
        return false;

      return iObject1.mclsObject == iObject2.mclsObject;
    }

    /// <summary>
    /// Defined as the negation of ==, so the null cases stay consistent between the two operators.
    /// </summary>
    public static bool operator !=(CPlayerJSInterface iObject1, CPlayerJSInterface iObject2)
    {
      return !(iObject1 == iObject2);
    }

    /// <summary>
    /// Returns the fixed type name, with no per-instance state, so every instance prints the same
    /// text.
    /// </summary>
    public override string ToString()
    {
      return "VelviDex.CPlayerJSInterface";
    }

    #endregion Overrides
  }
}
