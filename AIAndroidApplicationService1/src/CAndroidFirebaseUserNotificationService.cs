/*
 * Runs a Firebase JobDispatcher job that either shows a user notification or runs a custom
 * handler, using parameters read from the job extras. When no Xamarin.Forms application exists
 * yet, the job builds one itself: it initialises Forms, creates the application by reflection from
 * the service settings, sets the version and initialises the application and notification
 * services. That self-created application is disposed when the job ends. Any failure is written to
 * the Android debug log, sent through CExceptionLogic, and reported to the dispatcher as needing a
 * reschedule.
 */
using Android.App;
using Android.Content.PM;
using AIAndroidGeneralService1;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIXamarinApplicationService1;
using SolneDex;
using Firebase.JobDispatcher;
using System;

namespace AIAndroidApplicationService1
  {
  /// <summary>
  /// The service name and the jobdispatcher execute action filter let the dispatcher find and bind
  /// this service.
  /// </summary>
  [Service(Name = "polyglot.FirebaseUserNotificationService")]
  [IntentFilter(new string[] { "com.firebase.jobdispatcher.ACTION_EXECUTE" })]
  public class CAndroidFirebaseUserNotificationService : SimpleJobService
    {
    // Holds the application created by the current run. It stays null when a Forms application
    // already existed, so the finally block disposes only an instance this run made.
    private IApplication mclsApplication;

    public override int OnRunJob(IJobParameters iJobParameters)
      {
      bool blnResult = true;
      // Cleared at the start of each run so the disposal check in finally reflects this run only.
      mclsApplication = null;
      INotificationHandler clsHandlerClass = null;
      try
        {
        SNotificationParameters clsBareParameters = CAndroidUserNotificationHelper.BareParametersGet(iJobParameters.Extras);
        SNotificationServiceSettings clsServiceSettings = clsBareParameters.ServiceSettings;
        // The bootstrap runs only when no Forms application is current. Otherwise the running
        // application and its already initialised services are reused as they are.
        if (Xamarin.Forms.Application.Current == null)
          {
          Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);

          // The type name is the assembly name, a dot, then the class name: AssemblyName "A" with
          // ClassName "B" gives "A.B". The created object must also implement
          // INotificationApplication, or the next cast throws and the catch block runs.
          mclsApplication = CActivator.ObjectCreate<IApplication>(clsServiceSettings.ApplicationReference.AssemblyName,
                                                                                            clsServiceSettings.ApplicationReference.AssemblyName + "." + clsServiceSettings.ApplicationReference.ClassName);
          ((INotificationApplication)mclsApplication).SettingsApply(clsServiceSettings.ApplicationReference.Settings);

          // Flags 0 request the basic package info. The using block disposes the PackageInfo once
          // the version name has been copied.
          using (PackageInfo clsPackageInfo = Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0))
            {
            CApplication.Version = new SVersion(clsPackageInfo.VersionName);
            CApplication.Version.PackageName = Android.App.Application.Context.PackageName;
            }

          CAndroidApplicationService.Init(mclsApplication, clsServiceSettings.ServerLogicUrl, null, null, null);

          CAndroidUserNotification.Init(clsBareParameters.NotificationIconId, clsBareParameters.ApplicationIconId, clsBareParameters.IconColor, clsBareParameters.Title,
                                        clsBareParameters.ActivityReference, clsServiceSettings);
          }

        // A configured handler type replaces the default notification entirely. Without one,
        // Notify posts the notification straight from the bare parameters.
        if (clsServiceSettings.HandlerReference != null)
          {
          clsHandlerClass = CActivator.ObjectCreate<INotificationHandler>(clsServiceSettings.HandlerReference.AssemblyName,
                                                                           clsServiceSettings.HandlerReference.AssemblyName + "." + clsServiceSettings.HandlerReference.ClassName);
          CExceptionService.CodeInCompositeErrorExecute(() => { clsHandlerClass.Execute(); });
          }
        else
          {
          CAndroidUserNotificationHelper.Notify(clsBareParameters, true);
          }
        }
      catch (System.Exception clsException)
        {
        // The exception chain is logged locally first, so it is recorded even if sending the
        // report fails.
        LogException(clsException);
        CException clsCustomException = CExceptionService.SystemExceptionCreate("Ошибка UserNotificationService");
        clsCustomException.ChildExceptionAdd(clsException);
        // The report goes to whichever Forms application is current, which is the self-created one
        // if the bootstrap got that far.
        CExceptionLogic.ExceptionDataSend((IApplication)Xamarin.Forms.Application.Current, clsCustomException);

        blnResult = false;
        }
      finally
        {
        // clsHandlerClass is still null here when no handler was configured or its creation
        // failed.
        CExceptionService.ObjectDispose(clsHandlerClass);

        // needsReschedule is true only when the catch block ran.
        JobFinished(iJobParameters, !blnResult);

        if (mclsApplication != null)
          {
          CXamarinApplicationService.ApplicationInstanceDispose();
          }
        }

      // Returns 0 whether or not the run failed; success or failure is signalled through
      // JobFinished instead.
      return (0);
      }

    // Returning true tells the dispatcher to retry the job if it is stopped before finishing.
    public override bool OnStopJob(IJobParameters iJobParameters)
      {
      return (true);
      }

    // Walks the exception and every InnerException, writing HResult, Message, Source and
    // StackTrace for each level, with "<null>" for missing text. The do-while always logs the
    // outer exception, so iException must not be null.
    private void LogException(System.Exception iException)
      {
      global::Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService ========================");
      System.Exception clsException = iException;

      do
        {
        Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService HResult = " + clsException.HResult.ToString());
        if (clsException.Message == null)
          {
          Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService Message = <null>");
          }
        else
          {
          Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService Message = " + clsException.Message);
          }

        if (clsException.Source == null)
          {
          Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService Source = <null>");
          }
        else
          {
          Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService Source = " + clsException.Source);
          }

        if (clsException.StackTrace == null)
          {
          Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService StackTrace = <null>");
          }
        else
          {
          Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService StackTrace = " + clsException.StackTrace);
          }

        Android.Util.Log.Debug("EN16", "CAndroidFirebaseUserNotificationService ========================");
        clsException = clsException.InnerException;
        }
      while (clsException != null);
      }
    }
  }
