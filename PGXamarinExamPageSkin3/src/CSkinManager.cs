/*
 * Supplies the exam page with its layout and with a skin object for each visible part, and names
 * the skins of the pages it links to. Page skins are handed back as references (an assembly name
 * plus a type name) to be loaded elsewhere, while part skins are constructed here, with a new
 * object on each call. OffsetsGet copies the exam page's "2" size set field by field, and
 * UCExamDescriptionSkin reads the same size set for its height, so the two agree. Every part-skin
 * getter shares one failure path: the construction error becomes a method exception, the partly
 * built object is disposed, and the getter returns whatever its variable holds.
 */
using System;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGExamPage1;

namespace PGXamarinExamPageSkin3
{
    /// <summary>
    /// Exam page skin of the v3/4 family (the startup and lesson list skins name it when the ad mode
    /// is AdAndAnnoyingDialogs), in the shape of the family's lesson page skin
    /// (PGXamarinLessonPageSkin4): the exam page's parts and the family's pages.
    /// </summary>
    public class CSkinManager : ASkinManager
    {
        /// <summary>
        /// Each page reference is an assembly name plus the full type name inside it, with no
        /// settings object.
        /// </summary>
        public override SDynamicReference QuestionPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference questionPageSkinSettings = new SDynamicReference("PGXamarinQuestionPageSkin3", "PGXamarinQuestionPageSkin3.CSkinManager", null);
            // The two strings must match the target assembly and the full type name inside it
            // exactly, because nothing here checks them; a misspelt name only shows up where the
            // reference is resolved.
            return questionPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference MessageBoxSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference messageBoxSkinSettings = new SDynamicReference("PGXamarinMessageBoxSkin3", "PGXamarinMessageBoxSkin3.CMessageBoxSkinManager", null);
            // The message box type is CMessageBoxSkinManager, not CSkinManager like the other page
            // references, so a type name cannot be built from the assembly name alone.
            return messageBoxSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference SettingsPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference settingsPageSkinSettings = new SDynamicReference("PGXamarinSettingsPageSkin3", "PGXamarinSettingsPageSkin3.CSkinManager", null);
            // A fresh reference is built on every call; nothing is cached between calls.
            return settingsPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference CabinetPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference cabinetPageSkinSettings = new SDynamicReference("PGXamarinCabinetPageSkin2", "PGXamarinCabinetPageSkin2.CSkinManager", null);
            // The cabinet reference points at version 2 and the statistics reference at version 1,
            // while the others point at 3; the number in the assembly name and in the type's
            // namespace have to be changed together.
            return cabinetPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference LessonListPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference lessonListPageSkinSettings = new SDynamicReference("PGXamarinLessonListPageSkin3", "PGXamarinLessonListPageSkin3.CSkinManager", null);
            return lessonListPageSkinSettings;
        }
        //------------------------------------------------------------------------------------------
        public override SDynamicReference StatisticsPageSkinGet()
        {
            //Создать возвращаемый объект
            SDynamicReference statisticsPageSkinSettings = new SDynamicReference("PGXamarinStatisticsPageSkin1", "PGXamarinStatisticsPageSkin1.CSkinManager", null);
            return statisticsPageSkinSettings;
        }

