/*
 * Hosts a help page built from skin controls and pluggable hint logic. SettingsApply uses the skin
 * manager named in the settings to create a background, an optional caption, two toolbars and a
 * content control, and builds the hint logic named in the lesson data; the controls persist across
 * calls while the logic is rebuilt on each call. OnNavigatedTo asks the logic for web content and
 * feeds it to the content control at a saved scroll position. Resize lays out the controls from
 * skin offsets and minimum sizes, and toolbar clicks either go back or open the synopsis page.
 */
using System;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGSynopsisPage1;

namespace PGHelpPage1
{
    /// <summary>
    /// SettingsApply has to run before OnNavigatedTo, Resize or OnNavigatedFrom, because those
    /// methods use the skin manager, controls and logic it creates.
    /// </summary>
    public class UCHelpPage : APageContent, IChildObjectsDisposeMethod
    {
        // Константы

        private const int BACKGROUND_ZINDEX = 0;
        /// <summary>
        /// The background is lowest at 0; the caption and content share 1; both toolbars share 2,
        /// the highest value used here.
        /// </summary>
        private const int PAGECAPTION_ZINDEX = 1;
        private const int LEFTTOOLBAR_ZINDEX = 2;
        private const int RIGHTTOOLBAR_ZINDEX = 2;
        private const int CONTENT_ZINDEX = 1;



        // Поля

        SHelpPageSettings mclsSettings;
        ASkinManager mclsSkinManager;
        ABackgroundSkin mclsBackground;
        APageCaptionSkin mclsPageCaption;
        AToolbarSkin mclsLeftToolbar;
        AToolbarSkin mclsRightToolbar;
        AContentSkin mclsContentControl;
        /// <summary>
        /// Rebuilt on every SettingsApply call; the previous instance is disposed first.
        /// </summary>
        AHelpPageUniqueLogic mclsUniqueLogic;
        /// <summary>
        /// Size of the last layout; Resize compares against it to skip redundant layout, and
        /// SettingsApply zeroes it to force the next one.
        /// </summary>
        double mdblWidth;
        double mdblHeight;
        /// <summary>
        /// Scroll position saved by OnNavigatedFrom and used by OnNavigatedTo when no position is
        /// passed in.
        /// </summary>
        SPoint mptScrollPosition = new SPoint();

        #region APageContent members

