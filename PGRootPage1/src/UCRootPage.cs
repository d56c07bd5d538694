/*
 * Builds and runs the application's root page: a background, a caption, two toolbars and a
 * navigator that lists the navigation tree's nodes, with progress shown on content nodes.
 * SettingsApply creates the controls once and wires up their events. OnNavigatedTo, a one-second
 * timer and purchase changes call ControlsDataRefresh, which rebuilds the toolbar buttons, the
 * navigator items and the map from each item to its tree node. Resize, the timer and purchase
 * changes then lay the page out through InternalResize. Navigator and toolbar clicks either open
 * another page through Callbacks.Navigate with a SDynamicReference, or show a message box whose
 * Yes answer starts a content download. The timer keeps running while any node reports download
 * progress, and OnNavigatedFrom stops it.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTimer1;
using PGAuthenticationPageDecl1;
using PGCabinetPage1;
using PGContentDataDecl1;
using PGDictionaryPage3;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;
using PGRootPageDecl1;
using PGSettingsLogic1;
using PGSettingsPage1;
using PGUserDataDecl1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PGRootPage1
{
    /// <summary>
    /// Root page content. It keeps its child controls in fields so that refresh, layout and
    /// disposal can reach them. Its settings object supplies the application data that every
    /// handler reads and updates. SettingsApply must run before any other override that reads
    /// mclsSettings or the controls.
    /// </summary>
    public class UCRootPage :
        //--Предки
        APageContent,
        //--Интерфейсы
        IChildObjectsDisposeMethod
    {
        //---Секция - "Константы" - 1/Begin
        private const int BACKGROUND_ZINDEX = 0;
        /// <summary>
        /// The Z-order places the background at 0, the caption and navigator at 1, and both
        /// toolbars at 2. The toolbars are laid over the full page width, so they are drawn above
        /// the caption where the two overlap.
        /// </summary>
        private const int PAGECAPTION_ZINDEX = 1;
        private const int LEFTTOOLBAR_ZINDEX = 2;
        private const int RIGHTTOOLBAR_ZINDEX = 2;
        private const int NAVIGATOR_ZINDEX = 1;
        /// <summary>
        /// Auto-refresh period in milliseconds, turned into a TimeSpan in SettingsApply. At 1000
        /// the navigator progress is redrawn once a second while a download is running.
        /// </summary>
        private const long AUTOREFRESH_INTERVAL = 1000;
        //---Секция - "Константы" - 1/End
        //---Секция - "Переменные" - 1/Begin
        private Boolean mblnControlsCreated;
        /// <summary>
        /// The last size passed to Resize. OnNavigatedTo resets it to null. While it is null, the
        /// timer and purchase-change handlers skip layout, and the next Resize always lays out,
        /// even at the same dimensions.
        /// </summary>
        private SSize? mclsSize;
        /// <summary>
        /// Settings from the last SettingsApply call. Every handler reads ApplicationData through
        /// this field and writes user records into it.
        /// </summary>
        private SRootPageSettings mclsSettings;
        /// <summary>
        /// Skin manager for the navigation controls. It supplies the navigator, the layout offsets
        /// and the skins handed to the main and purchase pages. It is created once and disposed in
        /// ChildObjectsDispose.
        /// </summary>
        private ASkinManager mclsSkinManager;
        /// <summary>
        /// Background control, sized to the whole page area in InternalResize.
        /// </summary>
        private ABackgroundSkin mclsBackground;
        /// <summary>
        /// Navigator control showing one button per navigation tree node. Its OnClick hands back
        /// one of the items built in NavigatorRefresh.
        /// </summary>
        private ANavigatorSkin2 mclsNavigator;
        /// <summary>
        /// Caption control showing the application caption. The caption is set only when the
        /// controls are first created.
        /// </summary>
        private APageCaptionSkin mclsPageCaption;
        /// <summary>
        /// Left toolbar, which holds the single button returned by
        /// CPolyglotCommonLogic.CabinetToolSettingsGet.
        /// </summary>
        private AToolbarSkin mclsLeftToolbar;
        /// <summary>
        /// Right toolbar, which holds one Settings button. The size and layout code treats it as
        /// width and height zero when the field is null.
        /// </summary>
        private AToolbarSkin mclsRightToolbar;
        /// <summary>
        /// Maps each navigator item back to the navigation tree node it was built from.
        /// NavigatorRefresh replaces it on every call, so only items from the latest refresh can be
        /// found.
        /// </summary>
        private Dictionary<SNavigatorSkinItemData2, SClientNavigationTreeNodeData> mdicNodes;
        /// <summary>
        /// Timer that repeats ControlsDataRefresh and layout while content is loading.
        /// NavigatorRefresh and OnMessageBoxClosed start it; NavigatorRefresh and OnNavigatedFrom
        /// stop it.
        /// </summary>
        private CPortableTimer mclsRefreshTimer;
        /// <summary>
        /// True until the first AfterNavigatedTo, so the application start preparation runs only
        /// once per page instance.
        /// </summary>
        private Boolean mblnFirstNavigate;
        //---Секция - "Переменные" - 1/End

        public UCRootPage()
        {
            // The only setup done at construction is arming the one-time start preparation. The
            // controls wait for SettingsApply, because they need the application data.
            try
            {
                //---
                mblnFirstNavigate = true;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        //////////Пренаследованные методы - Begin/////////
        public override void SettingsApply(Object iSettings)
        {
            // Stores the settings on every call, but builds the controls only on the first call,
            // guarded by mblnControlsCreated. Later calls change only the data that the refresh
            // methods read. Each control follows the same steps: fetch it from CSkinService,
            // subscribe its error event, attach it with ChildAppend, then set its ZIndex. The skin
            // manager is created before the navigator because the navigator is obtained from it.
            try
            {
                //---
                mclsSettings = (SRootPageSettings)iSettings;
                //---
                if (mblnControlsCreated == false)
                {
                    //---
                    if (mclsSkinManager == null)
                    {
                        //---
                        mclsSkinManager = CSkinService.SkinManagerGet<ASkinManager>(ComponentSkinEnum.NavigationControl);
                        //---
                        mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                        //---
                    }
                    //---
                    if (mclsRefreshTimer == null)
                    {
                        //---
                        mclsRefreshTimer = new CPortableTimer(TimeSpan.FromMilliseconds(AUTOREFRESH_INTERVAL));
                        //---
                        mclsRefreshTimer.OnErrorOccurred += Handler_OnErrorOccurred;
                        // Each tick goes to AutoRefreshTimer_OnTimeoutElapsed. The timer is
                        // created here but not started; NavigatorRefresh or OnMessageBoxClosed
                        // starts it.
                        mclsRefreshTimer.OnTimeoutElapsed += AutoRefreshTimer_OnTimeoutElapsed;
                        //---
                    }
                    //---
                    mclsBackground = CSkinService.ComponentGet<ABackgroundSkin>(
                        ComponentSkinEnum.ABackgroundSkinInstance);
                    //---
                    mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
                    //---
                    ChildAppend(mclsBackground);
                    //---
                    mclsBackground.ZIndex = BACKGROUND_ZINDEX;
                    //---
                    mclsPageCaption = CSkinService.ComponentGet<APageCaptionSkin>(ComponentSkinEnum.APageCaptionSkinInstance);
                    //---
                    mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
                    //---
                    ChildAppend(mclsPageCaption);
                    //---------
                    mclsPageCaption.CaptionSet(mclsSettings.ApplicationData.ApplicationCaption);
                    //---------
                    mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
                    //---
                    mclsLeftToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.AToolbarSkin);
                    //---
                    mclsLeftToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                    // Both toolbars share one click handler, which tells the buttons apart only by
                    // their type.
                    mclsLeftToolbar.OnButtonClick += Toolbar_OnButtonClick;
                    //---
                    ChildAppend(mclsLeftToolbar);
                    //---
                    mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
                    //---
                    mclsRightToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.AToolbarSkin);
                    //---
                    mclsRightToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                    // The right toolbar is a second, separate instance fetched from the same
                    // component type, with its own buttons set in RightToolbarRefresh.
                    mclsRightToolbar.OnButtonClick += Toolbar_OnButtonClick;
                    //---
                    ChildAppend(mclsRightToolbar);
                    //---
                    mclsRightToolbar.ZIndex = RIGHTTOOLBAR_ZINDEX;
                    //---
                    mclsNavigator = mclsSkinManager.NavigatorSkinGet();
                    //---
                    mclsNavigator.OnErrorOccurred += Handler_OnErrorOccurred;
                    // Navigator clicks are resolved through mdicNodes, so a click can be handled
                    // only after ControlsDataRefresh has filled that map.
                    mclsNavigator.OnClick += Navigator_OnClick;
                    //---
                    ChildAppend(mclsNavigator);
                    //---
                    mclsNavigator.ZIndex = NAVIGATOR_ZINDEX;
                    //---
                    mblnControlsCreated = true;
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Rebuilds all control data and then lays the page out with LayoutUpdate. This lets
        /// progress values and item sizes change on screen while a download is running. Each tick
        /// also runs NavigatorRefresh, which stops the timer once no node reports load progress.
        /// </summary>
        private void AutoRefreshTimer_OnTimeoutElapsed(CPortableTimer iSender)
        {
            // The tick lays the page out only when Resize has run since the last OnNavigatedTo.
            try
            {
                //---
                ControlsDataRefresh();
                //---
                if (mclsSize != null)
                {
                    //---
                    InternalResize(mclsSize.Value, true);
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Finds the tree node behind the clicked item and opens the matching page. Settings opens
        /// the settings page. Lessons and Dictionary check whether the content exists locally and
        /// then open it or offer a download. Any other node type, including Examination, falls to
        /// the default branch, which reports an exception through CExceptionService. A key missing
        /// from mdicNodes makes the indexer throw KeyNotFoundException.
        /// </summary>
        private void Navigator_OnClick(SNavigatorSkinItemData2 iItem)
        {
            // This try/catch, like the others in the class, rethrows the exception unchanged, so
            // errors propagate to the caller.
            try
            {
                //---
                SClientNavigationTreeNodeData clsNode = mdicNodes[iItem];
                //---
                switch (clsNode.Type)
                {
                    //---
                    case NavigationTreeNodeTypesEnum.Settings:
                        //---
                        SettingsPageShow();
                        //---
                        break;
                    //---
                    case NavigationTreeNodeTypesEnum.Lessons:
                        //---
                        ContentLessonsNodeProcess(clsNode.ContentShortID, clsNode.Caption, clsNode.StoreProductsList);
                        //---
                        break;
                    //---
                    case NavigationTreeNodeTypesEnum.Dictionary:
                        //---
                        ContentDictionaryNodeProcess(clsNode.ContentShortID, clsNode.Caption, clsNode.StoreProductsList);
                        //---
                        break;
                    //---
                    default:
                        //---
                        CExceptionService.SystemExceptionThrow("Тип узла не поддерживается.", "Тип узла", clsNode.Type);
                        //---
                        break;
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }


        /// <summary>
        /// Turns the navigation tree into navigator items in ascending node Position. Each item
        /// gets a dense index starting at 0, so positions 5, 2 and 9 become 0, 1 and 2. Content
        /// nodes of type Lessons, Dictionary or Examination also get a progress value. Loaded
        /// content shows its learning percentage from ContentPercentGet. Content that is still
        /// loading shows download progress, for example 30 of 120 gives 0.25; a zero total gives 0
        /// and an unknown total gives 0.5. If any node reports load progress, blnFullPrepare is set
        /// and the timer is started. Otherwise a running timer is stopped.
        /// </summary>
        private void NavigatorRefresh()
        {
            // The new dictionary is filled in step with clsData.Items, so each navigator item maps
            // to exactly one node. Items from earlier refreshes are dropped.
            try
            {
                //---
                mdicNodes = new Dictionary<SNavigatorSkinItemData2, SClientNavigationTreeNodeData>();
                //--
                Boolean blnFullPrepare = false;
                //--
                //--
                SNavigatorSkinData2 clsData = new SNavigatorSkinData2();
                //--
                foreach (SClientNavigationTreeNodeData clsNode in
                    mclsSettings.ApplicationData.ApplicationVersionData.NavigationTree.Nodes.
                    OrderBy(clsNode => clsNode.Position).ToList())
                {
                    //---
                    SNavigatorSkinItemData2 clsItem = new SNavigatorSkinItemData2
                    {
                        Position = mdicNodes.Count,
                        Enabled = true,
                        ID = NavigatorItemTypesEnum.Button,
                        Type = NavigatorItemTypesEnum2.Level_0
                    };
                    //---
                    SNavigatorSkinItemButtonData2 clsItemData = new SNavigatorSkinItemButtonData2();
                    //---
                    clsItem.CustomSkinItemData = clsItemData;
                    //---
                    clsItemData.Caption = clsNode.Caption;
                    //---
                    if (clsNode.Type == NavigationTreeNodeTypesEnum.Lessons ||
                        clsNode.Type == NavigationTreeNodeTypesEnum.Dictionary ||
                        clsNode.Type == NavigationTreeNodeTypesEnum.Examination)
                    {
                        //---
                        clsItemData.ContentShortID = clsNode.ContentShortID;
                        //---
                        if (CSettingsLogic.Current.ContentExist(clsNode.ContentShortID) == true)
                        {
                            //---
                            clsItemData.ProgressSkinType = ProgressSkinTypesEnum.WithoutProgress;
                            //---
                            clsItemData.ProgressValue = ContentPercentGet(clsNode);
                            //---
                        }
                        //---
                        else
                        {
                            //---
                            SProgress clsProgress = CSettingsLogic.Current.ContentLoadProgressGet(clsNode.ContentShortID);
                            //---
                            if (clsProgress == null)
                            {
                                //---
                                clsItemData.ProgressSkinType = ProgressSkinTypesEnum.FilledProgress;
                                //---
                                clsItemData.ProgressValue = 0;
                                //---
                            }
                            //---
                            else if (clsProgress.Total != null)
                            {
                                //---
                                Double dblProgressValue = 0;
                                //---
                                if (clsProgress.Total > 0)
                                {
                                    //---
                                    dblProgressValue = Convert.ToDouble(clsProgress.Value) / clsProgress.Total.Value;
                                    //---
                                }
                                //---
                                blnFullPrepare = true;
                                //---
                                clsItemData.ProgressSkinType = ProgressSkinTypesEnum.FilledProgress;
                                //---
                                clsItemData.ProgressValue = dblProgressValue;
                                //---
                            }
                            //---
                            else
                            {
                                //---
                                blnFullPrepare = true;
                                //---
                                clsItemData.ProgressSkinType = ProgressSkinTypesEnum.FilledProgress;
                                //---
                                clsItemData.ProgressValue = 0.5;
                                //---
                            }
                            //---
                        }
                        //---
                    }
                    //--
                    clsData.Items.Add(clsItem);
                    //--
                    mdicNodes.Add(clsItem, clsNode);
                    //--
                }
                //--
                mclsNavigator.DataRefresh(clsData);
                //--
                if (blnFullPrepare == true)
                {
                    //--
                    if (mclsRefreshTimer.IsStarted == false)
                    {
                        //--
                        mclsRefreshTimer.Start();
                        //--
                    }
                }
                //--
                else if (mclsRefreshTimer.IsStarted == true)
                {
                    //--
                    mclsRefreshTimer.Stop();
                    //--
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Averages the learning progress of a lessons content node, from 0 to 1. The divisor is
        /// the number of lessons in the content, plus one for the exam. The sum adds each lesson
        /// the user has statistics for (1 if its effective round ended, else its current rate, else
        /// 0), then the same for the exam. Example: 3 lessons, one finished, one at rate 0.5 and no
        /// exam gives (1 + 0.5 + 0) / 4 = 0.375. If the content is not local, the lesson count
        /// stays 0 and only the exam term is counted. Non-lessons nodes, and users with no record
        /// for the content, get 0.
        /// </summary>
        private Double ContentPercentGet(SClientNavigationTreeNodeData iNode)
        {
            try
            {
                //---
                Double dblResult = 0;
                //---
                if (iNode.Type == NavigationTreeNodeTypesEnum.Lessons &&
                    mclsSettings.ApplicationData.CurrentUser.ContentLessons.
                    TryGetValue(iNode.ContentShortID, out SAppUserContentLessonsData clsContentLessonsData) == true)
                {
                    //---
                    Double dblCount = 0;
                    //---
                    Double dblPercentSum = 0;
                    //---
                    if (mclsSettings.SettingsLogic.ContentExist(iNode.ContentShortID) == true)
                    {
                        //---
                        mclsSettings.SettingsLogic.ContentLessonsPrepare(
                            mclsSettings.ApplicationData,
                            iNode.ContentShortID);
                        //---
                        dblCount = mclsSettings.ApplicationData.
                            ContentLessons[iNode.ContentShortID].ContentMainData.LessonMainPageData.Count;
                        //---
                    }
                    //---
                    foreach (SUserLessonData clsLessonData in clsContentLessonsData.Lessons.Values)
                    {
                        //---
                        SRTUserLessonRoundStatistics clsRoundStatistics =
                            CPolyglotCommonLogic.GradeEffectiveStatisticsRoundGet(
                                CPolyglotCommonLogic.LessonStatisticsAggregate(clsLessonData), false);
                        //---
                        Double dblPercent = 0;
                        //---
                        if (clsRoundStatistics != null)
                        {
                            //---
                            if (clsRoundStatistics.EndDate != null)
                            {
                                //---
                                dblPercent = 1;
                                //---
                            }
                            //---
                            else if (clsRoundStatistics.CurrentRate != null)
                            {
                                //---
                                dblPercent = clsRoundStatistics.CurrentRate.Value;
                                //---
                            }
                            //---
                        }
                        //---
                        dblPercentSum += dblPercent;
                        //---
                    }
                    //---
                    {
                        //---
                        SRTUserLessonRoundStatistics clsRoundStatistics =
                        CPolyglotCommonLogic.GradeEffectiveStatisticsRoundGet(
                            CPolyglotCommonLogic.ExamStatisticsAggregate(clsContentLessonsData), true);
                        //---
                        Double dblPercent = 0;
                        //---
                        if (clsRoundStatistics != null)
                        {
                            //---
                            if (clsRoundStatistics.EndDate != null)
                            {
                                //---
                                dblPercent = 1;
                                //---
                            }
                            //---
                            else if (clsRoundStatistics.CurrentRate != null)
                            {
                                //---
                                dblPercent = clsRoundStatistics.CurrentRate.Value;
                                //---
                            }
                            //---
                        }
                        //---
                        {
                            //---
                            dblCount++;
                            //---
                            dblPercentSum = dblPercentSum + dblPercent;
                            //---
                            dblResult = dblPercentSum / dblCount;
                            //---
                        }
                    }
                    //---
                }
                //---
                if (dblResult > 0 && dblResult < 0.01)
                {
                    //---
                    dblResult = 0.01;
                    //---
                }
                //---
                else if (dblResult > 0.99 && dblResult < 1.0)
                {
                    //---
                    dblResult = 0.99;
                    //---
                }
                //---
                return dblResult;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Always returns true, so this page always reports that stepping back from it is
        /// forbidden.
        /// </summary>
        public override Boolean BackStepForbiddenGet()
        {
            try
            {
                //---
                Boolean blnResult = true;
                //---
                return blnResult;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Saves the application data with SettingsUpdate before acting on any button, including
        /// types it does not handle. The Cabinet and Notification buttons both open the cabinet
        /// page; Back calls Callbacks.Back with no data.
        /// </summary>
        private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
        {
            try
            {
                //---
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);
                //---
                if (iButton == PageCaptionToolbarButtonTypesEnum.Back)
                {
                    //---
                    Callbacks.Back(null);
                    //---
                }
                //---
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Cabinet ||
                         iButton == PageCaptionToolbarButtonTypesEnum.Notification)
                {
                    //---
                    CabinetPageShow();
                    //---
                }
                //---
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Authentication)
                {
                    //---
                    AuthenticationPageShow();
                    //---
                }
                //---
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Settings)
                {
                    //---
                    SettingsPageShow();
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Opens the authentication page in its verification-code sending mode. It passes false to
        /// Callbacks.Navigate, while the other page openers in this class pass true.
        /// </summary>
        private void AuthenticationPageShow()
        {
            try
            {
                //---
                SAuthenticationPageSettings clsAuthenticationPageSettings = new SAuthenticationPageSettings
                {
                    ApplicationData = mclsSettings.ApplicationData,
                    WorkingMode = AuthenticationPageWorkingModesEnum.SendingVerificationCode
                };
                //---
                SDynamicReference clsReference = new SDynamicReference(
                    "PGAuthenticationPage1",
                    "PGAuthenticationPage1.UCAuthenticationPage",
                    clsAuthenticationPageSettings);
                //---
                Callbacks.Navigate(clsReference, false);
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// The order matters only for the navigator: NavigatorRefresh also starts or stops the
        /// timer and replaces mdicNodes. Callers that need layout call InternalResize afterwards.
        /// </summary>
        private void ControlsDataRefresh()
        {
            try
            {
                //---
                LeftToolbarRefresh();
                //---
                RightToolbarRefresh();
                //---
                NavigatorRefresh();
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Rebuilds the left toolbar from fresh settings, each time with the one button from
        /// CabinetToolSettingsGet. The button's Position is the button count before it is added.
        /// </summary>
        private void LeftToolbarRefresh()
        {
            try
            {
                //---
                SPageCaptionToolbarSkinSettings clsSettings = new SPageCaptionToolbarSkinSettings();
                //---
                SPageCaptionToolbarButtonSkinSettings clsButtonSettings = CPolyglotCommonLogic.CabinetToolSettingsGet(
                    mclsSettings.ApplicationData);
                //---
                clsButtonSettings.Position = clsSettings.Buttons.Count;
                //---
                clsSettings.Buttons.Add(clsButtonSettings);
                //---
                mclsLeftToolbar.SettingsApply(clsSettings);
                //---
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Rebuilds the right toolbar with a single Settings button. Clicks on it reach
        /// SettingsPageShow through Toolbar_OnButtonClick.
        /// </summary>
        private void RightToolbarRefresh()
        {
            try
            {
                //---
                SPageCaptionToolbarSkinSettings clsSettings = new SPageCaptionToolbarSkinSettings();
                //---
                SPageCaptionToolbarButtonSkinSettings clsButtonSettings = new SPageCaptionToolbarButtonSkinSettings
                {
                    Position = clsSettings.Buttons.Count,
                    Type = PageCaptionToolbarButtonTypesEnum.Settings
                };
                //---
                clsSettings.Buttons.Add(clsButtonSettings);
                //---
                mclsRightToolbar.SettingsApply(clsSettings);
                //---
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Returns true when there is something new for the user. That is either a known
        /// application version newer than the running one that the user has not been asked about,
        /// or a current message never shown and not switched off. The version check runs first, and
        /// the message scan is skipped if it already found something.
        /// </summary>
        private Boolean UnreadMessagesCheck()
        {
            try
            {
                //---
                Boolean blnResult = false;
                //---
                if (mclsSettings.ApplicationData.LastApplicationVersion != null &&
                    mclsSettings.ApplicationData.LastApplicationVersion > CApplication.Version &&
                    mclsSettings.ApplicationData.CurrentUser.LastApplicationVersionAskMe !=
                    mclsSettings.ApplicationData.LastApplicationVersion)
                {
                    //---
                    blnResult = true;
                    //---
                }
                //---
                if (blnResult == false)
                {
                    //---
                    DateTime dtmCurrentDate = DateTime.Now;
                    //---
                    lock (mclsSettings.ApplicationData.CurrentUser.Messages)
                    {
                        //---
                        foreach (SUserMessageData clsMessage in mclsSettings.ApplicationData.CurrentUser.Messages.Values)
                        {
                            //---
                            if (clsMessage.DoNotAskMe == false &&
                                clsMessage.BeginDate <= dtmCurrentDate &&
                                clsMessage.EndDate >= dtmCurrentDate &&
                                clsMessage.Shows.Count == 0)
                            {
                                //---
                                blnResult = true;
                                // The first qualifying message is enough. A message counts only if
                                // the current local time lies inside its begin and end dates, both
                                // inclusive, and its Shows list is empty. The scan runs under a
                                // lock on the Messages collection.
                                break;
                                //---
                            }
                            //---
                        }
                        //---
                    }
                    //---
                }
                //---
                return blnResult;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Opens the settings page with the current user and the whole application data, which the
        /// page receives through its settings object.
        /// </summary>
        private void SettingsPageShow()
        {
            try
            {
                //---
                SSettingsPageSettings clsSettingsPageSettings = new SSettingsPageSettings
                {
                    UserData = mclsSettings.ApplicationData.CurrentUser,
                    ApplicationData = mclsSettings.ApplicationData
                };
                //---
                SDynamicReference clsReference = new SDynamicReference(
                    "PGSettingsPage1",
                    "PGSettingsPage1.UCSettingsPage",
                    clsSettingsPageSettings);
                //---
                Callbacks.Navigate(clsReference, true);
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Opens the cabinet page. It is reached from the Cabinet and Notification toolbar buttons.
        /// </summary>
        private void CabinetPageShow()
        {
            try
            {
                //---
                SCabinetPageSettings clsCabinetPageSettings = new SCabinetPageSettings
                {
                    ApplicationData = mclsSettings.ApplicationData
                };
                //---
                SDynamicReference clsReference = new SDynamicReference(
                    "PGCabinetPage1",
                    "PGCabinetPage1.UCCabinetPage",
                    clsCabinetPageSettings);
                //---
                Callbacks.Navigate(clsReference, true);
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Lessons nodes open the main page only when the content exists locally, after
        /// ContentLessonsPrepare has loaded it into the application data. Unlike dictionary nodes,
        /// no purchase check runs here; the store product list is passed on to the main page.
        /// Missing content triggers a Yes/No question that carries the content ID in a
        /// SContentDownloadMessage for OnMessageBoxClosed.
        /// </summary>
        private void ContentLessonsNodeProcess(
            String iContentShortID,
            String iContentCaption,
            SClientStoreProductsListData iMainStoreProductList)
        {
            try
            {
                //---
                if (mclsSettings.SettingsLogic.ContentExist(iContentShortID) == true)
                {
                    //---
                    mclsSettings.SettingsLogic.ContentLessonsPrepare(
                        mclsSettings.ApplicationData,
                        iContentShortID);

                    //---
                    ContentLessonsPageShow(iContentShortID, iContentCaption, iMainStoreProductList);
                    //---
                }
                //---
                else
                {
                    //--
                    SContentDownloadMessage clsContentDownloadMessage = new SContentDownloadMessage
                    {
                        ContentShortID = iContentShortID
                    };
                    //--
                    CMessageBoxProvider.TwoButtonMessageBoxShow(
                        "ВНИМАНИЕ",
                        "Контент для курса '" + iContentCaption + "' не загружен. Загрузить его с сервера?",
                        MessageBoxTypesEnum.Question,
                        clsContentDownloadMessage);
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }


        /// <summary>
        /// For local content, the dictionary is prepared in two steps. The second step needs the
        /// dictionary ID from the first, and a null ID makes .Value throw
        /// InvalidOperationException. With no store products, or an empty product list, the
        /// dictionary opens directly. Otherwise CPurchaseLogic decides between three outcomes. An
        /// available functionality opens the page. Received store information, or Development mode,
        /// leads to the purchase page. In every remaining case the pay-service-unavailable message
        /// is shown. Missing content gets the same download question as lessons nodes.
        /// </summary>
        private void ContentDictionaryNodeProcess(
            String iContentShortID,
            String iContentCaption,
            SClientStoreProductsListData iMainStoreProductList)
        {
            try
            {
                //---
                if (mclsSettings.SettingsLogic.ContentExist(iContentShortID) == true)
                {
                    //---
                    mclsSettings.SettingsLogic.ContentDictionaryPrepare(
                        mclsSettings.ApplicationData,
                        iContentShortID);

                    //--
                    mclsSettings.SettingsLogic.ContentDictionaryDataPrepare(
                        mclsSettings.ApplicationData,
                        iContentShortID,
                        mclsSettings.ApplicationData.ContentDictionary[iContentShortID].ContentMainData.DictionaryMainData.ID.
                        Value);

                    //--
                    if (iMainStoreProductList == null || iMainStoreProductList.Items.Count == 0)
                    {
                        //---
                        ContentDictionaryPageShow(iContentShortID, iMainStoreProductList);
                        //---
                    }

                    //---
                    else
                    {
                        //--
                        SFunctionalityTypeCheckResult clsFunctionalityTypeCheckResult =
                            CPurchaseLogic.Current.FunctionalityTypeCheck(
                                PurchaseFunctionalityTypesEnum.ContentDictionaryPage, iContentShortID, null, true);
                        //--
                        if (clsFunctionalityTypeCheckResult.Available == true)
                        {
                            //---
                            ContentDictionaryPageShow(iContentShortID, iMainStoreProductList);
                            //---
                        }
                        //---
                        else if (clsFunctionalityTypeCheckResult.StoreInformationReceived == true ||
                                 CApplication.RuntimeMode == RuntimeModesEnum.Development)
                        {
                            //---
                            PurchasePageShow(iContentShortID, iMainStoreProductList);
                            //---
                        }
                        //--
                        else
                        {
                            //---
                            CMessageBoxProvider.PayServiceUnavailableMessageShow();
                            //---
                        }
                        //--
                    }

                    //---
                }
                //---
                else
                {
                    //--
                    SContentDownloadMessage clsContentDownloadMessage = new SContentDownloadMessage
                    {
                        ContentShortID = iContentShortID
                    };
                    //--
                    CMessageBoxProvider.TwoButtonMessageBoxShow(
                        "ВНИМАНИЕ",
                        "Контент для курса '" + iContentCaption + "' не загружен. Загрузить его с сервера?",
                        MessageBoxTypesEnum.Question,
                        clsContentDownloadMessage);
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Saves the application data before leaving. The purchase page settings come from
        /// CPolyglotCommonLogic, and the number of products to purchase is used both as
        /// SkinManagerSettings and to choose the purchase skin from the skin manager.
        /// </summary>
        private void PurchasePageShow(String iContentShortID, SClientStoreProductsListData iMainStoreProductList)
        {
            try
            {
                //---
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);
                //---
                SPurchasePageSettings clsPurchasePagesettings = CPolyglotCommonLogic.PurchasePageSettingsGet(
                    mclsSettings.ApplicationData,
                    iContentShortID,
                    iMainStoreProductList);
                //---
                clsPurchasePagesettings.SkinManagerSettings = clsPurchasePagesettings.ProductsToPurchase.Count;
                //---
                clsPurchasePagesettings.SkinManager = mclsSkinManager.PurchasePageSkinGet(clsPurchasePagesettings.ProductsToPurchase.Count);
                //---
                SDynamicReference clsReference = new SDynamicReference(
                    "PGPurchasePage1",
                    "PGPurchasePage1.UCPurchasePage",
                    clsPurchasePagesettings);
                //---
                Callbacks.Navigate(clsReference, true);
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Subscribed in OnNavigatedTo and removed in OnNavigatedFrom, so it runs only while this
        /// page is shown. It rebuilds the data and, if a size is known, repositions the controls
        /// without calling LayoutUpdate.
        /// </summary>
        private void PurchaseLogic_OnPurchasesChange(CPurchaseLogic iSender,
            PurchaseStatesEnum? iPurchaseState)
        {
            try
            {
                //---
                ControlsDataRefresh();
                //---
                if (mclsSize != null)
                {
                    //---
                    InternalResize(mclsSize.Value, false);
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }


        /// <summary>
        /// Opens dictionary page 3 with settings from DictionaryPageSettingsGet. The caller must
        /// have prepared the content dictionary first.
        /// </summary>
        private void ContentDictionaryPageShow(String iContentShortID,
            SClientStoreProductsListData iMainStoreProductList)
        {
            try
            {
                //---
                SDictionaryPageSettings clsSettings = DictionaryPageSettingsGet(iContentShortID, iMainStoreProductList);
                //---
                SDynamicReference clsReference = new SDynamicReference(
                    "PGDictionaryPage3",
                    "PGDictionaryPage3.UCDictionaryPage",
                    clsSettings);
                //---
                Callbacks.Navigate(clsReference, true);
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Builds the dictionary page settings in plain dictionary mode. The user's dictionary
        /// record for this content, and its DictionaryData, are created on first use. The new
        /// DictionaryData takes the dictionary ID from the prepared application dictionary and
        /// starts with LearnState NotSet. The application's ContentDictionary entry must exist, or
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        private SDictionaryPageSettings DictionaryPageSettingsGet(String iContentShortID,
            SClientStoreProductsListData iMainStoreProductList)
        {
            try
            {
                //---
                if (mclsSettings.ApplicationData.CurrentUser.ContentDictionary.
                    TryGetValue(iContentShortID, out SAppUserContentDictionaryData clsContentDictionaryData) == false)
                {
                    //---
                    clsContentDictionaryData = new SAppUserContentDictionaryData
                    {
                        ContentShortID = iContentShortID
                    };
                    //---
                    mclsSettings.ApplicationData.CurrentUser.ContentDictionary.Add(
                        iContentShortID, clsContentDictionaryData);
                    //---
                }
                //---
                SApplicationContentDictionaryData clsContentDictionary =
                    mclsSettings.ApplicationData.ContentDictionary[iContentShortID];
                //---
                SDictionaryPageSettings clsSettings = new SDictionaryPageSettings
                {
                    ApplicationData = mclsSettings.ApplicationData,
                    ContentShortID = iContentShortID,
                    MainStoreProductList = iMainStoreProductList,
                    DictionaryLessonData = null,
                    DictionaryData = clsContentDictionary.Dictionary,
                    WorkMode = DictionaryPage3WorkModesEnum.Dictionary,
                    DictionaryWordMeaningIns = null,
                    DictionaryWordForms = clsContentDictionary.DictionaryWordForms,
                    DictionaryWordMeanings = clsContentDictionary.DictionaryWordMeanings,
                    DictionaryWordMeaningByWordFormID = clsContentDictionary.DictionaryWordMeaningByWordFormID
                };
                //---
                if (clsContentDictionaryData.DictionaryData == null)
                {
                    //---
                    clsContentDictionaryData.DictionaryData = new SUserDictionaryData
                    {
                        DictionaryID = clsSettings.DictionaryData.MainData.ID.Value,
                        LearnState = LessonStatesEnum.NotSet
                    };
                    //---
                }
                //---
                clsSettings.UserDictionaryData = clsContentDictionaryData.DictionaryData;
                //---
                return clsSettings;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Opens the main page for a lessons content, using settings from MainPageSettingsGet.
        /// </summary>
        private void ContentLessonsPageShow(
            String iContentShortID,
            String iContentCaption,
            SClientStoreProductsListData iMainStoreProductList)
        {
            try
            {
                //---
                SMainPageSettings clsMainPageSettings = MainPageSettingsGet(
                    iContentShortID, iContentCaption, iMainStoreProductList);
                //---
                SDynamicReference clsReference = new SDynamicReference(
                    "PGMainPage1",
                    "PGMainPage1.UCMainPage",
                    clsMainPageSettings);
                //---
                Callbacks.Navigate(clsReference, true);
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// ApplicationPrepare is false because the application is already prepared from the root
        /// page. As for a dictionary, the user's record for the course is created on first use.
        /// </summary>
        private SMainPageSettings MainPageSettingsGet(String iContentShortID,
            String iContentCaption,
            SClientStoreProductsListData iMainStoreProductList)
        {
            // The user's lessons record is added here on first use. After that, ContentPercentGet
            // finds it and shows real progress for this node instead of 0.
            try
            {
                //---
                if (mclsSettings.ApplicationData.CurrentUser.ContentLessons.ContainsKey(iContentShortID) == false)
                {
                    //---
                    mclsSettings.ApplicationData.CurrentUser.ContentLessons.Add(
                        iContentShortID, new SAppUserContentLessonsData { ContentShortID = iContentShortID });
                    //---
                }
                //---
                SMainPageSettings clsSettings = new SMainPageSettings
                {
                    ApplicationData = mclsSettings.ApplicationData,
                    ContentShortID = iContentShortID,
                    ContentCaption = iContentCaption,
                    MainStoreProductList = iMainStoreProductList,
                    ApplicationPrepare = false,
                    SkinManager = mclsSkinManager.MainPageSkinGet()
                };
                //---
                return clsSettings;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Lays the page out only when the size differs from the stored one, so repeated calls with
        /// equal dimensions cost nothing. Layout here never calls LayoutUpdate.
        /// </summary>
        public override void Resize(Double iWidth, Double iHeight)
        {
            try
            {
                //---
                SSize clsNewSize = new SSize(iWidth, iHeight);
                //---
                if (mclsSize == null || mclsSize.Value != clsNewSize)
                {
                    //---
                    mclsSize = clsNewSize;
                    //---
                    InternalResize(mclsSize.Value, false);
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Minimum page width: the largest of the background, the caption, the two toolbars placed
        /// side by side, and the navigator, each widened by its offsets. Example: caption 300,
        /// toolbars 80 + 60 = 140 and navigator 320 give 320.
        /// </summary>
        private Double InternalMinWidthGet(SRootPageOffsets iOffsets)
        {
            try
            {
                //---
                Double dblResult = 0;
                //---
                Double dblBackgroundMinWidth = mclsBackground.MinWidthGet();
                //---
                Double dblPageCaptionMinwidth = CControlSizeLogic.ControlMinWidthGet(
                    mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
                //---
                Double dblLeftToolbarMinWidth = CControlSizeLogic.ControlMinWidthGet(
                    mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);
                //---
                Double dblRightToolbarMinWidth = 0;
                //---
                if (mclsRightToolbar != null)
                {
                    //---
                    dblRightToolbarMinWidth = CControlSizeLogic.ControlMinWidthGet(
                        mclsRightToolbar.MinWidthGet(), iOffsets.RightToolbarOffsets);
                    //---
                }
                //---
                Double dblNavigatorMinWidth = CControlSizeLogic.ControlMinWidthGet(
                    mclsNavigator.MinWidthGet(), iOffsets.NavigatorOffsets);
                //---
                dblResult = Math.Max(dblResult, dblBackgroundMinWidth);
                // The caption's minimum width is compared on its own, because it spans the page
                // rather than sitting beside the toolbars.
                dblResult = Math.Max(dblResult, dblPageCaptionMinwidth);
                // The toolbars are added together because both must fit across one row.
                dblResult = Math.Max(dblResult, dblLeftToolbarMinWidth + dblRightToolbarMinWidth);
                // The navigator's minimum width often decides the page width, since it holds the
                // content column.
                dblResult = Math.Max(dblResult, dblNavigatorMinWidth);
                //---
                return dblResult;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Minimum page height: the tallest element of the top band (left toolbar, caption or right
        /// toolbar) plus the navigator, but never less than the background. Example: toolbars 48,
        /// caption 56 and navigator 400 give 456; a background of 300 does not change that.
        /// </summary>
        private Double InternalMinHeightGet(Double iWidth, SRootPageOffsets iOffsets)
        {
            try
            {
                //---
                Double dblResult = 0;
                //---
                Double dblBackgroundMinHeight = mclsBackground.MinHeightGet(iWidth);
                //---

                Double dblPageCaptionMinHeight = CControlSizeLogic.ControlMinHeightGet(
                    mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
                //---
                Double dblToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(
                    mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);
                //---
                Double dblRightToolbarMinHeight = 0;
                //---
                if (mclsRightToolbar != null)
                {
                    //---
                    dblRightToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(
                        mclsRightToolbar.MinHeightGet(iWidth), iOffsets.RightToolbarOffsets);
                    //---
                }
                //---
                Double dblNavigatorMinHeight = CControlSizeLogic.ControlMinHeightGet(
                    mclsNavigator.MinHeightGet(iWidth), iOffsets.NavigatorOffsets);
                //---
                dblResult = Math.Max(dblToolbarMinHeight,
                   Math.Max(dblPageCaptionMinHeight, dblRightToolbarMinHeight)) + dblNavigatorMinHeight;
                //---
                dblResult = Math.Max(dblResult, dblBackgroundMinHeight);
                //---
                return dblResult;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        /// <summary>
        /// Positions every control for the given size in a fixed order: background, caption, left
        /// toolbar, right toolbar, then navigator. The navigator's top depends on the lowest bottom
        /// of the three top-band controls. Width and height are raised to their minimums first, so
        /// controls never get less room than they report needing. iWithLayoutUpdate makes the
        /// method finish with LayoutUpdate, which only the timer path asks for.
        /// </summary>
        private void InternalResize(SSize iNewSize, Boolean iWithLayoutUpdate)
        {
            try
            {
                //---
                SRootPageOffsets clsOffsets = mclsSkinManager.OffsetsGet();
                //---
                Double dblCurrentMinWidth = InternalMinWidthGet(clsOffsets);
                //---
                Double dblCurrentMinHeight = InternalMinHeightGet(iNewSize.Width, clsOffsets);
                //---
                Double dblX = 0;
                //---
                Double dblCurrentWidth = Math.Max(iNewSize.Width, dblCurrentMinWidth);
                // For example, a 400-wide window with a minimum width of 456 is laid out at 456.
                // All later rectangles use these clamped values.
                Double dblCurrentHeight = Math.Max(iNewSize.Height, dblCurrentMinHeight);
                //---
                Double dblCurrentContentTop = 0;
                //---
                //---
                {
                    //---
                    Double dblLeft = 0;
                    //---
                    Double dblTop = 0;
                    //---
                    Double dblRight = dblCurrentWidth;
                    //---
                    Double dblBottom = dblCurrentHeight;
                    //---------
                    SRect clsCurrentRect = CControlSizeLogic.ControlPositionGet(
                        dblLeft,
                        dblTop,
                        dblRight - dblLeft,
                        dblBottom - dblTop,
                        clsOffsets.BackgroundOffsets,
                        mclsBackground);
                    //--  
                    mclsBackground.SizeAndPositionSet(clsCurrentRect);
                    //--
                    mclsBackground.Resize(clsCurrentRect.Width, clsCurrentRect.Height);
                    //---
                }
                //------
                Double dblExpectedContentWidth = Math.Min(dblCurrentWidth,
                    clsOffsets.MaxContentWidth ?? dblCurrentWidth);
                //---
                Double dblContentLeft = Math.Floor((dblCurrentWidth - dblExpectedContentWidth) / 2);
                //---
                SRect clsPageCaptionCurrentRect;
                //---
                {
                    //---
                    Double dblLeft = dblX;
                    //---
                    Double dblTop = dblCurrentContentTop;
                    //---
                    Double dblRight = dblCurrentWidth;
                    //---
                    Double dblBottom = dblCurrentHeight;
                    //---------
                    clsPageCaptionCurrentRect = CControlSizeLogic.ControlPositionGet(
                        dblLeft,
                        dblTop,
                        dblRight - dblLeft,
                        dblBottom - dblTop,
                        clsOffsets.PageCaptionOffsets,
                        mclsPageCaption);
                    //---  
                    mclsPageCaption.SizeAndPositionSet(clsPageCaptionCurrentRect);
                    //--
                    mclsPageCaption.Resize(clsPageCaptionCurrentRect.Width, clsPageCaptionCurrentRect.Height);
                    //---
                }
                //---
                SRect clsLeftToolbarCurrentRect;
                //---
                {
                    //---
                    Double dblLeft = dblX;
                    //---
                    Double dblTop = dblCurrentContentTop;
                    //---
                    Double dblRight = dblCurrentWidth;
                    //---
                    Double dblBottom = dblCurrentHeight;
                    //---------
                    clsLeftToolbarCurrentRect = CControlSizeLogic.ControlPositionGet(
                        dblLeft,
                        dblTop,
                        dblRight - dblLeft,
                        dblBottom - dblTop,
                        clsOffsets.LeftToolbarOffsets,
                        mclsLeftToolbar);
                    //---  
                    mclsLeftToolbar.SizeAndPositionSet(clsLeftToolbarCurrentRect);
                    //--
                    mclsLeftToolbar.Resize(clsLeftToolbarCurrentRect.Width, clsLeftToolbarCurrentRect.Height);
                    //---
                }
                //---
                SRect clsRightToolbarCurrentRect = new SRect();
                //---
                if (mclsRightToolbar != null)
                {
                    //---
                    Double dblLeft = dblX;
                    //---
                    Double dblTop = dblCurrentContentTop;
                    //---
                    Double dblRight = dblCurrentWidth;
                    //---
                    Double dblBottom = dblCurrentHeight;
                    //---------
                    clsRightToolbarCurrentRect = CControlSizeLogic.ControlPositionGet(
                        dblLeft,
                        dblTop,
                        dblRight - dblLeft,
                        dblBottom - dblTop,
                        clsOffsets.RightToolbarOffsets,
                        mclsRightToolbar);
                    //---  
                    mclsRightToolbar.SizeAndPositionSet(clsRightToolbarCurrentRect);
                    //--
                    mclsRightToolbar.Resize(clsRightToolbarCurrentRect.Width, clsRightToolbarCurrentRect.Height);
                    //---
                }
                //---
                dblCurrentContentTop = Math.Max(clsLeftToolbarCurrentRect.Bottom,
                    Math.Max(clsPageCaptionCurrentRect.Bottom, clsRightToolbarCurrentRect.Bottom));
                //---
                Double dblExpectedContentHeight = Math.Min(dblCurrentHeight - dblCurrentContentTop,
                    clsOffsets.MaxContentHeight ?? (dblCurrentHeight - dblCurrentContentTop));
                //--
                Double dblCurrentContentHeight = mclsNavigator.ContentHeightGet(dblExpectedContentWidth);
                //---
                Double dblContentTopOffset = 0;
                //---
                if (dblCurrentContentHeight < dblExpectedContentHeight)
                {
                    //---
                    dblContentTopOffset = Math.Floor((dblCurrentHeight - dblCurrentContentTop - dblExpectedContentHeight) / 2);
                    //---
                }
                //---
                else
                {
                    //---
                    dblContentTopOffset = Math.Floor((dblCurrentHeight - dblCurrentContentTop - dblCurrentContentHeight) / 2);
                    //---
                }
                //---
                dblContentTopOffset = Math.Max(0, dblContentTopOffset);
                //---
                dblCurrentContentTop = dblCurrentContentTop + dblContentTopOffset;
                //---
                //---
                {
                    //---
                    Double dblLeft = dblContentLeft;
                    //---
                    Double dblTop = dblCurrentContentTop;
                    //---
                    Double dblRight = dblContentLeft + dblExpectedContentWidth;
                    //---
                    Double dblBottom = dblCurrentHeight;
                    //---
                    SRect clsCurrentRect = CControlSizeLogic.ControlPositionGet(
                        dblLeft,
                        dblTop,
                        dblRight - dblLeft,
                        dblBottom - dblTop,
                        clsOffsets.NavigatorOffsets,
                        mclsNavigator);
                    //--
                    clsCurrentRect.Width = clsCurrentRect.Width + clsOffsets.ScrollbarWidth;
                    //--  
                    mclsNavigator.SizeAndPositionSet(clsCurrentRect);
                    //--
                    mclsNavigator.Resize(clsCurrentRect.Width, clsCurrentRect.Height);
                    //---
                    dblCurrentContentTop = clsCurrentRect.Bottom;
                    //---
                }
                //---
                if (iWithLayoutUpdate == true)
                {
                    //---
                    LayoutUpdate();
                    //---
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        public override void OnNavigatedTo(Object iUserData)
        {
            try
            {
                //---
                CPurchaseLogic.Current.OnPurchasesChange += PurchaseLogic_OnPurchasesChange;
                //---
                ControlsDataRefresh();
                //---
                mclsSize = null;
                //---
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        public override void AfterNavigatedTo(Object iUserData)
        {
            try
            {
                //---
                if (mblnFirstNavigate == true)
                {
                    //---
                    CApplicationStartLogic.ApplicationStartPrepare(mclsSettings.ApplicationData, this);
                    //---
                }
                //---
                mblnFirstNavigate = false;
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, Object iUserData)
        {
            try
            {
                //---
                if (iUserData is SContentDownloadMessage &&
                    iButton.ButtonType == MessageBoxButtonsEnum.Yes)
                {
                    //---
                    mclsSettings.SettingsLogic.ContentLoad(
                        mclsSettings.ApplicationData,
                        ((SContentDownloadMessage)iUserData).ContentShortID);
                    //---
                    if (mclsRefreshTimer.IsStarted == false)
                    {
                        //---
                        mclsRefreshTimer.Start();
                        //---
                    }
                    //---
                }
                //---                
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }

        public override void OnNavigatedFrom(Object iUserData)
        {
            try
            {
                //---
                CPurchaseLogic.Current.OnPurchasesChange -= PurchaseLogic_OnPurchasesChange;
                
                //--
                if (mclsRefreshTimer.IsStarted == true)
                {
                    //--
                    mclsRefreshTimer.Stop();
                    //--
                }
                //---
            }
            //---
            catch (Exception iException)
            {
                //---
                throw;
                //---
            }
        }
        //////////Пренаследованные методы - End/////////

        //---Секция - "Обработчики событий"
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                //---
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                //---
            }
            //---
            catch (Exception)
            {
                //---
                throw;
                //---
            }
        }
        //---Секция - "Обработчики событий"

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                //--
                //---
                CExceptionService.ObjectDispose(mclsRefreshTimer);
                // The timer is disposed first, and each field is set to null, so no tick can reach
                // controls that are already disposed. The InternalMinWidthGet,
                // InternalMinHeightGet and InternalResize branches that skip the right toolbar
                // when it is null rely on these nulls.
                mclsRefreshTimer = null;
                //---
                CExceptionService.ObjectDispose(mclsPageCaption);
                // The caption is disposed here but stays a child of the page; ChildAppend is not
                // undone in this method.
                mclsPageCaption = null;
                //---
                CExceptionService.ObjectDispose(mclsLeftToolbar);
                // The left toolbar's click and error subscriptions are not removed before
                // disposal; only the reference is cleared.
                mclsLeftToolbar = null;
                //---
                CExceptionService.ObjectDispose(mclsRightToolbar);
                // After this, every size and layout method treats the right toolbar as absent.
                mclsRightToolbar = null;
                //---
                CExceptionService.ObjectDispose(mclsNavigator);
                // The navigator came from the skin manager, so it is disposed before the manager
                // below.
                mclsNavigator = null;
                //---
                CExceptionService.ObjectDispose(mclsBackground);
                // The background is released last among the visual controls, since nothing else in
                // this method depends on it.
                mclsBackground = null;
                //---
                CExceptionService.ObjectDispose(mclsSkinManager);
                // The skin manager goes last, because the navigator and the page skins it handed
                // out were obtained from it.
                mclsSkinManager = null;
                //---
                //--
            }
            //--
            catch (Exception iException)
            {
                //--
                throw;
                //--
            }
        }
    }
}
