/*
 * Prepares the Android side of the application. The first call of Init starts the platform
 * services, hooks the runtime's unhandled-exception events and routes error events from the
 * portable services to the shared exception handler; later calls only reset that handler. Every
 * call then builds a fresh text-to-speech manager and a fresh authenticator manager, passes them
 * with the server address to the Xamarin application service, and starts reporting
 * install-referrer data in the background. The two private handlers wrap whatever exception
 * reaches them as the child of a new system exception and pass it to the exception handler to be
 * shown. Init reports success as a boolean instead of throwing.
 */
using System;
using Android.Gms.Common;
using Xamarin.Forms;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableTextToSpeech1;

namespace AIAndroidApplicationService1
{
    public static class CAndroidApplicationService
    {
        //============================================================
        #region "СЛУЖЕБНЫЕ ПЕРЕМЕННЫЕ КЛАССА"
        //--------------------------------------------------
        private static bool mblnServicesInitialized = default;
        //--------------------------------------------------
        #endregion
        //============================================================




        //============================================================
        #region "СЛУЖЕБНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------


        //============================================================
        static void AndroidEnvironment_UnhandledExceptionRaiser(object iSender, Android.Runtime.RaiseThrowableEventArgs iArgs)
        {
            // The method keeps its own signature string and argument table so that the exception
            // service can log the call and tag any failure with them.
            const string methodName = "AndroidEnvironment_UnhandledExceptionRaiser(System.Object, Android.Runtime.RaiseThrowableEventArgs)";

            object[,] callerArgs = { { "iSender", iSender },
                                     { "iArgs", iArgs }
                                   };

            try
            {
                CExceptionService.MethodBodyLog(typeof(CAndroidApplicationService), methodName, callerArgs);


                // Handled is set before anything is reported, so the runtime treats the throwable
                // as dealt with; the report itself goes through the exception handler below.
                iArgs.Handled = true;

                var exception = CExceptionService.SystemExceptionCreate("Необработанное исключение среды Android.");
                // The raw throwable is kept as a child, so the shown report carries both the
                // generic message and the original exception.
                exception.ChildExceptionAdd(iArgs.Exception);
                AIXamarinApplicationService1.CExceptionHandler.ExceptionShow(exception);
            }
            catch (CException ex)
            {
                // A CException raised inside is tagged with this method's name and passed on; any
                // other exception goes through MethodExceptionThrow in the next catch.
                ex.MethodThrow(methodName);
            }
            catch (Exception ex)
            {
                CExceptionService.MethodExceptionThrow(typeof(CAndroidApplicationService), ex);
            }
        }
        //============================================================


        //============================================================
        static void CurrentDomain_UnhandledException(object iSender, UnhandledExceptionEventArgs iArgs)
        {
            const string methodName = "CurrentDomain_UnhandledException(System.Object, System.UnhandledExceptionEventArgs)";

            object[,] callerArgs = { { "iSender", iSender },
                                     { "iArgs", iArgs }
                                   };

            try
            {
                CExceptionService.MethodBodyLog(typeof(CAndroidApplicationService), methodName, callerArgs);


                // With no exception object, nothing is shown and only the call itself is logged.
                if (iArgs.ExceptionObject != null)
                {
                    // ExceptionObject is typed as object, so a value that is not an Exception
                    // makes this cast throw, and that lands in the general catch below.
                    Exception exception = (Exception)iArgs.ExceptionObject;
                    var parentException = CExceptionService.SystemExceptionCreate("Необработанное исключение домена.");
                    // The terminating flag travels with the report as a parameter, so the display
                    // and any sent data show whether the process was ending.
                    parentException.ParameterAdd("iArgs.IsTerminating", iArgs.IsTerminating);
                    parentException.ChildExceptionAdd(exception);

                    // The report is also sent before it is shown only when the exception is
                    // terminating; a non-terminating one is only shown.
                    if (iArgs.IsTerminating == true)
                    {
                        AIXamarinApplicationService1.CExceptionHandler.ExceptionDataSend(parentException, null);
                    }

                    AIXamarinApplicationService1.CExceptionHandler.ExceptionShow(parentException);
                }
            }
            catch (CException ex)
            {
                ex.MethodThrow(methodName);
            }
            catch (Exception ex)
            {
                CExceptionService.MethodExceptionThrow(typeof(CAndroidApplicationService), ex);
            }
        }
        //============================================================


        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "ОБЩИЕ ПУБЛИЧНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------


