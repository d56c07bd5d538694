/*
 * Builds pixel size sets for a question page, for its progress strip and for the shared bottom
 * buttons, converting fixed base-unit numbers into physical pixels through CUnitConverter. Each
 * public method follows the same pattern: it calls CExceptionService.BeforeBodyProcess inside a
 * try, fills a result object, keeps any caught exception, hands it to AfterBodyProcess in
 * ThrowException mode, and returns the result. Three of the methods read
 * CDeviceInformation.DeviceInformation when they are called and choose portrait or landscape
 * values from it, so a caller that cached a result would need to call again after the screen
 * changes shape. The question page method also picks answer button sizes from
 * CApplicationInfo.ApplicationType, and it starts from the object that PageSkinSizes2Get returns
 * instead of creating a new one.
 */
using System;
using GalroRio;
using XamSvg.Shared;
using Xamarin.Forms;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Contains methods for size providing.
    /// </summary>
    public static partial class CSizeProvider
    {
        /// <summary>
        /// Provides sizes for Question page skin.
        /// </summary>
        public static SQuestionPageSkinSizes QuestionPageSkinSizes2Get()
        {
            // These locals serve the exception wrapper. exceptionHandle, arguments and
            // generatedException stay null for the whole call. type and methodName name the call
            // site for CExceptionService, and realException is passed by reference into
            // BeforeBodyProcess and later to AfterBodyProcess.
            IExceptionHandle      exceptionHandle    = null;
            object[,]             arguments          = null;
            Type                  type               = typeof ( CSizeProvider );
            string                methodName         = "QuestionPageSkinSizes2Get()";
            // result starts as null. If the body throws before the assignment below, null is what
            // reaches the return, unless AfterBodyProcess leaves the method by throwing.
            SQuestionPageSkinSizes  result               = null;
            Exception             exception          = null;
            CException            generatedException = null;
            CException            realException      = null;

            try
            {
                // BeforeBodyProcess is called inside the try, so a failure there is caught and
                // passed on to AfterBodyProcess in the same way as a failure in the size code.
                CExceptionService.BeforeBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                      exceptionHandle,
                                                      type,
                                                      methodName,
                                                      ref realException );

                // The starting object comes from the generic PageSkinSizes2Get, and the writes
                // below overwrite or add fields on it. The IconSizes writes further down depend on
                // that object already holding a usable IconSizes collection; otherwise they throw,
                // and the catch below takes the exception.
                result = PageSkinSizes2Get<SQuestionPageSkinSizes> ();
                // The question, answer, phonetics and EvveVo rows share one height of 171 base
                // units, converted on the height axis. The task type row is 20 units.
                result.QuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 171 );
                result.AnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 171 );
                result.PhoneticsHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 171 );
                result.EvveVoHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 171 );
                result.TaskTypeHeignt = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 20 );
                // Border thickness and the star interval use the width conversion, while the row
                // heights above use the height conversion, so the two kinds of value are scaled by
                // separate calls.
                result.AnswerButtonBorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 8 );
                // The corner radius is given as a 12 by 12 size and passed through the uniform
                // conversion, the same variant most icon sizes below use, rather than through the
                // per-axis BaseToPhysicalPixelsConvert.
                result.AnswerButtonCornerRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 12, 12 ) );
                result.AnswerButtonInnerMargin = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 10, 10, 10, 10 ) );
                // The help button width comes from converting a (308, 0) size, and the next line
                // replaces only its Height with 88 units converted on the height axis. That member
                // write compiles only because AnswerHelpButtonSize is a field or a reference-typed
                // value; a struct exposed through a property would reject it.
                result.AnswerHelpButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 308, 0 ) );
                result.AnswerHelpButtonSize.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 88 );
                result.AnswerHelpButtonMargin = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0,0, 0) );
                result.AnswerResultGradeStarsInterval = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 10 );
                // Each icon size is stored under its IconTypesEnum key. All of them use the
                // uniform conversion except Tip (308 by 8), which goes through the per-axis
                // BaseToPhysicalPixelsConvert.
                result.IconSizes[ IconTypesEnum.BigSpeaker ] = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 131, 131 ) );
                result.IconSizes[ IconTypesEnum.Tip ] = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 308, 8 ) );
                result.IconSizes[ IconTypesEnum.AngleArrowForward ] = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 20, 36 ) );
                result.IconSizes[ IconTypesEnum.GradeStar ] = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 60, 60 ) );
                result.IconSizes[ IconTypesEnum.AngleArrowForward_2 ] = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 22, 32 ) );
                result.IconSizes[ IconTypesEnum.BigSpeaker_2 ] = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 38, 35 ) );
                result.IconSizes[ IconTypesEnum.GradeStar_2 ] = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 56, 52 ) );

                // The device information is read once here, and the orientation test below uses
                // that value.
                SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
                // Portrait values are used when the orientation is Portrait or PortraitFlipped, or
                // when the page rectangle is taller than it is wide. For example, a 800 by 1200
                // page reported as landscape still gets portrait values. A 1000 by 1000 page with
                // a landscape orientation takes the else branch, because the width is not smaller
                // than the height.
                if ( deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
                     deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped ||
                     deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height )
                {
                    // MaxWidth is 616 units in portrait and 1304 in landscape.
                    // AnswerButtonMaxDistance is (100, 10) here and (10, 100) in the landscape
                    // branch, so the two components swap between orientations. The minimum
                    // distance is zero in both.
                    result.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 616 );
                    result.AnswerButtonMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 100, 10 ) );
                    result.AnswerButtonMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 0, 0 ) );

                    // Each offsets group gets a fresh SControlOffsets before its alignments and
                    // offsets are set. Whatever PageSkinSizes2Get left in these fields is replaced
                    // in both branches.
                    result.TaskTypeOffsets = new SControlOffsets (  );
                    result.TaskTypeOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.TaskTypeOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.TaskTypeOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 19, 0, 0 ) );
                    // The gap beside the task type image uses the width conversion. The image
                    // itself, 67 by 8 here and 102 by 12 in landscape, uses the uniform
                    // conversion.
                    result.TaskTypeImageOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 20 );
                    result.TaskTypeImageSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 67, 8 ) );

                    result.QuestionOffsets = new SControlOffsets (  );
                    result.QuestionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.QuestionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.QuestionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 7, 0, 0 ) );
                    // The question and answer blocks each carry both an offsets group and a
                    // separate margins value. In portrait the two margins differ only in their
                    // second component (3 against 4).
                    result.QuestionMargins = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 12, 3, 12, 0 ) );

                    result.AnswerOffsets = new SControlOffsets (  );
                    result.AnswerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AnswerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.AnswerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 7, 0, 0 ) );
                    result.AnswerMargins = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 12, 4, 12, 0 ) );

                    result.PhoneticsOffsets = new SControlOffsets (  );
                    result.PhoneticsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.PhoneticsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.PhoneticsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 20, 0, 0 ) );

                    result.EvveVoOffsets = new SControlOffsets (  );
                    result.EvveVoOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.EvveVoOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.EvveVoOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 22, 0, 0 ) );

                    // The ad banner is the only group on this page aligned to Bottom, in both
                    // branches, and its offsets are zero in both.
                    result.AdBannerOffsets = new SControlOffsets (  );
                    result.AdBannerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AdBannerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
                    result.AdBannerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );

                    result.AnswerButtonsOffsets = new SControlOffsets (  );
                    result.AnswerButtonsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AnswerButtonsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.AnswerButtonsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );

                    result.AnswerResultOffsets = new SControlOffsets (  );
                    result.AnswerResultOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AnswerResultOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    // In portrait the answer result is pushed down by 93 units and the answer
                    // buttons group has no offset. The landscape branch reverses this, giving 92
                    // to the answer buttons and 0 to the result.
                    result.AnswerResultOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 93, 0, 0 ) );

                    result.ProgressOffsets = new SControlOffsets (  );
                    result.ProgressOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.ProgressOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    // The progress group gets 12 units in its first and third components in
                    // portrait. In landscape all four are zero.
                    result.ProgressOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 12, 0, 12, 0 ) );

                    result.RewardOffsets = new SControlOffsets (  );
                    result.RewardOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.RewardOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.RewardOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 11, 0, 0 ) );

                    // The speak and next buttons are 98 by 98 in both branches. Only their
                    // distances from the edges change: 13 bottom and 16 side in portrait, 2 and 44
                    // in landscape.
                    result.SpeakButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 98, 98 ) );
                    result.NextButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 98, 98 ) );

                    result.NextQuestionButtonOffsetBottom = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 13 );
                    result.NextQuestionButtonOffsetRight = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 16 );

                    result.SpeakerButtonOffsetBottom = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 13 );
                    result.SpeakerButtonOffsetLeft = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 16 );

                    // Only PolyglotEnglish and PolyglotEnglish8 get the wider answer buttons: 612
                    // by 116 here against 308 by 119 for every other application type.
                    if ( CApplicationInfo.ApplicationType == ApplicationTypesEnum.PolyglotEnglish ||
                         CApplicationInfo.ApplicationType == ApplicationTypesEnum.PolyglotEnglish8 )
                    {
                        result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 612, 116 ) );
                    }
                    else
                    {
                        result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 308, 119 ) );
                    }

                    // These counts are plain integers, not converted. A 2 column by 3 row grid in
                    // portrait holds up to six answer buttons, the same capacity as the 3 by 2
                    // grid used in landscape.
                    result.AnswerButtonsMaxColumnCount = 2;
                    result.AnswerButtonsMaxRowCount = 3;
                }
                else
                {
                    // Landscape values are used when the orientation is not portrait and the page
                    // is at least as wide as it is tall.
                    result.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 1304 );
                    result.AnswerButtonMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 10, 100 ) );
                    result.AnswerButtonMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 0, 0 ) );

                    result.TaskTypeOffsets = new SControlOffsets (  );
                    result.TaskTypeOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.TaskTypeOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.TaskTypeOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 31, 0, 0 ) );
                    result.TaskTypeImageOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 30 );
                    result.TaskTypeImageSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert ( new SSize ( 102, 12 ) );

                    result.QuestionOffsets = new SControlOffsets (  );
                    result.QuestionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.QuestionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    // In landscape the question block gets a 28 unit offset and no margin in its
                    // second component, where portrait uses 7 and 3.
                    result.QuestionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 28, 0, 0 ) );
                    result.QuestionMargins = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 12, 0, 12, 0 ) );

                    result.AnswerOffsets = new SControlOffsets (  );
                    result.AnswerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AnswerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.AnswerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );
                    result.AnswerMargins = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 12, 0, 12, 0 ) );

                    result.PhoneticsOffsets = new SControlOffsets (  );
                    result.PhoneticsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.PhoneticsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.PhoneticsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 14, 0, 0 ) );

                    result.EvveVoOffsets = new SControlOffsets (  );
                    result.EvveVoOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.EvveVoOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.EvveVoOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 18, 0, 0 ) );

                    result.AdBannerOffsets = new SControlOffsets (  );
                    result.AdBannerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AdBannerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
                    result.AdBannerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );

                    result.AnswerButtonsOffsets = new SControlOffsets (  );
                    result.AnswerButtonsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AnswerButtonsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.AnswerButtonsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 92, 0, 0 ) );

                    result.AnswerResultOffsets = new SControlOffsets (  );
                    result.AnswerResultOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.AnswerResultOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.AnswerResultOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );

                    result.ProgressOffsets = new SControlOffsets (  );
                    result.ProgressOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.ProgressOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.ProgressOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );

                    result.RewardOffsets = new SControlOffsets (  );
                    result.RewardOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                    result.RewardOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                    result.RewardOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );

                    result.SpeakButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 98, 98 ) );
                    result.NextButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 98, 98 ) );

                    result.NextQuestionButtonOffsetBottom = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 2 );
                    result.NextQuestionButtonOffsetRight = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 44 );

                    result.SpeakerButtonOffsetBottom = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 2 );
                    result.SpeakerButtonOffsetLeft = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 44 );

                    // The same application type test as in portrait. Here the Polyglot English
                    // apps get 600 by 163 buttons and all others get 433 by 163, so the heights
                    // match and only the width differs.
                    if ( CApplicationInfo.ApplicationType == ApplicationTypesEnum.PolyglotEnglish ||
                         CApplicationInfo.ApplicationType == ApplicationTypesEnum.PolyglotEnglish8 )
                    {
                        result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 600, 163 ) );
                    }
                    else
                    {
                        result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert ( new SSize ( 433, 163 ) );
                    }

                    // Three columns by two rows, mirroring the 2 by 3 portrait grid. Both allow
                    // six answer buttons at most.
                    result.AnswerButtonsMaxColumnCount = 3;
                    result.AnswerButtonsMaxRowCount = 2;
                }

                
            }
            catch ( Exception e )
            {
                // The exception is only stored here, not rethrown. Execution continues to
                // AfterBodyProcess, and result keeps whatever fields were set before the failure.
                exception = e;
            }

            // AfterBodyProcess receives the caught exception, or null after a normal run, together
            // with realException from BeforeBodyProcess and the null arguments and
            // generatedException, in the same ThrowException mode used at the start.
            CExceptionService.AfterBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                 exceptionHandle,
                                                 exception,
                                                 realException,
                                                 arguments,
                                                 generatedException );

            // This point is reached after a caught exception only if AfterBodyProcess returns
            // normally, and in that case result may be null or only partly filled.
            return result;
        }
        /// <summary>
        /// Builds progress strip sizes that do not depend on orientation: a bar stretched across
        /// the top, a stretched text area centred vertically, an overall height of 52 units and a
        /// bar height of 6 units.
        /// </summary>
        public static SProgressSkinSizes ProgressSkinSizesGet()
        {
            // These wrapper locals are the same as in the question method. methodName is the text
            // label handed to BeforeBodyProcess for this call.
            IExceptionHandle      exceptionHandle    = null;
            object[,]             arguments          = null;
            Type                  type               = typeof ( CSizeProvider );
            string                methodName         = "ProgressSkinSizesGet()";
            SProgressSkinSizes    result             = null;
            Exception             exception          = null;
            CException            generatedException = null;
            CException            realException      = null;

            try
            {
                CExceptionService.BeforeBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                      exceptionHandle,
                                                      type,
                                                      methodName,
                                                      ref realException );

                // A new SProgressSkinSizes is created on every call, so callers do not share one
                // instance through this method.
                result = new SProgressSkinSizes ();
                result.ProgressBarOffset = new SControlOffsets ();
                result.ProgressBarOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Strech;
                result.ProgressBarOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                // Both offsets are all zero, so placement comes only from the alignments: Strech
                // with Top for the bar, and Strech with Center for the text.
                result.ProgressBarOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );
                result.ProgressTextOffset = new SControlOffsets ();
                result.ProgressTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Strech;
                result.ProgressTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                result.ProgressTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );
                result.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 52 );
                result.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 6 );
                // The 65 unit text width goes through the height conversion, so it scales with the
                // same factor as the two heights above it.
                result.ProgressTextWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 65 );
            }
            catch ( Exception e )
            {
                exception = e;
            }

            // As in the question method, any caught exception is passed on here, and the return
            // below runs only if this call returns normally.
            CExceptionService.AfterBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                 exceptionHandle,
                                                 exception,
                                                 realException,
                                                 arguments,
                                                 generatedException );

            return result;
        }
        /// <summary>
        /// A second progress layout. It differs from ProgressSkinSizesGet in putting the bar at the
        /// Bottom, using a 70 unit text width, and choosing its heights from the same portrait test
        /// used by the question page.
        /// </summary>
        public static SProgressSkinSizes ProgressSkinSizes2Get()
        {
            IExceptionHandle      exceptionHandle    = null;
            object[,]             arguments          = null;
            Type                  type               = typeof ( CSizeProvider );
            string                methodName         = "ProgressSkinSizes2Get()";
            SProgressSkinSizes    result             = null;
            Exception             exception          = null;
            CException            generatedException = null;
            CException            realException      = null;

            try
            {
                CExceptionService.BeforeBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                      exceptionHandle,
                                                      type,
                                                      methodName,
                                                      ref realException );

                // A fresh object is created on each call, and the alignments and text width set
                // before the branch apply to both orientations.
                result = new SProgressSkinSizes ();
                result.ProgressBarOffset = new SControlOffsets ();
                result.ProgressBarOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Strech;
                result.ProgressBarOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
                result.ProgressBarOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );
                result.ProgressTextOffset = new SControlOffsets ();
                result.ProgressTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Strech;
                result.ProgressTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                result.ProgressTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 0 ) );
                // The text width is the same in both orientations, so it is set once before the
                // branch, again through the height conversion.
                result.ProgressTextWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 70 );

                SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
                // Portrait values apply for Portrait, PortraitFlipped, or a page taller than it is
                // wide. Otherwise the landscape values apply.
                if ( deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
                     deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped ||
                     deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height )
                {
                    // In portrait the strip is 70 units tall with an 8 unit bar. In landscape it
                    // grows to 110 units while the bar shrinks to 6, so the bar takes a smaller
                    // share of the strip.
                    result.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 70 );
                    result.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 8 );
                }
                else
                {
                    result.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 110 );
                    result.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 6 );
                }
            }
            catch ( Exception e )
            {
                // The exception is kept for AfterBodyProcess, and result may already hold the
                // alignment fields set above.
                exception = e;
            }

            CExceptionService.AfterBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                 exceptionHandle,
                                                 exception,
                                                 realException,
                                                 arguments,
                                                 generatedException );

            return result;
        }
        /// <summary>
        /// Sizes for the speak and next buttons shared at the bottom of a page. The speak button is
        /// stretched along the bottom and the next button is anchored bottom right. Only their
        /// offsets depend on orientation; the height, maximum width and separator are the same in
        /// both branches.
        /// </summary>
        public static SCommonSkinSizes CommonSkinSizesGet ()
        {
            IExceptionHandle      exceptionHandle    = null;
            object[,]             arguments          = null;
            Type                  type               = typeof ( CSizeProvider );
            string                methodName         = "CommonSkinSizesGet()";
            SCommonSkinSizes      result             = null;
            Exception             exception          = null;
            CException            generatedException = null;
            CException            realException      = null;

            try
            {
                CExceptionService.BeforeBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                      exceptionHandle,
                                                      type,
                                                      methodName,
                                                      ref realException );

                result = new SCommonSkinSizes ();
                // Both offsets objects are created and aligned before the branch, and each branch
                // then fills their Offsets, so a normal run never leaves Offsets unset on either.
                result.SpeakButtonOffset = new SControlOffsets ();
                result.SpeakButtonOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Strech;
                result.SpeakButtonOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;

                result.NextButtonOffset = new SControlOffsets ();
                result.NextButtonOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
                result.NextButtonOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;


                // This uses the same portrait test as the other methods: Portrait,
                // PortraitFlipped, or a page taller than it is wide.
                SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
                if ( deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
                     deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped ||
                     deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height )
                {
                    // Portrait gives both buttons 12 units in the fourth SOffset component.
                    // Landscape raises that to 82, and the other three components stay zero.
                    result.SpeakButtonOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 12 ) );
                    result.NextButtonOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 12 ) );
                    // The buttons are 88 units tall, with a maximum width of 450 units converted
                    // on the height axis and a 12 unit separator converted on the width axis.
                    // These values repeat unchanged in the landscape branch.
                    result.ButtonsHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 88 );
                    result.ButtonsMaxWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 450 );
                    result.ButtonsSeparatorWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 12 );
                }
                else
                {
                    result.SpeakButtonOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 82 ) );
                    result.NextButtonOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert ( new SOffset ( 0, 0, 0, 82 ) );
                    result.ButtonsHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 88 );
                    result.ButtonsMaxWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert ( 450 );
                    result.ButtonsSeparatorWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert ( 12 );
                }
            }
            catch ( Exception e )
            {
                // The exception is stored rather than rethrown, and AfterBodyProcess below decides
                // what happens next.
                exception = e;
            }

            // The same ThrowException mode and null arguments as the other methods. A normal
            // return here lets the result reach the caller.
            CExceptionService.AfterBodyProcess ( MethodErrorHandleTypesEnum.ThrowException,
                                                 exceptionHandle,
                                                 exception,
                                                 realException,
                                                 arguments,
                                                 generatedException );

            // After a normal run, result holds both offsets groups and the three button
            // measurements for the current orientation.
            return result;
        }
    }
}