        public override void SettingsApply(object iSettings)
        {
            // Each method here uses the same frame: BeforeBodyProcess with the method's signature
            // text, the body inside try, and any caught exception handed together with this
            // parameter array to AfterBodyProcess.
            object[,] parameters = new object[,] { { "iSettings", iSettings } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, typeof(UCHelpPage), "SettingsApply(System.Object)", ref callException);

                // Zeroing the stored size makes the next Resize differ from it, so for example
                // Resize(800, 600) lays the page out again even if the page already had that size.
                mdblHeight = 0;
                mdblWidth = 0;
                mptScrollPosition = new SPoint();

                // New settings can name a different hint, so the old logic object is released
                // before a new one is built below.
                if (mclsUniqueLogic != null)
                {
                    mclsUniqueLogic.Dispose();
                    mclsUniqueLogic = null;
                }

                if (iSettings == null)
                {
                    CExceptionService.SystemExceptionThrow("Настройки не заданы.");
                }

                // A settings object of another type makes this cast throw, and the catch below
                // handles that like any other failure.
                mclsSettings = (SHelpPageSettings)iSettings;



                if (mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null)
                {
                    CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
                }

                // The skin manager and skin controls are created only while their fields are null,
                // so later SettingsApply calls reuse them; once ChildObjectsDispose nulls the
                // fields, they are built again here.
                if (mclsSkinManager == null)
                {
                    mclsSkinManager = CActivator.ObjectCreate<ASkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
                    mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                    // The handler is attached before the manager applies its settings, so an error
                    // it raises during that call can reach this page.
                    mclsSkinManager.SettingsApply(mclsSettings.SkinManager.Settings);
                }

                if (mclsBackground == null)
                {
                    mclsBackground = mclsSkinManager.BackgroundSkinGet();
                    ChildAppend(mclsBackground);
                    mclsBackground.ZIndex = BACKGROUND_ZINDEX;
                    mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
                }

                if (mclsPageCaption == null)
                {
                    // The caption skin is optional: a null result leaves the page without a
                    // caption, and the sizing and layout methods check for null.
                    mclsPageCaption = mclsSkinManager.PageCaptionSkinGet();
                    if (mclsPageCaption != null)
                    {
                        ChildAppend(mclsPageCaption);
                        mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
                        mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
                    }
                }

                // Runs on every call, so a new PageCaption replaces the text even when the caption
                // control already exists.
                if (mclsPageCaption != null)
                {
                    mclsPageCaption.CaptionSet(mclsSettings.PageCaption);
                }

                if (mclsLeftToolbar == null)
                {
                    mclsLeftToolbar = mclsSkinManager.ToolbarSkinGet();
                    ChildAppend(mclsLeftToolbar);
                    mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
                    mclsLeftToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                    // Both toolbars share one click handler, which tells them apart by the button
                    // type passed in.
                    mclsLeftToolbar.OnButtonClick += Toolbar_OnButtonClick;

                    SPageCaptionToolbarSkinSettings leftToolbarSettings = new SPageCaptionToolbarSkinSettings();
                    SPageCaptionToolbarButtonSkinSettings leftToolbarButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    // The left toolbar holds a single BACK button at position 0.
                    leftToolbarButtonSettings.Position = 0;
                    leftToolbarButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.BACK;
                    leftToolbarSettings.Buttons.Add(leftToolbarButtonSettings);
                    mclsLeftToolbar.SettingsApply(leftToolbarSettings);
                }

                if (mclsRightToolbar == null)
                {
                    mclsRightToolbar = mclsSkinManager.ToolbarSkinGet();
                    ChildAppend(mclsRightToolbar);
                    mclsRightToolbar.ZIndex = RIGHTTOOLBAR_ZINDEX;
                    mclsRightToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsRightToolbar.OnButtonClick += Toolbar_OnButtonClick;

                    SPageCaptionToolbarSkinSettings rightToolbarSettings = new SPageCaptionToolbarSkinSettings();
                    SPageCaptionToolbarButtonSkinSettings rightToolbarButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    rightToolbarButtonSettings.Position = 0;
                    rightToolbarButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.SYNOPSIS;
                    // The synopsis button starts disabled and is enabled by
                    // mclsContentControl_OnContentLoaded once the content has loaded.
                    rightToolbarButtonSettings.IsDisabled = true;
                    rightToolbarSettings.Buttons.Add(rightToolbarButtonSettings);
                    mclsRightToolbar.SettingsApply(rightToolbarSettings);
                }

                if (mclsContentControl == null)
                {
                    mclsContentControl = mclsSkinManager.ContentSkinGet();
                    ChildAppend(mclsContentControl);
                    mclsContentControl.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsContentControl.OnContentLoaded += mclsContentControl_OnContentLoaded;
                    mclsContentControl.ZIndex = CONTENT_ZINDEX;
                }

                // The hint is found in the lesson map by ContentShortID and then by the task's
                // HintID; its logic assembly and class names pick which AHelpPageUniqueLogic to
                // build, and both must be present.
                if (mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.Hints[mclsSettings.TaskSettings.HintID].LogicAssemblyName == null || mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.Hints[mclsSettings.TaskSettings.HintID].LogicClassName == null)
                {
                    CExceptionService.SystemExceptionThrow("Класс уникальной логики не задан.");
                }
                mclsUniqueLogic = CActivator.ObjectCreate<AHelpPageUniqueLogic>(mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.Hints[mclsSettings.TaskSettings.HintID].LogicAssemblyName, mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.Hints[mclsSettings.TaskSettings.HintID].LogicClassName);
                mclsUniqueLogic.OnErrorOccurred += Handler_OnErrorOccurred;
                // The logic receives the full page settings, including lesson, application data
                // and task.
                mclsUniqueLogic.SettingsApply(mclsSettings);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, exception, callException, parameters, innerException);
        }

