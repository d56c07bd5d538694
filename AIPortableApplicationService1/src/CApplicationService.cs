/*
 * Coordinates one application run: a single static instance, created by Init and reached through
 * Current, connects the application object, a platform-specific service, a store, a content
 * manager and the page contents. The platform calls OnNavigatedFrom and OnNavigatedTo on each page
 * change. Steps are cached by page class name, and a 100 ms timer calls AfterNavigatedTo once the
 * page rectangle is known. At most one message box is tracked at a time, and back presses close
 * it, defer to the platform or raise an exit confirmation. Launch, resume, suspend and restart
 * teardown run in that lifecycle order. Errors from every owned object go to one handler, which
 * shows an exception screen, and most handlers do nothing while IsExceptionShown is true.
 */
namespace AIPortableApplicationService1
{
    using System;
    using System.Collections.Generic;
    using GalroRio;
    using AIPortableService2;
    using AIPortableTimer1;
    using AIThreadingManager1;

    /// <summary>
    /// 
    /// </summary>
    public class CApplicationService : IExceptionHandleMethod
    {
        #region Fields

        /// <summary>
        /// Task ID for the suspension background task. BackgroundTaskCallback,
        /// BackgroundTaskCompleted and BackgroundTaskException ignore calls carrying any other ID.
        /// </summary>
        private const string         BACKGROUND_COMPLETION_TASK_ID                   = "Background Completion";
                             /// <summary>
                             /// Interval of the navigation timer whose elapsed handler runs the
                             /// page's AfterNavigatedTo hook.
                             /// </summary>
                             public  const int                    TIMEOUT_AFTER_NAVIGATION_MILLISECONDS           = 100;
                             /// <summary>
                             /// OnLaunched sleeps for whatever part of this minimum has not yet
                             /// passed since the application's launch timestamp.
                             /// </summary>
                             public  const int                    TIMEOUT_SPLASHSCREEN_MINIMAL_DISPLAY_MILLISECONDS= 1000;
                             /// <summary>
                             /// Passed to CActivityTrackingManager.Init as a 60-second interval.
                             /// </summary>
                             public  const int                    TIMEOUT_USER_INTERACTION_TIMEOUT_SECONDS        = 60;
                             /// <summary>
                             /// Upper bound, in seconds, on the wait for worker threads during
                             /// restart teardown.
                             /// </summary>
                             public  const int                    TIMEOUT_WORK_THREAD_FINISH_SECONDS              = 11;

        /// <summary>
        /// Set by Init and cleared by restart teardown, so Current is null before the first Init
        /// and after ApplicationRestartPrepare.
        /// </summary>
        private static       CApplicationService                             mclsApplicationService;

                             private              string                                  mstrApplicationServerURL;
                             private              APlatformSpecificApplicationService     mclsPlatformSpecificApplicationService;
                             private              APlatformSpecificStore                  mclsPlatformSpecificStore;
                             private              IApplication                            mclsApplication;

                             /// <summary>
                             /// Created lazily by LogicInitializeCheck on the first OnLaunched or
                             /// Resuming. Until then it is null, and members that call it unguarded
                             /// (statistics, SettingsSave) need that initialization to have run.
                             /// </summary>
                             private              AFrameContentManager                    mclsLogic;

                             /// <summary>
                             /// Null between OnNavigatedFrom and the next successful OnNavigatedTo,
                             /// and after a failed OnNavigatedTo. MessageBoxShow refuses to run
                             /// while it is null.
                             /// </summary>
                             private              CNavigationStep                         mclsCurrentNavigationStep;
                             /// <summary>
                             /// Keyed by the page class name, so returning to a page reuses its
                             /// step and already created page content.
                             /// </summary>
                             private              Dictionary<string, CNavigationStep>     mdicNavigationSteps;

                             private              CPortableTimer                          mclsTimer;
                             /// <summary>
                             /// Set by each back press and passed to OnNavigatedTo and
                             /// OnNavigatedFrom. The timer handler reads it once and then clears
                             /// it.
                             /// </summary>
                             private              object                                  mclsCurrentBackRequestData;

                             /// <summary>
                             /// True only while restart teardown runs. During that time
                             /// OnNavigatedTo does not start the timer.
                             /// </summary>
                             private              bool                                    mblnIsApplicationRestarted = false;

                             /// <summary>
                             /// Null until the first PageRectChanged. The first rectangle starts
                             /// the timer, and later rectangles only resize the page.
                             /// </summary>
                             private              SRect?                                  mclsPageRect;

                             private              APlatformSpecificAuthenticatorManager   mclsAuthenticationManager;

                             /// <summary>
                             /// Null until the first ApplicationModeChanged. Suspending treats null
                             /// the same as a non-Background mode.
                             /// </summary>
                             private              ApplicationModesEnum?                   menmApplicationMode;

                             /// <summary>
                             /// True while the exit confirmation raised by an unhandled back press
                             /// is the displayed message box. Navigation, resume and any button
                             /// press clear it.
                             /// </summary>
                             private              bool                                    mblnExitConfirmationShown;
                             /// <summary>
                             /// The one message box currently shown, or null when none is shown.
                             /// </summary>
                             private              SMessageBoxInstance                     mclsMessageBoxInstance;
        #endregion

        #region Properties

