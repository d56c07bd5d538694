/*
 * Hosts a web-page media player inside a Xamarin.Forms WebView on Android and links it to the
 * Forms element that owns it. When an element is attached, OnElementChanged configures the native
 * WebView, installs the page and chrome clients plus a JavaScript bridge, and, if the element
 * supplies player settings, pushes them into the bridge and loads the player URL. Page-load and
 * script notifications from these helpers are forwarded to subscribers of the IPlayerRenderer
 * events, and their errors are funnelled into a single pending field reported later on the main
 * thread. Detaching the element or disposing child objects tears the helpers down in a fixed
 * order.
 */
using Android.Runtime;
using Android.Webkit;
using GalroRio;
using Android.Content;
using System;
using System.Runtime.ConstrainedExecution;
using Android.Views;
using SolneDex;
using System.Collections.Generic;
using Java.Lang;
using Xamarin.Forms.Platform.Android;
using XAPlayer1;
using AIThreadingManager1;

namespace VelviDex
{
    public class CPlayerRenderer : WebViewRenderer, IPlayerRenderer, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        /// <summary>
        /// Private per-instance token behind equality and hashing; each renderer gets its own, so
        /// two renderers compare equal only when they are the same instance.
        /// </summary>
        private object mclsObject = new object { };
        /// <summary>
        /// Gates every dispose path and the finalizer: base disposal is delegated only while this
        /// flag is true.
        /// </summary>
        private bool mblnIsInitialized = false;

        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        #region IExceptionHandle
        public event OnErrorOccurredDelegate OnErrorOccurred;
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException) { OnErrorOccurred(this, iException); }
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() { return OnErrorOccurred; }
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred += iOnErrorOccurredHandler; }
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred -= iOnErrorOccurredHandler; }
        #endregion

        public void Dispose()
        {
            // When the flag is false, the base WebViewRenderer disposal is skipped entirely.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, BaseDispose);
            }
        }
        private void BaseDispose() { base.Dispose(); }

        ~CPlayerRenderer()
        {
            if (mblnIsInitialized)
            {
                // Finalizer path passes false to the base so only unmanaged cleanup is requested;
                // DestructorProcess runs whether or not the flag is set.
                CExceptionService.DisposeProcess(this, delegate
                {
                    base.Dispose(false);
                });
            }
            CExceptionService.DestructorProcess(this);
        }
        protected override void Dispose(bool iDisposing)
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, delegate
                {
                    base.Dispose(iDisposing);
                });
            }
        }

        public CPlayerRenderer(Context iContext) : base(iContext)
        {
            CExceptionService.BodyProcess(this, delegate
            {
            });
        }
        /// <summary>
        /// JNI activation constructor; it chains to the context constructor, so both bodies run,
        /// and the raw handle and transfer mode are only handed to BodyProcess as arguments.
        /// </summary>
        public CPlayerRenderer(IntPtr iJavaReference, JniHandleOwnership iTransfer, Context iContext) : this(iContext)
        {
            CExceptionService.BodyProcess(this, delegate
            {
            }, iJavaReference, iTransfer, iContext);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> iArgs)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                // The base call runs first so that Control, the native WebView, exists before any
                // of the settings below touch it.
                base.OnElementChanged(iArgs);

                // A null new element means the Forms element was detached, so the helpers are torn
                // down and no setup follows.
                if (iArgs.NewElement == null)
                {
                    InternalDispose();
                    return;
                }

                // A renderer serves one client at a time; a second attach without an intervening
                // detach raises an error instead of replacing the client.
                if (mclsClient != null)
                {
                    CExceptionService.SystemExceptionThrow("Рендерер уже подключен.", "iArgs.NewElement", iArgs.NewElement, "mclsClient", mclsClient);
                }

                if (iArgs.NewElement is IRendererClient)
                {
                    // The element is told about this renderer so it can call back through
                    // IPlayerRenderer.
                    mclsClient = (IRendererClient)iArgs.NewElement;
                    mclsClient.RendererAttached(this);
                }
                else
                {
                    CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.", "iArgs.NewElement", iArgs.NewElement);
                }

                // Settings are read through a cast to UCPlayerWrapper, so the attached element
                // must be that concrete type as well as an IRendererClient.
                mclsSettings = ((UCPlayerWrapper)mclsClient).SettingsGet();

                Control.Settings.UseWideViewPort = true;
                Control.Settings.LoadWithOverviewMode = true;
                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.SetSupportZoom(true);
                // Caching is off so each reload fetches the player page afresh.
                Control.Settings.CacheMode = CacheModes.NoCache;
                Control.OverScrollMode = OverScrollMode.Never;
                Control.Settings.JavaScriptEnabled = true;

                // Each helper's error event is routed to Handler_OnErrorOccurred, so failures
                // inside native callbacks surface through this renderer's error handling.
                mclsWebViewClient = new CWebViewPlayerClient();
                mclsWebViewClient.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                mclsWebViewClient.OnPageLoaded += WebViewClient_OnPageLoaded;
                Control.SetWebViewClient(mclsWebViewClient);

                mclsWebChromeClient = new CWebChromePlayerClient();
                mclsWebChromeClient.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                Control.SetWebChromeClient(mclsWebChromeClient);

                mclsJSInterface = new CPlayerJSInterface(Control);
                mclsJSInterface.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                // The bridge is registered under JS_INTERFACE_NAME; page scripts reach it by that
                // name, and InternalDispose removes it by the same name.
                Control.AddJavascriptInterface(mclsJSInterface, JS_INTERFACE_NAME);
                mclsJSInterface.OnScriptNotify += JSInterface_OnScriptNotify;

                // With no settings yet, nothing is loaded; a later SettingsApply call triggers the
                // first load.
                if (mclsSettings != null)
                {
                    ((CPlayerJSInterface)mclsJSInterface).SettingsApply(mclsSettings);
                    PlayerReload();
                }
            });
        }

        /// <summary>
        /// Relays a JSON string from the page's script bridge to OnScriptNotify subscribers.
        /// </summary>
        private void JSInterface_OnScriptNotify(object iSender, string iJSONResult)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                OnScriptNotifyInvoke(iJSONResult);
            }, iSender, iJSONResult);
        }
        /// <summary>
        /// Relays the finished page's URI to OnPageLoaded subscribers.
        /// </summary>
        private void WebViewClient_OnPageLoaded(object iSender, string iUri)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                OnPageLoadedInvoke(iUri);
            }, iSender, iUri);
        }

        /// <summary>
        /// Shared key for adding and removing the JavaScript bridge on the WebView.
        /// </summary>
        const string JS_INTERFACE_NAME = "JavascriptInterface";

        public const string POSTER_FILE = "dummy.gif";

        private IRendererClient mclsClient = null;

        #region IPlayerRenderer

        private OnPageLoadedDelegate mdlgOnPageLoaded;
        /// <summary>
        /// Explicit accessors store handlers in private delegate fields, which the invoke helpers
        /// below read and call.
        /// </summary>
        event OnPageLoadedDelegate IPlayerRenderer.OnPageLoaded
        {
            add { mdlgOnPageLoaded += value; }
            remove { mdlgOnPageLoaded -= value; }
        }
        private OnScriptNotifyDelegate mdlgOnScriptNotify;
        event OnScriptNotifyDelegate IPlayerRenderer.OnScriptNotify
        {
            add { mdlgOnScriptNotify += value; }
            remove { mdlgOnScriptNotify -= value; }
        }

        /// <summary>
        /// Replacing settings reapplies them to the bridge and reloads the page; passing null only
        /// clears the stored settings and leaves the current page loaded.
        /// </summary>
        void IPlayerRenderer.SettingsApply(SPlayerSettings iSettings)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                mclsSettings = iSettings;

                if (mclsSettings != null)
                {
                    ((CPlayerJSInterface)mclsJSInterface).SettingsApply(mclsSettings);
                    PlayerReload();
                }
            }, iSettings);
        }
        void IPlayerRenderer.JavascriptExecute(string iScript)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                // Assumes OnElementChanged has already created the bridge; before that the field
                // is null.
                mclsJSInterface.JavascriptExecute(iScript);
            }, iScript);
        }
        #endregion

        /// <summary>
        /// Loads the configured player URL with a platform query appended, for example a PlayerURL
        /// of "player.html" becomes "player.html?platform=android".
        /// </summary>
        private void PlayerReload()
        {
            CExceptionService.BodyProcess(this, delegate
            {
                LoadUrl(mclsSettings.PlayerURL + "?platform=android");
            });
        }

        private CWebViewPlayerClient mclsWebViewClient;
        private CWebChromePlayerClient mclsWebChromeClient;
        private CPlayerJSInterface mclsJSInterface = null;

        SPlayerSettings mclsSettings = null;

        #region OnScriptNotify invoke
        private void OnPageLoadedInvoke(string iUrl)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                // Subscriber callbacks run inside CodeInCompositeErrorExecute, keeping errors
                // raised by listeners inside that composite handling rather than in the WebView
                // client's callback.
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // With no subscribers the notification is simply dropped.
                    if (mdlgOnPageLoaded != null)
                    {
                        mdlgOnPageLoaded(this, iUrl);
                    }
                });
            }, iUrl);
        }
        private void OnScriptNotifyInvoke(string iJSONResult)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (mdlgOnScriptNotify != null)
                    {
                        mdlgOnScriptNotify(this, iJSONResult);
                    }
                });
            }, iJSONResult);
        }
        #endregion
        #region QA

        /// <summary>
        /// Hash follows the private token, matching the Equals overloads.
        /// </summary>
        public override int GetHashCode()
        {
            return mclsObject.GetHashCode();
        }

        /// <summary>
        /// Any Java object that is not a CPlayerRenderer, or null, compares unequal.
        /// </summary>
        public override bool Equals(Java.Lang.Object iObject)
        {
            if (iObject == null)
                return false;

            CPlayerRenderer otherRendererObject = iObject as CPlayerRenderer;
            if (otherRendererObject == null)
                return false;

            return mclsObject.Equals(otherRendererObject.mclsObject);
        }
        public override bool Equals(object iObject)
        {
            if (iObject == null)
                return false;

            CPlayerRenderer otherRendererObject = iObject as CPlayerRenderer;
            if (otherRendererObject == null)
                return false;

            return mclsObject.Equals(otherRendererObject.mclsObject);
        }
        public bool Equals(CPlayerRenderer iObject)
        {
            if (iObject == null)
                return false;

            return mclsObject.Equals(iObject.mclsObject);
        }

        public static bool operator ==(CPlayerRenderer iObject1, CPlayerRenderer iObject2)
        {
            // Two null references compare equal here; exactly one null compares unequal.
            if (object.ReferenceEquals(iObject1, iObject2))
                return true;
            if ((object)iObject1 == null || (object)iObject2 == null)
                return false;
            // Token identity decides the result, which for these renderers amounts to instance
            // identity.
            return iObject1.mclsObject == iObject2.mclsObject;
        }
        public static bool operator !=(CPlayerRenderer iObject1, CPlayerRenderer iObject2)
        {
            return !(iObject1 == iObject2);
        }

        /// <summary>
        /// Returns a fixed type name rather than any per-instance state.
        /// </summary>
        public override string ToString()
        {
            return "VelviDex.CPlayerRenderer";
        }
        #endregion

        /// <summary>
        /// Most recent error raised by a helper and not yet reported; a newer error overwrites an
        /// older unreported one.
        /// </summary>
        private CException mclsException = null;
        private void ExceptionCheck()
        {
            CExceptionService.BodyProcess(this, delegate
            {
                if (mclsException != null)
                {
                    // The field is cleared before throwing so the same error is not thrown twice.
                    CException exc = mclsException; mclsException = null; throw exc;
                }
            });
        }
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            CExceptionService.BodyProcess(this, delegate
            {
                // The error is stored first and reported later from the main thread, since helper
                // callbacks may arrive on other threads.
                mclsException = iException;
                CExceptionService.HandleStatusSet(iException);
                CThreadingManager.AsyncMainThreadCodeExecute(this, delegate
                {
                    // By the time the queued delegate runs, ExceptionCheck or an earlier delegate
                    // may already have taken the error, in which case nothing is reported;
                    // otherwise the latest stored error is reported once.
                    if (mclsException != null)
                    {
                        CException exc = mclsException;
                        mclsException = null;
                        CExceptionService.OnErrorOccurredNotIsolationHandle(this, exc);
                    }
                });
            }, iSender, iException);
        }
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CExceptionService.BodyProcess(this, delegate
            {
                InternalDispose();
            });
        }
        /// <summary>
        /// Releases the bridge, both WebView clients and the client link, collecting each failure
        /// into one composite exception so a failing step does not stop the later ones.
        /// </summary>
        private void InternalDispose()
        {
            CExceptionService.BodyProcess(this, delegate
            {
                CException iCompositeException = CExceptionService.CompositeExceptionOpen();
                try
                {
                    // нельзя делать в деструкторе
                    try
                    {
                        if (Control != null)
                        {
                            // The interface is removed from the WebView before the bridge object
                            // is disposed, so page scripts cannot reach a disposed object.
                            Control.RemoveJavascriptInterface(JS_INTERFACE_NAME);
                        }
                    }
                    catch (System.Exception exc)
                    {
                        CExceptionService.CompositeExceptionElementAdd(iCompositeException, exc);
                    }

                    CExceptionService.ObjectDispose(mclsJSInterface, true);
                    // Fields are nulled after disposal, so a later attach starts from empty
                    // helpers and passes the already-attached check.
                    mclsJSInterface = null;

                    CExceptionService.ObjectDispose(mclsWebViewClient, true);
                    mclsWebViewClient = null;

                    CExceptionService.ObjectDispose(mclsWebChromeClient, true);
                    mclsWebChromeClient = null;

                    try
                    {
                        // The client is told about the detach only while it still reports being
                        // initialized; the reference is dropped either way.
                        if (mclsClient != null && mclsClient.IsInitialized)
                        {
                            mclsClient.RendererAttached(null);
                        }
                    }
                    catch (System.Exception exc)
                    {
                        CExceptionService.CompositeExceptionElementAdd(iCompositeException, exc);
                    }
                    mclsClient = null;

                }
                catch (System.Exception exc)
                {
                    // Anything escaping the inner handlers is wrapped as an
                    // invalid-composite-handling error and added to the same composite.
                    CExceptionService.CompositeExceptionElementAdd(iCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(exc));
                }
                // Closing the composite after all steps lets collected failures be reported
                // together.
                CExceptionService.CompositeExceptionClose(ref iCompositeException);
            });
        }

        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            // This renderer contributes no extra parameters to exception reports.
            return new List<SExceptionParameter> { };
        }
    }
}
