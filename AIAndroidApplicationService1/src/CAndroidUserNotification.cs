/*
 * Shows, clears and schedules Android user notifications for a cross-platform notification
 * service. Init builds one instance and registers it with CUserNotificationService. The
 * constructor stores the icon, colour, title, activity and background-service settings only when
 * Google Play Services is available. That outcome is frozen in a readonly flag, and every
 * operation except ClearAll checks it. Immediate notifications go straight to
 * CAndroidUserNotificationHelper.Notify, while delayed notifications and the background-service
 * start are packed into a Bundle and scheduled as Firebase JobDispatcher jobs whose tag is the
 * notification id or a fixed service tag. Each method catches exceptions from its body and passes
 * them, with a table of its arguments, to CExceptionService.
 */
using System;
using Android.Gms.Common;
using Android.OS;
using Firebase.JobDispatcher;
using GalroRio;
using AIPortableApplicationService1;
using AIAndroidGeneralService1;
using AIPortableService2;
using SolneDex;
using AIXamarinApplicationService1;

namespace AIAndroidApplicationService1
{
    /// <summary>
    /// Класс, предоставляющий фукнциональность отображения нотификаций.
    /// Т.к. общеклассовые данные прилетают в конструктор, класс сделан НЕ статическим, создание происходит в статическом методе.
    /// </summary>
    public class CAndroidUserNotification : IPlatformSpecificUserNotification, IExceptionHandle, IDisposable, IExceptionHandleMethod
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Предоставляем извне возможность инициализации этого сервиса, чтобы в этот класс можно было передать разные настройки
        /// и контексты, необходимые сервису для работы.
        /// </summary>
        public static void Init(int iNotificationIconId, int iApplicationIconId, uint iIconColor, string iNotificationTitle, SDynamicReference iActivity, SNotificationServiceSettings iServiceSettings)
        {
            #region Обработка ошибок

            // Init is static, so there is no instance to report errors against and the handler
            // object stays null.
            IExceptionHandle clsObject = null;
            // Argument names paired with their values; this table goes to AfterBodyProcess
            // together with any caught exception.
            object[,] objInArgs = new object[,] { { "iNotificationIconId", iNotificationIconId }, { "iApplicationIconId", iApplicationIconId }, { "iIconColor", iIconColor }, { "iNotificationTitle", iNotificationTitle }, { "iActivity", iActivity }, { "iServiceSettings", iServiceSettings } };
            Type objType = typeof(CAndroidUserNotification);
            // Signature text that identifies this method to CExceptionService; it is a literal, so
            // it has to be kept in step with the real parameter list by hand.
            const string METHOD_NAME = "Init(System.Int32, System.Int32, System.UInt32, System.String, AIPortableService2.SDynamicReference, AIAndroidApplicationService1.SNotificationServiceSettings)";
            
            // Three slots, each filled either by the body or by the catch block, then passed on
            // after the try block.
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                // Runs before the body and can output an application exception, which
                // AfterBodyProcess later receives.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                // Building and registering happen in one step. The instance is registered even
                // when Google Play Services is unavailable, so the registered object can report
                // IsUserNotificationInitialized as false and ignore most calls.
                CUserNotificationService.Init(new CAndroidUserNotification(iNotificationIconId, iApplicationIconId, iIconColor, iNotificationTitle, iActivity, iServiceSettings));

                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                // The exception is stored rather than rethrown here; what happens to it is left to
                // AfterBodyProcess.
                objException = objTemplateException;
            }

