/*
 * Runs the startup screen. SettingsApply builds a skin manager, a background and a loading
 * indicator from the settings object. After navigation, a worker thread creates the shared
 * purchase, ad and settings singletons and loads the application data. Control then returns to the
 * main thread, where a privacy-policy gate either asks the user to accept or lets startup go on.
 * An optional promotion check may show a message box; closing it, or taking the plain path, leads
 * to the routing method that picks the root, main, exam or lesson page and builds that page's
 * settings. SettingsApply must run before navigation or resizing, because every other member uses
 * the fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using PGContentDataDecl1;
using PGExamPage1;
using PGLessonPage1;
using PGLocalizationConstManager1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGRootPageDecl1;
using PGSettingsLogic1;
using PGAdManagerCommonLogic1;

namespace PGStartupPage1
{
    /// <summary>
    /// Page content for startup; it also implements IChildObjectsDisposeMethod so the skins it
    /// created are released when the page is torn down.
    /// </summary>
    public class UCStartupPage : APageContent, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Z-index given to the background skin when it is added as a child; the loading indicator
        /// keeps whatever z-index the skin manager gave it.
        /// </summary>
        private const int BACKGROUND_ZINDEX = 0;

        /// <summary>
        /// Settings passed to SettingsApply; StartupLogicData inside it carries the statistics and
        /// application data that all the navigation paths read and hand on.
        /// </summary>
        private SStartupPageSettings mclsSettings = null;

        /// <summary>
        /// Created once from the assembly and class names in the settings; it supplies every skin
        /// used here and the skins handed to the next page.
        /// </summary>
        private ASkinManager mclsSkinManager = null;

        private AStartupBackgroundSkin mclsBackground = null;
        private AActivityIndicatorSkin mclsLoadingIndicatorSkin = null;

        /// <summary>
        /// Last size laid out; null means no layout has happened since the last SettingsApply, so
        /// the next Resize always lays out.
        /// </summary>
        private SSize? mclsSize = null;

        /// <summary>
        /// Set when the user accepts the policy in this session, because the statistics snapshot
        /// that Continue checks is not updated by the file write.
        /// </summary>
        private bool mblnPrivacyPolicyAccepted = false;

        // IChildObjectsDisposeMethod

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                // The two skins are released first and the manager that produced them last; each
                // field is nulled so a later SettingsApply would create fresh objects.
                CExceptionService.ObjectDispose(mclsLoadingIndicatorSkin);
                mclsLoadingIndicatorSkin = null;

                CExceptionService.ObjectDispose(mclsBackground);
                mclsBackground = null;

                CExceptionService.ObjectDispose(mclsSkinManager);
                mclsSkinManager = null;
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        // EventHandler

        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        { 
            try
            {
                // Error events from the singletons and from the skins all come here and are passed
                // to this page's own error path.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        // APageContent

        public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, object iUserData)
        {
            try
            {
                // Only the message box opened by the promotion branch of Continue carries
                // SPromoteMessageBox as user data; closing any other box does nothing here.
                if (iUserData is SPromoteMessageBox)
                {
                    this.MainPageShow();
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        public override void OnNavigatedFrom(object iUserData)
        {
            try
            {
                // Stops the indicator animation when the page is left; OnNavigatedTo starts it
                // again.
                mclsLoadingIndicatorSkin.IsActiveSet(false);
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        public override void OnNavigatedTo(object iUserData)
        {
            try
            {
                mclsLoadingIndicatorSkin.IsActiveSet(true);
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        public override void AfterNavigatedTo(object iUserData)
        {
            try
            {
                // The singleton setup and the data load run off the UI thread; Continue then moves
                // back to the main thread before it touches any skin.
                CThreadingManager.WorkThreadCodeExecute(this, () =>
                {
                    // Иннициализация логики.

                    if (CPurchaseLogic.Current == null)
                    {
                        CPurchaseLogic.Current = new CPurchaseLogic();
                        CPurchaseLogic.Current.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    }

                    if (CPolyglotAdManager.Current == null)
                    {
                        CPolyglotAdManager.Current = new CPolyglotAdManager();
                        CPolyglotAdManager.Current.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    }

                    // Created after the purchase logic because its constructor takes
                    // CPurchaseLogic.Current; reversing the order would pass null.
                    if (CSettingsLogic.Current == null)
                    {
                        CSettingsLogic.Current = new CSettingsLogic(this.mclsSettings.StartupLogicData.Statistics, CPurchaseLogic.Current);
                        CSettingsLogic.Current.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    }

                    // Application data already present in the startup data is kept; only a missing
                    // value is loaded through the settings logic.
                    if (this.mclsSettings.StartupLogicData.ApplicationData == null)
                    {
                        this.mclsSettings.StartupLogicData.ApplicationData = CSettingsLogic.Current.SettingsGet();
                    }

                    // The purchase and ad logic get the data after it is loaded, so the same
                    // object is shared by both and by the pages opened later.
                    CPurchaseLogic.Current.ApplicationDataSet(this.mclsSettings.StartupLogicData.ApplicationData);
                    CPolyglotAdManager.Current.ApplicationDataSet(this.mclsSettings.StartupLogicData.ApplicationData);
                    // The pages' ad events (interstitial closed, rewarded video credited) come through it.
                    CAdManagerCommonLogic.Init(this.mclsSettings.StartupLogicData.ApplicationData);
                    CPurchaseLogic.Current.StoreProductsInfoRetry();

                    this.Continue();
                });
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        private void Continue()
        {
            // Runs on the main thread. Policy acceptance counts if a local file named pp_accepted
            // appears in the startup statistics, or if the flag was set in this session.
            CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
            {
                if (mclsSettings.StartupLogicData.Statistics.LocalFiles.ContainsKey("pp_accepted") || mblnPrivacyPolicyAccepted)
                {
                    // When the promotion check returns true, routing waits until the user closes
                    // the message box, which reaches MainPageShow through OnMessageBoxClosed.
                    if (this.PromoteCheck())
                    {
                        CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION, CConstManager.PolyglotLogic.MESSAGEBOX_SWITCH_TO_FULL_MESSAGE, MessageBoxTypesEnum.Error, new SPromoteMessageBox());
                    }
                    else
                    {
                        this.MainPageShow();
                    }
                }
                else
                {
                    // The indicator is stopped and hidden so the privacy policy shown by the
                    // background is not covered while the user decides.
                    mclsLoadingIndicatorSkin.IsActiveSet(false);
                    mclsLoadingIndicatorSkin.Visible = false;

                    // Subscribed only on this branch. After acceptance the flag makes Continue
                    // take the other branch, so this line is not reached a second time.
                    mclsBackground.OnButtonClick += this.MclsBackground_OnButtonClick;
                    mclsBackground.PrivacyPolicyShow();
                }
            });
        }

        // Handle Event

        private void MclsBackground_OnButtonClick(AStartupBackgroundSkin iSender, bool iAccept)
        {
            try
            {
                if (iAccept)
                {
                    // Stores the UTC acceptance time in a local file named pp_accepted, which the
                    // statistics check in Continue finds on later launches.
                    CFileSystem.AppendAllText(StorageTypesEnum.Local, "pp_accepted", DateTime.UtcNow.ToString());
                    this.mblnPrivacyPolicyAccepted = true;

                    this.Continue();
                }
                else
                {
                    // Declining the policy asks the host to go back instead of continuing startup.
                    this.Callbacks.Back(null);
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        // Other

        private void MainPageShow()
        {
            try
            {
                // Подготовка новых параметров перехода.

                SAppUserContentLessonsData clsAppUserContentLessonsData = null;
                // Looks up the user's lesson progress for the content worked on last; it stays
                // null when no content ID is recorded, and the routing below uses that case.
                if (mclsSettings.StartupLogicData.ApplicationData.CurrentUser.LastWorkContentShortID != null)
                {
                    clsAppUserContentLessonsData = mclsSettings.StartupLogicData.ApplicationData.CurrentUser.ContentLessons[mclsSettings.StartupLogicData.ApplicationData.CurrentUser.LastWorkContentShortID];
                }

                // Переход.

                if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.PEMain)
                {
                    SRootPageSettings clsSettings = this.RootPageSettingsGet();
                    SDynamicReference clsDynamicReference = new SDynamicReference("PGRootPage1", "PGRootPage1.UCRootPage", clsSettings);
                    this.Callbacks.Navigate(clsDynamicReference, true);
                }
                else
                {
                    // Other application types use the first content entry. The store list is the
                    // first one whose type is Content, or null if there is none.
                    SApplicationContentLessonsData clsApplicationContentLessonsData = this.mclsSettings.StartupLogicData.ApplicationData.ContentLessons.Values.First();
                    SClientStoreProductsListData clsMainStoreProductList = mclsSettings.StartupLogicData.ApplicationData.ApplicationVersionData.StoreProductsLists.Values.FirstOrDefault(clsStoreProductList => clsStoreProductList.Type == StoreProductsListTypesEnum.Content);

                    // Вход в главную страницу.

                    if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.TWScreenFreeVersion)
                    {
                        SMainPageSettings clsSettings = this.MainPageSettingsGet(clsApplicationContentLessonsData.ContentMainData.ContentShortID, clsMainStoreProductList);
                        SDynamicReference clsDynamicReference = new SDynamicReference("PGMainPage1", "PGMainPage1.UCMainPage", clsSettings);
                        this.Callbacks.Navigate(clsDynamicReference, true);
                    }
                    else
                    {
                        // Вход в страницу урока.

                        if (clsAppUserContentLessonsData == null)
                        {
                            // With no recorded progress, the lesson with the smallest Position is
                            // opened. For positions 3, 1 and 2 the lesson at position 1 is picked;
                            // First throws on an empty set, and the outer catch handles that.
                            SLessonMainPageData clsLessonMainPageDataFirst = clsApplicationContentLessonsData.ContentMainData.LessonMainPageData.Values.OrderBy(clsLesson => clsLesson.Position).First();
                            SLessonPageSettings clsSettings = this.LessonPageSettingsGet(clsApplicationContentLessonsData.ContentMainData.ContentShortID, clsMainStoreProductList, clsLessonMainPageDataFirst.ID.Value);
                            SDynamicReference clsDynamicReference = new SDynamicReference("PGLessonPage1", "PGLessonPage1.UCLessonPage", clsSettings);
                            this.Callbacks.Navigate(clsDynamicReference, true);
                        }
                        else
                        {
                            // Вход на последнюю страницу.

                            if (clsAppUserContentLessonsData.LastWorkExam == true)
                            {
                                SExamPageSettings clsSettings = this.ExamPageSettingsGet(clsAppUserContentLessonsData.ContentShortID, clsMainStoreProductList);
                                SDynamicReference clsDynamicReference = new SDynamicReference("PGExamPage1", "PGExamPage1.UCExamPage", clsSettings);
                                this.Callbacks.Navigate(clsDynamicReference, true);
                            }
                            else
                            {
                                Guid iLessonID;
                                // The last lesson worked on is resumed when it is recorded;
                                // otherwise the lowest-position lesson is chosen, the same way as
                                // with no progress.
                                if (clsAppUserContentLessonsData.LastWorkLessonID != null)
                                {
                                    iLessonID = clsAppUserContentLessonsData.LastWorkLessonID.Value;
                                }
                                else
                                {
                                    SLessonMainPageData clsLessonMainPageDataFirst = clsApplicationContentLessonsData.ContentMainData.LessonMainPageData.Values.OrderBy(clsLesson => clsLesson.Position).First();
                                    iLessonID = clsLessonMainPageDataFirst.ID.Value;
                                }

                                SLessonPageSettings clsSettings = this.LessonPageSettingsGet(clsAppUserContentLessonsData.ContentShortID, clsMainStoreProductList, iLessonID);
                                SDynamicReference clsDynamicReference = new SDynamicReference("PGLessonPage1", "PGLessonPage1.UCLessonPage", clsSettings);
                                this.Callbacks.Navigate(clsDynamicReference, true);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        /// <summary>
        /// Builds settings for the main page from the shared application data and a fresh main-page
        /// skin. If a step throws, the partly filled object is still returned, because it was
        /// assigned before the failing line.
        /// </summary>
        private SMainPageSettings MainPageSettingsGet(string iContentShortID, SClientStoreProductsListData iMainStoreProductList)
        {
            SMainPageSettings clsResult = null;

            try
            {
                clsResult = new SMainPageSettings();

                clsResult.ApplicationData = this.mclsSettings.StartupLogicData.ApplicationData;
                clsResult.ContentShortID = iContentShortID;
                clsResult.MainStoreProductList = iMainStoreProductList;

                clsResult.SkinManager = this.mclsSkinManager.MainPageSkinGet();
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return clsResult;
        }

        private SRootPageSettings RootPageSettingsGet()
        {
            SRootPageSettings clsResult = null;

            try
            {
                // The root page gets its background from Internet storage, the shared settings
                // logic and the whole startup data, not just one content.
                clsResult = new SRootPageSettings();

                clsResult.Background.StorageType = StorageTypesEnum.Internet;

                clsResult.SkinManager = this.mclsSkinManager.RootPageSkinGet();

                clsResult.SettingsLogic = CSettingsLogic.Current;

                clsResult.StartupLogicData = mclsSettings.StartupLogicData;
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return clsResult;
        }

        /// <summary>
        /// Builds settings for the exam page and loads that content's exam data into the shared
        /// application data before the page opens.
        /// </summary>
        private SExamPageSettings ExamPageSettingsGet(string iContentShortID, SClientStoreProductsListData iMainStoreProductList)
        {
            SExamPageSettings clsResult = null;

            try
            {
                clsResult = new SExamPageSettings();

                clsResult.SkinManager = this.mclsSkinManager.ExamPageSkinGet();

                clsResult.ApplicationData = this.mclsSettings.StartupLogicData.ApplicationData;
                clsResult.ContentShortID = iContentShortID;
                clsResult.MainStoreProductList = iMainStoreProductList;

                CSettingsLogic.Current.ContentLessonsExamsDataLoad(clsResult.ApplicationData, iContentShortID);
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return clsResult;
        }

        /// <summary>
        /// Builds settings for the lesson page. LessonDataPrepare runs on the shared application
        /// data before the lesson is read back from it by content ID and then by SGuid-wrapped
        /// lesson ID.
        /// </summary>
        private SLessonPageSettings LessonPageSettingsGet(string iContentShortID, SClientStoreProductsListData iMainStoreProductList, Guid iLessonID)
        {
            SLessonPageSettings clsResult = null;

            try
            {
                clsResult = new SLessonPageSettings();

                clsResult.SkinManager = this.mclsSkinManager.LessonPageSkinGet();

                clsResult.ApplicationData = this.mclsSettings.StartupLogicData.ApplicationData;
                clsResult.ContentShortID = iContentShortID;
                clsResult.MainStoreProductList = iMainStoreProductList;

                CSettingsLogic.Current.LessonDataPrepare(clsResult.ApplicationData, iContentShortID, iLessonID);

                clsResult.LessonData = clsResult.ApplicationData.ContentLessons[iContentShortID].Lessons[new SGuid(iLessonID)];
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return clsResult;
        }

        /*
         * Этот кусок кода - переход на полную версию для тех, кто только установил бесплатное приложение!
         */
        private bool PromoteCheck()
        {
            bool blnResult = false;

            try
            {
                // Платформа и язык приложения.

                SVersion clsVersion = null;
                SVersion clsLocalSettingsVersion = null;

                // Thresholds are set only for the Windows Store runtime with Russian language,
                // with different values for phones. On any other runtime or language both stay
                // null and neither check below runs.
                if (((CExceptionService.RuntimeType).IsWindowsStore()) && (CConstManager.Language == LanguagesEnum.Ru))
                {
                    if (CDeviceInformation.DeviceInformation.DeviceType == DeviceTypeEnum.Phone)
                    {
                        clsVersion = new SVersion(1, 1, 0, 36);
                        clsLocalSettingsVersion = new SVersion(1, 1, 0, 42);
                    }
                    else
                    {
                        clsVersion = new SVersion(1, 1, 0, 8);
                        clsLocalSettingsVersion = new SVersion(1, 1, 0, 11);
                    }
                }

                // Проверка.

                if ((clsVersion != null) && this.SettingsFilesExist(this.mclsSettings.StartupLogicData.Statistics) && 
                    (mclsSettings.StartupLogicData.ApplicationData.LocalSettingsVersion == null) && (CApplication.Version >= clsVersion))
                {
                    bool blnPromoteCheckComplete = false;

                    // If there are roaming files, promotion happens only when
                    // RoamingUserSettings.xml is present with a null version. A roaming set
                    // without that file, or with a versioned one, gives false.
                    if (mclsSettings.StartupLogicData.Statistics.RoamingFiles.Count > 0)
                    {
                        SFileStatistics clsRoamingUserSettings;
                        if ((mclsSettings.StartupLogicData.Statistics.RoamingFiles.TryGetValue("RoamingUserSettings.xml", out clsRoamingUserSettings)) && (clsRoamingUserSettings.Version == null))
                        {
                            blnPromoteCheckComplete = true;
                        }
                    }
                    else
                    {
                        blnPromoteCheckComplete = true;
                    }

                    if (blnPromoteCheckComplete)
                    {
                        blnResult = true;

                        CApplicationService.Current.Store.Promote("настройки не установленной версии");
                    }
                }

                // Separate from the first check. Recorded local settings at or below the second
                // threshold trigger Promote, but the result is not changed.
                if ((clsLocalSettingsVersion != null) && (mclsSettings.StartupLogicData.ApplicationData.LocalSettingsVersion != null) && 
                    (mclsSettings.StartupLogicData.ApplicationData.LocalSettingsVersion <= clsLocalSettingsVersion))
                {
                    CApplicationService.Current.Store.Promote("настройки ранней версии");
                }
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return blnResult;
        }

        /*
         * Существуют ли файлы настроек?
         */
        private bool SettingsFilesExist(SApplicationStatistics iStatistics)
        {
            bool blnResult = false;

            try
            {
                List<SFileStatistics> clsAllFileList = new List<SFileStatistics>();
                clsAllFileList.AddRange(iStatistics.LocalFiles.Values);
                clsAllFileList.AddRange(iStatistics.RoamingFiles.Values);

                foreach (SFileStatistics clsFileStatistics in clsAllFileList)
                {
                    if (clsFileStatistics.Name.Contains(".xml"))
                    {
                        blnResult = true;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return blnResult;
        }

        #region IUIElement

        /// <summary>
        /// Layout runs only when the size differs from the stored one, so repeated calls with the
        /// same size cost nothing.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            try
            {
                SSize clsSizeNew = new SSize(iWidth, iHeight);
                if ((!mclsSize.HasValue) || mclsSize.Value != clsSizeNew)
                {
                    this.mclsSize = clsSizeNew;
                    this.InternalResize(this.mclsSize.Value.Width, this.mclsSize.Value.Height);
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        /// <summary>
        /// Each dimension is raised to the larger of the two children's minimums. For example, a
        /// width of 300 with minimums of 320 and 280 becomes 320. Both children then get the same
        /// full rectangle at the origin, with the indicator drawn over the background.
        /// </summary>
        private void InternalResize(double iWidth, double iHeight)
        {
            try
            {
                double dblMinWidth = this.InternalMinWidthGet();
                // Minimum height is asked for the requested width, not the width after clamping.
                double dblMinHeight = this.InternalMinHeightGet(iWidth);

                double iWidthNew = iWidth;
                if (iWidthNew < dblMinWidth)
                {
                    iWidthNew = dblMinWidth;
                }

                double iHeightNew = iHeight; 
                if (iHeightNew < dblMinHeight)
                {
                    iHeightNew = dblMinHeight;
                }

                SRect clsRectBackground = new SRect(0, 0, iWidthNew, iHeightNew);
                this.mclsBackground.SizeAndPositionSet(clsRectBackground);
                this.mclsBackground.Resize(clsRectBackground.Width, clsRectBackground.Height);

                SRect clsRectLoadingIndicator = new SRect(0, 0, iWidthNew, iHeightNew);
                this.mclsLoadingIndicatorSkin.SizeAndPositionSet(clsRectLoadingIndicator);
                this.mclsLoadingIndicatorSkin.Resize(clsRectLoadingIndicator.Width, clsRectLoadingIndicator.Height);
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }
        }

        private double InternalMinHeightGet(double iWidth)
        {
            double dblResult = 0;

            try
            {
                double dblMinHeightBackground = mclsBackground.MinHeightGet(iWidth);
                double dblMinHeightLoadingIndicator = mclsLoadingIndicatorSkin.MinHeightGet();

                // Both children share one rectangle, so the larger of their minimum heights is the
                // one that must fit.
                dblResult = Math.Max(dblMinHeightBackground, dblMinHeightLoadingIndicator);
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return dblResult;
        }

        private double InternalMinWidthGet()
        {
            double dblResult = 0;

            try
            {
                double dblMinWidthBackground = this.mclsBackground.MinWidthGet();
                double dblMinWidthLoadingIndicator = this.mclsLoadingIndicatorSkin.MinWidthGet();

                dblResult = Math.Max(dblMinWidthBackground, dblMinWidthLoadingIndicator);
            }
            catch (Exception exc)
            {
                CExceptionService.Catch(exc);
            }

            return dblResult;
        }

        #endregion

        #region IPortableSettings

        public override void SettingsApply(object iSettings)
        {
            try
            {
                // Установка расширенных параметров.

                this.mclsSize = null;

                // Установка обыкновенных параметров.

                if (iSettings == null)
                {
                    // Missing settings or missing skin manager names are raised as errors and end
                    // in this method's catch before any object is created.
                    CExceptionService.SystemExceptionThrow("Настройки не заданы.");
                }
                // The cast throws if the object is not SStartupPageSettings; that also ends in the
                // catch.
                this.mclsSettings = (SStartupPageSettings)iSettings;

                if ((mclsSettings.SkinManager.AssemblyName == null) || (mclsSettings.SkinManager.ClassName == null))
                {
                    CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
                }

                // Создание объектов.

                if (mclsSkinManager == null)
                {
                    // Creates the skin manager by reflection from the names in the settings; its
                    // own settings are applied before any skin is requested.
                    mclsSkinManager = CActivator.ObjectCreate<ASkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
                    mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsSkinManager.SettingsApply(mclsSettings.SkinManager.Settings);
                }

                // Background

                if (mclsBackground == null)
                {
                    mclsBackground = mclsSkinManager.BackgroundSkinGet();
                    base.ChildAppend(mclsBackground);
                    mclsBackground.ZIndex = BACKGROUND_ZINDEX;
                    mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
                }

                // LoadingIndicator

                if (this.mclsLoadingIndicatorSkin == null)
                {
                    this.mclsLoadingIndicatorSkin = this.mclsSkinManager.LoadingIndicatorSkinGet();
                    this.mclsLoadingIndicatorSkin.OnErrorOccurred += Handler_OnErrorOccurred;

                    // The indicator is made input-transparent so it does not take clicks meant for
                    // the background, such as the privacy-policy buttons.
                    mclsLoadingIndicatorSkin.InputTransparentSet(true);

                    // Added after the background, so the indicator is the later child of the two.
                    base.ChildAppend(this.mclsLoadingIndicatorSkin);
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CatchHandle(this, exc);
            }
        }

        #endregion
    }
}
