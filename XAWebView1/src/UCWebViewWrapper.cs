/*
 * Subclasses the Xamarin.Forms WebView and relays between page code and a platform renderer
 * reached through IWebViewRenderer. Content from Navigate, and background colors seen before a
 * renderer exists, are held in fields and replayed when RendererAttached receives a renderer; a
 * null argument detaches it again. Renderer events flow inward: page loads become OnPageLoaded
 * with the renderer's absolute URI, JSON callbacks are parsed into OnJSEvent or OnFunctionCall,
 * and scroll offsets pass to OnScroll. Outgoing scroll and script calls act only while a renderer
 * is attached. Every member runs its body between CExceptionService.BeforeBodyProcess and
 * AfterBodyProcess.
 */
using System;
using Xamarin.Forms;
using AIPortableApplicationService1;
using Newtonsoft.Json;
using System.Linq;
using AIPortableService2;
using SolneDex;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using GalroRio;


namespace XAWebView1
{
    public class UCWebViewWrapper : WebView, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        #region Forbidden to use part
        /// <summary>
        /// Backing field for IsInitialized; in this class the property setter is its only writer,
        /// and Dispose reads it to decide whether to run the dispose process.
        /// </summary>
        bool mblnIsInitialized;
        /// <summary>
        /// The new modifier hides any inherited member of the same name, so code that holds this
        /// object through a base class type does not see this flag.
        /// </summary>
        new public bool IsInitialized
        {
            get
            {
                return mblnIsInitialized;
            }
            set
            {
                mblnIsInitialized = value;
            }
        }
        #region IExceptionHandle Members
        /// <summary>
        /// Define the events for execution upon unhandled exception.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// Raises OnErrorOccurred with this wrapper as the sender, for callers that hold the object
        /// only through IExceptionHandle.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }
        /// <summary>
        /// Returns the event's current delegate; for a field-like event this is null when no
        /// handler is subscribed.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }
        /// <summary>
        /// RendererAttached uses the renderer's own implementation of this subscribe method to
        /// route the renderer's errors to Handler_OnErrorOccurred.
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
        #region IDisposable membeers
        /// <summary>
        /// explicit destruct
        /// </summary>
        public void Dispose()
        {
            // Dispose does nothing until IsInitialized has been set to true; after that, the work
            // is left to CExceptionService.DisposeProcess.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }
        /// <summary>
        /// implicit destruct
        /// </summary>
        ~UCWebViewWrapper()
        {
            // The finalizer calls DestructorProcess whether or not the initialized flag is set.
            CExceptionService.DestructorProcess(this);
        }
        #endregion
        #endregion
        /// <summary>
        /// Attached renderer; null before the first RendererAttached call with a renderer and again
        /// after a detach. Navigate, OnPropertyChanged and the scroll and script calls test it for
        /// null before they use it.
        /// </summary>
        IWebViewRenderer mclsRenderer;
        /// <summary>
        /// Content from the latest Navigate call; it is kept after being forwarded so that a
        /// renderer attached later receives it too.
        /// </summary>
        SWebContent mclsContent;
        /// <summary>
        /// Background color recorded while no renderer was attached; null means no change was seen,
        /// and RendererAttached applies a recorded value before it sends content.
        /// </summary>
        Color? mclsBackgroundColor;
        /// <summary>
        /// These public events are raised again from the renderer's events, and their handlers
        /// receive this wrapper as the sender, not the renderer.
        /// </summary>
        public event OnPageLoadedDelegate OnPageLoaded;
        public event OnJSEventDelegate OnJSEvent;
        public event OnFunctionCallDelegate OnFunctionCall;
        public event OnScrollDelegate OnScroll;
        /// <summary>
        /// The constructor body is empty, so only the before and after processing runs, tagged as a
        /// constructor.
        /// </summary>
        public UCWebViewWrapper()
            : base()
        {
            // The same frame appears in every member: a handle to this object, name and value
            // pairs of the arguments (null when there are none), the declaring type, a signature
            // string that identifies the member, and three exception slots for the service.
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = null;
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "UCWebViewWrapper()";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                // Passes lclsCompositeException by ref, so BeforeBodyProcess may set it, and the
                // same object then reaches AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                #endregion
            }
            catch (Exception ex)
            {
                // An exception from the body is caught but not rethrown here; it is passed to
                // AfterBodyProcess, which decides what follows.
                lclsBodyException = ex;
            }
            // This runs on both the success path and the failure path, because the catch block
            // only stores the exception.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }

        #region Internal exposed property and method
        /// <summary>
        /// Reports the renderer's current Uri. With no renderer attached, the dereference throws,
        /// the exception goes to AfterBodyProcess, and if that call returns normally the getter
        /// returns null.
        /// </summary>
        internal Uri Uri
        {
            get
            {
                IExceptionHandle lclsHandle = this;
                object[,] lclsParameters = null;
                Type lclsType = typeof(UCWebViewWrapper);
                string lstrMethodName = "get_Uri()";
                Uri lRtn = null;
                Exception lclsBodyException = null;
                CException lclsParentException = null;
                CException lclsCompositeException = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                    #region code body
                    lRtn = mclsRenderer.Uri;
                    #endregion
                }
                catch (Exception ex)
                {
                    lclsBodyException = ex;
                }
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);

                return lRtn;
            }
        }
        /// <summary>
        /// Records the content, then pushes it to the renderer at once if one is attached; with no
        /// renderer, nothing else happens until RendererAttached replays it.
        /// </summary>
        internal void Navigate(SWebContent iContent)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iContent", iContent } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "Navigate(AIPortableApplicationService1.SWebContent)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // The content is stored before it is forwarded, so a later attach replays the
                // latest content even if the forwarding call throws.
                mclsContent = iContent;
                if (mclsRenderer != null)
                {
                    mclsRenderer.ContentChanged(mclsContent);
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        #endregion


        #region override
        /// <summary>
        /// Calls the base first so bindable property notification runs as usual, then records
        /// background color changes, but only while no renderer is attached.
        /// </summary>
        protected override void OnPropertyChanged(string iPropertyName)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iPropertyName", iPropertyName } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "OnPropertyChanged(System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                base.OnPropertyChanged(iPropertyName);
                // Once a renderer is attached, this method records nothing, and
                // mclsBackgroundColor keeps whatever value it held at the time of the attach.
                if (mclsRenderer == null)
                {
                    // Matches on the bindable property's name, so changes to other properties do
                    // not affect the stored color.
                    if (iPropertyName == BackgroundColorProperty.PropertyName)
                    {
                        mclsBackgroundColor = base.BackgroundColor;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        #endregion
        #region IRendererClient Members

        /// <summary>
        /// A non-null argument attaches a renderer and a null argument detaches the current one.
        /// The argument must also implement IWebViewRenderer; otherwise the cast throws after the
        /// error handler has been subscribed, and the catch below receives the exception.
        /// </summary>
        void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iRenderer", iRenderer } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "IRendererClient.RendererAttached(GalroRio.IExceptionHandle)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                if (iRenderer != null)
                {
                    // Subscribes before the cast and the event hookups, so errors the renderer
                    // reports from then on reach Handler_OnErrorOccurred.
                    iRenderer.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
                    mclsRenderer = (IWebViewRenderer)iRenderer;
                    mclsRenderer.OnPageLoaded += mclsRenderer_OnPageLoaded;
                    mclsRenderer.OnJSCallback += mclsRenderer_OnJSCallback;
                    mclsRenderer.OnScroll += mclsRenderer_OnScroll;
                    // State gathered while detached is replayed in this order: first the recorded
                    // background color, then the stored content. A wrapper whose color never
                    // changed sends only content.
                    if (mclsBackgroundColor != null)
                    {
                        mclsRenderer.BackgroundColorSet(mclsBackgroundColor.Value);
                    }
                    // Navigate calls made before this point are not lost, because the last stored
                    // content is sent here.
                    if (mclsContent != null)
                    {
                        mclsRenderer.ContentChanged(mclsContent);
                    }
                }
                else
                {
                    // Removes exactly the handlers added on attach; it works on the stored
                    // renderer, so it depends on an earlier attach having set mclsRenderer.
                    mclsRenderer.OnPageLoaded -= mclsRenderer_OnPageLoaded;
                    mclsRenderer.OnJSCallback -= mclsRenderer_OnJSCallback;
                    mclsRenderer.OnScroll -= mclsRenderer_OnScroll;
                    ((IExceptionHandle)mclsRenderer).OnErrorOccurredUnSubscribe(Handler_OnErrorOccurred);
                    // After this, Navigate only stores content, the scroll and script calls do
                    // nothing, and OnPropertyChanged resumes recording background colors.
                    mclsRenderer = null;
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        /// <summary>
        /// the page is loaded
        /// </summary>
        void PageLoaded()
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = null;
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "PageLoaded()";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // Reads the URI from the renderer instead of using the string carried by the
                // renderer's event; AbsoluteUri gives the escaped absolute form of that Uri.
                OnPageLoadedInvoke(mclsRenderer.Uri.AbsoluteUri);
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);

        }
        /// <summary>
        /// Ignores both the sender and the iUri argument, and goes through PageLoaded, which asks
        /// the renderer for its Uri.
        /// </summary>
        void mclsRenderer_OnPageLoaded(object iSender, string iUri)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iSender", iSender }, { "iUri", iUri } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "mclsRenderer_OnPageLoaded(System.Object, System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // Any exception from PageLoaded or from subscribers is handled inside PageLoaded's
                // own frame before control returns here.
                PageLoaded();
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        /// <summary>
        /// 处理当从JS端发送到C#端的JSON对象
        /// </summary>
        void mclsRenderer_OnJSCallback(object iSender, string iJSONParameters)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iSender", iSender }, { "iJSONParameters", iJSONParameters } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "mclsRenderer_OnJSCallback(System.Object, System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // Input must be a JSON object with exactly two properties named "0" and "1", in
                // that order; "0" holds the method name and "1" holds one child whose object
                // supplies the values by position. Example:
                // {"0":"OnEventMethod","1":{"c":"x","v":"y"}} raises OnJSEvent with caller
                // "x" and value "y". Any other shape is ignored.
                JObject lclsJObj = JsonConvert.DeserializeObject(iJSONParameters) as JObject;
                // If the text parses to an array or a scalar, the as cast yields null and this
                // call throws; text that is not JSON throws in DeserializeObject. Both exceptions
                // land in the catch below.
                List<JProperty> lclsProperties = lclsJObj.Properties().ToList();
                // JObject keeps properties in document order, so {"1":...,"0":...} fails this
                // test, and so does any object with a third property.
                if (lclsProperties.Count == 2 && lclsProperties[0].Name == "0" && lclsProperties[1].Name == "1")
                {
                    // Value<string>() converts a scalar to text, so a method name that is not one
                    // of the two strings checked below falls through and raises nothing.
                    string lstrMethodName2 = lclsProperties[0].Value.Value<string>();
                    if (lstrMethodName2 == "OnEventMethod")
                    {
                        // A JProperty's children are its value token, so this list holds the value
                        // of property "1".
                        List<JToken> lclsResults = lclsProperties[1].Children().ToList();
                        if (lclsResults.Count == 1)
                        {
                            // That value must be a JSON object, or the conversion throws; its
                            // properties are read by position and their names are ignored, so
                            // {"a":"x","b":"y"} yields the same result as the example above.
                            List<JProperty> lclsResultProperties = lclsResults[0].Value<JObject>().Properties().ToList();
                            // Exactly two inner properties are required here; an object with one
                            // property or with three raises nothing.
                            if (lclsResultProperties.Count == 2)
                            {
                                // Scalar values become text, for example 5 becomes "5", while a
                                // nested object or array throws and is caught.
                                string lstrCaller = lclsResultProperties[0].Value.Value<string>();
                                string lstrValue = lclsResultProperties[1].Value.Value<string>();
                                OnJSEventInvoke(lstrCaller, lstrValue);
                            }
                        }
                    }
                    else if (lstrMethodName2 == "OnFunctionCallMethod")
                    {
                        // Same unwrapping of property "1" as the event branch, but with no count
                        // check on its properties.
                        List<JToken> lclsResults = lclsProperties[1].Children().ToList();
                        if (lclsResults.Count == 1)
                        {
                            // Missing properties leave nulls:
                            // {"0":"OnFunctionCallMethod","1":{"f":"save"}} raises OnFunctionCall
                            // with "save" and null, an empty inner object gives two nulls, and a
                            // third property or more are ignored.
                            List<JProperty> lclsResultProperties = lclsResults[0].Value<JObject>().Properties().ToList();
                            string lstrFunctionName = null;
                            string lstrValue = null;
                            if (lclsResultProperties.Count > 0)
                            {
                                lstrFunctionName = lclsResultProperties[0].Value.Value<string>();
                            }
                            if (lclsResultProperties.Count > 1)
                            {
                                lstrValue = lclsResultProperties[1].Value.Value<string>();
                            }
                            // Raised even when both values are null, unlike the event branch,
                            // which requires exactly two values.
                            OnFunctionCallInvoke(lstrFunctionName, lstrValue);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        /// <summary>
        /// 当页面被滚动的时候
        /// </summary>
        void mclsRenderer_OnScroll(object iSender, int iX, int iY)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iSender", iSender }, { "iX", iX }, { "iY", iY } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "mclsRenderer_OnScroll(System.Object, System.Int32, System.Int32)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // The offsets pass through unchanged, and handlers see this wrapper as the sender.
                OnScrollInvoke(iX, iY);
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        #endregion

        #region internal operate
        /// <summary>
        /// Forwards the offsets to the renderer without checking or clamping them; with no renderer
        /// attached, the call does nothing.
        /// </summary>
        internal void ScrollPositionSet(int iX, int iY)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iX", iX }, { "iY", iY } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "ScrollPositionSet(System.Int32, System.Int32)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                if(mclsRenderer != null)
                {
                    mclsRenderer.ScrollPositionSet(iX, iY);
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        /// <summary>
        /// Returns the value created by new SPoint() when no renderer is attached, or when the
        /// renderer call throws and AfterBodyProcess returns normally.
        /// </summary>
        public SPoint ScrollPositionGet()
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = null;
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "ScrollPositionGet()";
            SPoint lRtn = new SPoint();
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                if (mclsRenderer != null)
                {
                    lRtn = mclsRenderer.ScrollPositionGet();
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);

            return lRtn;
        }

        /// <summary>
        /// Builds the script text by plain concatenation: iFunctionName "'save'" produces
        /// OnFunctionCallInvoke('save');. The name is inserted as script source, so a caller who
        /// wants a string argument must include the quotes.
        /// </summary>
        public void JSFunctionCall(string iFunctionName)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iFunctionName", iFunctionName } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "JSFunctionCall(System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                if (mclsRenderer != null)
                {
                    mclsRenderer.JavascriptExecute("OnFunctionCallInvoke(" + iFunctionName + ");");
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        /// <summary>
        /// Same as the one-argument form, with a comma between the two pieces: "'save'" and "42"
        /// produce OnFunctionCallInvoke('save',42);. Both pieces are inserted as script source.
        /// </summary>
        public void JSFunctionCall(string iFunctionName, string iParam)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iFunctionName", iFunctionName }, { "iParam", iParam } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "JSFunctionCall(System.String, System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                if (mclsRenderer != null)
                {
                    mclsRenderer.JavascriptExecute("OnFunctionCallInvoke(" + iFunctionName + "," + iParam + ");");
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        #endregion

        #region invoke member
        /// <summary>
        /// Checks the event for subscribers and then runs them through CodeInCompositeErrorExecute,
        /// with this wrapper as the sender; with no subscribers it does nothing.
        /// </summary>
        void OnPageLoadedInvoke(string iUri)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iUri", iUri } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "OnPageLoadedInvoke(System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                if (OnPageLoaded != null)
                {
                    // Subscriber code runs inside CodeInCompositeErrorExecute, not directly, so
                    // the exception service sees failures raised by handlers.
                    CExceptionService.CodeInCompositeErrorExecute(delegate ()
                        {
                            OnPageLoaded(this, iUri);
                        }
                    );
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }

        /// <summary>
        /// contain the method that invoke when JS through postMessage method pass value
        /// </summary>
        void OnJSEventInvoke(string iCaller, string iValue)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iCaller", iCaller }, { "iValue", iValue } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "OnJSEventInvoke(System.String, System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // Same pattern as OnPageLoadedInvoke; the caller and value come from the parsed
                // JSON object, in property order.
                if (OnJSEvent != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(delegate ()
                        {
                            OnJSEvent(this, iCaller, iValue);
                        }
                    );
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }

        void OnFunctionCallInvoke(string iFunctionName, string iValue)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iFunctionName", iFunctionName }, { "iValue", iValue } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "OnFunctionCallInvoke(System.String, System.String)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // Either argument may be null here, because the JSON branch that calls this method
                // fills only the values that are present.
                if (OnFunctionCall != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(delegate ()
                    {
                        OnFunctionCall(this, iFunctionName, iValue);
                    }
                    );
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }

        void OnScrollInvoke(int iX, int iY)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iX", iX }, { "iY", iY } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "OnScrollInvoke(System.Int32, System.Int32)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // Same null check and wrapped call as the other invoke methods, passing the
                // renderer's offsets.
                if (OnScroll != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(delegate ()
                    {
                        OnScroll(this, iX, iY);
                    }
                    );
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        #endregion

        #region error process
        /// <summary>
        /// Receives errors raised by the attached renderer and hands them to
        /// OnErrorOccurredNotIsolationHandle under this wrapper; the iSender argument is not used.
        /// </summary>
        void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }
        #endregion

        #region IChildObjectsDisposeMethod Members

        /// <summary>
        /// Detaches this control from its parent as part of disposal.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle lclsHandle = this;
            object[,] lclsParameters = null;
            Type lclsType = typeof(UCWebViewWrapper);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsBodyException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeMethod, lclsHandle, lclsType, lstrMethodName, ref lclsCompositeException);
                #region code body
                // This inner try adds a failure from FromParentRemove to the composite exception
                // instead of the body exception, so it reaches AfterBodyProcess through that
                // object.
                try
                {
                    CXamarinUserControlLogic.FromParentRemove(this);
                }
                catch (Exception ex)
                {
                    CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                }
                #endregion
            }
            catch (Exception ex)
            {
                lclsBodyException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeMethod, lclsHandle, lclsBodyException, lclsCompositeException, lclsParameters, lclsParentException);
        }

        #endregion
    }
}
