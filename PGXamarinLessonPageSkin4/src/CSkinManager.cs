/*
 * Answers the lesson page's requests for skins in two ways. Each page getter returns only an
 * SDynamicReference: an assembly name, the full name of a manager type inside it, and null
 * settings, so nothing is created here. Each part getter builds a control skin directly and
 * returns that object, and all part getters share one failure path: construction runs in a try,
 * and on an exception the partly built object goes to CExceptionService.ObjectDispose. OffsetsGet
 * copies the "2" lesson page sizes field by field into SOffsets, and the class keeps no fields, so
 * getters may be called in any order and each call yields a new object.
 */
using System;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGLessonPage1;

namespace PGXamarinLessonPageSkin4
{
    /// <summary>
    /// Lesson page skin of the v3/4 family (the startup skin names it when the ad mode is
    /// AdAndAnnoyingDialogs): the shape of PGXamarinLessonPageSkin2 with the family's parts (caption 2,
    /// toolbar 4, navigator 4, statistics indicator 2, the "2" sizes) and the family's pages.
    /// </summary>
    public class CSkinManager : ASkinManager
    {
        /// <summary>
        /// Like every page getter below, this one builds a fresh reference on each call and passes
        /// null as the settings argument, so the named manager gets no settings from this skin; the
        /// assembly and type strings must match a real assembly and class exactly, since nothing
        /// here checks them.
        /// </summary>
        public override SDynamicReference AuthenticationPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference activityIndicatorSkinSettings = new SDynamicReference("PGXamarinAuthenticationPageSkin2", "PGXamarinAuthenticationPageSkin2.CSkinManager", null);
            return activityIndicatorSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference CabinetPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference cabinetPageSkinSettings = new SDynamicReference("PGXamarinCabinetPageSkin2", "PGXamarinCabinetPageSkin2.CSkinManager", null);
            return cabinetPageSkinSettings;
        }
        //--------------------------------------------------------------------------------------------------
        public override SDynamicReference LessonListPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonListPageSkinSettings = new SDynamicReference("PGXamarinLessonListPageSkin3", "PGXamarinLessonListPageSkin3.CSkinManager", null);
            return lessonListPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference LessonVideoListPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinLessonVideoListPageSkin1", "PGXamarinLessonVideoListPageSkin1.CSkinManager", null);
            return lessonPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference DictionaryPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinDictionaryPageSkin2", "PGXamarinDictionaryPageSkin2.CSkinManager", null);
            return lessonPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference DictionaryPage3SkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinDictionaryPageSkin4", "PGXamarinDictionaryPageSkin4.CSkinManager", null);
            // This override and DictionaryPageSkinGet are separate: DictionaryPage3 resolves to
            // dictionary skin 4, while the plain dictionary page resolves to skin 2, so changing
            // one does not affect the other.
            return lessonPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference SynopsisPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinSynopsisPageSkin3", "PGXamarinSynopsisPageSkin3.CSkinManager", null);
            return lessonPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference SettingsPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinSettingsPageSkin3", "PGXamarinSettingsPageSkin3.CSkinManager", null);
            return lessonPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference MessageBoxSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinMessageBoxSkin3", "PGXamarinMessageBoxSkin3.CMessageBoxSkinManager", null);
            // Unlike the page references, this one names CMessageBoxSkinManager, the class that
            // the PGXamarinMessageBoxSkin3 assembly declares; a reference to a CSkinManager type
            // in that assembly would not match it.
            return lessonPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference StatisticsPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinStatisticsPageSkin1", "PGXamarinStatisticsPageSkin1.CSkinManager", null);
            return lessonPageSkinSettings;
        }

        //----------------------------------------------------------------------------------------------
        public override SDynamicReference QuestionPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonPageSkinSettings = new SDynamicReference("PGXamarinQuestionPageSkin3", "PGXamarinQuestionPageSkin3.CSkinManager", null);
            return lessonPageSkinSettings;
        }






        /// <summary>
        /// Accepts and ignores any settings, null included; this skin reads its sizes and colours
        /// from CSizeProvider and CColorProvider each time a getter runs, so there is nothing here
        /// to store or apply.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
        }
        //------------------------------------------------------------------------------------------
        public override SOffsets OffsetsGet()
        {
            //Определить параметры
            SLessonPageSkinSizes lessonPageSizes;
            // The sizes are fetched anew on every call and nothing is cached, so the offsets
            // always reflect what the provider returns at that moment.
            lessonPageSizes = CSizeProvider.LessonPageSkinSizes2Get();

            //Создать возвращаемый объект
            SOffsets lessonPageSkinOffsets = new SOffsets();
            // The maximum content width and height pass through unchanged; they come from the same
            // "2" sizes that fix every offset below.
            lessonPageSkinOffsets.MaxContentWidth = lessonPageSizes.MaxWidth;
            lessonPageSkinOffsets.MaxContentHeight = lessonPageSizes.MaxHeight;
            lessonPageSkinOffsets.BackgroundOffsets = lessonPageSizes.BackgroundOffsets;
            lessonPageSkinOffsets.PageCaptionOffsets = lessonPageSizes.PageCaptionOffsets;
            lessonPageSkinOffsets.LeftToolbarOffsets = lessonPageSizes.LeftToolbarOffsets;
            lessonPageSkinOffsets.CenterToolbarOffsets = lessonPageSizes.CenterToolbarOffsets;
            lessonPageSkinOffsets.RightToolbarOffsets = lessonPageSizes.RightToolbarOffsets;
            // The sizes type calls this field DescriptionOffsets, while the offsets type names it
            // LessonDescriptionOffsets; the two names refer to the same spacing.
            lessonPageSkinOffsets.LessonDescriptionOffsets = lessonPageSizes.DescriptionOffsets;
            lessonPageSkinOffsets.StatisticsIndicatorOffsets = lessonPageSizes.StatisticsIndicatorOffsets;

            // The navigator spacing is copied last; any SOffsets field not assigned in this method
            // keeps the value that the SOffsets constructor gives it.
            lessonPageSkinOffsets.NavigatorOffsets = lessonPageSizes.NavigatorOffsets;
            return lessonPageSkinOffsets;
        }
        //------------------------------------------------------------------------------------------
        public override AActivityIndicatorSkin ActivityIndicatorSkinGet()
        {
            //Собрать объект файла моста
            SAuthenticationPageColors authenticationPageColors;
            // The spinner takes its colour from the authentication page's colours (their
            // ProgressRing entry), so the activity indicator in the lesson page matches the one on
            // that page.
            authenticationPageColors = CColorProvider.AuthenticationPageColorsGet();
            // The indicator's settings type comes from XAActivityIndicator1; only Color is set, so
            // the other members keep the values the settings constructor gives them.
            XAActivityIndicator1.SActivityIndicatorSkinSettings skinSettings =
                new XAActivityIndicator1.SActivityIndicatorSkinSettings();
            skinSettings.Color = authenticationPageColors.ProgressRing;
            // Here the reference carries the settings object as its third argument and is handed
            // straight to the created skin's SettingsApply below, rather than being returned for
            // someone else to resolve.
            SDynamicReference dReference = new SDynamicReference("PGXamarinActivityIndicatorSkin1", "PGXamarinActivityIndicatorSkin1.CSkinManager", skinSettings);

            AActivityIndicatorSkin activityIndicatorSkin;
            // Starting at null means that, if the constructor itself throws, the catch block
            // passes null to ObjectDispose instead of an unassigned variable.
            activityIndicatorSkin = null;
            try
            {
                // Creation and SettingsApply sit in one try, so a failure in either step leads to
                // the same disposal of the object built so far.
                activityIndicatorSkin = new PGXamarinCommonSkin1.UCActivityIndicatorSkin();
                ((PGXamarinCommonSkin1.UCActivityIndicatorSkin)activityIndicatorSkin).SettingsApply(dReference);
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                // The caught exception is wrapped with this manager as its source; the wrapped
                // exception is what later disposal errors are attached to.
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    // Disposal runs only when a method exception was actually produced; if
                    // MethodExceptionCreate returns null, the object is left as it is.
                    if (methodException != null)
                    {
                        CExceptionService.ObjectDispose(activityIndicatorSkin, true);

                        // Clearing the variable after disposal means that a failed build returns
                        // null from this getter.
                        activityIndicatorSkin = null;
                    }
                }
                catch (Exception disposeError)
                {
                    // An error raised while disposing is added to the method exception as one more
                    // element, so the first failure is kept rather than replaced.
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            return activityIndicatorSkin;
        }

        public override ABackgroundSkin BackgroundSkinGet()
        {
            //Собрать объект файла моста
            ABackgroundSkin backgroundSkin;
            backgroundSkin = null;
            try
            {
                // The background is the shared one from PGXamarinCommonSkin1; no settings are
                // applied to it here, so its look comes from that skin alone.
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
                        CExceptionService.ObjectDispose(backgroundSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    // As in the other part getters, a disposal error is added to the method
                    // exception instead of escaping from this catch block.
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            return backgroundSkin;
        }
        //------------------------------------------------------------------------------------------
        public override ALessonDescriptionSkin LessonDescriptionSkinGet()
        {
            //Собрать объект файла моста
            ALessonDescriptionSkin lessondescriptionSkin;
            lessondescriptionSkin = null;
            try
            {
                // The lesson description skin is the one of PGXamarinLessonPageSkin2 (the family has
                // none of its own).
                lessondescriptionSkin = new PGXamarinLessonPageSkin2.UCLessonDescriptionSkin();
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
                        CExceptionService.ObjectDispose(lessondescriptionSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            return lessondescriptionSkin;
        }
        //------------------------------------------------------------------------------------------
        public override APageCaptionSkin PageCaptionSkinGet()
        {
            //Собрать объект файла моста
            APageCaptionSkin pageCaptionSkin;
            pageCaptionSkin = null;
            try
            {
                // The caption is the second caption skin of PGXamarinCommonSkin1; its spacing
                // comes from PageCaptionOffsets in OffsetsGet, not from this object.
                pageCaptionSkin = new PGXamarinCommonSkin1.UCPageCaptionSkin2();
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

            return pageCaptionSkin;
        }
        //------------------------------------------------------------------------------------------
        public override AToolbarSkin ToolbarSkinGet()
        {
            //Собрать объект файла моста
            AToolbarSkin toolbarSkin;
            toolbarSkin = null;
            try
            {
                // The toolbar skin comes from toolbar skin assembly 4. The left, center and right
                // toolbar spacing comes from OffsetsGet, not from this object.
                toolbarSkin = new PGXamarinToolbarSkin4.UCToolbarSkin();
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
                        // If the toolbar constructor throws, toolbarSkin is still null at this
                        // point, so ObjectDispose receives null.
                        CExceptionService.ObjectDispose(toolbarSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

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
                // The navigator skin comes from navigator skin assembly 4, and its spacing is set
                // by NavigatorOffsets.
                navigatorSkin = new PGXamarinNavigatorSkin4.UCNavigatorSkin();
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
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            return navigatorSkin;
        }
        //------------------------------------------------------------------------------------------
        public override AStatisticsIndicatorSkin StatisticsIndicatorSkinGet()
        {
            //Собрать объект файла моста
            AStatisticsIndicatorSkin statisticsIndicatorSkin;
            statisticsIndicatorSkin = null;
            try
            {
                // The statistics indicator is the second one of PGXamarinCommonSkin1, and its
                // SettingsApply is called with no argument, so this manager passes it no settings;
                // its spacing is StatisticsIndicatorOffsets.
                statisticsIndicatorSkin = new PGXamarinCommonSkin1.UCStatisticsIndicatorSkin2();
                ((PGXamarinCommonSkin1.UCStatisticsIndicatorSkin2)statisticsIndicatorSkin).SettingsApply();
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
                        // A failure in either the constructor or SettingsApply ends up here, and
                        // whatever had been assigned to the variable by then is what gets
                        // disposed.
                        CExceptionService.ObjectDispose(statisticsIndicatorSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            return statisticsIndicatorSkin;
        }


    }
}