        private void mclsContentControl_OnContentLoaded()
        {
            object[,] parameters = null;
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, this, typeof(UCHelpPage), "mclsContentControl_OnContentLoaded()", ref callException);
                // Once content is loaded, the user may open the synopsis.
                mclsRightToolbar.ButtonEnabledSet(PageCaptionToolbarButtonTypesEnum.SYNOPSIS, true);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, this, exception, callException, parameters, innerException);
        }

        /// <summary>
        /// Only BACK and SYNOPSIS are acted on; any other button type falls through and does
        /// nothing.
        /// </summary>
        private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
        {
            object[,] parameters = new object[,] { { "iButton", iButton } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, this, typeof(UCHelpPage), "Toolbar_OnButtonClick(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)", ref callException);
                if (iButton == PageCaptionToolbarButtonTypesEnum.BACK)
                {
                    Callbacks.Back(null);
                }
                else if (iButton == PageCaptionToolbarButtonTypesEnum.SYNOPSIS)
                {
                    SynopsisPageShow();
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, this, exception, callException, parameters, innerException);
        }

        public override void OnNavigatedTo(object iUserData)
        {
            object[,] parameters = new object[,] { { "iUserData", iUserData } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, typeof(UCHelpPage), "OnNavigatedTo(System.Object)", ref callException);
                // The default is the position saved by OnNavigatedFrom, or the empty point left by
                // SettingsApply; a non-null iUserData overrides it and has to be an SPoint,
                // otherwise the cast throws into the catch.
                SPoint scrollPosition = mptScrollPosition;
                if (iUserData != null)
                {
                    scrollPosition = (SPoint)iUserData;
                }
                DataRefresh(scrollPosition);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, exception, callException, parameters, innerException);
        }

        public override void OnNavigatedFrom(object iUserData)
        {
            object[,] parameters = new object[,] { { "iUserData", iUserData } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, typeof(UCHelpPage), "OnNavigatedFrom(System.Object)", ref callException);
                // Saved so that a later OnNavigatedTo with no user data returns the content to the
                // same place.
                mptScrollPosition = mclsContentControl.ScrollPositionGet();
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, exception, callException, parameters, innerException);
        }

        public override void Resize(double iWidth, double iHeight)
        {
            object[,] parameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, typeof(UCHelpPage), "Resize(System.Double, System.Double)", ref callException);
                // Layout runs only when the size differs from the last one, using exact double
                // comparison.
                if (iWidth != mdblWidth || iHeight != mdblHeight)
                {
                    mdblWidth = iWidth;
                    mdblHeight = iHeight;

                    InternalResize(mdblWidth, mdblHeight);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_METHOD, this, exception, callException, parameters, innerException);
        }

        /// <summary>
        /// Positions the controls in order: the background over the whole area, then the caption
        /// and both toolbars from the top, then the content below the lowest of them.
        /// ControlPositionGet turns the area and each control's offsets into a rectangle, and each
        /// control is both placed and resized to that rectangle.
        /// </summary>
        private void InternalResize(double iWidth, double iHeight)
        {
            object[,] parameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, typeof(UCHelpPage), "InternalResize(System.Double, System.Double)", ref callException);
                double dblY = 0;
                double dblX = 0;
                SRect rectBackground;
                SRect rectPageCaption;
                SRect rectLeftToolbar;
                SRect rectRightToolbar;
                SRect rectContent;

                // Offsets are read fresh from the skin manager on every layout.
                SOffsets offsets = mclsSkinManager.OffsetsGet();
                double dblControlMinWidth = InternalMinWidthGet(offsets);
                // The minimum height is computed for the requested width, not for the width after
                // clamping to the minimum.
                double dblControlMinHeight = InternalMinHeightGet(iWidth, offsets);

                // The laid-out area never goes below the minimums; for example, width 300 with a
                // minimum width of 420 lays out at 420, and the page then extends past the given
                // width.
                double dblControlWidth = System.Math.Max(iWidth, dblControlMinWidth);
                double dblControlHeight = System.Math.Max(iHeight, dblControlMinHeight);

                rectBackground = CPolyglotCommonLogic.ControlPositionGet(0, 0, dblControlWidth, dblControlHeight - dblY, offsets.BackgroundOffsets, mclsBackground);
                mclsBackground.SizeAndPositionSet(rectBackground);
                mclsBackground.Resize(rectBackground.Width, rectBackground.Height);

                // The content column is the control width capped by MaxContentWidth, or the full
                // width when that is null. For example, width 1000 with a cap of 600 gives 600 and
                // a centring offset of floor(400 / 2) = 200; width 500 with a cap of 600 gives 500
                // and an offset of 0.
                double dblMaxContentWidthToFit = System.Math.Min(dblControlWidth, offsets.MaxContentWidth == null ? dblControlWidth : (double)offsets.MaxContentWidth);
                double dblHorizontalOffset = System.Math.Floor((dblControlWidth - dblMaxContentWidthToFit) / 2);
                // In VERTICAL ad mode the caption and toolbars are confined to the centred column;
                // otherwise they span the full width while the content still uses the column.
                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.VERTICAL)
                {
                    dblControlWidth = dblMaxContentWidthToFit;
                    dblX = dblHorizontalOffset;
                }

                // With no caption the rectangle stays a new SRect, so the bottom comparison below
                // still has a value to read.
                rectPageCaption = new SRect();
                if (mclsPageCaption != null)
                {
                    rectPageCaption = CPolyglotCommonLogic.ControlPositionGet(dblX, dblY, dblControlWidth, dblControlHeight - dblY, offsets.PageCaptionOffsets, mclsPageCaption);
                    mclsPageCaption.SizeAndPositionSet(rectPageCaption);
                    mclsPageCaption.Resize(rectPageCaption.Width, rectPageCaption.Height);
                }

                rectLeftToolbar = CPolyglotCommonLogic.ControlPositionGet(dblX, dblY, dblControlWidth, dblControlHeight - dblY, offsets.LeftToolbarOffsets, mclsLeftToolbar);
                mclsLeftToolbar.SizeAndPositionSet(rectLeftToolbar);
                mclsLeftToolbar.Resize(rectLeftToolbar.Width, rectLeftToolbar.Height);

                rectRightToolbar = CPolyglotCommonLogic.ControlPositionGet(dblX, dblY, dblControlWidth, dblControlHeight - dblY, offsets.RightToolbarOffsets, mclsRightToolbar);
                mclsRightToolbar.SizeAndPositionSet(rectRightToolbar);
                mclsRightToolbar.Resize(rectRightToolbar.Width, rectRightToolbar.Height);

                // Content starts at the lowest bottom of the caption and toolbars; for example,
                // bottoms of 40, 48 and 52 put the content at 52, and it gets the height left
                // below that.
                dblY = System.Math.Max(rectPageCaption.Bottom, System.Math.Max(rectLeftToolbar.Bottom, rectRightToolbar.Bottom));
                double dblFreeHeight = dblControlHeight - dblY;
                dblY = dblY + System.Math.Floor((dblControlHeight - dblY - dblFreeHeight) / 2);
                // Content always sits in the centred column, whatever the ad mode.
                rectContent = CPolyglotCommonLogic.ControlPositionGet(dblHorizontalOffset, dblY, dblMaxContentWidthToFit, dblFreeHeight, offsets.ContentOffsets, mclsContentControl);
                mclsContentControl.SizeAndPositionSet(rectContent);
                mclsContentControl.Resize(rectContent.Width, rectContent.Height);
                dblY = rectContent.Bottom;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, exception, callException, parameters, innerException);
        }

        /// <summary>
        /// The widest need wins, and the two toolbars sit side by side, so their widths add. For
        /// example, toolbars of 120 and 150, a caption of 200 and content of 240 give max(200, 270,
        /// 240) = 270. A missing caption counts as 0.
        /// </summary>
        private double InternalMinWidthGet(SOffsets iOffsets)
        {
            object[,] parameters = new object[,] { { "iOffsets", iOffsets } };
            double dblResult = 0;
            Exception exception = null;
            CException innerException = null;
            CException callException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, typeof(UCHelpPage), "InternalMinWidthGet(PGHelpPage1.SOffsets)", ref callException);
                double dblBackgroundControlOptimalWidth = mclsBackground.MinWidthGet();
                double dblPageCaptionControlOptimalWidth = 0;
                if (mclsPageCaption != null)
                {
                    dblPageCaptionControlOptimalWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
                }
                double dblLeftToolbarControlOptimalWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);
                double dblRightToolbarControlOptimalWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsRightToolbar.MinWidthGet(), iOffsets.RightToolbarOffsets);
                double dblContentControlOptimalWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsContentControl.MinWidthGet(), iOffsets.ContentOffsets);

                dblResult = System.Math.Max(dblResult, dblBackgroundControlOptimalWidth);
                dblResult = System.Math.Max(dblResult, dblPageCaptionControlOptimalWidth);
                dblResult = System.Math.Max(dblResult, dblLeftToolbarControlOptimalWidth + dblRightToolbarControlOptimalWidth);
                dblResult = System.Math.Max(dblResult, dblContentControlOptimalWidth);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, exception, callException, parameters, innerException);
            return dblResult;
        }

        /// <summary>
        /// The caption and toolbars form one row as tall as the tallest of them, and the content
        /// stacks below it; the background only raises the floor. For example, a caption of 40,
        /// toolbars of 48 and 52 and content of 300 give 52 + 300 = 352, unless the background
        /// needs more.
        /// </summary>
        private double InternalMinHeightGet(double iWidth, SOffsets iOffsets)
        {
            object[,] parameters = new object[,] { { "iWidth", iWidth }, { "iOffsets", iOffsets } };
            double dblResult = 0;
            Exception exception = null;
            CException innerException = null;
            CException callException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, typeof(UCHelpPage), "InternalMinHeightGet(System.Double, PGHelpPage1.SOffsets)", ref callException);
                double dblBackgroundControlOptimalHeight = mclsBackground.MinHeightGet(iWidth);
                double dblPageCaptionControlOptimalHeight = 0;
                if (mclsPageCaption != null)
                {
                    dblPageCaptionControlOptimalHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
                }
                double dblLeftToolbarControlOptimalHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);
                double dblRightToolbarControlOptimalHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsRightToolbar.MinHeightGet(iWidth), iOffsets.RightToolbarOffsets);
                double dblContentControlOptimalHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsContentControl.MinHeightGet(iWidth), iOffsets.ContentOffsets);

                dblResult = System.Math.Max(dblPageCaptionControlOptimalHeight, System.Math.Max(dblLeftToolbarControlOptimalHeight, dblRightToolbarControlOptimalHeight)) + dblContentControlOptimalHeight;
                dblResult = System.Math.Max(dblResult, dblBackgroundControlOptimalHeight);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, exception, callException, parameters, innerException);
            return dblResult;
        }

        /// <summary>
        /// Needs the logic object built by SettingsApply; the scroll position is written into the
        /// content object before the content control refreshes from it.
        /// </summary>
        private void DataRefresh(SPoint iScrollPosition)
        {
            object[,] parameters = new object[,] { { "iScrollPosition", iScrollPosition } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, typeof(UCHelpPage), "DataRefresh(AIPortableService2.SPoint)", ref callException);
                SWebContent webContent = mclsUniqueLogic.ContentGet();
                webContent.ScrollPosition = iScrollPosition;
                mclsContentControl.DataRefresh(webContent);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, exception, callException, parameters, innerException);
        }

        /// <summary>
        /// Builds settings for the synopsis page from the lesson's synopsis metadata and navigates
        /// to that page by its assembly and class name.
        /// </summary>
        private void SynopsisPageShow()
        {
            object[,] parameters = null;
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, typeof(UCHelpPage), "SynopsisPageShow()", ref callException);
                SSynopsisPageSettings settings = new SSynopsisPageSettings();
                // The synopsis page gets the skin reference that this page's skin manager
                // supplies.
                settings.SkinManager = mclsSkinManager.SynopsisPageSkinGet();
                settings.StartPage = mclsSettings.Lesson.SynopsisMetadata.RootDocumentName;
                settings.PageCaption = mclsSettings.PageCaption;
                // Each synopsis file name is used to fetch its binary from
                // ApplicationData.ContentBinaries and is stored under the same name in
                // RelatedFiles.
                foreach (string item in mclsSettings.Lesson.SynopsisMetadata.Files)
                {
                    settings.RelatedFiles.Add(item, mclsSettings.ApplicationData.ContentBinaries[item]);
                }
                SDynamicReference logic = new SDynamicReference("PGSynopsisPage1", "PGSynopsisPage1.UCSynopsisPage", settings);

                Callbacks.Navigate(logic, true);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALC_METHOD, this, exception, callException, parameters, innerException);
        }

        /// <summary>
        /// The skin manager, every skin control and the logic object all report errors here, and
        /// each error is passed on with this page as its source.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            object[,] parameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, this, typeof(UCHelpPage), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref callException);
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, this, exception, callException, parameters, innerException);
        }

        #endregion

        #region IChildObjectsDisposeMethod members

        /// <summary>
        /// Disposes each child through CExceptionService and nulls its field, so a later
        /// SettingsApply finds null and builds them again.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            object[,] parameters = null;
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CLASS_OVERRIDE_METHOD, this, typeof(UCHelpPage), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref callException);
                CExceptionService.ObjectDispose(mclsSkinManager, true);
                mclsSkinManager = null;
                CExceptionService.ObjectDispose(mclsBackground, true);
                mclsBackground = null;
                CExceptionService.ObjectDispose(mclsPageCaption, true);
                mclsPageCaption = null;
                CExceptionService.ObjectDispose(mclsLeftToolbar, true);
                mclsLeftToolbar = null;
                CExceptionService.ObjectDispose(mclsRightToolbar, true);
                mclsRightToolbar = null;
                CExceptionService.ObjectDispose(mclsUniqueLogic, true);
                mclsUniqueLogic = null;
                CExceptionService.ObjectDispose(mclsContentControl, true);
                mclsContentControl = null;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CLASS_OVERRIDE_METHOD, this, exception, callException, parameters, innerException);
        }
        #endregion
    }
}
