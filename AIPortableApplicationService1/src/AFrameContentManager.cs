/*
 * Abstract base for a frame-level content manager that forwards navigation, back-step and message
 * box requests to the application-wide CApplicationService.Current, and leaves lifecycle, settings
 * and statistics work to its subclasses. Nearly every member has the same shape. It gathers the
 * handler, its type, a signature string and, when there are parameters, a name/value table, then
 * calls CExceptionService.BeforeBodyProcess and runs the body inside try. Any exception is stored
 * in lError, and CExceptionService.AfterBodyProcess is then called with everything gathered. The
 * catch does not rethrow, so a failing body returns its default or partly set result unless
 * AfterBodyProcess throws. Error subscribers are reached through the OnErrorOccurred event, and
 * Dispose reaches the exception service only once IsInitialized has been set to true.
 */
using System;
using GalroRio;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Most IContentManagerCallbacks members are implemented explicitly, so they can only be called
    /// through an interface reference such as the Callbacks property. The exception is
    /// SettingsSave, which is covered by the public abstract method further down.
    /// </summary>
    public abstract class AFrameContentManager : IExceptionHandle, IDisposable, IContentManagerCallbacks, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// This is the gate for Dispose: while it is false, Dispose does nothing. It starts false
        /// and only the public setter changes it, so whoever completes initialisation must set it,
        /// or the dispose processing never runs.
        /// </summary>
        private bool mblnIsInitialized = false;

        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        /// <summary>
        /// Outside this class a C# event only allows += and -=. The IExceptionHandle members below
        /// therefore give the exception service a way to read the invocation list, raise the event
        /// with this manager as sender, and manage subscriptions.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            this.OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Returns the event's current delegate chain, which is null when no handler is subscribed.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return this.OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        /// <summary>
        /// Passes this object and null to CExceptionService.DisposeProcess, but only when
        /// IsInitialized is true. Dispose never clears the flag, so a second call reaches
        /// DisposeProcess again.
        /// </summary>
        public void Dispose()
        {
            if (mblnIsInitialized == true)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        /// <summary>
        /// The finalizer calls DestructorProcess without checking IsInitialized. Dispose does not
        /// suppress finalization, so both the dispose path and the finalizer path can reach the
        /// exception service for the same object.
        /// </summary>
        ~AFrameContentManager()
        {
            CExceptionService.DestructorProcess(this);
        }

        /// <summary>
        /// Returns null unless a subclass overrides it: the try block runs only the before hook and
        /// never assigns lResult. Callers must therefore handle a missing suspension delegate.
        /// </summary>
        public virtual Action<SApplicationSuspendingInfo> ApplicationSuspensionBackgroundDelegateGet()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "ApplicationSuspensionBackgroundDelegateGet()";
            Action<SApplicationSuspendingInfo> lResult = default(Action<SApplicationSuspendingInfo>);
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
            return lResult;
        }
        /// <summary>
        /// Skin manager for the message boxes the content shows; none by default, a content
        /// manager with its own message box skin overrides it.
        /// </summary>
        public virtual SDynamicReference MessageBoxSkinManagerGet()
        {
            return null;
        }
        /// <summary>
        /// Runs only the before and after hooks and leaves IsInitialized false. A derived
        /// constructor body runs after these hooks, and Dispose stays inert until something sets
        /// the flag.
        /// </summary>
        public AFrameContentManager()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "AFrameContentManager()";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_WithoutParamsWithoutOut_Void_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
            }
            catch (Exception err)
            {
                lError = err;
            }
            // AfterBodyProcess sits outside the try so it runs whether or not the hook threw. It
            // receives null in lError on success and the caught exception otherwise, and it gets a
            // null parameter table because the constructor has no arguments.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_WithoutParamsWithoutOut_Void_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        #region Custom Innvocation Methods
        /// <summary>
        /// Returns this object typed as IContentManagerCallbacks, which lets subclass code reach
        /// the explicit implementations, for example Callbacks.Navigate(target, true). If the
        /// before hook throws, lResult is never assigned and the property returns null.
        /// </summary>
        protected IContentManagerCallbacks Callbacks
        {
            get
            {
                IExceptionHandle lIExceptionHandlerHandler = this;
                object[,] lObjectsList = null;
                Type lHandlerType = typeof(AFrameContentManager);
                String lMethodName = "get_Callbacks()";
                IContentManagerCallbacks lResult = default(IContentManagerCallbacks);
                Exception lError = default(Exception);
                CException lStandardError = default(CException);
                CException lCustomError = default(CException);
                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_GetMethodWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                    lResult = this;
                }
                catch (Exception err)
                {
                    lError = err;
                }
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_GetMethodWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);

                return lResult;
            }
        }

        /// <summary>
        /// Passes the target and the history flag unchanged to the application service. The
        /// lObjectsList table pairs each parameter name with its value, so AfterBodyProcess sees
        /// the arguments alongside any error.
        /// </summary>
        void IContentManagerCallbacks.Navigate(SDynamicReference iNavigationInfo, bool iIncludeIntoNavigationHistory)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNavigationInfo", iNavigationInfo }, { "iIncludeIntoNavigationHistory", iIncludeIntoNavigationHistory } };
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "IContentManagerCallbacks.Navigate(AIPortableService2.SDynamicReference, System.Boolean)";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                CApplicationService.Current.Navigate(iNavigationInfo, iIncludeIntoNavigationHistory);
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        /// <summary>
        /// Overload that takes a history identifier object instead of a flag, chosen by the static
        /// type of the second argument. A literal true binds to the bool overload, while a variable
        /// typed object binds here even if it holds a boxed bool.
        /// </summary>
        void IContentManagerCallbacks.Navigate(SDynamicReference iNavigationInfo, object iNavigationHistoryID)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNavigationInfo", iNavigationInfo }, { "iNavigationHistoryID", iNavigationHistoryID } };
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "IContentManagerCallbacks.Navigate(AIPortableService2.SDynamicReference, System.Object)";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                CApplicationService.Current.Navigate(iNavigationInfo, iNavigationHistoryID);
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        /// <summary>
        /// Sends only the target to the service's FictitiousNavigate; no history argument travels
        /// on this path.
        /// </summary>
        void IContentManagerCallbacks.FictitiousNavigate(SDynamicReference iNavigationInfo)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNavigationInfo", iNavigationInfo } };
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "IContentManagerCallbacks.FictitiousNavigate(AIPortableService2.SDynamicReference)";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                CApplicationService.Current.FictitiousNavigate(iNavigationInfo);
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        #endregion

        /// <summary>
        /// The body is empty; child disposal behaviour comes entirely from the before and after
        /// hooks. These receive a handling type that no other method in this class passes.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_WithoutParamsWithoutOut_Void_Exception_Invoke_IChildObjectsDisposeMethod, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_WithoutParamsWithoutOut_Void_Exception_Invoke_IChildObjectsDisposeMethod, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        
        #region Other Delegate Methods
        /// <summary>
        /// Returns the service's answer. If the service or the before hook throws, lResult keeps
        /// its default of false, so a failure reads as being unable to go back unless
        /// AfterBodyProcess throws.
        /// </summary>
        bool IContentManagerCallbacks.CanGoBack()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "IContentManagerCallbacks.CanGoBack()";
            bool lResult = default(bool);
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                lResult = CApplicationService.Current.CanGoBack();
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);

            return lResult;
        }
        /// <summary>
        /// Calls BackButtonPressed with a constant false as its first argument, followed by the
        /// caller's user data, so every back request routed here reaches the service the same way.
        /// </summary>
        void IContentManagerCallbacks.Back(object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iUserData", iUserData } };
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "IContentManagerCallbacks.Back(System.Object)";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                CApplicationService.Current.BackButtonPressed(false, iUserData);
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        /// <summary>
        /// Settings and user data go to the service unchanged; nothing here validates them or waits
        /// for the box to close.
        /// </summary>
        void IContentManagerCallbacks.MessageBoxShow(SMessageBoxSettings iSettings, object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iSettings", iSettings }, { "iUserData", iUserData } };
            Type lHandlerType = typeof(AFrameContentManager);
            String lMethodName = "IContentManagerCallbacks.MessageBoxShow(AIPortableApplicationService1.SMessageBoxSettings, System.Object)";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                CApplicationService.Current.MessageBoxShow(iSettings, iUserData);
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        #endregion

        #region Process SubActions
        /// <summary>
        /// Subclasses must implement this group; nothing inside this class calls any of them.
        /// </summary>
        public abstract int FrameNavigationCacheSizeGet();
        public abstract void FrameCreated();
        public abstract void ApplicationLaunchPrepare();
        public abstract void ApplicationSuspensionPrepare();
        /// <summary>
        /// This public abstract method has the interface's SettingsSave signature and the class has
        /// no explicit implementation, so it implicitly implements
        /// IContentManagerCallbacks.SettingsSave. Callbacks.SettingsSave() therefore lands in the
        /// subclass override. APageContent differs: it forwards that call to the application
        /// service.
        /// </summary>
        public abstract void SettingsSave();
        public abstract object StatisticsGet();
        public abstract void StatisticsToServerSend();
        /// <summary>
        /// The target and elapsed TimeSpan are handed to the subclass as they are; this class keeps
        /// no timing of its own.
        /// </summary>
        public abstract void NavigationDurationSubmit(SDynamicReference iTarget, TimeSpan iDuration);
        public abstract void CustomStatisticsSubmit(String iKey, String iValue);
        #endregion
    }
}