            // Sits outside the try block, so it runs on both the success path and the failure
            // path.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public CAndroidUserNotification(int iNotificationIconId, int iApplicationIconId, uint iIconColor, string iNotificationTitle, SDynamicReference iActivity, SNotificationServiceSettings iServiceSettings)
        {
            #region Обработка ошибок

            // Unlike Init, the constructor reports errors against this instance, even though the
            // instance may be only partly set up when something fails.
            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iNotificationIconId", iNotificationIconId }, { "iApplicationIconId", iApplicationIconId }, { "iIconColor", iIconColor }, { "iNotificationTitle", iNotificationTitle }, { "iActivity", iActivity }, { "iServiceSettings", iServiceSettings } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "CAndroidUserNotification(System.Int32, System.Int32, System.UInt32, System.String, AIPortableService2.SDynamicReference, AIAndroidApplicationService1.SNotificationServiceSettings)";

            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                // Uses the constructor handling type instead of the method handling type that the
                // other members use.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectConstructor, clsObject, objType, METHOD_NAME, out clsApplicationException);

                #endregion

                var googleApiInstance = GoogleApiAvailability.Instance;
                // The result is a ConnectionResult code. Only Success makes the instance usable;
                // every other code leaves it inactive.
                var googlePlayServicesCheck = googleApiInstance.IsGooglePlayServicesAvailable(global::Android.App.Application.Context);

                if (googlePlayServicesCheck == ConnectionResult.Success)
                {
                    // All settings are assigned only on this branch. For any other result they
                    // keep their defaults (0 or null) and the flag stays false.
                    mintNotificationIconId = iNotificationIconId;
                    mintApplicationIconId = iApplicationIconId;
                    mintIconColor = iIconColor;
                    mstrNotificationTitle = iNotificationTitle;
                    mclsNotificationActivity = iActivity;
                    mclsServiceSettings = iServiceSettings;
                    // Because this flag is readonly it cannot change after construction, so an
                    // instance built while Play Services was unavailable stays inactive; only a
                    // new instance created through Init can become active.
                    mblnIsServiceInitialized = true;
                }
                else
                {
                    // Errors the user cannot resolve raise neither a dialog nor an exception; the
                    // instance just stays inactive.
                    if (googleApiInstance.IsUserResolvableError(googlePlayServicesCheck))
                    {
                        // The dialog is attached to the main activity and uses 1000 as its request
                        // code, which is the code that activity's result callback receives after
                        // the resolution screen.
                        var googlePlayDialog = googleApiInstance.GetErrorDialog(CAndroidApplication.MainActivity, googlePlayServicesCheck, 1000);
                        // The constructor does not wait for the user's choice in the dialog, so
                        // the flag is already false when it returns.
                        googlePlayDialog.Show();
                    }
                }
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                // Any failure during the availability check or the dialog ends up here, and the
                // caller of Init still gets a constructed, inactive instance.
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectConstructor, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }
        #endregion

        #region SUBJECT TO LOCKING
        /// <summary>
        /// Признак того, что объект инициализирован.
        /// </summary>
        private bool mblnIsInitialized;

        /// <summary>
        /// Признак того, что сервис инициализирован (Метод <see cref="Init(int, int, uint, string, SDynamicReference, SNotificationServiceSettings)"/> был выполнен).
        /// </summary>
        private readonly bool mblnIsServiceInitialized;

        /// <summary>
        /// Идентификатор иконки нотификации
        /// </summary>
        private readonly int mintNotificationIconId;

        /// <summary>
        /// Идентификатор иконки проблемы
        /// </summary>
        private readonly int mintApplicationIconId;

        /// <summary>
        /// Цвет иконки нотификации
        /// </summary>
        private readonly uint mintIconColor;

        /// <summary>
        /// Заголовок нотификации (ему соответствует приложение)
        /// </summary>
        private readonly string mstrNotificationTitle;

        /// <summary>
        /// Активити, которая будет показана при переходе в приложение после показа нотификации и интересующаяся этой нотификацией
        /// </summary>
        private readonly SDynamicReference mclsNotificationActivity;

        /// <summary>
        /// Параметры для запуска фонового сервиса
        /// </summary>
        private readonly SNotificationServiceSettings mclsServiceSettings;
        #endregion
        
        #region IPlatformSpecificUserNotification Members
        /// <summary>
        /// Признак того, что сервис инициализирован.
        /// </summary>
        public bool IsInitialized { get => mblnIsInitialized; set => mblnIsInitialized = value; }

        /// <summary>
        /// Reports the Play Services result captured by the constructor. It does not read the
        /// separately settable IsInitialized property.
        /// </summary>
        bool IPlatformSpecificUserNotification.IsUserNotificationInitialized()
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = null;
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IPlatformSpecificUserNotification.IsUserNotificationInitialized()";

            bool blnResult = false;
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                blnResult = mblnIsServiceInitialized;
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion

