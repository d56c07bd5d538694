/*
 * Forwards the host's lifecycle, navigation, message box and statistics calls to
 * CApplicationService, and wraps each one in CExceptionService error handling. The class keeps no
 * fields of its own: every method builds a name/value table of its arguments, passes a
 * hand-written signature to BeforeBodyProcess, calls the service, and passes any caught exception
 * to AfterBodyProcess together with that table. Init is the only forward that goes to the static
 * CApplicationService.Init; every other method goes through CApplicationService.Current, which is
 * why Init has to come first. BackButtonPressed is the only method that returns a value to the
 * host.
 */
using System;
using GalroRio;
using AIPortableService2;


namespace AIPortableApplicationService1
{
    /// <summary>
    /// Every public member forwards one host call to the shared CApplicationService and runs it
    /// inside the same pattern: BeforeBodyProcess, the body, catch into a local, then
    /// AfterBodyProcess. Exceptions are never rethrown directly here; whatever happens to them is
    /// decided by AfterBodyProcess with the IsolationLevelService type.
    /// </summary>
    public class CApplicationServiceIsolationLevel : IExceptionHandleMethod
    {
        /// <summary>
        /// Init is the only member that calls the static CApplicationService.Init instead of going
        /// through Current, so it must run before any other member here; the others all dereference
        /// CApplicationService.Current.
        /// </summary>
        public void Init(IApplication iApplication, APlatformSpecificApplicationService iPlatformSpecificApplicationService, string iApplicationServerURL, APlatformSpecificAuthenticatorManager iAuthenticationManager)
        {
            // The name/value pairs are handed to AfterBodyProcess so a reported error carries the
            // arguments of the failed call. Keep the names in step with the parameter list when it
            // changes.
            object[,] lclsMethodParam = new object[,] { { "iApplication", iApplication }, { "iPlatformSpecificApplicationService", iPlatformSpecificApplicationService }, { "iApplicationServerURL", iApplicationServerURL }, { "iAuthenticationManager", iAuthenticationManager } };
            // This stays null when the body returns normally, so AfterBodyProcess can tell success
            // (null) from failure (the caught exception) by this argument alone.
            Exception lclsReturnException = null;
            // The technical-information exception starts out null and can be filled in only
            // through the ref argument of BeforeBodyProcess; whatever it holds afterwards is
            // handed on unchanged to AfterBodyProcess.
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            // The try also covers BeforeBodyProcess, so an exception raised by the framing call
            // itself is caught and reported like one from the forwarded body.
            try
            {                
                // The signature string identifies this method in error reports and is not checked
                // against the real signature by the compiler, so it must be edited by hand
                // whenever a parameter type or name changes.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "Init(AIPortableApplicationService1.IApplication, AIPortableApplicationService1.APlatformSpecificApplicationService, System.String, AIPortableService2.APlatformSpecificAuthenticatorManager)", ref lclsTechnicalInformationException);

                // Current is not used here, so this call does not depend on an application service
                // instance already being reachable through it.
                CApplicationService.Init(iApplication, iPlatformSpecificApplicationService, iApplicationServerURL, iAuthenticationManager);
            }
            catch (Exception lclsThrownException)
            {
                // The exception is only stored here, not rethrown, so that AfterBodyProcess always
                // runs exactly once, whether the body succeeded or failed.
                lclsReturnException = lclsThrownException;
            }

            // AfterBodyProcess runs outside the try so it is reached on both paths; moving it
            // inside would skip it when the body throws.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Returns nothing, so a failure is visible to the caller only through whatever
        /// AfterBodyProcess does with the captured exception.
        /// </summary>
        public void MessageBoxShow(SMessageBoxSettings iSettings, object iUserData)
        {
            // Each row pairs a parameter name with its value, so two arguments give a 2 by 2
            // array: [0,0] is "iSettings", [0,1] is the settings value, [1,0] is "iUserData" and
            // [1,1] is the user data.
            object[,] lclsMethodParam = new object[,] { { "iSettings", iSettings }, { "iUserData", iUserData } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "MessageBoxShow(AIPortableService2.SMessageBoxSettings, System.Object)", ref lclsTechnicalInformationException);

                // If Current is null because Init never ran, the call throws a
                // NullReferenceException, which is caught below like any other failure.
                CApplicationService.Current.MessageBoxShow(iSettings, iUserData);
            }
            catch (Exception lclsThrownException)
            {
                // Catching Exception captures every failure type, including a
                // NullReferenceException from a missing Current.
                lclsReturnException = lclsThrownException;
            }

            // Called on success as well, with a null exception, so BeforeBodyProcess and
            // AfterBodyProcess always come in pairs for each call.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Forwards a change of application mode. The enum value is copied into the parameter table
        /// as a boxed object.
        /// </summary>
        public void ApplicationModeChanged(ApplicationModesEnum iNewMode)
        {
            // A single argument gives a 1 by 2 table; iNewMode is boxed when it is stored in the
            // object array.
            object[,] lclsMethodParam = new object[,] { { "iNewMode", iNewMode } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "ApplicationModeChanged(AIPortableApplicationService1.ApplicationModesEnum)", ref lclsTechnicalInformationException);

                // The mode is passed through unchanged; this wrapper does not check whether the
                // value is a defined member of the enum.
                CApplicationService.Current.ApplicationModeChanged(iNewMode);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Forwards a button press on a message box together with the element that sent it and the
        /// button's settings.
        /// </summary>
        public void MessageBoxButtonPressed(AUIElement iSender, SMessageBoxButtonSettings iButton)
        {
            // iButton is recorded as it is at call time, so the report shows the button settings
            // that were passed in.
            object[,] lclsMethodParam = new object[,] { { "iSender", iSender }, { "iButton", iButton } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "MessageBoxButtonPressed(AIPortableService2.AUIElement, AIPortableService2.SMessageBoxButtonSettings)", ref lclsTechnicalInformationException);

                // Both arguments are forwarded as received; a null sender is not checked here and
                // reaches the service unchanged.
                CApplicationService.Current.MessageBoxButtonPressed(iSender, iButton);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Forwards a press on a content element inside a message box, identified by its string id.
        /// </summary>
        public void MessageBoxContentElementPressed(AUIElement iSender, String iElementID)
        {
            // A null or empty iElementID is stored in the table as is, so the report shows exactly
            // what the host passed.
            object[,] lclsMethodParam = new object[,] { { "iSender", iSender }, { "iElementID", iElementID } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "MessageBoxContentElementPressed(AIPortableService2.AUIElement, System.String)", ref lclsTechnicalInformationException);

                CApplicationService.Current.MessageBoxContentElementPressed(iSender, iElementID);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Returns false whenever the forwarded call throws, because the flag keeps its initial
        /// value; the host therefore sees an unhandled back press on error, unless AfterBodyProcess
        /// itself throws.
        /// </summary>
        public bool BackButtonPressed(bool iIsApplicationRestart, object iUserData)
        {
            // Both arguments are recorded before the call, so the restart flag that was passed in
            // appears in the report even when the forward fails.
            object[,] lclsMethodParam = new object[,] { { "iIsApplicationRestart", iIsApplicationRestart }, { "iUserData", iUserData } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;
            // Default result is false so that a failure before or inside the forwarded call yields
            // a defined value.
            Boolean lblnReturn = false;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "BackButtonPressed(System.Boolean, System.Object)", ref lclsTechnicalInformationException);

                // The assignment happens only when the forward returns normally; if
                // BeforeBodyProcess or the service throws, the call's result is never stored and
                // the earlier false remains.
                lblnReturn = CApplicationService.Current.BackButtonPressed(iIsApplicationRestart, iUserData);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            // Runs before the return, so the host receives the result only after any error
            // handling has finished.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);

            // Either the service's answer or the default false when the call failed.
            return lblnReturn;
        }
        
        /// <summary>
        /// Forwards a configuration change with no arguments.
        /// </summary>
        public void ConfigurationChanged()
        {
            // Methods without parameters pass null instead of an empty array as their parameter
            // list.
            object[,] lclsMethodParam = null;
            // Same capture slot as in the methods that take arguments; the null parameter table is
            // the only difference in the call to AfterBodyProcess.
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "ConfigurationChanged()", ref lclsTechnicalInformationException);

                // A failure here is contained by the wrapper and does not reach the host as an
                // exception from this method, unless AfterBodyProcess raises one.
                CApplicationService.Current.ConfigurationChanged();
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }
        
        /// <summary>
        /// Forwards the launch notification; like the other lifecycle forwards, it relies on Init
        /// having run first, because it goes through Current.
        /// </summary>
        public void OnLaunched()
        {
            object[,] lclsMethodParam = null;
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "OnLaunched()", ref lclsTechnicalInformationException);

                // A launch failure is captured, not thrown, so whether the host sees it depends on
                // AfterBodyProcess.
                CApplicationService.Current.OnLaunched();
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }
        
        /// <summary>
        /// Forwards the resume notification with no arguments.
        /// </summary>
        public void Resuming()
        {
            object[,] lclsMethodParam = null;
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "Resuming()", ref lclsTechnicalInformationException);

                // Same framing as OnLaunched; an exception from the service's resume handling is
                // only captured here.
                CApplicationService.Current.Resuming();
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// The deadline is a UTC time and is passed on unchanged to the application service.
        /// </summary>
        public void Suspending(DateTime iUTCDeadLine)
        {
            // The DateTime is boxed into the table unchanged; its Kind is not checked or converted
            // here.
            object[,] lclsMethodParam = new object[,] { { "iUTCDeadLine", iUTCDeadLine } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "Suspending(System.DateTime)", ref lclsTechnicalInformationException);

                // The time spent in BeforeBodyProcess and AfterBodyProcess runs in the same call,
                // so it counts against the same deadline that the service receives.
                CApplicationService.Current.Suspending(iUTCDeadLine);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Forwards the notice that the application is about to restart, with no arguments.
        /// </summary>
        public void ApplicationRestartPrepare()
        {
            object[,] lclsMethodParam = null;
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "ApplicationRestartPrepare()", ref lclsTechnicalInformationException);

                // Any exception is captured and passed to AfterBodyProcess, so a failed
                // preparation does not stop this method from returning.
                CApplicationService.Current.ApplicationRestartPrepare();
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Three arguments give a 3 by 2 parameter table, one row each for the page, the step and
        /// the navigation mode.
        /// </summary>
        public void OnNavigatedTo(Object iPage, SDynamicReference iStep, NavigationModesEnum iNavigationMode)
        {
            object[,] lclsMethodParam = new object[,] { { "iPage", iPage }, { "iStep", iStep }, { "iNavigationMode", iNavigationMode } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "OnNavigatedTo(System.Object, AIPortableService2.SDynamicReference, AIPortableApplicationService1.NavigationModesEnum)", ref lclsTechnicalInformationException);

                // The page is typed as object and forwarded without a cast; its type is not
                // checked in this wrapper.
                CApplicationService.Current.OnNavigatedTo(iPage, iStep, iNavigationMode);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Forwards leaving a page, with the old page content and the step being navigated to.
        /// </summary>
        public void OnNavigatedFrom(Object iOldPageContent, SDynamicReference iNewStep)
        {
            // Two rows: the content of the page being left and the step being navigated to.
            object[,] lclsMethodParam = new object[,] { { "iOldPageContent", iOldPageContent }, { "iNewStep", iNewStep } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "OnNavigatedFrom(System.Object, AIPortableService2.SDynamicReference)", ref lclsTechnicalInformationException);

                CApplicationService.Current.OnNavigatedFrom(iOldPageContent, iNewStep);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Forwards a change in the page rectangle.
        /// </summary>
        public void PageRectChanged(SRect iPageRect)
        {
            // The rectangle value is boxed into the table, so the report holds a copy as it was at
            // call time.
            object[,] lclsMethodParam = new object[,] { { "iPageRect", iPageRect } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "PageRectChanged(AIPortableService2.SRect)", ref lclsTechnicalInformationException);

                // The rectangle is not validated here; zero or negative sizes reach the service
                // unchanged.
                CApplicationService.Current.PageRectChanged(iPageRect);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Forwards one key/value statistics entry to the application service.
        /// </summary>
        public void CustomStatisticsSubmit(String iKey, String iValue)
        {
            // Key and value are recorded as given, so a null or empty key shows up as such in the
            // report.
            object[,] lclsMethodParam = new object[,] { { "iKey", iKey }, { "iValue", iValue } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;
           
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, typeof(CApplicationServiceIsolationLevel), "CustomStatisticsSubmit(System.String, System.String)", ref lclsTechnicalInformationException);

                // Each call submits exactly one pair; duplicate keys are not filtered in this
                // wrapper.
                CApplicationService.Current.CustomStatisticsSubmit(iKey, iValue);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelService, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Explicit implementation of the exception callback, routed to the application service's
        /// own handler. It uses IsolationLevelExceptionCallback rather than IsolationLevelService
        /// in both Before and After so the handling of a failure inside the error callback is told
        /// apart from a normal host call.
        /// </summary>
        void IExceptionHandleMethod.ExceptionHandle(CException iException)
        {
            // The CException being handled is itself recorded as the parameter, so a report from
            // this path carries the original error as well as any new one.
            object[,] lclsMethodParam = new object[,] { { "iException", iException } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            // The try also covers the cast of Current to IExceptionHandleMethod; if Current does
            // not implement that interface, the InvalidCastException is caught below.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelExceptionCallback, this, typeof(CApplicationServiceIsolationLevel), "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)", ref lclsTechnicalInformationException);

                ((IExceptionHandleMethod)CApplicationService.Current).ExceptionHandle(iException);
            }
            catch (Exception lclsThrownException)
            {
                // An exception thrown while handling another one is captured here instead of
                // escaping from the callback.
                lclsReturnException = lclsThrownException;
            }

            // Uses the same handling type as the BeforeBodyProcess call above, so both halves of
            // this frame are classified alike.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationLevelExceptionCallback, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }
    }
}