        //============================================================
        public static bool Init(IApplication iApplication,
                                string iApplicationServerURL,
                                STextToSpeechSettings iTextToSpeechSettings,
                                SAuthenticatorManagerSettings iAuthenticatorManagerSettings,
                                AIAndroidGeneralService1.SAndroidAdManagerSettings iAdManagerSettings)
        {
            // Stays false unless every step, down to the start of the Xamarin service, succeeds.
            bool result = default;

            try
            {
                if (mblnServicesInitialized == false)
                {
                    // The one-time services start in this fixed order, with the exception service
                    // and the log first.
                    AIAndroidGeneralService1.CAndroidExceptionService.Init();
                    AIAndroidGeneralService1.CAndroidSafeLog.Init(false);
                    AIAndroidGeneralService1.CAndroidThreadingManager.Init();
                    SolneDex.CXamarinUserControlLogic.Init();
                    SolneDex.CXamarinRequestManager.Init();
                    AIAndroidGeneralService1.CAndroidDeviceInformation.Init();
                    AIAndroidGeneralService1.CAndroidNetworkStatusMonitor.Init();
                    AIAndroidGeneralService1.CAndroidFileSystem.Init();
                    AIAndroidGeneralService1.CAndroidBackgroundTask.Init();

                    // The ad manager is optional: null settings skip it, and nothing else in this
                    // block reads it.
                    if (iAdManagerSettings != null)
                    {
                        AIAndroidGeneralService1.CAndroidAdManager.Init(iAdManagerSettings);
                    }
                    CAndroidReferrerReceiver.InitializedSet();

                    // The exception handler receives the application before the event
                    // subscriptions below are made.
                    AIXamarinApplicationService1.CExceptionHandler.Init(iApplication);

                    // These subscriptions sit behind the flag, so they happen once per process;
                    // adding them again would call each handler once per subscription.
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                    Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;

                    // Error events from the portable network monitor, ad manager and notification
                    // service all go to the same handler method.
                    AIPortableService2.CNetworkStatusMonitor.OnErrorOccurred += AIXamarinApplicationService1.CExceptionHandler.OnErrorOccurredHandler;
                    AIPortableService2.CAdManager.OnErrorOccurred += AIXamarinApplicationService1.CExceptionHandler.OnErrorOccurredHandler;
                    AIPortableService2.CUserNotificationService.OnErrorOccurred += AIXamarinApplicationService1.CExceptionHandler.OnErrorOccurredHandler;


                    mblnServicesInitialized = true;
                }
                else
                {
                    // On a repeated call the one-time services and event hooks stay as they are,
                    // and only the exception handler's state is reset.
                    AIXamarinApplicationService1.CExceptionHandler.Reset();
                }


                // Both managers are created anew on every Init call, repeats included, and handed
                // to the Xamarin service below.
                var textToSpeechManager = new AIAndroidTextToSpeechService1.CAndroidTextToSpeech();
                var authenticatorManager = new CAuthenticatorManager(iAuthenticatorManagerSettings);



                AIXamarinApplicationService1.CXamarinApplicationService.Init(iApplication,
                                                                             iApplicationServerURL,
                                                                             textToSpeechManager,
                                                                             iTextToSpeechSettings,
                                                                             authenticatorManager);

                // The install track a referrer broadcast left goes to the server once the advertising ID is known.
                CAndroidReferrerReceiver.AdvertisingIDGetAsync(AIAndroidGeneralService1.CAndroidApplication.MainActivity).ContinueWith(t => CAndroidReferrerReceiver.DataSendAsync(iApplicationServerURL));
                // Set without waiting for the referrer task: it is not awaited, and ContinueWith
                // runs the send whether the advertising ID lookup succeeded or failed, so neither
                // outcome changes the result.
                result = true;

            }
            catch (Exception ex)
            {
                // Any failure is shown as an initialisation error instead of being thrown, and the
                // method returns false.
                AIXamarinApplicationService1.CExceptionHandler.InitializationExceptionShow(ex);
            }


            return result;
        }
        //============================================================


        //--------------------------------------------------
        #endregion
        //============================================================
    }
}
