/*
 * Hosts a UCWebView inside an AbsoluteLayout, loads content into it and turns its JavaScript
 * messages into OnAccept and OnDecline events. The constructor creates the web view, applies
 * default settings, adds its control to Children, and subscribes to the web view's error and JS
 * events and to this layout's SizeChanged. SettingsApply is then called to navigate, and each size
 * change recomputes the page rectangle in physical pixels and pushes it to the web view. Each
 * method runs its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess, capturing
 * any exception rather than letting it escape the try block.
 */
using System;
using AIPortableService2;
using Xamarin.Forms;
using GalroRio;
using XAWebView1;


namespace XAPPView1
{
    public class UCPPView: AbsoluteLayout, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Gates Dispose: while false, Dispose does nothing; in this class only the IsInitialized
        /// setter writes it.
        /// </summary>
        private bool mblnIsInitialized;
        /// <summary>
        /// Owned web view: created in the constructor, disposed and set to null by
        /// ChildObjectsDispose.
        /// </summary>
        private UCWebView mclsWebView;


        public bool IsInitialized { get => mblnIsInitialized; set => mblnIsInitialized = value; }

        #region // - - - - - Собитие перехвата ошибки. - - - - -

        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // Lets the exception service raise this control's error event with this control as
            // sender.
            OnErrorOccurred(this, iException);
        }

        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            // Returns the event's current delegate, which is null when nobody is subscribed.
            return OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        #endregion


        #region // - - - - - Объект уничтожается - - - - -

        public void Dispose()
        {
            // Disposal goes through CExceptionService.DisposeProcess only once IsInitialized is
            // true.
            if (mblnIsInitialized)
                CExceptionService.DisposeProcess(this, null);
        }

        ~UCPPView()
        {
            // The finalizer hands the object to DestructorProcess whatever the value of
            // IsInitialized.
            CExceptionService.DestructorProcess(this);
        }

        #endregion



        public UCPPView()
        {
            IExceptionHandle vclsHandle = this;
            // A parameterless constructor has no arguments to report, so null goes to
            // AfterBodyProcess.
            object[,] varrParameters = null;
            Type vclsType = typeof(UCPPView);
            // Signature text that identifies this body to the exception service.
            string vstrMethodName = "UCPPView()";
            Exception vclsCaughtException = null;
            CException vclsParentException = null;
            CException vclsMethodException = null;
            try
            {
                // Runs before the body and may assign vclsMethodException through ref, which is
                // then passed on to AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorHandles, vclsHandle, vclsType, vstrMethodName, ref vclsMethodException);
                mclsWebView = new UCWebView();
                // Only default web view settings here; content is loaded later by SettingsApply.
                SWebViewSettings vclsWebViewSettings = new SWebViewSettings();
                mclsWebView.SettingsApply(vclsWebViewSettings);
                mclsWebView.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsWebView.OnJSEvent += WebView_OnJSEvent;
                // Control is cast through object so the conversion to View is checked at run time;
                // a control that is not a View throws InvalidCastException, which the catch below
                // captures.
                View vclsView = (View)(object)mclsWebView.Control;
                vclsView.HorizontalOptions = LayoutOptions.FillAndExpand;
                vclsView.VerticalOptions = LayoutOptions.FillAndExpand;
                Children.Add(vclsView);
                // Subscribed last, so resize handling starts only after the web view exists and
                // sits in Children.
                SizeChanged += UCPPView_SizeChanged;
            }
            catch (Exception iException)
            {
                // The exception is not rethrown here; it is handed to AfterBodyProcess along with
                // the method context.
                vclsCaughtException = iException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorHandles, vclsHandle, vclsCaughtException, vclsMethodException, varrParameters, vclsParentException);
        }

        public void SettingsApply(SPPViewSettings iSettings)
        {
            IExceptionHandle vclsHandle = this;
            // Name and value pairs of the arguments, passed to AfterBodyProcess together with any
            // captured exception.
            object[,] varrParameters = new object[,] { { "iSettings", iSettings } };
            Type vclsType = typeof(UCPPView);
            string vstrMethodName = "SettingsApply(XAPPView1.SPPViewSettings)";
            Exception vclsCaughtException = null;
            CException vclsParentException = null;
            CException vclsMethodException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SettingsApplyMethodHandles, vclsHandle, vclsType, vstrMethodName, ref vclsMethodException);
                // In the Debug runtime the start page gets ?decline=hidden appended, for example
                // index.html becomes index.html?decline=hidden; the change is written into the
                // caller's iSettings, so it remains there after the call.
                if (CExceptionService.RuntimeType == RuntimeTypesEnum.Debug)
                    iSettings.Content.StartPage = iSettings.Content.StartPage + "?decline=hidden";
                // Navigates with iSettings.Content as it stands after the Debug adjustment.
                mclsWebView.Navigate(iSettings.Content);
            }
            catch (Exception iException)
            {
                vclsCaughtException = iException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SettingsApplyMethodHandles, vclsHandle, vclsCaughtException, vclsMethodException, varrParameters, vclsParentException);
        }

        private void WebView_OnJSEvent(object iSender, string iCaller, string iValue)
        {
            IExceptionHandle vclsHandle = this;
            object[,] varrParameters = new object[,] { { "iSender", iSender }, { "iCaller", iCaller }, { "iValue", iValue } };
            Type vclsType = typeof(UCPPView);
            string vstrMethodName = "WebView_OnJSEvent(System.Object, System.String, System.String)";
            Exception vclsCaughtException = null;
            CException vclsParentException = null;
            CException vclsMethodException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandles, vclsHandle, vclsType, vstrMethodName, ref vclsMethodException);
                // Only the exact, case-sensitive values accept and decline raise events; any other
                // value is ignored.
                if (iValue == "accept")
                    OnAccept?.Invoke(this, new EventArgs());
                else
                if (iValue == "decline")
                    OnDecline?.Invoke(this, new EventArgs());
            }
            catch (Exception iException)
            {
                vclsCaughtException = iException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandles, vclsHandle, vclsCaughtException, vclsMethodException, varrParameters, vclsParentException);
        }


        private void UCPPView_SizeChanged(object sender, EventArgs e)
        {
            IExceptionHandle vclsHandle = this;
            object[,] varrParameters = new object[,] { { "sender", sender }, { "e", e } };
            Type vclsType = typeof(UCPPView);
            string vstrMethodName = "UCPPView_SizeChanged(System.Object, System.EventArgs)";
            Exception vclsCaughtException = null;
            CException vclsParentException = null;
            CException vclsMethodException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandles, vclsHandle, vclsType, vstrMethodName, ref vclsMethodException);
                // Перепроверяем размер страницы.
                CDeviceInformation.DeviceInformationRefresh();
                // Новый размер. Переводим в физические пиксели.
                SRect vclsNewRect = CUnitConverter.LogToPhysicalPixelsConvert(CDeviceInformation.DeviceInformation.PageRectLogicalPixels);
                // The recomputed page rectangle, not this layout's own new size, sets the web
                // view's bounds.
                InternalResize(vclsNewRect);
            }
            catch (Exception iException)
            {
                vclsCaughtException = iException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandles, vclsHandle, vclsCaughtException, vclsMethodException, varrParameters, vclsParentException);
        }

        private void InternalResize(SRect iNewRect)
        {
            IExceptionHandle vclsHandle = this;
            object[,] varrParameters = new object[,] { { "iNewRect", iNewRect } };
            Type vclsType = typeof(UCPPView);
            string vstrMethodName = "InternalResize(AIPortableService2.SRect)";
            Exception vclsCaughtException = null;
            CException vclsParentException = null;
            CException vclsMethodException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SupportMethodHandles, vclsHandle, vclsType, vstrMethodName, ref vclsMethodException);
                // All three calls use the same rectangle: bounds first, then width and height,
                // then a layout update with true.
                mclsWebView.SizeAndPositionSet(iNewRect);
                mclsWebView.Resize(iNewRect.Width, iNewRect.Height);
                mclsWebView.LayoutUpdate(true);
            }
            catch (Exception iException)
            {
                vclsCaughtException = iException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SupportMethodHandles, vclsHandle, vclsCaughtException, vclsMethodException, varrParameters, vclsParentException);
        }

        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle vclsHandle = this;
            object[,] varrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
            Type vclsType = typeof(UCPPView);
            string vstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception vclsCaughtException = null;
            CException vclsParentException = null;
            CException vclsMethodException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandles, vclsHandle, vclsType, vstrMethodName, ref vclsMethodException);
                // Forwards the web view's exception to CExceptionService with this control as the
                // source instead of handling it here.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception iExc)
            {
                vclsCaughtException = iExc;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandles, vclsHandle, vclsCaughtException, vclsMethodException, varrParameters, vclsParentException);
        }

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle vclsHandle = this;
            object[,] varrParameters = null;
            Type vclsType = typeof(UCPPView);
            string vstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception vclsCaughtException = null;
            CException vclsParentException = null;
            CException vclsMethodException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeHandles, vclsHandle, vclsType, vstrMethodName, ref vclsMethodException);
                // Disposes the web view through the exception service, then clears the field so
                // this control no longer holds it; later resize or navigation calls would hit the
                // null field inside their try block.
                CExceptionService.ObjectDispose(mclsWebView, true);
                mclsWebView = null;
            }
            catch (Exception iException)
            {
                vclsCaughtException = iException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeHandles, vclsHandle, vclsCaughtException, vclsMethodException, varrParameters, vclsParentException);
        }

        /// <summary>
        /// Raised from WebView_OnJSEvent when the page sends the value accept.
        /// </summary>
        public event EventHandler OnAccept;
        /// <summary>
        /// Raised from WebView_OnJSEvent when the page sends the value decline.
        /// </summary>
        public event EventHandler OnDecline;
    }
}