        /// <summary>
        /// 
        /// </summary>
        public static CApplicationService Current
        {
            // Returns null before Init and after restart teardown, so callers that outlive a
            // restart see no service.
            get
            {
                return mclsApplicationService;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public IApplication Application
        {
            get
            {
                return mclsApplication;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public APlatformSpecificAuthenticatorManager AuthenticationManager
        {
            get
            {
                return mclsAuthenticationManager;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public APlatformSpecificStore Store
        {
            get
            {
                return mclsPlatformSpecificStore;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ApplicationModesEnum?   ApplicationMode
        {
            // Null until the platform has reported a mode change at least once.
            get
            {
                return menmApplicationMode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public String ApplicationServerURL
        {
            get
            {
                return mstrApplicationServerURL;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 
        /// </summary>
        public void ExceptionDataSend(CException iException, Action<Exception> iCompleteDelegate)
        {
            // Forwards to the platform service. The completion delegate may be null when the
            // caller does not wait for the result.
            mclsPlatformSpecificApplicationService.ExceptionDataSend(iException, iCompleteDelegate);
        }

        /// <summary>
        /// Sends without waiting for the result.
        /// </summary>
        public void ExceptionDataSend(CException iException)
        {
            // Passes a null completion delegate to the two-argument overload.
            ExceptionDataSend(iException, null);
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Object StatisticsGet()
        {
            // Delegates to the content manager, which must already exist through OnLaunched or
            // Resuming.
            return  mclsLogic.StatisticsGet();
        }

        /// <summary>
        /// 
        /// </summary>
        public void CustomStatisticsSubmit(String iKey, String iValue)
        {
            mclsLogic.CustomStatisticsSubmit(iKey, iValue);
        }

        /// <summary>
        /// 
        /// </summary>
        internal static void Init(IApplication iApplication, APlatformSpecificApplicationService iPlatformSpecificApplicationService, String iApplicationServerURL, APlatformSpecificAuthenticatorManager iAuthenticationManager)
        {
            // Activity tracking is set up and application parameters are cleared before the new
            // instance exists. The instance is then published as Current before its dependencies
            // are assigned.
            CActivityTrackingManager.Init(TimeSpan.FromSeconds(TIMEOUT_USER_INTERACTION_TIMEOUT_SECONDS));

            CApplication.ApplicationParametersClear();
            
            mclsApplicationService = new CApplicationService();
            mclsApplicationService.InternalInit(iApplication, iPlatformSpecificApplicationService, iApplicationServerURL, iAuthenticationManager);
        }

        /// <summary>
        /// 
        /// </summary>
        private void InternalInit(IApplication iApplication, APlatformSpecificApplicationService iPlatformSpecificApplicationService, String iApplicationServerURL, APlatformSpecificAuthenticatorManager iAuthenticationManager)
        {
            mclsApplication                      = iApplication;
            mclsAuthenticationManager            = iAuthenticationManager;
            // The authentication manager, the platform service, the timer, and later the logic,
            // the store and every created page all subscribe this one handler. All their errors
            // therefore reach ExceptionHandle.
            mclsAuthenticationManager.OnErrorOccurred += Handler_OnErrorOccurred;

            mclsPlatformSpecificApplicationService              = iPlatformSpecificApplicationService;
            mclsPlatformSpecificApplicationService.OnErrorOccurred += Handler_OnErrorOccurred;

            mstrApplicationServerURL             = iApplicationServerURL;

            // The timer is created with a 100 ms interval and foreground event threading. Its
            // elapsed event is the only place where AfterNavigatedTo is called.
            mclsTimer                            = new CPortableTimer(TimeSpan.FromMilliseconds(TIMEOUT_AFTER_NAVIGATION_MILLISECONDS), false, PortableTimerEventThreadingTypesEnum.Foreground, true, false, null);
            mclsTimer.OnErrorOccurred            += Handler_OnErrorOccurred;
            mclsTimer.OnTimeoutElapsed           += mclsTimer_OnTimeoutElapsed;
            
            // The step cache starts empty and is filled by OnNavigatedTo.
            mdicNavigationSteps                  = new Dictionary<string, CNavigationStep>();
        }

        /// <summary>
        /// 
        /// </summary>
        internal void ApplicationModeChanged(ApplicationModesEnum iNewMode)
        {
            // The previous mode is captured before it is overwritten, because the Windows Store
            // resume check below compares against it.
            ApplicationModesEnum?  enmOldMode = menmApplicationMode;
            
            menmApplicationMode = iNewMode;
            mclsPlatformSpecificApplicationService.ApplicationModeChanged(iNewMode);

            // Entering Background lets the logic prepare for suspension. Suspending later skips
            // this preparation when the mode is already Background, so it does not run twice on
            // that path.
            if (iNewMode == ApplicationModesEnum.Background && mclsLogic != null)
            {
                mclsLogic.ApplicationSuspensionPrepare();
            }
            
            // On Windows Store, a return from Background to Foreground with a known page rectangle
            // and a current step that has not yet run AfterNavigatedTo restarts the timer. This
            // way the hook still fires after the interruption.
            if (  CExtensions.IsWindowsStore(CExceptionService.RuntimeType) && 
                  enmOldMode.HasValue && enmOldMode == ApplicationModesEnum.Background  &&
                  iNewMode == ApplicationModesEnum.Foreground  && 
                  mclsPageRect.HasValue && 
                  mclsCurrentNavigationStep != null &&
                  !mclsCurrentNavigationStep.AfterNavigateToExecuted)
            {
                // The IsStarted check keeps an already running timer from being started again.
                if (!mclsTimer.IsStarted)
                {
                    mclsTimer.Start();
                }
            }

            // The page hears about the mode change only while it exists and no exception screen is
            // displayed.
            if (mclsCurrentNavigationStep != null && mclsCurrentNavigationStep.PageContent != null)
            {
                if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
                {
                    mclsCurrentNavigationStep.PageContent.ApplicationModeChanged(iNewMode);
                }
            }

        }

        /// <summary>
        /// 
        /// </summary>
        internal void SettingsSave()
        {
            mclsLogic.SettingsSave();
        }

        /// <summary>
        /// 
        /// </summary>
        public void StatisticsToServerSend()
        {
            mclsLogic.StatisticsToServerSend();
        }

        /// <summary>
        /// 
        /// </summary>
        public void MessageBoxShow(SMessageBoxSettings iSettings, object iUserData)
        {
            // The new instance is kept in a local until it is fully configured and is stored in
            // the field only at the end. If any step throws, no half-built box stays tracked, and
            // the finally block disposes its control.
            SMessageBoxInstance  clsMessageBoxInstance = null;
            Boolean              blnIsSucceeded        = false;

            try
            {
                // A message box is placed on the current page content, so with no current step a
                // system exception is thrown. The finally block then has nothing to dispose.
                if (mclsCurrentNavigationStep == null)
                {
                    CExceptionService.SystemExceptionThrow("Не определён контейнер для отображения сообщения.");
                }

                // If a box is already shown, the call does nothing: the new settings and user data
                // are dropped and the existing box stays.
                if (mclsMessageBoxInstance == null)
                {
                    clsMessageBoxInstance            = new SMessageBoxInstance();
                    // Records the stack at the moment of showing, alongside the caller's user data
                    // and settings.
                    clsMessageBoxInstance.StackTrace = CExceptionService.CurrentStackStringViewGet();
                    clsMessageBoxInstance.UserData   = iUserData;
                    clsMessageBoxInstance.Settings   = iSettings;
                    // When the caller supplied no skin manager, the content manager's message box
                    // skin manager is used.
                    if (iSettings.SkinManager == null)
                    {
                        iSettings.SkinManager = mclsLogic.MessageBoxSkinManagerGet();
                    }
                    // The platform builds the control on the current page content using the
                    // settings.
                    clsMessageBoxInstance.Control    = mclsPlatformSpecificApplicationService.MessageBoxPrepare(mclsCurrentNavigationStep.PageContent, iSettings);

                    // With a known page rectangle, the box is sized and positioned to cover the
                    // whole page. Otherwise PageRectChanged sizes it once the first rectangle
                    // arrives.
                    if (mclsPageRect.HasValue)
                    {
                        clsMessageBoxInstance.Control.Resize(mclsPageRect.Value.Width, mclsPageRect.Value.Height);
                        
                        clsMessageBoxInstance.Control.SizeAndPositionSet(mclsPageRect.Value.Left, mclsPageRect.Value.Top, mclsPageRect.Value.Width, mclsPageRect.Value.Height);
                        CPlatformSpecificUILogic.UI.LayoutUpdate(clsMessageBoxInstance.Control, true);
                    }

                    clsMessageBoxInstance.Control.Enabled = true;
                    clsMessageBoxInstance.Control.Visible = true;
                    clsMessageBoxInstance.Control.ZIndex  = TIMEOUT_AFTER_NAVIGATION_MILLISECONDS;

                    mclsMessageBoxInstance           = clsMessageBoxInstance;
                }

                // Reached only after every step above completes, so the finally block disposes the
                // control only on a failure.
                blnIsSucceeded = true;
            }
            finally
            {
                // Освобождаем подготовленный элемент при ошибке
                if (!blnIsSucceeded && clsMessageBoxInstance != null)
                {
                    // On failure, the prepared control is disposed and the field keeps its
                    // previous value.
                    CExceptionService.ObjectDispose(clsMessageBoxInstance.Control, true);
                }
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        public void MessageBoxClose()
        {
            // Closing without a button makes InternalMessageBoxClose report the settings' cancel
            // button.
            InternalMessageBoxClose(null);
        }

        /// <summary>
        /// 
        /// </summary>
        internal void MessageBoxButtonPressed(AUIElement iSender, SMessageBoxButtonSettings iButton)
        {
            // The box is closed first. If it was the exit confirmation, the flag is cleared and
            // the timer is restarted, because the back press that raised the confirmation stopped
            // it. This happens only when a rectangle and a step exist and AfterNavigatedTo has not
            // yet run.
            InternalMessageBoxClose(iButton);
            
            if (mblnExitConfirmationShown)
            {
                mblnExitConfirmationShown = false;

                if (mclsPageRect.HasValue && mclsCurrentNavigationStep != null)
                {
                    if (!mclsCurrentNavigationStep.AfterNavigateToExecuted)
                    {
                        mclsTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal void MessageBoxContentElementPressed(AUIElement iSender, String iElementID)
        {
            // Reads the user data of the box being shown, so a box must currently be tracked when
            // this is called.
            object oMessageBoxUserData = mclsMessageBoxInstance.UserData;

            if (mclsCurrentNavigationStep != null)
            {
                // The platform service is notified first and the page content second. Both receive
                // the element ID and the box's user data.
                mclsPlatformSpecificApplicationService.MessageBoxContentElementPressed(iElementID, oMessageBoxUserData, mclsCurrentNavigationStep.PageContent);
                mclsCurrentNavigationStep.PageContent.OnMessageBoxContentElementPressed(iElementID, oMessageBoxUserData);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void InternalMessageBoxClose(SMessageBoxButtonSettings iButton)
        {
            SMessageBoxButtonSettings  clsMessageBoxButton;

            // When no box is tracked, the call does nothing, so a second close has no effect.
            if (mclsMessageBoxInstance != null)
            {
                // The pressed button is reported when there is one. A programmatic close or a back
                // press reports the settings' cancel button.
                if (iButton != null)
                {
                    clsMessageBoxButton = iButton;
                }
                else
                {
                    clsMessageBoxButton = mclsMessageBoxInstance.Settings.CancelButton;
                }

                // The control is hidden and disabled here rather than disposed.
                mclsMessageBoxInstance.Control.Visible = false;
                mclsMessageBoxInstance.Control.Enabled = false;

                // The user data is taken before the field is cleared. The callbacks below then run
                // with no box tracked, and a handler that opens a new box will not be ignored by
                // MessageBoxShow.
                object  oMessageBoxUserData = mclsMessageBoxInstance.UserData;

                mclsMessageBoxInstance                = null;

                if (mclsCurrentNavigationStep != null)
                {
                    // The platform is told first and the page second, each with the resolved
                    // button and the user data.
                    mclsPlatformSpecificApplicationService.MessageBoxClosed(clsMessageBoxButton, oMessageBoxUserData, mclsCurrentNavigationStep.PageContent);
                    mclsCurrentNavigationStep.PageContent.OnMessageBoxClosed(clsMessageBoxButton, oMessageBoxUserData);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool BackButtonPressed(bool iIsApplicationRestart, object iUserData)
        {
            // The public entry point forwards directly to the internal implementation.
            return InternalBackButtonPressed(iIsApplicationRestart, iUserData);
        }

        /// <summary>
        /// 
        /// </summary>
        private bool InternalBackButtonPressed(bool iIsApplicationRestart, object iUserData)
        {
            bool    blnRes;

            // Stopping the timer cancels any pending AfterNavigatedTo. The next OnNavigatedTo, a
            // confirmation button press or Resuming can start it again.
            mclsTimer.Stop();

            // While the exception screen is shown, an ordinary back press restarts the application
            // and reports the press as handled.
            if (!iIsApplicationRestart && mclsPlatformSpecificApplicationService.IsExceptionShown)
            {
                mclsApplication.Restart();
                blnRes = true;
            }
            else
            {
                // Запоминаем данные запроса, т.к. пользователь мог нажать кнопку назад до
                // завершения текущей навигации, а таймер запускается дольше, чем происходит
                // переход по Navigation history
                mclsCurrentBackRequestData = iUserData;
                
                // A second back press while the exit confirmation is open closes it and returns
                // false, so the press is reported as not handled.
                if (mblnExitConfirmationShown)
                {
                    InternalMessageBoxClose(null);
                    mblnExitConfirmationShown = false;
                    blnRes = false;
                }
                else
                {
                    // An ordinary open message box is closed by back, and the press counts as
                    // handled.
                    if (mclsMessageBoxInstance != null)
                    {
                        InternalMessageBoxClose(null);
                        blnRes = true;
                    }
                    else
                    {
                        // With no box open, the platform service decides whether it can handle the
                        // back press.
                        blnRes = mclsPlatformSpecificApplicationService.BackButtonPressed();
                    }

                    // Only a false result from the platform reaches this point. Example: at the
                    // root page, the first back press makes the platform return false, so a
                    // confirmation with a single cancel button is shown and true is returned. The
                    // second back press then takes the branch above and returns false.
                    if (!blnRes)
                    {
                        SMessageBoxSettings  clsSettings = new SMessageBoxSettings();

                        clsSettings.Caption     = CApplicationConstManager.ApplicationService.EXIT_CONFIRMATION_CAPTION;
                        clsSettings.Message     = CApplicationConstManager.ApplicationService.EXIT_CONFIRMATION_MESSAGE;
                        clsSettings.MessageBoxType = MessageBoxTypesEnum.Info;
                        clsSettings.SkinManager = mclsLogic.MessageBoxSkinManagerGet();

                        SMessageBoxButtonSettings  clsCancelButton = new SMessageBoxButtonSettings();

                        clsCancelButton.ButtonType      = MessageBoxButtonsEnum.Cancel;
                        
                        clsSettings.Buttons.Add(clsCancelButton);

                        // If there is no current step, MessageBoxShow throws before the flag below
                        // is set.
                        MessageBoxShow(clsSettings, null);

                        mblnExitConfirmationShown = true;

                        blnRes                    = true;
                    }
                }
            }

            return blnRes;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool CanGoBack()
        {
            return mclsPlatformSpecificApplicationService.CanGoBack();
        }

        /// <summary>
        /// 
        /// </summary>
        public void ConfigurationChanged()
        {
            mclsPlatformSpecificApplicationService.ConfigurationChanged();
        }

        /// <summary>
        /// 
        /// </summary>
        private void LogicInitializeCheck()
        {
            // The implicit worker thread is ensured before the logic and store are created.
            CThreadingManager.ImplicitWorkerThreadEnsure();

            // Both OnLaunched and Resuming call this check, so whichever runs first creates the
            // logic and the store, and later calls reuse them.
            if (mclsLogic == null)
            {
                mclsLogic                   = mclsApplication.ContentManagerCreate();
                mclsLogic.OnErrorOccurred   += Handler_OnErrorOccurred;
            }

            if (mclsPlatformSpecificStore == null)
            {
                mclsPlatformSpecificStore  = mclsApplication.StoreCreate();
                mclsPlatformSpecificStore.OnErrorOccurred  += Handler_OnErrorOccurred;
              
                // Store settings are applied once, right after the store is created.
                mclsPlatformSpecificStore.SettingsApply();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal void OnLaunched()
        {
            // The whole launch sequence, including UI activation, is skipped while the exception
            // screen is shown.
            if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
            {
                LogicInitializeCheck();

                // The logic's navigation cache size is passed to UI preparation. If preparation
                // returns false, launch preparation, the splash wait and FrameCreated are skipped,
                // but the UI is still activated.
                Int32 intNavigationCacheSize = mclsLogic.FrameNavigationCacheSizeGet();
                if (mclsPlatformSpecificApplicationService.UserInterfacePrepare(intNavigationCacheSize))
                {
                    mclsLogic.ApplicationLaunchPrepare();
                    
                    // Example: if 250 ms have passed since LaunchTimestamp, the thread sleeps 750
                    // ms. A value of 1200 ms, or a non-positive value, causes no sleep at all.
                    TimeSpan tspShowDuration = DateTime.UtcNow.Subtract(mclsApplication.LaunchTimestamp);
                    if (tspShowDuration.TotalMilliseconds > 0 && tspShowDuration.TotalMilliseconds < TIMEOUT_SPLASHSCREEN_MINIMAL_DISPLAY_MILLISECONDS)
                    {
                        CThreadingManager.Sleep(TimeSpan.FromMilliseconds(TIMEOUT_SPLASHSCREEN_MINIMAL_DISPLAY_MILLISECONDS).Subtract(tspShowDuration));
                    }

                    // The frame is reported as created only after the minimum splash time has
                    // passed.
                    mclsLogic.FrameCreated();
                }

                mclsPlatformSpecificApplicationService.UserInterfaceActivate();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal void Resuming()
        {
            // Resume work runs only when no exception screen is shown.
            if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
            {
                LogicInitializeCheck();
                // The store exists here because LogicInitializeCheck has just run.
                mclsPlatformSpecificStore.Resuming();

                // An exit confirmation still open from before suspension is dismissed on resume.
                if (mblnExitConfirmationShown)
                {
                    mblnExitConfirmationShown = false;
                    InternalMessageBoxClose(null);
                }

                // Признак для проверки состояния, т.к. не все платформы вызывают обработчик ApplicationModeChanged
                if (mclsPageRect.HasValue && mclsCurrentNavigationStep != null)
                {
                    // The timer restarts only if AfterNavigatedTo has not yet run for the current
                    // step, so the hook fires at most once per step.
                    if (!mclsCurrentNavigationStep.AfterNavigateToExecuted)
                    {
                        mclsTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal void Suspending(DateTime iUTCDeadLine)
        {
            // Becomes true once a completion report has been made or handed to the background
            // task. It decides whether the finally block must report instead.
            Boolean blnBackgroundTaskHasStarted = false;
            // Initialized outside the try block so the finally block can compute a duration even
            // when the exception screen skips the body.
            DateTime utcSuspendingStartedTime = DateTime.UtcNow;
            
            try
            {
                if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
                {
                    utcSuspendingStartedTime = DateTime.UtcNow;

                    // На случай если Suspending был вызван, но ApplicationMode != Background (была кнопка "домой")
                    mclsTimer.Stop();

                    // Обработчик BackgroundSuspending необходимо запускать в том же порядке, что и обработчик Suspending
                    SApplicationSuspendingInfo  clsApplicationSuspendingInfo = null;
                    // A null delegate means the logic has no background work, and completion is
                    // then reported immediately below.
                    Action<SApplicationSuspendingInfo> iBackgroundSuspendingDelegate = mclsLogic.ApplicationSuspensionBackgroundDelegateGet();
                    if (iBackgroundSuspendingDelegate != null)
                    {
                        clsApplicationSuspendingInfo = new SApplicationSuspendingInfo();
                        clsApplicationSuspendingInfo.BackgroundSuspendingDelegate = iBackgroundSuspendingDelegate;
                        // Device, license, memory and statistics snapshots are each passed through
                        // CSerializer.ObjectClone before being handed to the background task.
                        clsApplicationSuspendingInfo.DeviceInformation      = CSerializer.ObjectClone<SDeviceInformation>     (CDeviceInformation.DeviceInformation, null);
                        clsApplicationSuspendingInfo.LicenseInformation     = CSerializer.ObjectClone<SApplicationLicenseInfo>(mclsPlatformSpecificStore.LicenseInfoGet(), null);
                        clsApplicationSuspendingInfo.MemoryInformation      = CSerializer.ObjectClone<Object>(mclsApplication.MemoryUsageInfoGet(), null);
                        clsApplicationSuspendingInfo.Statistics             = CSerializer.ObjectClone<Object>(mclsLogic.StatisticsGet(), null);
                    }

                    // Suspension preparation runs here only when ApplicationModeChanged has not
                    // already run it for a Background transition. A null mode counts as not
                    // Background.
                    if (!Current.ApplicationMode.HasValue || Current.ApplicationMode.Value != ApplicationModesEnum.Background)
                    {
                        mclsLogic.ApplicationSuspensionPrepare();
                    }

                    mclsPlatformSpecificStore.Suspending();

                    // The time spent in synchronous suspension so far is recorded as a custom
                    // statistic.
                    mclsLogic.CustomStatisticsSubmit("Suspending", DateTime.UtcNow.Subtract(utcSuspendingStartedTime).ToString());

                    // If a completion task with this ID is already running, a new one is not
                    // started, and completion is reported at once as NotExecutedByTimeout.
                    if (!CBackgroundTask.IsRunningGet(BACKGROUND_COMPLETION_TASK_ID))
                    {
                        // The budget is the deadline minus now minus one second. Example: a
                        // deadline 5 s away gives 4 s. A deadline 0.8 s away gives a negative
                        // budget, and completion is reported as NotExecutedByTimeout.
                        TimeSpan tsAvailableDuration = iUTCDeadLine.Subtract(DateTime.UtcNow).Subtract(TimeSpan.FromSeconds(1));    // Одна секунда на последующий код
                        if (tsAvailableDuration.TotalMilliseconds > 0)
                        {
                            // With background work, completion is reported later by
                            // BackgroundTaskCompleted or BackgroundTaskException. Without it,
                            // completion is reported right away as CompleteByTask.
                            if (clsApplicationSuspendingInfo != null)
                            {
                                blnBackgroundTaskHasStarted = true;
                                CBackgroundTask.TaskExecute(BACKGROUND_COMPLETION_TASK_ID, clsApplicationSuspendingInfo, utcSuspendingStartedTime, tsAvailableDuration, BackgroundTaskCallback, BackgroundTaskCompleted, BackgroundTaskException);
                            }
                            else
                            {
                                blnBackgroundTaskHasStarted = true;
                                BackgroundTaskCompleted(BACKGROUND_COMPLETION_TASK_ID, BackgroudTaskCompletedReasonsEnum.CompleteByTask, DateTime.UtcNow.Subtract(utcSuspendingStartedTime));
                            }
                        }
                        else
                        {
                            blnBackgroundTaskHasStarted = true;
                            BackgroundTaskCompleted(BACKGROUND_COMPLETION_TASK_ID, BackgroudTaskCompletedReasonsEnum.NotExecutedByTimeout, DateTime.UtcNow.Subtract(utcSuspendingStartedTime));
                        }
                    }
                    else
                    {
                        blnBackgroundTaskHasStarted = true;
                        BackgroundTaskCompleted(BACKGROUND_COMPLETION_TASK_ID, BackgroudTaskCompletedReasonsEnum.NotExecutedByTimeout, DateTime.UtcNow.Subtract(utcSuspendingStartedTime));
                    }
                }
            }
            finally
            {
                // Unless the background task took over, this reports completion even when the
                // exception screen is shown or an earlier step threw. The platform and the
                // application are told about suspension completing on every path. Paths that
                // already reported inside the try block are not reported again.
                if (!blnBackgroundTaskHasStarted)
                {
                    BackgroundTaskCompleted(BACKGROUND_COMPLETION_TASK_ID, BackgroudTaskCompletedReasonsEnum.CompleteByTask, DateTime.UtcNow.Subtract(utcSuspendingStartedTime));
                }
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        private void BackgroundTaskException(String iID, CException iException)
        {
            // The exception data is sent without waiting, and then completion is reported with the
            // Exception reason and a zero duration.
            if (iID == BACKGROUND_COMPLETION_TASK_ID)
            {
                // After restart teardown the platform service is null, and a late task exception
                // is then neither sent nor reported.
                if (mclsPlatformSpecificApplicationService != null)
                {
                    mclsPlatformSpecificApplicationService.ExceptionDataSend(iException, null);

                    BackgroundTaskCompleted(iID, BackgroudTaskCompletedReasonsEnum.Exception, TimeSpan.Zero);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void BackgroundTaskCompleted(String iID, BackgroudTaskCompletedReasonsEnum iReason, TimeSpan iDuration)
        {
            // The total suspension time, including background work, is recorded when the logic
            // still exists. The platform service is told first and the application second.
            if (iID == BACKGROUND_COMPLETION_TASK_ID)
            {
                if (mclsPlatformSpecificApplicationService != null)
                {
                    if (mclsLogic != null)
                    {
                        mclsLogic.CustomStatisticsSubmit("Suspending + background", iDuration.ToString());
                    }

                    mclsPlatformSpecificApplicationService.SuspendingComplete(iReason, iDuration);
                    mclsApplication.SuspendingComplete(iReason, iDuration);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private static void BackgroundTaskCallback(String iID, Object iData)
        {
            // Static because all the state it needs travels in the task data. The delegate runs
            // with its own info inside a composite error scope.
            if (iID == BACKGROUND_COMPLETION_TASK_ID)
            {
                SApplicationSuspendingInfo  clsApplicationSuspendingInfo = (SApplicationSuspendingInfo) iData;

                CExceptionService.CodeInCompositeErrorExecute(() => clsApplicationSuspendingInfo.BackgroundSuspendingDelegate(clsApplicationSuspendingInfo));
            }
        }

        /// <summary>
        /// Восстановление стандартного состояния логики при pre-restart
        /// </summary>
        private void InternalApplicationRestartPrepare()
        {
            // Errors from the teardown steps are collected into one composite exception, which is
            // closed at the end.
            CException  clsCompositeException = CExceptionService.CompositeExceptionOpen();

            try
            {
                // 1. Отменяем асинхронные задачи
                CThreadingManager.AsyncTasksCancel();

                // 2. Завершаем работу фонового потока
                CThreadingManager.WorkerThreadFinish(true);


                // 2.1 Ожидаем завершения работы в фоновом потоке
                Boolean     blnThreadingManagerFinishWaitSuccessfull = false;

                // The wait is run on the main thread and lasts at most 11 seconds for the
                // worker-threads-finished event. Teardown continues whatever the outcome.
                CThreadingManager.SyncMainThreadCodeExecute(delegate
                {
                    blnThreadingManagerFinishWaitSuccessfull = CThreadingManager.EventFromMainThreadWait(CThreadingManager.WorkerThreadsFinishedEvent, TimeSpan.FromSeconds(TIMEOUT_WORK_THREAD_FINISH_SECONDS));
                });

                // Stays set for the rest of teardown and is cleared at its end.
                mblnIsApplicationRestarted = true;

                // 6. Очищаем состояние логики
                mblnExitConfirmationShown                = false;
                mclsCurrentBackRequestData               = null;
                mclsCurrentNavigationStep                = null;

                // The timer, the message box control, the step cache, the authentication manager,
                // the store and the logic are disposed in that order. The singleton and the
                // application are then cleared, and the platform service goes last.
                CExceptionService.ObjectDispose(mclsTimer, true);
                mclsTimer                                = null;

                // A failure while disposing the message box control is added to the composite, and
                // teardown continues.
                try
                {
                    if (mclsMessageBoxInstance != null)
                    {
                        CExceptionService.ObjectDispose(mclsMessageBoxInstance.Control, true);
                        mclsMessageBoxInstance           = null;
                    }
                }
                catch (Exception eUIException)
                {
                    CExceptionService.CompositeExceptionElementAdd(clsCompositeException, eUIException);
                }

                CExceptionService.ObjectDispose(mdicNavigationSteps, true);
                mdicNavigationSteps                      = null;

                CExceptionService.ObjectDispose(mclsAuthenticationManager, true);
                mclsAuthenticationManager                = null;

                CExceptionService.ObjectDispose(mclsPlatformSpecificStore, true);
                mclsPlatformSpecificStore                = null;

                CExceptionService.ObjectDispose(mclsLogic, true);
                mclsLogic                                = null;

                // 7. Очищаем внешнюю инициализацию
                mclsApplicationService                   = null;
                // The platform service is kept until after this point because ExceptionHandle and
                // the background task handlers check it for null.
                mclsApplication                          = null;

                try
                {
                    if (mclsPlatformSpecificApplicationService != null)
                    {
                        // The platform's own restart preparation runs before the service is
                        // disposed, and its errors are collected like the UI error above.
                        mclsPlatformSpecificApplicationService.ApplicationRestartPrepare();
                    }
                }
                catch (Exception eUIException)
                {
                    CExceptionService.CompositeExceptionElementAdd(clsCompositeException, eUIException);
                }

                CExceptionService.ObjectDispose(mclsPlatformSpecificApplicationService, true);
                mclsPlatformSpecificApplicationService   = null;

                mblnIsApplicationRestarted               = false;
            }
            catch (Exception eHandleException)
            {
                // Any other exception ends teardown at the step where it occurred and is recorded
                // as an invalid composite handling error.
                CExceptionService.CompositeExceptionElementAdd(clsCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(eHandleException));
            }

            // The composite is closed even when the body threw, because the catch above absorbs
            // the exception.
            CExceptionService.CompositeExceptionClose(ref clsCompositeException);
        }

        /// <summary>
        /// 
        /// </summary>
        internal void ApplicationRestartPrepare()
        {
            // Forwards directly to the internal teardown.
            InternalApplicationRestartPrepare();
        }

        /// <summary>
        /// 
        /// </summary>
        internal void Navigate(SDynamicReference iNavigationInfo, Object iNavigationHistoryID)
        {
            // An open exit confirmation is dismissed before navigating. This overload passes a
            // history ID, while the next one passes a history inclusion flag.
            if (mblnExitConfirmationShown)
            {
                mblnExitConfirmationShown = false;
                InternalMessageBoxClose(null);
            }

            mclsPlatformSpecificApplicationService.Navigate(iNavigationInfo, iNavigationHistoryID);
        }

        /// <summary>
        /// 
        /// </summary>
        internal void Navigate(SDynamicReference iNavigationInfo, Boolean iIncludeIntoNavigationHistory)
        {
            if (mblnExitConfirmationShown)
            {
                mblnExitConfirmationShown = false;
                InternalMessageBoxClose(null);
            }

            mclsPlatformSpecificApplicationService.Navigate(iNavigationInfo, iIncludeIntoNavigationHistory);
        }

        /// <summary>
        /// 
        /// </summary>
        internal void FictitiousNavigate(SDynamicReference iNavigationInfo)
        {
            // Unlike the other two Navigate overloads, this one leaves any exit confirmation open.
            mclsPlatformSpecificApplicationService.FictitiousNavigate(iNavigationInfo);
        }

        /// <summary>
        /// 
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // Every subscribed component's error goes to CExceptionService, with this service
            // passed as the handling target.
            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }

        /// <summary>
        /// 
        /// </summary>
        internal void OnNavigatedTo(Object iPage, SDynamicReference iStep, NavigationModesEnum iNavigationMode)
        {
            // Holds a newly created page only until it is stored in the step, and is nulled right
            // after. The finally block therefore disposes only a page that never reached the step.
            APageContent  oldPageContent = null;
            Boolean       blnIsSucceeded = false;
            
            try
            {
                if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
                {
                    DateTime            dtbStartTime = DateTime.UtcNow;

                    // Each navigation is registered as a controls-manipulation interaction with
                    // activity tracking.
                    CActivityTrackingManager.InteractionRegister(InteractionTypesEnum.ControlsManipulation);

                    // Получаем закэшированный экземпляр, на случай если
                    // предыдущий по навигации был вызван с Fictitious
                    Boolean    blnStepIsChanged = false;

                    // TryGetValue writes straight into the current step field. On a miss the field
                    // is briefly null until the new step is assigned.
                    if (mdicNavigationSteps.TryGetValue(iStep.ClassName, out mclsCurrentNavigationStep))
                    {
                        // Проверяем способ построения параметров навигации. Например, для одной страницы
                        // параметры могут строиться в зависимости от логики
                        if (!ReferenceEquals(mclsCurrentNavigationStep.PageContentSettings.Settings, iStep.Settings))
                        {
                            blnStepIsChanged = true;
                        }

                        // The step always takes the latest navigation reference.
                        mclsCurrentNavigationStep.PageContentSettings = iStep;
                    }
                    else
                    {
                        blnStepIsChanged = true;
                        mclsCurrentNavigationStep = new CNavigationStep(iStep);

                        // Keyed by the step's own class name, which is the name used for the
                        // lookup above.
                        mdicNavigationSteps.Add(mclsCurrentNavigationStep.PageContentSettings.ClassName, mclsCurrentNavigationStep);
                    }

                    // 1. Создаем экземпляр страницы, если не требуется только отображение фиктивной страницы
                    if (iNavigationMode != NavigationModesEnum.Fictitious)
                    {
                        Boolean      blnPageContentIsCreated = false;

                        // The page content is created only on the first visit to a step and reused
                        // on later visits.
                        if (mclsCurrentNavigationStep.PageContent == null)
                        {
                            oldPageContent = CActivator.ObjectCreate<APageContent>   (mclsCurrentNavigationStep.PageContentSettings.AssemblyName,
                                                                                      mclsCurrentNavigationStep.PageContentSettings.ClassName);
                            oldPageContent.OnErrorOccurred   += Handler_OnErrorOccurred;

                            mclsCurrentNavigationStep.PageContentSet     (oldPageContent);
                            oldPageContent     = null;

                            blnPageContentIsCreated = true;
                        }
                        
                        // Подготавливаем настройки страницы
                        // до выполнения INavigation.OnNavigatedTo, т.к.
                        // приложение может иницилизировать логиу выполняющуюся по QueueUserWorkItem или потоке UI
                        // после вызова INavigation.OnNavigatedTo
                        if (blnPageContentIsCreated || blnStepIsChanged || iNavigationMode != NavigationModesEnum.Back)
                        {
                            // This runs when the page is new, when its settings object changed, or
                            // when the navigation is not Back. Example: going back to a cached
                            // page with the same settings object keeps its state, while a forward
                            // navigation reapplies its settings and rebuilds its bottom app bar.
                            mclsCurrentNavigationStep.PageContent.SettingsApply(mclsCurrentNavigationStep.PageContentSettings.Settings);
                            mclsCurrentNavigationStep.BottomAppBar = mclsCurrentNavigationStep.PageContent.BottomAppBarCreate();
                        }


                        // The bottom app bar and the content are attached to the platform page on
                        // every non-fictitious navigation, including Back.
                        mclsPlatformSpecificApplicationService.BottomAppBarApply(iPage, mclsCurrentNavigationStep.BottomAppBar);
                        mclsPlatformSpecificApplicationService.PageContentSet(iPage, mclsCurrentNavigationStep.PageContent);


                        // The page is activated before OnNavigatedTo, which receives the pending
                        // back request data.
                        mclsCurrentNavigationStep.PageContent.IsActiveSet(true);
                        mclsCurrentNavigationStep.PageContent.OnNavigatedTo(mclsCurrentBackRequestData);

                        // With a known rectangle, the page is resized and the timer started right
                        // away. Otherwise the first PageRectChanged starts the timer.
                        if (mclsPageRect.HasValue)
                        {
                            mclsCurrentNavigationStep.PageContent.Resize(mclsPageRect.Value.Width, mclsPageRect.Value.Height);
                            
                            if (!mblnIsApplicationRestarted)
                            {
                                mclsTimer.Start();
                            }
                        }

                        TimeSpan  tsDuration = DateTime.UtcNow.Subtract(dtbStartTime);
                        // The navigation duration is measured from entry to this point and
                        // reported to the logic only for non-fictitious navigations.
                        mclsLogic.NavigationDurationSubmit(mclsCurrentNavigationStep.PageContentSettings, tsDuration);
                    }
                }

                blnIsSucceeded = true;
            }
            finally
            {
                // При ошибке освобождаем ресурсы и сбрасываем данные навигации текущей страницы
                if (!blnIsSucceeded)
                {
                    // On failure, a page that was created but not yet stored is disposed. The
                    // timer is then stopped, the step's page content is disposed, and the current
                    // step is cleared.
                    if (oldPageContent != null)
                    {
                        CExceptionService.ObjectDispose(oldPageContent, true);
                    }

                    mclsTimer.Stop();

                    mclsCurrentNavigationStep.PageContentDispose();
                    mclsCurrentNavigationStep = null;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void mclsTimer_OnTimeoutElapsed(CPortableTimer  iSender)
        {
            // No AfterNavigatedTo call is made while the exception screen is shown.
            if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
            {
                // Требуется только для события брошенного в 
                // нативном UIThread, но один раз с вызовом
                // из логики приложения
                Object      oBackRequestData = mclsCurrentBackRequestData;
                // The back data is cleared as soon as it is read, so each back request reaches
                // AfterNavigatedTo at most once.
                mclsCurrentBackRequestData = null;
                
                if (mclsCurrentNavigationStep != null)
                {
                    // The flag is set before the hook runs, so the mode change, resume and button
                    // paths do not start the timer again for this step.
                    mclsCurrentNavigationStep.AfterNavigateToExecuted = true;
                    mclsCurrentNavigationStep.PageContent.AfterNavigatedTo(oBackRequestData);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal void PageRectChanged(SRect iPageRect)
        {
            // Rectangle updates are ignored while the exception screen is shown, so the stored
            // rectangle keeps its old value.
            if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
            {
                // An update equal to the stored rectangle is ignored.
                if (!mclsPageRect.HasValue || mclsPageRect.Value != iPageRect)
                {
                    Boolean   blnRectStateIsReset = false;
                    // Only the very first rectangle counts as a reset that should start the timer.
                    if (!mclsPageRect.HasValue)
                    {
                        blnRectStateIsReset = true;
                    }
                    
                    mclsPageRect = iPageRect;

                    if (mclsCurrentNavigationStep != null && mclsCurrentNavigationStep.PageContent != null)
                    {
                        // The page is resized, and an open message box is moved and resized to
                        // cover the new page rectangle.
                        mclsCurrentNavigationStep.PageContent.Resize(iPageRect.Width, iPageRect.Height);

                        if (mclsMessageBoxInstance != null)
                        {
                            mclsMessageBoxInstance.Control.SizeAndPositionSet(iPageRect.Left, iPageRect.Top, 
                                                                         iPageRect.Width, iPageRect.Height);
                            mclsMessageBoxInstance.Control.Resize(iPageRect.Width, iPageRect.Height);
                        }

                        // If no step exists when the first rectangle arrives, the timer is not
                        // started here, and OnNavigatedTo starts it later because the rectangle is
                        // then known.
                        if (blnRectStateIsReset)
                        {
                            mclsTimer.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal void OnNavigatedFrom(Object iOldPageContent, SDynamicReference iNewStep)
        {
            // The current step is cleared. The old page, when it is an APageContent, is
            // deactivated and given the pending back data, and any other object is ignored.
            if (!mclsPlatformSpecificApplicationService.IsExceptionShown)
            {
                mclsCurrentNavigationStep = null;

                if (iOldPageContent != null)
                {
                    APageContent   oPageContent = iOldPageContent as APageContent;
                    if (oPageContent != null)
                    {
                        oPageContent.IsActiveSet       (false);
                        oPageContent.OnNavigatedFrom   (mclsCurrentBackRequestData);
                    }
                }
            }
        }
        /// <summary>
        /// Runs for errors routed through Handler_OnErrorOccurred. After restart teardown, when the
        /// platform service is null, it does nothing.
        /// </summary>
        void IExceptionHandleMethod.ExceptionHandle(CException iException)
        {
            if (mclsPlatformSpecificApplicationService != null)
            {
                // The exception is marked as handled, then the exception screen is shown
                // asynchronously on the main thread. From then on IsExceptionShown makes most
                // handlers here do nothing.
                CExceptionService.HandleStatusSet(iException);
                CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => mclsPlatformSpecificApplicationService.ExceptionShow(iException));
            }
        }

        #endregion
    }
}
