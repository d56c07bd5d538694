/*
 * Abstract base for a page's content that answers IContentManagerCallbacks by forwarding
 * navigation, back-step, message box and settings-save requests to CApplicationService.Current,
 * and exposes those calls to subclasses through Callbacks. It supplies empty virtual handlers for
 * navigation, mode changes and message box events, plus overridable defaults for the bottom app
 * bar and the back-step check. Every member wraps its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess and catches exceptions into lError
 * without rethrowing, so a failed body yields the default result. An internal setter maintains an
 * active flag that subclasses read, and each concrete page must supply SettingsApply.
 */
using System;
using GalroRio;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// The callback interface is implemented explicitly, so its members are reachable only through
    /// an interface reference such as Callbacks, not as ordinary methods on the page.
    /// </summary>
    public abstract class APageContent : CContainer, IContentManagerCallbacks
    {
        /// <summary>
        /// Only IsActiveSet assigns this flag within the class, and that method is internal, so
        /// code outside the assembly cannot toggle it. Because the field is protected, subclasses
        /// can read it and can also assign it directly.
        /// </summary>
        protected bool mblnIsActive;
        /// <summary>
        /// Sets the flag inside the usual wrapper. If the before hook throws, the assignment is
        /// skipped and the flag keeps its previous value. The requested state is placed in
        /// lObjectsList, so the after hook sees what was asked for even when it was not applied.
        /// </summary>
        internal void IsActiveSet(bool iNewState)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNewState", iNewState } };
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "IsActiveSet(System.Boolean)";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                mblnIsActive = iNewState;
            }
            catch (Exception err)
            {
                lError = err;
            }
            // The after hook runs outside the try, so it runs after a normal or a failed body
            // alike and receives the stored exception or null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }

        #region Custom Innvocation Methods
        /// <summary>
        /// Returns this object typed as IContentManagerCallbacks so subclass code can call the
        /// explicit implementations, for example Callbacks.Back(null). It returns null only when
        /// the before hook throws, because lResult is then never assigned.
        /// </summary>
        protected IContentManagerCallbacks Callbacks
        {
            get
            {
                IExceptionHandle lIExceptionHandlerHandler = this;
                object[,] lObjectsList = null;
                Type lHandlerType = typeof(APageContent);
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
        /// Forwards the target and the history flag straight to the application service. No page
        /// state, including mblnIsActive, is consulted first, so an inactive page can still trigger
        /// navigation.
        /// </summary>
        void IContentManagerCallbacks.Navigate(SDynamicReference iNavigationInfo, bool iIncludeIntoNavigationHistory)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNavigationInfo", iNavigationInfo }, { "iIncludeIntoNavigationHistory", iIncludeIntoNavigationHistory } };
            Type lHandlerType = typeof(APageContent);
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
        /// History-identifier overload. A call with a bool literal binds to the previous overload,
        /// while an argument typed object, even a boxed bool, binds here and reaches the service's
        /// object overload.
        /// </summary>
        void IContentManagerCallbacks.Navigate(SDynamicReference iNavigationInfo, object iNavigationHistoryID)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNavigationInfo", iNavigationInfo }, { "iNavigationHistoryID", iNavigationHistoryID } };
            Type lHandlerType = typeof(APageContent);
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
        /// Sends only the target to the service's FictitiousNavigate; no history argument exists on
        /// this path.
        /// </summary>
        void IContentManagerCallbacks.FictitiousNavigate(SDynamicReference iNavigationInfo)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNavigationInfo", iNavigationInfo } };
            Type lHandlerType = typeof(APageContent);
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

        #region Handlers
        /// <summary>
        /// The default runs the hooks and does nothing else. An override that does not call base
        /// skips the before and after processing for this method, so call base.OnNavigatedTo when
        /// that processing is wanted.
        /// </summary>
        public virtual void OnNavigatedTo(object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iUserData", iUserData } };
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "OnNavigatedTo(System.Object)";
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
        }
        /// <summary>
        /// An empty default kept separate from OnNavigatedTo; the order in which the two run is set
        /// by their caller, not by anything in this class.
        /// </summary>
        public virtual void AfterNavigatedTo(object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iUserData", iUserData } };
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "AfterNavigatedTo(System.Object)";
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
        }
        /// <summary>
        /// An empty default that only records the new mode value in lObjectsList for the after
        /// hook. Override it to react to a mode change.
        /// </summary>
        public virtual void ApplicationModeChanged(ApplicationModesEnum iNewMode)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iNewMode", iNewMode } };
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "ApplicationModeChanged(AIPortableApplicationService1.ApplicationModesEnum)";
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
        }
        /// <summary>
        /// An empty default receiving button settings and user data. The user data reaches the
        /// hooks untouched, since nothing here reads it.
        /// </summary>
        public virtual void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iButton", iButton }, { "iUserData", iUserData } };
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "OnMessageBoxClosed(AIPortableApplicationService1.SMessageBoxButtonSettings, System.Object)";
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
        }
        /// <summary>
        /// An empty default receiving an element id string and user data. A null id is accepted
        /// because nothing inspects it.
        /// </summary>
        public virtual void OnMessageBoxContentElementPressed(string iElementID, object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iElementID", iElementID }, { "iUserData", iUserData } };
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "OnMessageBoxContentElementPressed(System.String, System.Object)";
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
        }

        /// <summary>
        /// An empty default, like the other handlers. An override without a base call skips the
        /// hooks for this method.
        /// </summary>
        public virtual void OnNavigatedFrom(object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iUserData", iUserData } };
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "OnNavigatedFrom(System.Object)";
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
        }
        #endregion

        #region Client - Applic
        /// <summary>
        /// Returns null by default because the body never assigns lResult. A page that wants a
        /// bottom app bar overrides this and returns its own object.
        /// </summary>
        public virtual object BottomAppBarCreate()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "BottomAppBarCreate()";
            object lResult = default(object);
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
        /// Returns false by default. If the before hook throws, the assignment is skipped, but
        /// lResult already starts as default(bool), so the result is still false. Override it to
        /// return true when the page must block a back step.
        /// </summary>
        public virtual bool BackStepForbiddenGet()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "BackStepForbiddenGet()";
            bool lResult = default(bool);
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                lResult = false;
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);

            return lResult;
        }
        #endregion

        #region Content
        /// <summary>
        /// Returns the service's answer. A throw from the service or the before hook leaves lResult
        /// false, so the page reports that it cannot go back.
        /// </summary>
        bool IContentManagerCallbacks.CanGoBack()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(APageContent);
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
        /// Content-requested back steps go through the service's BackButtonPressed entry point,
        /// always with false as its first argument and the caller's user data as the second.
        /// </summary>
        void IContentManagerCallbacks.Back(object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iUserData", iUserData } };
            Type lHandlerType = typeof(APageContent);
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
        /// Forwards the settings and user data unchanged to the service. Nothing here shows the box
        /// itself, and the call does not return a result.
        /// </summary>
        void IContentManagerCallbacks.MessageBoxShow(SMessageBoxSettings iSettings, object iUserData)
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = new object[,] { { "iSettings", iSettings }, { "iUserData", iUserData } };
            Type lHandlerType = typeof(APageContent);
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
        /// <summary>
        /// Here SettingsSave is forwarded to the application service, whereas AFrameContentManager
        /// leaves the interface's SettingsSave to its subclasses. Because the implementation is
        /// explicit and not virtual, a derived page can change what Callbacks.SettingsSave() does
        /// only by re-implementing the interface.
        /// </summary>
        void IContentManagerCallbacks.SettingsSave()
        {
            IExceptionHandle lIExceptionHandlerHandler = this;
            object[,] lObjectsList = null;
            Type lHandlerType = typeof(APageContent);
            String lMethodName = "IContentManagerCallbacks.SettingsSave()";
            Exception lError = default(Exception);
            CException lStandardError = default(CException);
            CException lCustomError = default(CException);
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lHandlerType, lMethodName, out lCustomError);
                CApplicationService.Current.SettingsSave();
            }
            catch (Exception err)
            {
                lError = err;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CSE_MetEH_CS_C_Sub_Void_ParamsWithoutOut_RC_Exception, lIExceptionHandlerHandler, lError, lCustomError, lObjectsList, lStandardError);
        }
        /// <summary>
        /// Every concrete page must implement this. It takes the settings as a plain object, so the
        /// implementation must cast to whatever type it expects and decide how to handle null.
        /// </summary>
        public abstract void SettingsApply(object iSettings);
        #endregion
    }
}
