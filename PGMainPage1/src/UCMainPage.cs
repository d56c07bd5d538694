/*
 * Runs the main lesson-list page. SettingsApply creates the child skins once through a skin
 * manager built by reflection. Each OnNavigatedTo subscribes to purchase and ad events and
 * rebuilds all control data in ControlsDataRefresh, and InternalResize lays the controls out
 * whenever a size is known. The navigator shows the lessons sorted by position, each with a
 * computed state, plus an exam item for some application types. Clicks lead to lesson, exam, store
 * or message-box flows, and a currency purchase runs on a work thread before it returns to the
 * main thread to refresh. Shared state is mclsSettings, the item-to-lesson dictionary and the last
 * size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableTimer1;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using PGContentDataDecl1;
using PGCabinetPage1;
using PGAuthenticationPage1;
using PGAuthenticationPageDecl1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGLocalizationConstManager1;
using PGPurchasePage1;
using PGPurchasePageDecl1;
using PGSettingsLogic1;
using PGSynopsisPage1;
using PGLessonPage1;
using PGQuestionPage1;
using PGSettingsPage1;
using PGExamPage1;
using PGUserDataDecl1;

namespace PGMainPage1
{
    /// <summary>
    /// A page content that also frees its skins and timer through IChildObjectsDisposeMethod, and
    /// supplies its layout and navigator state to exception reports through
    /// IExceptionParametersProvider.
    /// </summary>
    public class UCMainPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        /// <summary>
        /// Z-order of the children. The background is lowest at 0. The caption, navigator and buy
        /// control share 1, and the three toolbars share 2, so a toolbar overlapping the caption
        /// band draws on top of it. The activity indicator gets no ZIndex here and relies on being
        /// appended last.
        /// </summary>
        private const int BACKGROUND_ZINDEX = 0;
        private const int PAGECAPTION_ZINDEX = 1;
        private const int LEFTTOOLBAR_ZINDEX = 2;
        private const int CENTERTOOLBAR_ZINDEX = 2;
        private const int RIGHTTOOLBAR_ZINDEX = 2;
        private const int NAVIGATOR_ZINDEX = 1;
        private const int BUYCONTROL_ZINDEX = 1;

        private const long WRITEREVIEW_MESSAGESHOW_MINFINISHLESSONSCOUNT = 3;
        private static TimeSpan WRITEREVIEW_MESSAGESHOW_INTERVAL = TimeSpan.FromDays(14);

        private const bool MODE_WITHOUT_PURCHASES = false;

        /// <summary>
        /// Seconds between a failed rewarded-video load and the next RewardedVideoReload attempt,
        /// through mclsReloadTimer.
        /// </summary>
        private const int RELOAD_INTERVAL = 5;

        /// <summary>
        /// Settings cast in SettingsApply. Nearly every method reads ApplicationData,
        /// ContentShortID or OnlyAvailableLessons from it, so SettingsApply must run before any
        /// navigation event or click reaches the page.
        /// </summary>
        private SMainPageSettings mclsSettings;
        /// <summary>
        /// Factory for every child skin and for the skins handed to the pages opened from here. It
        /// is created only once, on the first SettingsApply, and later calls keep it even when
        /// their SkinManager names differ.
        /// </summary>
        private ASkinManager mclsSkinManager;
        private ABackgroundSkin mclsBackground;
        private APageCaptionSkin mclsPageCaption;
        private AToolbarSkin mclsLeftToolbar;
        private AToolbarSkin mclsCenterToolbar;
        private AToolbarSkin mclsRightToolbar;
        private ANavigatorSkin mclsNavigator;
        private ABuyControlSkin mclsBuyControl;
        private AActivityIndicatorSkin mclsActivityIndicator;
        /// <summary>
        /// Size from the last Resize. It is null before the first Resize and is set back to null on
        /// every OnNavigatedTo, so the next Resize lays out even at an unchanged size. Event
        /// handlers re-layout only while it is non-null.
        /// </summary>
        private SSize? mclsSize;
        /// <summary>
        /// Maps each lesson item built by NavigatorRefresh to its lesson data so that
        /// Navigator_OnClick can find the lesson. It is cleared and refilled on each refresh, and
        /// the exam item is never added to it.
        /// </summary>
        private Dictionary<SNavigatorSkinItemData, SLessonMainPageData> mdicLessonByNavigatorItemData;
        /// <summary>
        /// Navigator data from the latest NavigatorRefresh. It is kept so that exception reports
        /// can include it.
        /// </summary>
        private SNavigatorSkinData mclsLessonListData;
        /// <summary>
        /// Becomes true on the first AfterNavigatedTo and stays true for the page's lifetime.
        /// </summary>
        private Boolean mblnNotFirstNavigate;
        /// <summary>
        /// One-shot style retry timer. Only the failed-ad-load handler starts it, and
        /// RewardedVideoReload stops it first so that a pending retry does not overlap a fresh
        /// request.
        /// </summary>
        private CPortableTimer mclsReloadTimer;

        /// <summary>
        /// May be called repeatedly. Every call replaces the settings and recreates the lesson
        /// dictionary, but each child control is created only while its field is null, so controls,
        /// subscriptions and z-order survive later calls. Any exception, including the ones thrown
        /// for missing settings, is caught and handed to CExceptionService.
        /// </summary>
        public override void SettingsApply(Object iSettings)
        {
            try
            {
                // The exception thrown here ends the method at once and lands in the catch below,
                // so no control is created without settings.
                if (iSettings == null)
                    CExceptionService.SystemExceptionThrow("Настройки не заданы.");

                // Both names are needed by CActivator to create the skin manager, so either one
                // being null stops setup before any child exists.
                mclsSettings = (SMainPageSettings)iSettings;
                if (mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null)
                    CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");

                // Recreated rather than cleared, so entries from a previous settings object cannot
                // match clicks made under the new one.
                mdicLessonByNavigatorItemData = new Dictionary<SNavigatorSkinItemData, SLessonMainPageData>();

                if (mclsSkinManager == null)
                {
                    // The manager is created from the assembly and class names in the settings,
                    // gets the shared error handler, and then receives its own nested settings
                    // before any skin is requested from it.
                    mclsSkinManager = CActivator.ObjectCreate<ASkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
                    mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsSkinManager.SettingsApply((Object)mclsSettings.SkinManager.Settings);
                }

                if (mclsBackground == null)
                {
                    // The background, toolbars, navigator and activity indicator are used without
                    // null checks from here on. The page caption and buy control may come back
                    // null, and every later use checks them.
                    mclsBackground = mclsSkinManager.BackgroundSkinGet();
                    ChildAppend(mclsBackground);
                    mclsBackground.ZIndex = BACKGROUND_ZINDEX;
                    mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
                }

                if (mclsPageCaption == null)
                {
                    mclsPageCaption = mclsSkinManager.PageCaptionSkinGet();
                    if (mclsPageCaption != null)
                    {
                        ChildAppend(mclsPageCaption);
                        mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
                        mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
                    }
                }

                if (mclsLeftToolbar == null)
                {
                    mclsLeftToolbar = mclsSkinManager.ToolbarSkinGet();
                    ChildAppend(mclsLeftToolbar);
                    mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
                    mclsLeftToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsLeftToolbar.OnButtonClick += Toolbar_OnButtonClick;

                    // Initial left toolbar with a single Back button at position 0, because
                    // Buttons.Count() is 0 on the new list. LeftToolbarRefresh replaces this set
                    // on every data refresh.
                    SPageCaptionToolbarSkinSettings lclsSettings = new SPageCaptionToolbarSkinSettings();
                    SPageCaptionToolbarButtonSkinSettings lclsButtonSettings = new SPageCaptionToolbarButtonSkinSettings() { Position = lclsSettings.Buttons.Count(), Type = PageCaptionToolbarButtonTypesEnum.Back };
                    lclsSettings.Buttons.Add(lclsButtonSettings);
                    mclsLeftToolbar.SettingsApply(lclsSettings);
                }

                if (mclsCenterToolbar == null)
                {
                    // The center toolbar gets no settings here. CenterToolbarRefresh supplies its
                    // buttons and its visibility later.
                    mclsCenterToolbar = mclsSkinManager.ToolbarSkinGet();
                    ChildAppend(mclsCenterToolbar);
                    mclsCenterToolbar.ZIndex = CENTERTOOLBAR_ZINDEX;
                    mclsCenterToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsCenterToolbar.OnButtonClick += Toolbar_OnButtonClick;
                }

                // The right toolbar exists only for these application types. For the others the
                // field stays null, and the refresh, layout and minimum-size code skip it.
                if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.Project || CApplicationInfo.ApplicationType == ApplicationTypesEnum.BelarusianApplicationVariant ||
                    CApplicationInfo.ApplicationType == ApplicationTypesEnum.KazakhApplicationVariant || CApplicationInfo.ApplicationType == ApplicationTypesEnum.FirstTrialApplicationVariant ||
                    CApplicationInfo.ApplicationType == ApplicationTypesEnum.FirstFullApplicationVariant)
                {
                    if (mclsRightToolbar == null)
                    {
                        mclsRightToolbar = mclsSkinManager.ToolbarSkinGet();
                        ChildAppend(mclsRightToolbar);
                        mclsRightToolbar.ZIndex = RIGHTTOOLBAR_ZINDEX;
                        mclsRightToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                        mclsRightToolbar.OnButtonClick += Toolbar_OnButtonClick;
                    }
                }

                if (mclsNavigator == null)
                {
                    mclsNavigator = mclsSkinManager.NavigatorSkinGet();
                    ChildAppend(mclsNavigator);
                    mclsNavigator.ZIndex = NAVIGATOR_ZINDEX;
                    mclsNavigator.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsNavigator.OnClick += Navigator_OnClick;
                }

                if (mclsBuyControl == null)
                {
                    mclsBuyControl = mclsSkinManager.BuyControlSkinGet();
                    if (mclsBuyControl != null)
                    {
                        ChildAppend(mclsBuyControl);
                        mclsBuyControl.ZIndex = BUYCONTROL_ZINDEX;
                        mclsBuyControl.OnErrorOccurred += Handler_OnErrorOccurred;
                        mclsBuyControl.OnBuy += BuyControl_OnBuy;
                    }
                }

                // The indicator starts inactive and input-transparent, so taps pass through to the
                // page while it is idle. LessonBuyByInternalCurrency turns it on during a
                // purchase.
                if (mclsActivityIndicator == null)
                {
                    mclsActivityIndicator = mclsSkinManager.ActivityIndicatorSkinGet();
                    mclsActivityIndicator.IsActiveSet(false);
                    mclsActivityIndicator.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(mclsActivityIndicator);
                    mclsActivityIndicator.InputTransparentSet(true);
                }

                if (mclsReloadTimer == null)
                {
                    // Timer whose interval is RELOAD_INTERVAL seconds. Its tick calls
                    // RewardedVideoReload. It is not started here, because only
                    // AdManager_OnFullScreenAdFailedToLoadEvent starts it.
                    mclsReloadTimer = new CPortableTimer(TimeSpan.FromSeconds(RELOAD_INTERVAL), false, PortableTimerEventThreadingTypesEnum.EventThreadInSender, true);
                    mclsReloadTimer.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsReloadTimer.OnTimeoutElapsed += ReloadTimer_OnTimeoutElapsed;
                }

                // Requests the rewarded video as soon as the settings are applied, if the purchase
                // state and ad mode call for it.
                RewardedVideoReload();
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        /// <summary>
        /// Retries the rewarded-video request after a failed load. The reload stops this timer
        /// again, so a retry does not repeat unless the ad fails once more.
        /// </summary>
        private void ReloadTimer_OnTimeoutElapsed(CPortableTimer iSender)
        {
            try
            {
                RewardedVideoReload();
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// Routes a navigator click by item type. The cast works for both lesson and exam items,
        /// because NavigatorRefresh stores an SLessonSkinData in every item it creates.
        /// </summary>
        private void Navigator_OnClick(SNavigatorSkinItemData iItem)
        {
            try
            {
                SLessonSkinData lclsSkinData = (SLessonSkinData)iItem.CustomSkinItemData;

                if (iItem.Type == NavigatorItemTypesEnum.Lesson)
                {
                    // Throws when the item did not come from the latest NavigatorRefresh. The
                    // catch below isolates that failure.
                    SLessonMainPageData lclsLessonData = mdicLessonByNavigatorItemData[iItem];
                    // Lessons past AVAILABLE_LESSONSCOUNT show a content-absent message whatever
                    // their state, and they are never opened or sold.
                    if (lclsLessonData.Position > CPolyglotConst.AVAILABLE_LESSONSCOUNT)
                    {
                        CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION, CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_LESSON_CONTENT_ABSENCE,
                            MessageBoxTypesEnum.Attention, null);
                        return;
                    }

                    // A Locked lesson is checked again with the last argument true, while the
                    // refresh used false. If that check reports the content available, the lesson
                    // opens. Otherwise ApplicationPay mode offers earning currency through
                    // LessonBuyMessageBoxShow, and any other mode goes to the store.
                    if (lclsSkinData.LessonState == NavigatorItemStatesEnum.Locked)
                    {
                        if (CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.LessonData, mclsSettings.ContentShortID, null, true).Available)
                            LessonPageShow(lclsLessonData.ID);
                        else
                        {
                            if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.ApplicationPay)
                                LessonBuyMessageBoxShow(lclsLessonData);
                            else
                                StoreCheckAndPurchasePageShow();
                        }
                    }
                    else if(lclsSkinData.LessonState == NavigatorItemStatesEnum.LockedForInternalCurrency)
                        LessonBuyByInternalCurrencyMessageBoxShow(lclsLessonData);
                    else if (lclsSkinData.LessonState == NavigatorItemStatesEnum.Opened || lclsSkinData.LessonState == NavigatorItemStatesEnum.InProgress || lclsSkinData.LessonState == NavigatorItemStatesEnum.Finished)
                        LessonPageShow(lclsLessonData.ID);
                }
                else if (iItem.Type == NavigatorItemTypesEnum.Exam)
                {
                    // In design runtime mode the exam opens without any lock checks.
                    if (CApplication.RuntimeMode == RuntimeModesEnum.Design)
                        ExamPageShow();
                    else
                    {
                        if (lclsSkinData.LessonState == NavigatorItemStatesEnum.Locked)
                        {
                            // Even a Locked exam item opens once the common logic reports all
                            // lessons finished. Otherwise the user gets a message naming the
                            // lessons needed.
                            if (CPolyglotCommonLogic.IsAllLessonFinish(mclsSettings.ApplicationData, mclsSettings.ContentShortID))
                                ExamPageShow();
                            else
                            {
                                // Builds two comma-separated lists of lesson numbers, one for
                                // lessons required for the exam and one for the rest. For example,
                                // required lessons 1, 2, 3 and optional lesson 4 give "1, 2, 3"
                                // and "4". The order is the dictionary's enumeration order, not
                                // the lesson position.
                                String lstrLessonsNumbersNeed = String.Empty;
                                String lstrLessonsNumbersWithout = String.Empty;
                                Int64 llngLessonsNeedCount = 0;
                                Int64 llngLessonsWithoutCount = 0;


                                foreach (SLessonMainPageData lclsLessonData in mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.LessonMainPageData.Values)
                                {
                                    if (lclsLessonData.IsRequiredForExam)
                                    {
                                        llngLessonsNeedCount++;
                                        if (lstrLessonsNumbersNeed.Length > 0)
                                            lstrLessonsNumbersNeed += ", ";
                                        lstrLessonsNumbersNeed += lclsLessonData.Number.ToString();
                                    }
                                    else
                                    {
                                        llngLessonsWithoutCount++;
                                        if (lstrLessonsNumbersWithout.Length > 0)
                                            lstrLessonsNumbersWithout += ", ";
                                        lstrLessonsNumbersWithout += lclsLessonData.Number.ToString();
                                    }
                                }

                                String lstrMessage;
                                // Picks the shorter message. If all lessons are required, a fixed
                                // text is used. If more than half are required, the optional
                                // lessons are listed as exceptions. Otherwise the required ones
                                // are listed. With 10 lessons and 7 required, 7 > 5 lists the 3
                                // optional ones. With 5 required, 5 > 5 fails and the 5 required
                                // ones are listed.
                                if (llngLessonsNeedCount == mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.LessonMainPageData.Count)
                                    lstrMessage = CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_ALL_LESSON;
                                else if (llngLessonsNeedCount  > 0.5 * mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.LessonMainPageData.Count)
                                    lstrMessage = CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_WITHOUT_LESSONS + lstrLessonsNumbersWithout + ".";
                                else
                                    lstrMessage = CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_LESSONS + lstrLessonsNumbersNeed + ".";

                                CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION, lstrMessage,
                                    MessageBoxTypesEnum.Attention, null);
                            }
                        }
                        else
                            ExamPageShow();
                    }
                }
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// Opens the purchase page only when the store information has been received and the
        /// license lists at least one product. Otherwise it asks the purchase logic to fetch the
        /// product info again and shows a service-unavailable notice, so the user must tap again
        /// after the retry succeeds.
        /// </summary>
        private void StoreCheckAndPurchasePageShow()
        {
            try
            {
                SApplicationLicenseInfo lclsLicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
                if (CPurchaseLogic.Current.IsStoreInformationReceivedGet(lclsLicenseInfo) && lclsLicenseInfo.Products.Count > 0)
                    PurchasePageShow();
                else
                {
                    CPurchaseLogic.Current.StoreProductsInfoRetry();
                    CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION, CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE2,
                        MessageBoxTypesEnum.Attention, null);
                }
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Shown when a lesson cannot be afforded with internal currency. SLessonBuyMessageBox,
        /// passed as user data, tells OnMessageBoxClosed which box closed, and its Other button
        /// leads to the store flow.
        /// </summary>
        public void LessonBuyMessageBoxShow(SLessonMainPageData iLesson)
        {
            try
            {
                SMessageBoxSettings lclsMessageBox = new SMessageBoxSettings();

                lclsMessageBox.MessageBoxType = MessageBoxTypesEnum.Attention;
                lclsMessageBox.Caption = CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION;
                lclsMessageBox.Message = CConstManager.Common.MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH;

                lclsMessageBox.SkinManager = mclsSkinManager.MessageBoxSkinGet();

                List<SMessageBoxParameter> llstParameters = new List<SMessageBoxParameter>();
                lclsMessageBox.Parameters = llstParameters;

                SMessageBoxParameter lclsParameter = new SMessageBoxParameter();
                lclsParameter.Position = 0;
                // Lesson label with a two-digit zero-padded number: number 7 and description "Past
                // tense" give "07. Past tense". Without a number, only the description is shown.
                lclsParameter.Value = iLesson.Number.HasValue ? iLesson.Number.Value.ToString("D2") + ". " + iLesson.Description : iLesson.Description;
                llstParameters.Add(lclsParameter);

                lclsParameter = new SMessageBoxParameter();
                lclsParameter.Position = 1;
                // Shortfall, computed as price minus the user's total currency: a price of 500
                // with 320 held gives 180. The result is a nullable long, so a lesson without a
                // price yields null here.
                lclsParameter.Value = iLesson.InternalCurrencyPrice - CPolyglotCommonLogic.TotalCurrencyGet(mclsSettings.ApplicationData);
                llstParameters.Add(lclsParameter);

                lclsParameter = new SMessageBoxParameter();
                lclsParameter.Position = 2;
                // The message receives the same shortfall value a second time at position 2.
                lclsParameter.Value = iLesson.InternalCurrencyPrice - CPolyglotCommonLogic.TotalCurrencyGet(mclsSettings.ApplicationData);
                llstParameters.Add(lclsParameter);

                SMessageBoxButtonSettings lclsCancelButton = new SMessageBoxButtonSettings();
                lclsCancelButton.ButtonType = MessageBoxButtonsEnum.Cancel;
                lclsCancelButton.Position = 0;
                lclsMessageBox.Buttons.Add(lclsCancelButton);

                SMessageBoxButtonSettings lclsOtherButton = new SMessageBoxButtonSettings();
                lclsOtherButton.ButtonType = MessageBoxButtonsEnum.Other;
                lclsOtherButton.Position = 1;
                lclsMessageBox.Buttons.Add(lclsOtherButton);

                // Cancel dismisses the box, and Other is the default, so accepting the box sends
                // the user to the store.
                lclsMessageBox.CancelButton = lclsCancelButton;
                lclsMessageBox.DefaultButton = lclsOtherButton;

                CApplicationService.Current.MessageBoxShow(lclsMessageBox, new SLessonBuyMessageBox());
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        /// <summary>
        /// Asks the user to confirm buying a lesson for its full internal-currency price. The
        /// lesson travels inside the user-data object so that OnMessageBoxClosed can pass it on to
        /// LessonBuyByInternalCurrency.
        /// </summary>
        public void LessonBuyByInternalCurrencyMessageBoxShow(SLessonMainPageData iLesson)
        {
            try
            {
                SMessageBoxSettings lclsMessageBox = new SMessageBoxSettings();

                lclsMessageBox.MessageBoxType = MessageBoxTypesEnum.Attention;
                lclsMessageBox.Caption = CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION;
                lclsMessageBox.Message = CConstManager.Common.MESSAGEBOX_DESCRIPTION_LESSON_BUY_BY_INTERNAL_CURRENCY;

                lclsMessageBox.SkinManager = mclsSkinManager.MessageBoxSkinGet();

                List<SMessageBoxParameter> llstParameters = new List<SMessageBoxParameter>();
                lclsMessageBox.Parameters = llstParameters;

                SMessageBoxParameter lclsParameter = new SMessageBoxParameter();
                lclsParameter.Position = 0;
                lclsParameter.Value = iLesson.Number.HasValue ? iLesson.Number.Value.ToString("D2") + ". " + iLesson.Description : iLesson.Description;
                llstParameters.Add(lclsParameter);

                lclsParameter = new SMessageBoxParameter();
                lclsParameter.Position = 1;
                lclsParameter.Value = iLesson.InternalCurrencyPrice;
                llstParameters.Add(lclsParameter);

                SMessageBoxButtonSettings lclsCancelButton = new SMessageBoxButtonSettings();
                lclsCancelButton.ButtonType = MessageBoxButtonsEnum.Cancel;
                lclsCancelButton.Position = 0;
                lclsMessageBox.Buttons.Add(lclsCancelButton);

                SMessageBoxButtonSettings lclsOtherButton = new SMessageBoxButtonSettings();
                // YesToAll is the confirming button, and OnMessageBoxClosed checks for exactly
                // this type, or Ok, before it buys.
                lclsOtherButton.ButtonType = MessageBoxButtonsEnum.YesToAll;
                lclsOtherButton.Position = 1;
                lclsMessageBox.Buttons.Add(lclsOtherButton);

                lclsMessageBox.CancelButton = lclsCancelButton;
                lclsMessageBox.DefaultButton = lclsOtherButton;

                SLessonBuyByInternalCurrencyMessageBox lclsMessageBoxObject = new SLessonBuyByInternalCurrencyMessageBox();
                lclsMessageBoxObject.LessonData = iLesson;

                CApplicationService.Current.MessageBoxShow(lclsMessageBox, lclsMessageBoxObject);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        /// <summary>
        /// Shared by all three toolbars. Buttons are told apart only by their type, so the same
        /// type acts the same on any toolbar. InformationButton, the currency display, falls
        /// through and does nothing.
        /// </summary>
        private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
        {
            try
            {
                if (iButton == PageCaptionToolbarButtonTypesEnum.Settings)
                    SettingsPageShow();
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Back)
                    Callbacks.Back(null);
                else if (iButton == PageCaptionToolbarButtonTypesEnum.AvailableLessonListButton)
                    AvailableLessonListPageShow();
                else if (iButton == PageCaptionToolbarButtonTypesEnum.RewardVideoButton)
                    CPolyglotCommonLogic.RewardedVideoShow(mclsSettings.ApplicationData, CPolyglotConst.REWARD_VIDEO_ADUNITID);
                else if (iButton == PageCaptionToolbarButtonTypesEnum.LogginedUserButton || iButton == PageCaptionToolbarButtonTypesEnum.LogginedUserWithMessageButton)
                    CabinetPageShow();
                else if (iButton == PageCaptionToolbarButtonTypesEnum.AuthenticationButton)
                    AuthenticationPageShow();
                else if (iButton == PageCaptionToolbarButtonTypesEnum.ManualButton)
                    ManualPageShow();               
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// Opens a new instance of this same page class in list mode. The copied settings set
        /// OnlyAvailableLessons, so that instance shows only lessons affordable with currency and a
        /// Back button.
        /// </summary>
        private void AvailableLessonListPageShow()
        {
            try
            {
                SMainPageSettings lclsSettings = AvailableLessonListPageSettingsGet();
                SDynamicReference lclsReference = new SDynamicReference("PGMainPage1", "PGMainPage1.UCMainPage", lclsSettings);
                Callbacks.Navigate(lclsReference, Guid.NewGuid());
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Copies the data, content, product list and skin manager settings from the current page
        /// and switches on list mode. If building fails, the exception is handled and null is
        /// returned.
        /// </summary>
        private SMainPageSettings AvailableLessonListPageSettingsGet()
        {
            SMainPageSettings lclsResult = null;
            try
            {
                lclsResult = new SMainPageSettings();
                lclsResult.ApplicationData = mclsSettings.ApplicationData;
                lclsResult.ContentShortID = mclsSettings.ContentShortID;
                lclsResult.MainStoreProductList = mclsSettings.MainStoreProductList;
                lclsResult.SkinManager = mclsSettings.SkinManager;
                lclsResult.OnlyAvailableLessons = true;
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
            return lclsResult;
        }

        /// <summary>
        /// Opens the synopsis page class with the manual skin and caption.
        /// </summary>
        private void ManualPageShow()
        {
            try
            {
                SSynopsisPageSettings lclsSettings = ManualPageSettingsGet();
                SDynamicReference lclsReference = new SDynamicReference("PGSynopsisPage1", "PGSynopsisPage1.UCSynopsisPage", lclsSettings);
                Callbacks.Navigate(lclsReference, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Builds the synopsis page settings from the manual skin and its caption constant. It
        /// returns null if building fails.
        /// </summary>
        private SSynopsisPageSettings ManualPageSettingsGet()
        {
            SSynopsisPageSettings lclsResult = null;
            try
            {
                lclsResult = new SSynopsisPageSettings();
                lclsResult.SkinManager = mclsSkinManager.ManualPageSkinGet();
                lclsResult.PageCaption = CConstManager.ManualPageConst.PAGE_CAPTION;
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
            return lclsResult;
        }

        /// <summary>
        /// Opens the user cabinet. The left toolbar offers this only to an authenticated user in
        /// ApplicationPay mode.
        /// </summary>
        private void CabinetPageShow()
        {
            try
            {
                SCabinetPageSettings lclsSettings = CabinetPageSettingsGet();
                SDynamicReference lclsReference = new SDynamicReference("PGCabinetPage1", "PGCabinetPage1.UCCabinetPage", lclsSettings);
                Callbacks.Navigate(lclsReference, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        private SCabinetPageSettings CabinetPageSettingsGet()
        {
            SCabinetPageSettings lclsResult = null;
            try
            {
                lclsResult = new SCabinetPageSettings();
                lclsResult.ApplicationData = mclsSettings.ApplicationData;
                lclsResult.SkinManager = mclsSkinManager.CabinetPageSkinGet();
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
            return lclsResult;
        }

        /// <summary>
        /// Opens the authentication page in Authenticate mode. Unlike the other navigations here,
        /// it passes false as the second Navigate argument.
        /// </summary>
        private void AuthenticationPageShow()
        {
            try
            {
                SAuthenticationPageSettings lclsSettings = AuthentcationPageSettingsGet();
                SDynamicReference lclsReference = new SDynamicReference("PGAuthenticationPage1", "PGAuthenticationPage1.UCAuthenticationPage", lclsSettings);
                Callbacks.Navigate(lclsReference, false);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        private SAuthenticationPageSettings AuthentcationPageSettingsGet()
        {
            SAuthenticationPageSettings lclsResult = null;
            try
            {
                lclsResult = new SAuthenticationPageSettings();
                lclsResult.ApplicationData = mclsSettings.ApplicationData;
                lclsResult.SkinManager = mclsSkinManager.AuthenticationPageSkinGet();
                lclsResult.WorkingMode = AuthenticationPageWorkingModesEnum.Authenticate;
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
            return lclsResult;
        }

        /// <summary>
        /// The buy control uses the same store check as a locked lesson outside ApplicationPay
        /// mode.
        /// </summary>
        private void BuyControl_OnBuy()
        {
            try
            {
                StoreCheckAndPurchasePageShow();
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// A purchase can change lesson states, button sets and the visibility of the caption and
        /// buy control, so the data is rebuilt and the layout redone with a layout update. Layout
        /// is skipped until the first Resize has stored a size.
        /// </summary>
        private void PurchaseLogic_OnPurchasesChange(CPurchaseLogic iSender, PurchaseStatesEnum? iPurchaseState)
        {
            try
            {
                ControlsDataRefresh();
                if (mclsSize != null)
                    InternalResize(mclsSize.Value, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// A closed full-screen ad can change the currency total, so the data is rebuilt and
        /// re-laid out the same way as after a purchase.
        /// </summary>
        private void AdManager_OnFullScreenAdClosed(String iAdUnitID)
        {
            try
            {
                ControlsDataRefresh();
                if (mclsSize != null)
                    InternalResize(mclsSize.Value, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        private void AdManager_OnAdVideoRewardedEvent(String iAdUnitID, Int32 iAmount, String iType)
        {
            try
            {
                // The reward is already in the current session: 023 CAdManagerCommonLogic credits it
                // when the video opens, for every page; the closed ad refreshes the lesson states.
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// When the rewarded video finishes loading, the data is refreshed so that the center
        /// toolbar's reward button is rebuilt. Other ad units are ignored, and no re-layout is
        /// done.
        /// </summary>
        private void AdManager_OnFullScreenAdLoadedEvent(String iAdUnitID)
        {
            try
            {
                if(mclsCenterToolbar != null && iAdUnitID == CPolyglotConst.REWARD_VIDEO_ADUNITID)
                    ControlsDataRefresh();
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// Stop followed by Start restarts the countdown, so the next reload happens
        /// RELOAD_INTERVAL seconds after the latest failure, and repeated failures do not stack
        /// retries.
        /// </summary>
        private void AdManager_OnFullScreenAdFailedToLoadEvent(String iAdUnitID, Int32 iErrorCode)
        {
            try
            {
                mclsReloadTimer.Stop();
                mclsReloadTimer.Start();
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// Runs when the page is shown again, including on return from the purchase page.
        /// </summary>
        public override void AfterNavigatedTo(Object iUserData)
        {
            try
            {
                if (!mblnNotFirstNavigate)
                {
                    mblnNotFirstNavigate = true;
                }

                // Other pages return other user data, which the as-cast turns into null. Only a
                // purchase result whose Purchase flag is set starts buying the chosen product with
                // its promo code.
                SPurchasePageResult lclsResult = iUserData as SPurchasePageResult;
                if (lclsResult != null && lclsResult.Purchase)
                {
                    CPurchaseLogic.Current.PurchaseExecute(lclsResult.PurchaseOption.ProductID, lclsResult.PromoCodeID);
                }
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        /// <summary>
        /// Dispatches on the user-data object's type, because both purchase boxes reuse the same
        /// button enum.
        /// </summary>
        public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, Object iUserData)
        {
            try
            {
                if (iUserData is SLessonBuyMessageBox)
                {
                    if (iButton.ButtonType == MessageBoxButtonsEnum.Ok || iButton.ButtonType == MessageBoxButtonsEnum.Other)
                    {
                        StoreCheckAndPurchasePageShow();
                    }
                }
                else if (iUserData is SLessonBuyByInternalCurrencyMessageBox)
                {
                    if (iButton.ButtonType == MessageBoxButtonsEnum.Ok || iButton.ButtonType == MessageBoxButtonsEnum.YesToAll)
                    {
                        LessonBuyByInternalCurrency(((SLessonBuyByInternalCurrencyMessageBox)iUserData).LessonData);
                    }
                }
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        /// <summary>
        /// Buys a lesson with internal currency. The indicator turns on, then the server sync, the
        /// purchase and the purchase sync run on a work thread, and the UI update is queued back to
        /// the main thread. Callers must be on the main thread, because the indicator is set here
        /// directly.
        /// </summary>
        private void LessonBuyByInternalCurrency(SLessonMainPageData iLesson)
        {
            try
            {
                mclsActivityIndicator.IsActiveSet(true);

                CThreadingManager.WorkThreadCodeExecute(this, () =>
                {
                    //Чтобы не потерять покупки других продуктов
                    CSettingsLogic.Current.LocalSettingsWithServerSync(mclsSettings.ApplicationData, false);

                    Boolean lblnResult;
                    String lstrErrorMessage;
                    List<CException> llstExceptions;
                    Int64? llngNotEnoughInternalCurrency;
                    // The purchase is created first and then all synced purchases are pushed and
                    // pulled. Running the sync before the creation would not carry this purchase.
                    // The lesson's price is in the content's currency version; the purchase opens the lesson.
                    CPurchaseLogic.Current.SyncPurchaseByInternalCurrencyCreate(mclsSettings.ContentShortID, iLesson.ID.Value, iLesson.InternalCurrencyPrice.Value,
                        mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.InternalCurrencyVersion.GetValueOrDefault(), PurchaseFunctionalityTypesEnum.LessonDataOpen,
                        out lblnResult, out lstrErrorMessage, out llngNotEnoughInternalCurrency, out llstExceptions);
                    CPurchaseLogic.Current.SyncPurchasesSync();

                    // The callback returns early when the page is no longer active. In that case
                    // OnNavigatedFrom has already switched the indicator off.
                    CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                    {
                        if (!mblnIsActive)
                            return;

                        mclsActivityIndicator.IsActiveSet(false);

                        // Saves the settings changed by the purchase before any message is shown.
                        CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                        if (lstrErrorMessage != null)
                        {
                            // The not-enough-currency case is recognised by comparing the message
                            // text to the constant, and it turns into the offer to earn currency.
                            // Any other error message is shown as an error box.
                            if (lstrErrorMessage == CConstManager.Common.MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH)
                                LessonBuyMessageBoxShow(iLesson);
                            else
                                CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION, lstrErrorMessage,
                                    MessageBoxTypesEnum.Error, null);
                        }

                        // The data is rebuilt whatever the outcome, so lesson states and the
                        // currency total show the result of the sync.
                        ControlsDataRefresh();
                        if (mclsSize != null)
                            InternalResize(mclsSize.Value, true);
                    }
                    );
                }
                );
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Subscribes to the purchase and ad events for as long as the page is shown.
        /// OnNavigatedFrom removes the same five handlers, and the two must stay paired, or a
        /// handler would run once per extra subscription.
        /// </summary>
        public override void OnNavigatedTo(Object iUserData)
        {
            try
            {
                CPurchaseLogic.Current.OnPurchasesChange += PurchaseLogic_OnPurchasesChange;
                CAdManager.OnAdVideoRewardedEvent += AdManager_OnAdVideoRewardedEvent;
                CAdManager.OnFullScreenAdClosed += AdManager_OnFullScreenAdClosed;
                CAdManager.OnFullScreenAdLoadedEvent += AdManager_OnFullScreenAdLoadedEvent;
                CAdManager.OnFullScreenAdFailedToLoadEvent += AdManager_OnFullScreenAdFailedToLoadEvent;

                // Requests the rewarded video again on every visit, since the purchases may have
                // changed while another page was shown.
                RewardedVideoReload();

                ControlsDataRefresh();
                // Cleared after the refresh so that the next Resize always lays out the rebuilt
                // controls, even at the previous size.
                mclsSize = null;
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        public override void OnNavigatedFrom(Object iUserData)
        {
            try
            {
                CPurchaseLogic.Current.OnPurchasesChange -= PurchaseLogic_OnPurchasesChange;
                CAdManager.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;
                CAdManager.OnFullScreenAdClosed -= AdManager_OnFullScreenAdClosed;
                CAdManager.OnFullScreenAdLoadedEvent -= AdManager_OnFullScreenAdLoadedEvent;
                CAdManager.OnFullScreenAdFailedToLoadEvent -= AdManager_OnFullScreenAdFailedToLoadEvent;

                // Hides any purchase indicator left active when leaving mid-purchase.
                mclsActivityIndicator.IsActiveSet(false);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        /// <summary>
        /// Lays out only when the size changed since the last call. It passes false for the layout
        /// update, while the event-driven refreshes pass true.
        /// </summary>
        public override void Resize(Double iWidth, Double iHeight)
        {
            try
            {
                SSize lclsSize = new SSize(iWidth, iHeight);
                if (mclsSize == null || mclsSize.Value != lclsSize)
                {
                    mclsSize = lclsSize;
                    InternalResize(mclsSize.Value, false);
                }
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(this, e);
            }
        }

        /// <summary>
        /// Lays out all children. The width and height are first raised to the minimums. The
        /// background covers the whole area, and the header controls share a top band. The rest is
        /// height-capped and centered, the buy control is placed, and the navigator fills what
        /// remains.
        /// </summary>
        private void InternalResize(SSize iSize, Boolean iWithLayoutUpdate)
        {
            try
            {
                Double ldblX = 0;
                Double ldblY = 0;
                Double ldblContentX = 0;

                SOffsets lclsOffsets = mclsSkinManager.OffsetsGet();

                Double ldblMinWidth = InternalMinWidthGet(lclsOffsets);
                Double ldblMinHeight = InternalMinHeightGet(iSize.Width, lclsOffsets);

                // Sizes below the minimum are raised to it, so the page can extend beyond iSize.
                // The activity indicator still uses the raw iSize.
                Double ldblWidth = Math.Max(iSize.Width, ldblMinWidth);
                Double ldblHeight = Math.Max(iSize.Height, ldblMinHeight);

                ldblHeight -= ldblY;

                SRect lclsRect = CPolyglotCommonLogic.ControlPositionGet(0, 0, ldblWidth, ldblHeight - ldblY, lclsOffsets.BackgroundOffsets, mclsBackground);
                mclsBackground.SizeAndPositionSet(lclsRect);
                mclsBackground.Resize(lclsRect.Width, lclsRect.Height);

                // The content column is capped at MaxContentWidth and centered. A width of 1000
                // with a maximum of 700 gives a 700-wide column at x = floor(300 / 2) = 150. Only
                // ApplicationPay mode narrows the headers and navigator to this column. Other
                // modes keep the full width from x = 0.
                Double ldblContentWidth = Math.Min(ldblWidth, lclsOffsets.MaxContentWidth ?? ldblWidth);
                Double ldblContentCoordinateX = Math.Floor((ldblWidth - ldblContentWidth) / 2);
                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.ApplicationPay)
                { 
                    ldblWidth = ldblContentWidth;
                    ldblContentX = ldblContentCoordinateX;
                }
                else
                    ldblContentX = ldblX;

                SRect lclsPageCaptionRect = new SRect();

                if (mclsPageCaption != null)
                {
                    lclsPageCaptionRect = CPolyglotCommonLogic.ControlPositionGet(ldblContentX, ldblY, ldblWidth, ldblHeight - ldblY, lclsOffsets.PageCaptionOffsets, mclsPageCaption);
                    mclsPageCaption.SizeAndPositionSet(lclsPageCaptionRect);
                    mclsPageCaption.Resize(lclsPageCaptionRect.Width, lclsPageCaptionRect.Height);
                }

                SRect lclsLeftToolbarRect = CPolyglotCommonLogic.ControlPositionGet(ldblContentX, ldblY, ldblWidth, ldblHeight - ldblY, lclsOffsets.LeftToolbarOffsets, mclsLeftToolbar);
                mclsLeftToolbar.SizeAndPositionSet(lclsLeftToolbarRect);
                mclsLeftToolbar.Resize(lclsLeftToolbarRect.Width, lclsLeftToolbarRect.Height);

                SRect lclsCenterToolbarRect = new SRect();
                if (mclsCenterToolbar != null)
                {
                    lclsCenterToolbarRect = CPolyglotCommonLogic.ControlPositionGet(ldblContentX, ldblY, ldblWidth, ldblHeight - ldblY, lclsOffsets.CenterToolbarOffsets, mclsCenterToolbar);
                    mclsCenterToolbar.SizeAndPositionSet(lclsCenterToolbarRect);
                    mclsCenterToolbar.Resize(lclsCenterToolbarRect.Width, lclsCenterToolbarRect.Height);
                }

                SRect lclsRightToolbarRect = new SRect();
                if (mclsRightToolbar != null)
                {
                    lclsRightToolbarRect = CPolyglotCommonLogic.ControlPositionGet(ldblContentX, ldblY, ldblWidth, ldblHeight - ldblY, lclsOffsets.RightToolbarOffsets, mclsRightToolbar);
                    mclsRightToolbar.SizeAndPositionSet(lclsRightToolbarRect);
                    mclsRightToolbar.Resize(lclsRightToolbarRect.Width, lclsRightToolbarRect.Height);
                }

                // The content starts below the lowest of the caption and toolbar rectangles, which
                // are all placed from the same top y.
                ldblY = Math.Max(lclsPageCaptionRect.Bottom, Math.Max(lclsLeftToolbarRect.Bottom, Math.Max(lclsCenterToolbarRect.Bottom, lclsRightToolbarRect.Bottom)));
                // The remaining height is capped at MaxContentHeight and centered. A height of 900
                // with the headers ending at 100 and a maximum of 600 gives 600 of content, y =
                // 100 + floor(200 / 2) = 200, and a bottom of 800.
                Double ldblContentHeight = Math.Min(ldblHeight - ldblY, lclsOffsets.MaxContentHeight ?? (ldblHeight - ldblY));
                ldblY += Math.Floor((ldblHeight - ldblY - ldblContentHeight) / 2);
                ldblHeight = ldblY + ldblContentHeight;

                if (mclsBuyControl != null && mclsBuyControl.Visible)
                {
                    lclsRect = CPolyglotCommonLogic.ControlPositionGet(ldblContentX, ldblY, ldblWidth, ldblHeight - ldblY, lclsOffsets.BuyControlOffsets, mclsBuyControl);
                    mclsBuyControl.SizeAndPositionSet(lclsRect);
                    mclsBuyControl.Resize(lclsRect.Width, lclsRect.Height);
                    // The navigator's space loses the buy control's height plus its top and bottom
                    // offsets. A 60-high control with offsets 10 and 10 takes 80 from the
                    // navigator.
                    ldblHeight -= (lclsRect.Height + (lclsOffsets.BuyControlOffsets.Offsets.Bottom ?? 0) + (lclsOffsets.BuyControlOffsets.Offsets.Top ?? 0));
                }

                lclsRect = CPolyglotCommonLogic.ControlPositionGet(ldblContentX, ldblY, ldblWidth, ldblHeight - ldblY, lclsOffsets.NavigatorOffsets, mclsNavigator);
                // The navigator's rectangle grows by the scrollbar width after positioning, so the
                // scrollbar does not eat into the computed content width.
                lclsRect.Width += lclsOffsets.ScrollbarWidth;
                mclsNavigator.SizeAndPositionSet(lclsRect);
                mclsNavigator.Resize(lclsRect.Width, lclsRect.Height);
                ldblY = lclsRect.Bottom;

                lclsRect = new SRect(0, 0, iSize.Width, iSize.Height);
                mclsActivityIndicator.SizeAndPositionSet(lclsRect);
                mclsActivityIndicator.Resize(lclsRect.Width, lclsRect.Height);

                if (iWithLayoutUpdate)
                    LayoutUpdate();
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// The minimum height is the tallest of the caption and the three toolbars, since they
        /// share the top band, plus the navigator and the visible buy control, and at least the
        /// background's minimum. For example, caption 60 and toolbars 48 give 60, and adding
        /// navigator 300 and buy control 80 gives 440. Against a background minimum of 400, the
        /// result is 440.
        /// </summary>
        private Double InternalMinHeightGet(Double iWidth, SOffsets iOffsets)
        {
            Double ldblResult = 0;
            try
            {
                Double ldblBackgroundHeight = mclsBackground.MinHeightGet(iWidth);

                Double ldblPageCaptionHeight = 0;
                if (mclsPageCaption != null)
                    ldblPageCaptionHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);

                Double ldblLeftToolbarHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);

                Double ldblCenterToolbarHeight = 0;
                if (mclsCenterToolbar != null)
                    ldblCenterToolbarHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsCenterToolbar.MinHeightGet(iWidth), iOffsets.CenterToolbarOffsets);

                Double ldblRightToolbarHeight = 0;
                if (mclsRightToolbar != null)
                    ldblRightToolbarHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsRightToolbar.MinHeightGet(iWidth), iOffsets.RightToolbarOffsets);

                Double ldblNavigatorHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsNavigator.MinHeightGet(iWidth), iOffsets.NavigatorOffsets);

                Double ldblBuyControlHeight = 0;
                if (mclsBuyControl != null && mclsBuyControl.Visible)
                    ldblBuyControlHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsBuyControl.MinHeightGet(iWidth), iOffsets.BuyControlOffsets);

                ldblResult = Math.Max(ldblPageCaptionHeight, Math.Max(ldblLeftToolbarHeight, Math.Max(ldblCenterToolbarHeight, ldblRightToolbarHeight)));
                ldblResult += ldblNavigatorHeight + ldblBuyControlHeight;
                ldblResult = Math.Max(ldblResult, ldblBackgroundHeight);
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }

            return ldblResult;
        }

        /// <summary>
        /// The minimum width is the largest of the background, the caption, the three toolbars side
        /// by side, the navigator and the visible buy control. Toolbars of 100, 200 and 100 need
        /// 400 together. Each width includes its offsets through ControlMinWidthGet.
        /// </summary>
        private Double InternalMinWidthGet(SOffsets iOffsets)
        {
            Double ldblResult = 0;
            try
            {
                Double ldblBackgroundWidth = mclsBackground.MinWidthGet();

                Double ldblPageCaptionWidth = 0;
                if (mclsPageCaption != null)
                    ldblPageCaptionWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);

                Double ldblLeftToolbarWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);

                Double ldblCenterToolbarWidth = 0;
                if (mclsCenterToolbar != null)
                    ldblCenterToolbarWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsCenterToolbar.MinWidthGet(), iOffsets.CenterToolbarOffsets);

                Double ldblRightToolbarWidth = 0;
                if (mclsRightToolbar != null)
                    ldblRightToolbarWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsRightToolbar.MinWidthGet(), iOffsets.RightToolbarOffsets);

                Double ldblNavigatorWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsNavigator.MinWidthGet(), iOffsets.NavigatorOffsets);

                Double ldblBuyControlWidth = 0;
                if (mclsBuyControl != null && mclsBuyControl.Visible)
                    ldblBuyControlWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsBuyControl.MinWidthGet(), iOffsets.BuyControlOffsets);

                ldblResult = Math.Max(ldblResult, ldblBackgroundWidth);
                ldblResult = Math.Max(ldblResult, ldblPageCaptionWidth);
                ldblResult = Math.Max(ldblResult, ldblLeftToolbarWidth + ldblCenterToolbarWidth + ldblRightToolbarWidth);
                ldblResult = Math.Max(ldblResult, ldblNavigatorWidth);
                ldblResult = Math.Max(ldblResult, ldblBuyControlWidth);
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }

            return ldblResult;
        }

        /// <summary>
        /// Rebuilds all control data from a single check of whole-course lesson access, and no
        /// layout is done here. The caption's condition is the exact complement of the center
        /// toolbar's and buy control's. In ApplicationPay mode without a full purchase, the toolbar
        /// and buy control show instead of the caption. Otherwise only the caption shows.
        /// </summary>
        private void ControlsDataRefresh()
        {
            try
            {
                SFunctionalityTypeCheckResult lclsAllLessonsFunctionalityTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.LessonData, mclsSettings.ContentShortID, null, false);

                if (mclsPageCaption != null)
                {
                    mclsPageCaption.CaptionSet(mclsSettings.ApplicationData.ApplicationCaption);
                    // The course counts as fully bought only when it is available and not merely
                    // available by viewing ads.
                    if (CPolyglotCommonLogic.AdModeGet() != AdModesEnum.ApplicationPay || (lclsAllLessonsFunctionalityTypeCheckResult.Available && !lclsAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable))
                        mclsPageCaption.Visible = true;
                    else
                        mclsPageCaption.Visible = false;
                }

                LeftToolbarRefresh();
                if (mclsCenterToolbar != null)
                    CenterToolbarRefresh(lclsAllLessonsFunctionalityTypeCheckResult);
                    
                if (mclsRightToolbar != null)
                    RightToolbarRefresh();

                NavigatorRefresh(lclsAllLessonsFunctionalityTypeCheckResult);

                if (mclsBuyControl != null)
                    BuyControlRefresh(lclsAllLessonsFunctionalityTypeCheckResult);
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Sets the buy control's caption and shows the control only in ApplicationPay mode when
        /// the course is not fully bought. A visibility change affects the minimum sizes and the
        /// navigator height on the next layout.
        /// </summary>
        private void BuyControlRefresh(SFunctionalityTypeCheckResult iAllLessonsFunctionalityTypeCheckResult)
        {
            try
            {
                mclsBuyControl.CaptionSet(CConstManager.MainPage.BUY_CONTROL_CAPTION);

                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.ApplicationPay && (!iAllLessonsFunctionalityTypeCheckResult.Available || iAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable))
                    mclsBuyControl.Visible = true;
                else
                    mclsBuyControl.Visible = false;
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Builds the center toolbar from scratch on each refresh. When the toolbar is hidden, an
        /// empty button set is still applied, which clears the previous buttons.
        /// </summary>
        private void CenterToolbarRefresh(SFunctionalityTypeCheckResult iAllLessonsFunctionalityTypeCheckResult)
        {
            try
            {
                SPageCaptionToolbarSkinSettings lclsSettings = new SPageCaptionToolbarSkinSettings();

                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.ApplicationPay && (!iAllLessonsFunctionalityTypeCheckResult.Available || iAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable))
                { 
                    // One currency total is read and reused by all buttons, so the buttons agree
                    // with each other within a single refresh.
                    Int64 llngTotalCurrency = CPolyglotCommonLogic.TotalCurrencyGet(mclsSettings.ApplicationData);

                    SPageCaptionToolbarButtonSkinSettings lclsNotOpenedButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    lclsNotOpenedButtonSettings.Position = lclsSettings.Buttons.Count;
                    lclsNotOpenedButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.AvailableLessonListButton;
                    // Disabled in list mode, because the page is already the available-lessons
                    // list. On the main list, the common logic decides from the currency total.
                    lclsNotOpenedButtonSettings.IsDisabled = (!mclsSettings.OnlyAvailableLessons ? CPolyglotCommonLogic.LockOpenedIsDisabledGet(mclsSettings.ApplicationData, mclsSettings.ContentShortID, llngTotalCurrency) : true);
                    lclsSettings.Buttons.Add(lclsNotOpenedButtonSettings);

                    SPageCaptionToolbarButtonSkinSettings lclsRewardVideoButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    // Positions come from the running button count, so the four buttons get 0 to 3
                    // in the order they are added here.
                    lclsRewardVideoButtonSettings.Position = lclsSettings.Buttons.Count;
                    lclsRewardVideoButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.RewardVideoButton;
                    lclsRewardVideoButtonSettings.IsDisabled = CPolyglotCommonLogic.RewardVideoIsDisabledGet(mclsSettings.ApplicationData, mclsSettings.ContentShortID, llngTotalCurrency);
                    lclsRewardVideoButtonSettings.HasText = true;
                    // The reward button shows the reward price in kilo format.
                    lclsRewardVideoButtonSettings.Text = CPolyglotCommonLogic.KiloFormat(CPolyglotCommonLogic.RewardVideoPriceGet(mclsSettings.ApplicationData));
                    lclsSettings.Buttons.Add(lclsRewardVideoButtonSettings);

                    SPageCaptionToolbarButtonSkinSettings lclsTotalCurrencyButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    lclsTotalCurrencyButtonSettings.Position = lclsSettings.Buttons.Count;
                    // This button only displays the currency total. Toolbar_OnButtonClick has no
                    // branch for its type.
                    lclsTotalCurrencyButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.InformationButton;
                    lclsTotalCurrencyButtonSettings.HasText = true;
                    lclsTotalCurrencyButtonSettings.Text = CPolyglotCommonLogic.KiloFormat(llngTotalCurrency);
                    lclsSettings.Buttons.Add(lclsTotalCurrencyButtonSettings);

                    SPageCaptionToolbarButtonSkinSettings lclsManualButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    lclsManualButtonSettings.Position = lclsSettings.Buttons.Count;
                    lclsManualButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.ManualButton;
                    // The manual button is always added disabled.
                    lclsManualButtonSettings.IsDisabled = true;
                    lclsSettings.Buttons.Add(lclsManualButtonSettings);

                    mclsCenterToolbar.Visible = true;
                }
                else
                    mclsCenterToolbar.Visible = false;

                mclsCenterToolbar.SettingsApply(lclsSettings);
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Shows a settings button only in ApplicationPay mode. In other modes, an empty set is
        /// applied so the toolbar shows no buttons.
        /// </summary>
        private void RightToolbarRefresh()
        {
            try
            {
                if (mclsRightToolbar != null)
                {
                    SPageCaptionToolbarSkinSettings lclsSettings = new SPageCaptionToolbarSkinSettings();

                    if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.ApplicationPay)
                    {
                        SPageCaptionToolbarButtonSkinSettings lclsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                        lclsButtonSettings.Position = lclsSettings.Buttons.Count;
                        lclsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Settings;
                        lclsSettings.Buttons.Add(lclsButtonSettings);
                    }

                    mclsRightToolbar.SettingsApply(lclsSettings);
                }
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Rebuilds the left toolbar's single button. Back is used outside ApplicationPay mode and
        /// in list mode. Otherwise an account button is chosen: authentication when the user has
        /// never authenticated, the message variant when there are unread messages, and the plain
        /// logged-in button otherwise.
        /// </summary>
        private void LeftToolbarRefresh()
        {
            try
            {
                SPageCaptionToolbarSkinSettings lclsSettings = new SPageCaptionToolbarSkinSettings();

                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.ApplicationPay)
                {
                    if (mclsSettings.OnlyAvailableLessons)
                    {
                        SPageCaptionToolbarButtonSkinSettings lclsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                        lclsButtonSettings.Position = lclsSettings.Buttons.Count;
                        lclsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Back;
                        lclsSettings.Buttons.Add(lclsButtonSettings);
                    }
                    else
                    {
                        SPageCaptionToolbarButtonSkinSettings lclsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                        lclsButtonSettings.Position = lclsSettings.Buttons.Count;
                        if (mclsSettings.ApplicationData.CurrentUser.LastAuthentication == null)
                            lclsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.AuthenticationButton;
                        else if (CPolyglotCommonLogic.UnreadMessagesCheck(mclsSettings.ApplicationData))
                            lclsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.LogginedUserWithMessageButton;
                        else
                            lclsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.LogginedUserButton;
                        lclsSettings.Buttons.Add(lclsButtonSettings);
                    }
                }
                else
                {
                    SPageCaptionToolbarButtonSkinSettings lclsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    lclsButtonSettings.Position = lclsSettings.Buttons.Count;
                    lclsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Back;
                    lclsSettings.Buttons.Add(lclsButtonSettings);
                }

                mclsLeftToolbar.SettingsApply(lclsSettings);
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Rebuilds the navigator. Lessons are sorted by Position, each gets a state from
        /// LessonStateGet, and grade, price and progress are attached. In list mode only lessons
        /// with the LockedForInternalCurrency state are kept. For some application types the exam
        /// item is added last, and each lesson item is mapped back to its lesson for click
        /// handling.
        /// </summary>
        private void NavigatorRefresh(SFunctionalityTypeCheckResult iAllLessonsFunctionalityTypeCheckResult)
        {
            try
            {
                mdicLessonByNavigatorItemData.Clear();

                List<SLessonMainPageData> llstLessons = new List<SLessonMainPageData>(mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.LessonMainPageData.Values);
                // Sorting a copy leaves the shared dictionary untouched. Equal positions may end
                // up in any relative order.
                llstLessons.Sort((iFirstValue, iSecondValue) => iFirstValue.Position.CompareTo(iSecondValue.Position));
                Boolean llgnRequiredLessonsFinished = true;

                mclsLessonListData = new SNavigatorSkinData();

                for (Int32 i = 0; i <= llstLessons.Count - 1; i++)
                {
                    SLessonMainPageData lclsLesson = llstLessons[i];
                    NavigatorItemStatesEnum lenmLessonState = LessonStateGet(lclsLesson, iAllLessonsFunctionalityTypeCheckResult.Available);
                    if (!mclsSettings.OnlyAvailableLessons || lenmLessonState == NavigatorItemStatesEnum.LockedForInternalCurrency)
                    {
                        SNavigatorSkinItemData lclsNavigatorItem = new SNavigatorSkinItemData();
                        // The position is the index in the full sorted list, even in list mode. If
                        // only the lessons at indices 2 and 4 are affordable, their items get
                        // positions 2 and 4.
                        lclsNavigatorItem.Position = i;
                        lclsNavigatorItem.Type = NavigatorItemTypesEnum.Lesson;

                        SLessonSkinData lclsLessonSkinData = new SLessonSkinData();
                        lclsNavigatorItem.CustomSkinItemData = lclsLessonSkinData;

                        lclsLessonSkinData.Number = lclsLesson.Number.Value;
                        lclsLessonSkinData.Caption = lclsLesson.Description;
                        lclsLessonSkinData.Type = lclsNavigatorItem.Type;

                        lclsLessonSkinData.LessonState = lenmLessonState;

                        // Statistics exist only when the user has lesson data. Otherwise null is
                        // passed on, and no grade is set unless the helper returns a round for it.
                        SRTUserLessonStatisticsAggregation lclsLessonGradeAggregatedStatistics = null;
                        SUserLessonData lclsLessonData;
                        if (mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons.TryGetValue(lclsLesson.ID, out lclsLessonData))
                            lclsLessonGradeAggregatedStatistics = CPolyglotCommonLogic.LessonStatisticsAggregate(lclsLessonData);

                        SRTUserLessonRoundStatistics lclsLessonGradeStatistics = CPolyglotCommonLogic.GradeEffectiveStatisticsRoundGet(lclsLessonGradeAggregatedStatistics, false);
                        if (lclsLessonGradeStatistics != null)
                        {
                            lclsLessonSkinData.Grade = CPolyglotCommonLogic.LessonGradeGet(lclsLessonGradeStatistics.TasksCount, lclsLessonGradeStatistics.GrammaticErrorsCount, lclsLessonGradeStatistics.WordErrorsCount);
                            lclsLessonSkinData.IndicatorCaption = CPolyglotCommonLogic.LessonGradeGet2(lclsLessonGradeStatistics.TasksCount, lclsLessonGradeStatistics.GrammaticErrorsCount, lclsLessonGradeStatistics.WordErrorsCount);
                        }

                        // A locked lesson with a positive price shows its price as the indicator
                        // caption, replacing any grade caption set just before. A price of 1500 is
                        // shown through KiloFormat.
                        if (lclsLessonSkinData.LessonState == NavigatorItemStatesEnum.Locked || lclsLessonSkinData.LessonState == NavigatorItemStatesEnum.LockedForInternalCurrency)
                        {
                            if (lclsLesson.InternalCurrencyPrice != null && lclsLesson.InternalCurrencyPrice > 0)
                                lclsLessonSkinData.IndicatorCaption = CPolyglotCommonLogic.KiloFormat(lclsLesson.InternalCurrencyPrice.Value);
                        }

                        // Progress comes from the current rate of the last unfinished round when
                        // it has one. If there is only a finished round, progress is 1. With no
                        // statistics, the default is kept.
                        if (lclsLessonGradeAggregatedStatistics != null)
                        {
                            if (lclsLessonGradeAggregatedStatistics.LastNotFinishedRound != null)
                            { 
                                if (lclsLessonGradeAggregatedStatistics.LastNotFinishedRound.CurrentRate != null)
                                    lclsLessonSkinData.Percent = lclsLessonGradeAggregatedStatistics.LastNotFinishedRound.CurrentRate.Value;
                            }
                            else if (lclsLessonGradeAggregatedStatistics.LastFinishedRound != null)
                                lclsLessonSkinData.Percent = 1;
                        }

                        // A read lesson with no progress yet is shown as Opened rather than
                        // InProgress.
                        if (lclsLessonSkinData.Percent == 0 && lclsLessonSkinData.LessonState == NavigatorItemStatesEnum.InProgress)
                            lclsLessonSkinData.LessonState = NavigatorItemStatesEnum.Opened;

                        // Any required lesson that is not Finished locks the exam item below. Only
                        // lessons added to the list are counted, and in list mode the exam item is
                        // not built.
                        if (lclsLesson.IsRequiredForExam && lclsLessonSkinData.LessonState != NavigatorItemStatesEnum.Finished)
                            llgnRequiredLessonsFinished = false;

                        mclsLessonListData.Items.Add(lclsNavigatorItem);
                        mdicLessonByNavigatorItemData.Add(lclsNavigatorItem, lclsLesson);
                    }
                }

                // The exam item appears only for these application types, and never in list mode.
                // Its position is the lesson count, after the last lesson, and it gets no
                // dictionary entry.
                if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.KazakhApplicationVariant || CApplicationInfo.ApplicationType == ApplicationTypesEnum.FirstTrialApplicationVariant ||
                        CApplicationInfo.ApplicationType == ApplicationTypesEnum.FirstFullApplicationVariant || CApplicationInfo.ApplicationType == ApplicationTypesEnum.BelarusianApplicationVariant ||
                        CApplicationInfo.ApplicationType == ApplicationTypesEnum.SecondFullApplicationVariant)
                {
                    if (!mclsSettings.OnlyAvailableLessons)
                    {
                        SNavigatorSkinItemData lclsNavigatorItem = new SNavigatorSkinItemData();
                        lclsNavigatorItem.Position = llstLessons.Count;
                        lclsNavigatorItem.Type = NavigatorItemTypesEnum.Exam;

                        SLessonSkinData lclsLessonSkinData = new SLessonSkinData();
                        lclsNavigatorItem.CustomSkinItemData = lclsLessonSkinData;

                        lclsLessonSkinData.Caption = CConstManager.ExamPage.EXAM_NAME;

                        lclsLessonSkinData.Type = lclsNavigatorItem.Type;
                        lclsLessonSkinData.IsLast = true;

                        SRTUserLessonStatisticsAggregation lclsExamGradeAggregatedStatistics = CPolyglotCommonLogic.ExamStatisticsAggregate(mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID]);
                        SRTUserLessonRoundStatistics lclsExamGradeStatistics = CPolyglotCommonLogic.GradeEffectiveStatisticsRoundGet(lclsExamGradeAggregatedStatistics, true);
                        if (lclsExamGradeStatistics != null)
                        {
                            lclsLessonSkinData.Grade = CPolyglotCommonLogic.ExamGradeGet(lclsExamGradeStatistics.TasksCount, lclsExamGradeStatistics.GrammaticErrorsCount, lclsExamGradeStatistics.WordErrorsCount);
                            lclsLessonSkinData.IndicatorCaption = CPolyglotCommonLogic.LessonGradeGet2(lclsExamGradeStatistics.TasksCount, lclsExamGradeStatistics.GrammaticErrorsCount, lclsExamGradeStatistics.WordErrorsCount);
                        }
                        else
                            lclsLessonSkinData.LessonState = NavigatorItemStatesEnum.Opened;

                        // The exam's final state comes from the user's exam data when every
                        // required lesson is finished, and is Locked otherwise.
                        if (llgnRequiredLessonsFinished)
                            lclsLessonSkinData.LessonState = CPolyglotCommonLogic.ExamStateGet(mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams);
                        else
                            lclsLessonSkinData.LessonState = NavigatorItemStatesEnum.Locked;

                        // Exam progress follows the same rule as the lessons: the current rate of
                        // an unfinished round, 1 after a finished one.
                        if (lclsExamGradeAggregatedStatistics != null)
                        {
                            if (lclsExamGradeAggregatedStatistics.LastNotFinishedRound != null)
                            {
                                if (lclsExamGradeAggregatedStatistics.LastNotFinishedRound.CurrentRate != null)
                                    lclsLessonSkinData.Percent = lclsExamGradeAggregatedStatistics.LastNotFinishedRound.CurrentRate.Value;
                            }
                            else if (lclsExamGradeAggregatedStatistics.LastFinishedRound != null)
                                lclsLessonSkinData.Percent = 1;
                        }

                        mclsLessonListData.Items.Add(lclsNavigatorItem);
                    }
                }

                mclsNavigator.DataRefresh(mclsLessonListData);
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Stops any pending retry, then asks the ad manager for the rewarded video. It does so
        /// only when the manager is initialized, the course is not fully bought, the mode is
        /// ApplicationPay, and the ad unit has not been added yet, so repeated calls do not add
        /// duplicates.
        /// </summary>
        private void RewardedVideoReload()
        {
            try
            {
                mclsReloadTimer.Stop();

                SFunctionalityTypeCheckResult lclsAllLessonsFunctionalityTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.LessonData, mclsSettings.ContentShortID, null, false);
                AdModesEnum lenmAdMode = CPolyglotCommonLogic.AdModeGet();

                if (CAdManager.IsInitialized())
                {
                    if (!lclsAllLessonsFunctionalityTypeCheckResult.Available || lclsAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable)
                    {
                        if (lenmAdMode == AdModesEnum.ApplicationPay && !CAdManager.FullScreenAdExist(CPolyglotConst.REWARD_VIDEO_ADUNITID))
                            CAdManager.FullScreenAdAdd(CPolyglotConst.REWARD_VIDEO_ADUNITID, true);
                    }

                }
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Works out a lesson's state in order of precedence. The lesson is Opened when the whole
        /// course is available, when it falls within the trial lesson count, or when it was bought
        /// on its own. Otherwise, in ApplicationPay mode, it is LockedForInternalCurrency when the
        /// currency total covers the price: a price of 300 with 450 held qualifies, 200 held does
        /// not. Failing all of these, it is Locked. An Opened lesson is then refined by the user's
        /// progress. If an exception occurs, the enum's zero value is returned.
        /// </summary>
        private NavigatorItemStatesEnum LessonStateGet(SLessonMainPageData iLessonData, Boolean iAllLessonsAvailable)
        {
            NavigatorItemStatesEnum lenmLessonState = 0;
            try
            {
                NavigatorItemStatesEnum? lenmBLessonState = null;
                if (iAllLessonsAvailable)
                    lenmBLessonState = NavigatorItemStatesEnum.Opened;
                else if (iLessonData.Position <= CPolyglotConst.TRIALVERSION_LESSONSCOUNT)
                    lenmBLessonState = NavigatorItemStatesEnum.Opened;
                else if (CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.LessonDataOpen, mclsSettings.ContentShortID, iLessonData.ID.Value, false).Available)
                    lenmBLessonState = NavigatorItemStatesEnum.Opened;

                // A lesson with no price can never become LockedForInternalCurrency.
                if (lenmBLessonState == null && CPolyglotCommonLogic.AdModeGet() == AdModesEnum.ApplicationPay)
                {
                    if (iLessonData.InternalCurrencyPrice != null && CPolyglotCommonLogic.TotalCurrencyGet(mclsSettings.ApplicationData) >= iLessonData.InternalCurrencyPrice.Value)
                        lenmBLessonState = NavigatorItemStatesEnum.LockedForInternalCurrency;
                }

                if (lenmBLessonState == null)
                    lenmBLessonState = NavigatorItemStatesEnum.Locked;

                if (lenmBLessonState == NavigatorItemStatesEnum.Opened)
                {
                    SUserLessonData lclsUserLesson = null;
                    // The user's stored progress turns Opened into Finished, or into InProgress
                    // for a lesson already read. Lessons without user data stay Opened.
                    if (mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons.TryGetValue(iLessonData.ID, out lclsUserLesson))
                    {
                        if (lclsUserLesson.LessonState == LessonStatesEnum.Finished)
                            lenmBLessonState = NavigatorItemStatesEnum.Finished;
                        else if (lclsUserLesson.LessonState == LessonStatesEnum.Read)
                            lenmBLessonState = NavigatorItemStatesEnum.InProgress;
                    }
                }

                lenmLessonState = (NavigatorItemStatesEnum)lenmBLessonState;
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }

            return lenmLessonState;
        }

        /// <summary>
        /// Saves the settings, prepares the lesson data, and then builds the lesson page settings,
        /// which read the lesson from the content by its ID, before navigating.
        /// </summary>
        private void LessonPageShow(SGuid iLessonID)
        {
            try
            {
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                CSettingsLogic.Current.LessonDataPrepare(mclsSettings.ApplicationData, mclsSettings.ContentShortID, iLessonID.Value);

                SLessonPageSettings lclsSettings = LessonPageSettingsGet(iLessonID);
                SDynamicReference lclsReference = new SDynamicReference("PGLessonPage1", "PGLessonPage1.UCLessonPage", lclsSettings);
                Callbacks.Navigate(lclsReference, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Opens the question page in exam mode after saving the settings. ExamPageShow loads the
        /// exam data before calling it.
        /// </summary>
        private void ExamQuestionsPageShow()
        {
            try
            {
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                SQuestionPageSettings lclsSettings = ExamQuestionPageSettingsGet();
                SDynamicReference lclsReference = new SDynamicReference("PGQuestionPage1", "PGQuestionPage1.UCQuestionPage", lclsSettings);
                Callbacks.Navigate(lclsReference, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Builds the question page settings for the exam: tasks are not repeated after an error,
        /// the content comes from the exam data, and IsExam is set. It returns null if building
        /// fails.
        /// </summary>
        private SQuestionPageSettings ExamQuestionPageSettingsGet()
        {
            SQuestionPageSettings lclsResult = null;
            try
            {
                lclsResult = new SQuestionPageSettings();
                lclsResult.ApplicationData = mclsSettings.ApplicationData;
                lclsResult.ContentShortID = mclsSettings.ContentShortID;
                lclsResult.MainStoreProductList = mclsSettings.MainStoreProductList;
                lclsResult.SkinManager = mclsSkinManager.QuestionPageSkinGet();
                lclsResult.RepeatTaskAfterError = false;
                lclsResult.ContentData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ExamContentData;
                lclsResult.IsExam = true;
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
            return lclsResult;
        }

        /// <summary>
        /// Saves the settings, then chooses the exam route by application type. The listed types
        /// load the exam data and use the question page, and all other types use the separate exam
        /// page. This list differs from the one that creates the exam item, so
        /// SecondFullApplicationVariant shows the item but opens the exam page class.
        /// </summary>
        private void ExamPageShow()
        {
            try
            {
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.BelarusianApplicationVariant || CApplicationInfo.ApplicationType == ApplicationTypesEnum.FirstFullApplicationVariant ||
                    CApplicationInfo.ApplicationType == ApplicationTypesEnum.KazakhApplicationVariant || CApplicationInfo.ApplicationType == ApplicationTypesEnum.Project ||
                        CApplicationInfo.ApplicationType == ApplicationTypesEnum.FirstTrialApplicationVariant)
                {
                    CSettingsLogic.Current.ContentLessonsExamsDataLoad(mclsSettings.ApplicationData, mclsSettings.ContentShortID);
                    ExamQuestionsPageShow();
                }
                else
                {
                    SExamPageSettings lclsSettings = ExamPageSettingsGet();
                    SDynamicReference lclsReference = new SDynamicReference("PGExamPage1", "PGExamPage1.UCExamPage", lclsSettings);
                    Callbacks.Navigate(lclsReference, true);
                }
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        private SExamPageSettings ExamPageSettingsGet()
        {
            SExamPageSettings lclsResult = null;
            try
            {
                lclsResult = new SExamPageSettings();
                lclsResult.SkinManager = mclsSkinManager.ExamPageSkinGet();
                lclsResult.ApplicationData = mclsSettings.ApplicationData;
                lclsResult.ContentShortID = mclsSettings.ContentShortID;
                lclsResult.MainStoreProductList = mclsSettings.MainStoreProductList;
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
            return lclsResult;
        }

        /// <summary>
        /// Offers every product in the main store list in its list position. The skin is chosen by
        /// the number of products. The user's choice comes back through AfterNavigatedTo as an
        /// SPurchasePageResult.
        /// </summary>
        private void PurchasePageShow()
        {
            try
            {
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                SPurchasePageSettings lclsSettings = new SPurchasePageSettings();
                lclsSettings.ApplicationData = mclsSettings.ApplicationData;
                lclsSettings.LicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();

                foreach (SClientStoreProductsListItemData lclsItem in mclsSettings.MainStoreProductList.Items)
                {
                    SPurchaseOption lclsOption = new SPurchaseOption();
                    lclsOption.ProductID = lclsItem.ProductData.StoreProductID;
                    lclsOption.ShortCaption = lclsItem.ProductData.Caption;
                    lclsOption.Title = lclsItem.ProductData.StoreProductTitle;
                    lclsOption.Description = lclsItem.ProductData.StoreProductDescription;
                    lclsOption.OrderIndex = lclsItem.Position;
                    lclsSettings.ProductsToPurchase.Add(lclsOption);
                }

                lclsSettings.SkinManager = mclsSkinManager.PurchasePageSkinGet(lclsSettings.ProductsToPurchase.Count);

                SDynamicReference lclsReference = new SDynamicReference("PGPurchasePage1", "PGPurchasePage1.UCPurchasePage", lclsSettings);
                Callbacks.Navigate(lclsReference, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Opens the settings page after saving the settings, passing the current user, the
        /// application data and the store product list.
        /// </summary>
        private void SettingsPageShow()
        {
            try
            {
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                SSettingsPageSettings lclsSettings = new SSettingsPageSettings();

                lclsSettings.UserData = mclsSettings.ApplicationData.CurrentUser;
                lclsSettings.SkinManager = mclsSkinManager.SettingsPageSkinGet();
                lclsSettings.ApplicationData = mclsSettings.ApplicationData;
                lclsSettings.StoreProductList = mclsSettings.MainStoreProductList;

                SDynamicReference lclsReference = new SDynamicReference("PGSettingsPage1", "PGSettingsPage1.UCSettingsPage", lclsSettings);
                Callbacks.Navigate(lclsReference, true);
            }
            catch (Exception e)
            {
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
        }

        /// <summary>
        /// Builds the lesson page settings. The content indexer throws when the lesson is missing,
        /// in which case the exception is handled and null is returned.
        /// </summary>
        private SLessonPageSettings LessonPageSettingsGet(SGuid iLessonID)
        {
            SLessonPageSettings lclsResult = null;
            try
            {
                lclsResult = new SLessonPageSettings();
                lclsResult.SkinManager = mclsSkinManager.LessonPageSkinGet();
                lclsResult.ApplicationData = mclsSettings.ApplicationData;
                lclsResult.ContentShortID = mclsSettings.ContentShortID;
                lclsResult.MainStoreProductList = mclsSettings.MainStoreProductList;
                lclsResult.LessonData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].Lessons[iLessonID];
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithDisable, this, e);
            }
            return lclsResult;
        }

        /// <summary>
        /// Adds the lesson map, the navigator data and the last size to exception reports, so a
        /// failed click or layout can be traced.
        /// </summary>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            List<SExceptionParameter> lclsResults = new List<SExceptionParameter>();
            lclsResults.Add(new SExceptionParameter("mdicLessonByNavigatorItemData", mdicLessonByNavigatorItemData));
            lclsResults.Add(new SExceptionParameter("mclsLessonListData", mclsLessonListData));
            lclsResults.Add(new SExceptionParameter("mclsSize", mclsSize));
            return lclsResults;
        }

        /// <summary>
        /// Receives errors from every child skin, the skin manager and the reload timer, and passes
        /// each one on to the page's non-isolating error handling.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }

        /// <summary>
        /// Disposes the timer first, then the child skins and the skin manager, clearing each
        /// field. Removing the four ad handlers has its own try, so a failure there is handled on
        /// its own.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                CExceptionService.ObjectDispose(mclsReloadTimer);
                mclsReloadTimer = null;

                CExceptionService.ObjectDispose(mclsBackground);
                mclsBackground = null;
                CExceptionService.ObjectDispose(mclsPageCaption);
                mclsPageCaption = null;
                CExceptionService.ObjectDispose(mclsLeftToolbar);
                mclsLeftToolbar = null;
                CExceptionService.ObjectDispose(mclsCenterToolbar);
                mclsCenterToolbar = null;
                CExceptionService.ObjectDispose(mclsRightToolbar);
                mclsRightToolbar = null;
                CExceptionService.ObjectDispose(mclsNavigator);
                mclsNavigator = null;
                CExceptionService.ObjectDispose(mclsBuyControl);
                mclsBuyControl = null;

                CExceptionService.ObjectDispose(mclsActivityIndicator);
                mclsActivityIndicator = null;

                CExceptionService.ObjectDispose(mclsSkinManager);
                mclsSkinManager = null;

                try
                {
                    CAdManager.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;
                    CAdManager.OnFullScreenAdClosed -= AdManager_OnFullScreenAdClosed;
                    CAdManager.OnFullScreenAdLoadedEvent -= AdManager_OnFullScreenAdLoadedEvent;
                    CAdManager.OnFullScreenAdFailedToLoadEvent -= AdManager_OnFullScreenAdFailedToLoadEvent;
                }
                catch (Exception e)
                {
                    CExceptionService.CompositeExceptionHandle(e);
                }
            }
            catch (Exception e)
            {
                CExceptionService.CompositeExceptionHandle(MethodErrorHandleTypesEnum.IsolationWithoutAllDisable, this, e);
            }
        }
    }
}
