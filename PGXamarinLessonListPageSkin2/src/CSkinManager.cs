/*
 * Supplies the lesson list page with what it is built from: references to the skins of the other
 * pages, the page's layout offsets, and ready-made part skins for the background, caption, buy
 * control, toolbar, activity indicator and list. Page skins are only named: each reference pairs
 * an assembly name with a full type name, for the caller to resolve. Part skins are constructed
 * here directly, and only the activity indicator is configured before it is returned. The class
 * declares no fields, so each call builds a fresh object and the getters do not depend on one
 * another or on call order. Each part getter wraps construction the same way, disposing what it
 * made if an exception is caught and returning instead of rethrowing.
 */
using System;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGMainPage1;

namespace PGXamarinLessonListPageSkin2
{
    /// <summary>
    /// Lesson list (main page) skin of the v2 family (the startup skin names it once every product is
    /// bought, ad mode WithoutAd), in the shape of the family's lesson page skin
    /// (PGXamarinLessonPageSkin2): the page's parts and the family's pages. The list itself is the
    /// lesson list skin of PGXamarinLessonListPageSkin3.
    /// </summary>
    public class CSkinManager : ASkinManager
    {
        /// <summary>
        /// Each page reference is an assembly name plus the full type name inside it, with no
        /// settings object.
        /// </summary>
        public override SDynamicReference LessonPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinLessonPageSkin2", "PGXamarinLessonPageSkin2.CSkinManager", null);
            // A new reference is built on every call, and its settings slot is null, so the target
            // skin receives no settings through it.
            return lessonPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference QuestionPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference questionPageSkinSettings = new SDynamicReference("PGXamarinQuestionPageSkin2", "PGXamarinQuestionPageSkin2.CSkinManager", null);
            // Question pages are named by the question page skin assembly ending in 2, like the
            // lesson page reference above.
            return questionPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference ExamPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference examPageSkinSettings = new SDynamicReference("PGXamarinExamPageSkin2", "PGXamarinExamPageSkin2.CSkinManager", null);
            // The exam page reference follows the same pattern, with a null settings object.
            return examPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference SettingsPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference settingsPageSkinSettings = new SDynamicReference("PGXamarinSettingsPageSkin3", "PGXamarinSettingsPageSkin3.CSkinManager", null);
            // The settings and manual page references name assemblies ending in 3, while every
            // other page reference in this class names one ending in 2.
            return settingsPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference ManualPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference manualPageSkinSettings = new SDynamicReference("PGXamarinSynopsisPageSkin3", "PGXamarinSynopsisPageSkin3.CSkinManager", null);
            // The manual page is served by a synopsis page skin assembly rather than one named
            // after manuals.
            return manualPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference PurchasePageSkinGet(long iPurchasesCount)
        {
            //Создать возвращаемый объект
            SDynamicReference purchasePageSkinSettings = new SDynamicReference("PGXamarinPurchasePageSkin2", "PGXamarinPurchasePageSkin2.CSkinManager", null);
            // The purchase count argument is not read, so the same purchase page skin is named
            // whatever the count is.
            return purchasePageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference CabinetPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference cabinetPageSkinSettings = new SDynamicReference("PGXamarinCabinetPageSkin2", "PGXamarinCabinetPageSkin2.CSkinManager", null);
            // The cabinet page reference follows the same shape, with a null settings object.
            return cabinetPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference AuthenticationPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference authenticationPageSkinSettings = new SDynamicReference("PGXamarinAuthenticationPageSkin2", "PGXamarinAuthenticationPageSkin2.CSkinManager", null);
            // The authentication page reference follows the same shape, with a null settings
            // object.
            return authenticationPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference MessageBoxSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference messageBoxSkinSettings = new SDynamicReference("PGXamarinMessageBoxSkin2", "PGXamarinMessageBoxSkin2.CMessageBoxSkinManager", null);
            // The message box reference names CMessageBoxSkinManager rather than the CSkinManager
            // type used by the page references.
            return messageBoxSkinSettings;
        }