        /// <summary>
        /// The settings argument is ignored, so the exam page skin has no runtime settings of its
        /// own.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
        }
        //------------------------------------------------------------------------------------------
        public override SOffsets OffsetsGet()
        {
            //Определить параметры
            SExamPageSkinSizes examPageSizes;
            // This is the same size set that UCExamDescriptionSkin.InternalFixedHeightGet reads,
            // so switching the provider call in only one place would let the description's
            // reported height disagree with the offsets built here.
            examPageSizes = CSizeProvider.ExamPageSkinSizes2Get();

            //Создать возвращаемый объект
            SOffsets examPageSkinOffsets = new SOffsets();
            // Each field is copied one to one and only the names differ (MaxWidth to
            // MaxContentWidth, DescriptionOffsets to ExamDescriptionOffsets), so a field added to
            // either structure is not carried over until a line is added here.
            examPageSkinOffsets.MaxContentWidth = examPageSizes.MaxWidth;
            examPageSkinOffsets.MaxContentHeight = examPageSizes.MaxHeight;
            examPageSkinOffsets.BackgroundOffsets = examPageSizes.BackgroundOffsets;
            examPageSkinOffsets.PageCaptionOffsets = examPageSizes.PageCaptionOffsets;
            examPageSkinOffsets.LeftToolbarOffsets = examPageSizes.LeftToolbarOffsets;
            examPageSkinOffsets.CenterToolbarOffsets = examPageSizes.CenterToolbarOffsets;
            examPageSkinOffsets.RightToolbarOffsets = examPageSizes.RightToolbarOffsets;
            examPageSkinOffsets.ExamDescriptionOffsets = examPageSizes.DescriptionOffsets;
            examPageSkinOffsets.StatisticsIndicatorOffsets = examPageSizes.StatisticsIndicatorOffsets;
            examPageSkinOffsets.NavigatorOffsets = examPageSizes.NavigatorOffsets;
            return examPageSkinOffsets;
        }
        //------------------------------------------------------------------------------------------
        public override ABackgroundSkin BackgroundSkinGet()
        {
            //Собрать объект файла моста
            ABackgroundSkin backgroundSkin;
            // Starting from null decides the result on failure. Example: if the UCBackgroundSkin
            // constructor throws, the assignment never completes, backgroundSkin stays null,
            // ObjectDispose is handed null and the method returns null.
            backgroundSkin = null;
            try
            {
                backgroundSkin = new PGXamarinCommonSkin1.UCBackgroundSkin();
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                // The wrapped exception is not thrown from this method, so it returns normally
                // after a failure, and the caller sees the failure through the null result.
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
                    // An error raised while disposing is attached to the method exception as an
                    // element, so the construction error and the disposal error are kept together
                    // in one object.
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            return backgroundSkin;
        }
        //------------------------------------------------------------------------------------------
        public override AExamDescriptionSkin ExamDescriptionSkinGet()
        {
            //Собрать объект файла моста
            AExamDescriptionSkin examDescriptionSkin;
            examDescriptionSkin = null;
            try
            {
                // This resolves to the description skin in this assembly's own namespace, which
                // takes its fixed height from the same size set as OffsetsGet.
                examDescriptionSkin = new UCExamDescriptionSkin();
            }
            catch (Exception exception)
            {
                //Создать исключение
                CException methodException;
                // Same failure path as BackgroundSkinGet: a constructor failure leaves
                // examDescriptionSkin null and the method returns null.
                methodException = CExceptionService.MethodExceptionCreate(this, exception);
                //Удалить созданные на момент возникновения исключения объекты
                try
                {
                    if (methodException != null)
                    {
                        CExceptionService.ObjectDispose(examDescriptionSkin, true);
                    }
                }
                catch (Exception disposeError)
                {
                    CExceptionService.CompositeExceptionElementAdd(methodException, disposeError);
                }
            }

            return examDescriptionSkin;
        }
        //------------------------------------------------------------------------------------------
        public override APageCaptionSkin PageCaptionSkinGet()
        {
            //Собрать объект файла моста
            APageCaptionSkin pageCaptionSkin;
            pageCaptionSkin = null;
            try
            {
                // The caption uses the common skin assembly's UCPageCaptionSkin2; its spacing
                // comes from PageCaptionOffsets in OffsetsGet.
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
                // Same failure path as the other getters: a failing constructor leaves toolbarSkin
                // null, which is what the method then returns.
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
                // The navigator follows the same failure path, so a failing constructor yields
                // null instead of an exception.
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
            // Unlike the other getters, two steps run inside the try: construction and
            // SettingsApply, so either can lead into the catch.
            statisticsIndicatorSkin = null;
            try
            {
                // The cast repeats the concrete type, so the constructed type and the cast type
                // have to be changed together, or the cast throws InvalidCastException and the
                // catch path runs.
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
                        // When SettingsApply is the step that fails, statisticsIndicatorSkin
                        // already holds the new object, so that object is the one passed to
                        // ObjectDispose; when the constructor fails, it is null.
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