            // If the body fails, the default false is returned.
            return blnResult;
        }

        /// <summary>
        /// Shows a notification right away in this process, with no job dispatcher and no
        /// serialization involved.
        /// </summary>
        void IPlatformSpecificUserNotification.Show(SNotificationSettings iSettings)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iSettings", iSettings } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IPlatformSpecificUserNotification.Show(AIPortableService2.SNotificationSettings)";
            
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion
                
                // Does nothing when Play Services was unavailable at construction; the flag check
                // at the start of the other methods works the same way.
                if (mblnIsServiceInitialized == true)
                {
                    // ServiceSettings is left unset here because Notify reads only the activity,
                    // icons, colour, title and notification settings.
                    var clsNotificationParameters = new SNotificationParameters();
                    clsNotificationParameters.ActivityReference = mclsNotificationActivity;
                    clsNotificationParameters.NotificationIconId = mintNotificationIconId;
                    clsNotificationParameters.ApplicationIconId = mintApplicationIconId;
                    clsNotificationParameters.IconColor = mintIconColor;
                    clsNotificationParameters.Title = mstrNotificationTitle;
                    //вычленяем только данные для нотификации (без внутренних данных, характерных для попытки запуска сервиса)
                    clsNotificationParameters.NotificationSettings = new SNotificationSettings();
                    // Only these five members are copied into the fresh settings object; any other
                    // member of iSettings, ContentId for example, is not carried over to Notify.
                    clsNotificationParameters.NotificationSettings.NotificationId = iSettings.NotificationId;
                    clsNotificationParameters.NotificationSettings.NotificationType = iSettings.NotificationType;
                    clsNotificationParameters.NotificationSettings.NotificationChannel = iSettings.NotificationChannel;
                    clsNotificationParameters.NotificationSettings.Caption = iSettings.Caption;
                    clsNotificationParameters.NotificationSettings.MessageParts = iSettings.MessageParts;
                    // Passing true enables auto-cancel, so the notification is removed once the
                    // user taps it.
                    CAndroidUserNotificationHelper.Notify(clsNotificationParameters, true);
                }
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }

        /// <summary>
        /// Removes one displayed notification by the id it was posted with. A delayed job that is
        /// still scheduled for that id keeps running; StopDelayed cancels such jobs.
        /// </summary>
        void IPlatformSpecificUserNotification.Clear(int iNotificationId)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iNotificationId", iNotificationId } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IPlatformSpecificUserNotification.Clear(System.Int32)";
            
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                if (mblnIsServiceInitialized == true)
                {
                    // The notification manager is looked up from the application context on each
                    // call and is not cached.
                    var objService = (Android.App.NotificationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService);
                    objService.Cancel(iNotificationId);
                }
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }

        /// <summary>
        /// Unlike the other operations, this one does not check the Play Services flag, so it
        /// cancels every notification this app has posted even on an inactive instance.
        /// </summary>
        void IPlatformSpecificUserNotification.ClearAll()
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = null;
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IPlatformSpecificUserNotification.ClearAll()";
            
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion
                
                var objService = (Android.App.NotificationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService);
                objService.CancelAll();
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }

        /// <summary>
        /// Schedules a notification to appear after the interval, optionally repeating, by
        /// delegating to InternalShowDelayed.
        /// </summary>
        void IPlatformSpecificUserNotification.ShowDelayed(SNotificationSettings iSettings, TimeSpan iInterval, bool iIsRepeatable)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iSettings", iSettings }, { "iInterval", iInterval }, { "iIsRepeatable", iIsRepeatable } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IPlatformSpecificUserNotification.ShowDelayed(AIPortableService2.SNotificationSettings, System.TimeSpan, System.Boolean)";
            
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                if (mblnIsServiceInitialized == true)
                {
                    // The null handler type plays no part in building the job. What sets this call
                    // apart is the non-null settings, which give the job its notification-id tag.
                    InternalShowDelayed(iSettings, iInterval, iIsRepeatable, null);
                }
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }

        /// <summary>
        /// Cancels a pending delayed job tagged with this notification id. A notification that is
        /// already displayed stays visible; Clear handles that.
        /// </summary>
        void IPlatformSpecificUserNotification.StopDelayed(int iNotificationId)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iNotificationId", iNotificationId } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IPlatformSpecificUserNotification.StopDelayed(System.Int32)";

            // Declared outside the try block so the finally block can dispose it.
            FirebaseJobDispatcher clsDispatcher = null;
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                if (mblnIsServiceInitialized == true)
                {
                    // A new dispatcher is created on every call; nothing is shared between
                    // scheduling and cancelling.
                    clsDispatcher = FirebaseJobDispatcherHelpers.CreateJobDispatcher(Android.App.Application.Context);
                    // The job tag is the notification id as a decimal string, so it only cancels
                    // jobs scheduled under that same tag. InternalShowDelayed schedules delayed
                    // notifications under that tag.
                    clsDispatcher.Cancel(iNotificationId.ToString());
                }
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                // Unlike the Init-style methods, this one converts the exception right away, and
                // error reporting happens in the finally block.
                clsApplicationException = CExceptionService.MethodExceptionCreate(clsObject, objTemplateException);
            }
            finally
            {
                try
                {
                    clsProcessingException = CExceptionService.CompositeExceptionOpen();

                    // The dispatcher is disposed only when cancelling failed; on success there is
                    // no explicit disposal here.
                    if (clsApplicationException != null)
                    {
                        CExceptionService.ObjectDispose(clsDispatcher, true);
                    }
                }
                catch (Exception objTemplateException)
                {
                    objException = objTemplateException;
                }

                // Always reached. It receives both the failure from the body and any failure from
                // the cleanup itself.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, clsApplicationException, clsProcessingException, objException, objInArgs);
            }
            #endregion
        }

        /// <summary>
        /// Starts the background service as a scheduled job with no notification settings. The job
        /// tag therefore falls back to the fixed service tag, and each new start replaces the
        /// previously scheduled one.
        /// </summary>
        void IPlatformSpecificUserNotification.NotificationServiceStart(TimeSpan iInterval, bool iIsRepeatable, Type iNotificationHandlerType)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iInterval", iInterval }, { "iIsRepeatable", iIsRepeatable }, { "iNotificationHandlerType", iNotificationHandlerType } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IPlatformSpecificUserNotification.NotificationServiceStart(System.TimeSpan, System.Boolean, System.Type)";
            
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                if (mblnIsServiceInitialized == true)
                {
                    var clsEmptySettings = new SNotificationSettings();

                    // Null settings are accepted because ParametersSet only throws when both
                    // NotificationSettings and ServiceSettings are missing.
                    InternalShowDelayed(null, iInterval, iIsRepeatable, iNotificationHandlerType);
                }
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }

        /// <summary>
        /// Packs the parameters into a Bundle and schedules them as a JobDispatcher job for
        /// CAndroidFirebaseUserNotificationService, called by both ShowDelayed and
        /// NotificationServiceStart.
        /// </summary>
        private void InternalShowDelayed(SNotificationSettings iSettings, TimeSpan iInterval, bool iIsRepeatable, Type iNotificationHandlerType)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iSettings", iSettings }, { "iInterval", iInterval }, { "iIsRepeatable", iIsRepeatable }, { "iNotificationHandlerType", iNotificationHandlerType } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "InternalShowDelayed(AIPortableService2.SNotificationSettings, System.TimeSpan, System.Boolean, System.Type)";

            // Dispatcher and job are declared outside the try block so that, on failure, the
            // finally block can attach them to the error and dispose them.
            FirebaseJobDispatcher clsDispatcher = null;
            Job clsServiceJob = null;
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                // Uses the bare-method handling type, unlike the interface methods that call this
                // private helper.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectBareMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);

                #endregion

                Bundle objNotificationBundle = null;
                // The job is created with Lifetime.Forever and can run in a later process, so all
                // notification data travels inside this Bundle instead of being read from this
                // instance's fields.
                objNotificationBundle = CAndroidUserNotificationHelper.ParametersSet(
                    new SNotificationParameters()
                    {
                         NotificationSettings = iSettings
                        ,ApplicationIconId = mintApplicationIconId
                        ,IconColor = mintIconColor
                        ,NotificationIconId = mintNotificationIconId
                        ,ServiceSettings = mclsServiceSettings
                        ,Title = mstrNotificationTitle
                        ,ActivityReference = mclsNotificationActivity
                    });
                // A new dispatcher is created from the application context for each scheduling
                // call.
                clsDispatcher = FirebaseJobDispatcherHelpers.CreateJobDispatcher(Android.App.Application.Context);
                var clsParams = clsDispatcher.NewJobBuilder();
                
                // regardless of the targeted receiver, set the service we implemented earlier, we can use tags
                // to identify the task. Also take note that this is called before setting extras since it creates
                // a new JobParameters object
                clsParams.SetService<CAndroidFirebaseUserNotificationService>(iSettings != null ? iSettings.NotificationId.ToString() : "PartnerServiceTag");
                // pass the parameters we created earlier
                clsParams.SetExtras(objNotificationBundle);

                // The window opens at the interval and allows 10 seconds of slack. Seconds are
                // truncated to int: 15 minutes gives a window of 900 to 910 seconds, and 90.7
                // seconds gives 90 to 100.
                clsParams.SetTrigger(Trigger.ExecutionWindow((int)iInterval.TotalSeconds, (int)(iInterval.TotalSeconds + 10)));

                // Forever keeps the job scheduled across device reboots instead of dropping it
                // when the device restarts.
                clsParams.SetLifetime(Lifetime.Forever);
                // Replace-current uses the job tag (the notification id, or a fixed tag for the
                // background service), so a new schedule under the same tag overwrites the
                // previously scheduled job rather than adding a second one.
                clsParams.SetReplaceCurrent(true);
                // Linear backoff applies when the service reports that the job needs a retry.
                clsParams.SetRetryStrategy(RetryStrategy.DefaultLinear);
                // With true, the execution window repeats after each run instead of firing once.
                clsParams.SetRecurring(iIsRepeatable);
                clsServiceJob = clsParams.Build();

                //dispatcher.Schedule(job) returns 0 if the job is scheduled succesfuly, or a negative
                //value if not 
                var schedulingResult = clsDispatcher.Schedule(clsServiceJob);

                // Every nonzero result is turned into an exception that carries the code, so a
                // failed schedule always reaches the error path.
                if (schedulingResult != 0)
                {
                    CExceptionService.SystemExceptionThrow("Не удалось запустить FirebaseJobDispatcher", "Код ошибки", schedulingResult);
                }
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                // Turns the caught exception into the application exception that the finally block
                // enriches and reports.
                clsApplicationException = CExceptionService.MethodExceptionCreate(clsObject, objTemplateException);
            }
            finally
            {
                try
                {
                    clsProcessingException = CExceptionService.CompositeExceptionOpen();

                    if (clsApplicationException != null)
                    {
                        // The dispatcher and job are attached to the error before they are
                        // disposed, so the report contains them.
                        clsApplicationException.ParameterAdd("clsDispatcher", clsDispatcher);
                        clsApplicationException.ParameterAdd("clsJob", clsServiceJob);
                        // Disposal happens only on failure; after a successful schedule nothing is
                        // disposed here.
                        CExceptionService.ObjectDispose(clsDispatcher, true);
                        CExceptionService.ObjectDispose(clsServiceJob, true);
                    }
                }
                catch (Exception objTemplateException)
                {
                    objException = objTemplateException;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ObjectBareMethodAction, clsObject, clsApplicationException, clsProcessingException, objException, objInArgs);
            }
            #endregion
        }
        #endregion

        #region IExceptionHandle Members
        /// <summary>
        /// События, возникающие при ошибках в базовых сервисах приложения
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        
        /// <summary>
        /// Raises the error event with this instance as the sender.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
            => OnErrorOccurred(this, iException);

        /// <summary>
        /// Returns the current delegate chain so CExceptionService can inspect or call the
        /// subscribers itself.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
            => OnErrorOccurred;
        /// <summary>
        /// Add and remove go through the interface so callers do not need the concrete type to
        /// subscribe.
        /// </summary>
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
            => OnErrorOccurred += iOnErrorOccurredHandler;
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
            => OnErrorOccurred -= iOnErrorOccurredHandler;
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Освобождение управляемых ресурсов объекта, обертка для вызова Dispose(true) в классах наследниках.
        /// </summary>
        public void Dispose()
        {
            // Disposal goes through CExceptionService only after the IsInitialized property has
            // been set to true; the Play Services flag plays no part here.
            if (mblnIsInitialized == true)
            {
                CExceptionService.DisposeProcess(this, null);
            }
                
        }

        /// <summary>
        /// Деструктор класса, автоматически вызывает DisposeProcess для освобождения ресурсов
        /// </summary>
        ~CAndroidUserNotification()
        {
            //Вызов обработчика Dispose в деструкторе защищается внутри CExceptionService.DestructorProcess (трай-кэтч и вывод сообщения отладки)
            CExceptionService.DestructorProcess(this);
        }
        #endregion
        
        #region IExceptionHandleMethod Members
        /// <summary>
        /// Does not handle the exception locally; it forwards it to the handler of the current
        /// application service.
        /// </summary>
        void IExceptionHandleMethod.ExceptionHandle(CException iException)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = this;
            object[,] objInArgs = new object[,] { { "iException", iException } };
            Type objType = typeof(CAndroidUserNotification);
            const string METHOD_NAME = "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)";
            
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion
            
            try
            {
                #region Обработка ошибок

                // Uses AnyMethodAction, a different handling type from the other members of this
                // class.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AnyMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                ((IExceptionHandleMethod)CApplicationService.Current).ExceptionHandle(iException);
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AnyMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion
        }
        #endregion
    }
}