        /// <summary>
        /// The settings argument is ignored, so the lesson list skin has no runtime settings of its
        /// own.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
        }
        //------------------------------------------------------------------------------------------
        public override SOffsets OffsetsGet()
        {
            //Определить параметры
            SLessonListPageSkinSizes lessonListPageSizes;
            // Sizes are read from the shared size provider on each call, so the offsets reflect
            // the size settings current at that moment.
            lessonListPageSizes = CSizeProvider.LessonListPageSkinSizesGet();

            //Создать возвращаемый объект
            SOffsets lessonListPageSkinOffsets = new SOffsets();
            // The content limits come from MaxWidth and MaxHeight; the following offsets copy the
            // size fields of the same names.
            lessonListPageSkinOffsets.MaxContentWidth = lessonListPageSizes.MaxWidth;
            lessonListPageSkinOffsets.MaxContentHeight = lessonListPageSizes.MaxHeight;
            lessonListPageSkinOffsets.BackgroundOffsets = lessonListPageSizes.BackgroundOffsets;
            lessonListPageSkinOffsets.PageCaptionOffsets = lessonListPageSizes.PageCaptionOffsets;
            lessonListPageSkinOffsets.LeftToolbarOffsets = lessonListPageSizes.LeftToolbarOffsets;
            lessonListPageSkinOffsets.CenterToolbarOffsets = lessonListPageSizes.CenterToolbarOffsets;
            lessonListPageSkinOffsets.RightToolbarOffsets = lessonListPageSizes.RightToolbarOffsets;
            lessonListPageSkinOffsets.NavigatorOffsets = lessonListPageSizes.NavigatorOffsets;
            lessonListPageSkinOffsets.BuyControlOffsets = lessonListPageSizes.BuyControlOffsets;
            // The scrollbar width is the only value here taken from the navigator size settings
            // instead of the lesson list page sizes.
            lessonListPageSkinOffsets.ScrollbarWidth = CSizeProvider.NavigatorSkinSizesGet().ScrollbarWidth;
            return lessonListPageSkinOffsets;
        }
        //------------------------------------------------------------------------------------------
        public override AActivityIndicatorSkin ActivityIndicatorSkinGet()
        {
            //Собрать объект файла моста
            SAuthenticationPageColors authenticationPageColors;
            // The indicator colour is the ProgressRing entry of the authentication page colours,
            // not a colour of the lesson list page.
            authenticationPageColors = CColorProvider.AuthenticationPageColorsGet();
            XAActivityIndicator1.SActivityIndicatorSkinSettings skinSettings =
                new XAActivityIndicator1.SActivityIndicatorSkinSettings();
            skinSettings.Color = authenticationPageColors.ProgressRing;
            // The settings travel inside a dynamic reference to the activity indicator skin
            // assembly, and SettingsApply below receives that whole reference rather than the bare
            // settings.
            SDynamicReference dReference = new SDynamicReference("PGXamarinActivityIndicatorSkin1", "PGXamarinActivityIndicatorSkin1.CSkinManager", skinSettings);

            AActivityIndicatorSkin activityIndicatorSkin;
            // Starting at null keeps the variable definitely assigned for the return after the
            // catch block.
            activityIndicatorSkin = null;
            try
            {
                // The skin is created first and configured second; if SettingsApply throws, the
                // created object is still held in the variable and is disposed below.
                activityIndicatorSkin = new PGXamarinCommonSkin1.UCActivityIndicatorSkin();
                ((PGXamarinCommonSkin1.UCActivityIndicatorSkin)activityIndicatorSkin).SettingsApply(dReference);
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                // The caught exception is wrapped into a method exception tied to this manager; it
                // is not rethrown, so the method still returns normally.
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    // Cleanup runs only when a method exception was produced.
                    if (methodException != null)
                    {
                        // The partly configured indicator is released here, before the reference
                        // to it is dropped.
                        CExceptionService.ObjectDispose(activityIndicatorSkin, true);

                        // Clearing the variable makes the method return null instead of the
                        // disposed skin.
                        activityIndicatorSkin = null;
                    }
                }
                catch (Exception disposeError)
                {
                    // A failure during disposal is added to the method exception rather than
                    // replacing it, so the original cause is kept.
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            // Returns the configured indicator, or null after a failure.
            return activityIndicatorSkin;
        }
        //------------------------------------------------------------------------------------------
        public override ABackgroundSkin BackgroundSkinGet()
        {
            //Собрать объект файла моста
            ABackgroundSkin backgroundSkin;
            backgroundSkin = null;
            // The remaining part getters share this shape: construct inside try and, on failure,
            // wrap the exception, dispose what exists and fall through to the return without
            // rethrowing.
            try
            {
                // The background skin comes from the common skin assembly as is, with no settings
                // applied here.
                backgroundSkin = new PGXamarinCommonSkin1.UCBackgroundSkin();
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    if (methodException != null)
                    {
                        // If the constructor threw, the assignment never happened, so the variable
                        // is still null when passed here.
                        CExceptionService.ObjectDispose(backgroundSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            // Returns the new background skin, or null when its constructor threw.
            return backgroundSkin;
        }
        //------------------------------------------------------------------------------------------
        public override APageCaptionSkin PageCaptionSkinGet()
        {
            //Собрать объект файла моста
            APageCaptionSkin pageCaptionSkin;
            pageCaptionSkin = null;
            try
            {
                // The caption skin also comes unconfigured from the common skin assembly.
                pageCaptionSkin = new PGXamarinCommonSkin1.UCPageCaptionSkin();
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    if (methodException != null)
                    {
                        CExceptionService.ObjectDispose(pageCaptionSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            // Returns the new caption skin, or null when its constructor threw.
            return pageCaptionSkin;
        }
        //------------------------------------------------------------------------------------------
        public override ABuyControlSkin BuyControlSkinGet()
        {
            //Собрать объект файла моста
            ABuyControlSkin buyControlSkin;
            buyControlSkin = null;
            try
            {
                // The buy control skin is likewise taken from the common skin assembly without
                // settings.
                buyControlSkin = new PGXamarinCommonSkin1.UCBuyControlSkin();
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    if (methodException != null)
                    {
                        CExceptionService.ObjectDispose(buyControlSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            // Returns the new buy control skin, or null when its constructor threw.
            return buyControlSkin;
        }
        //------------------------------------------------------------------------------------------
        public override AToolbarSkin ToolbarSkinGet()
        {
            //Собрать объект файла моста
            AToolbarSkin toolbarSkin;
            toolbarSkin = null;
            try
            {
                // The toolbar skin comes from the toolbar skin assembly ending in 3 rather than
                // from the common skin assembly.
                toolbarSkin = new PGXamarinToolbarSkin3.UCToolbarSkin();
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    if (methodException != null)
                    {
                        CExceptionService.ObjectDispose(toolbarSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            // Returns the new toolbar skin, or null when its constructor threw.
            return toolbarSkin;
        }
        //------------------------------------------------------------------------------------------
        public override ANavigatorSkin NavigatorSkinGet()
        {
            //Собрать объект файла моста
            ANavigatorSkin navigatorSkin;
            navigatorSkin = null;
            try
            {
                // The navigator slot is filled by the lesson list skin, which is typed as
                // ANavigatorSkin, so the page drives the list through the navigator base type.
                navigatorSkin = new PGXamarinLessonListPageSkin3.UCLessonListSkin();
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    if (methodException != null)
                    {
                        CExceptionService.ObjectDispose(navigatorSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    // As in the other getters, a disposal failure joins the method exception
                    // instead of escaping.
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            // Returns the list skin, or null when its constructor threw.
            return navigatorSkin;
        }
    }
}
