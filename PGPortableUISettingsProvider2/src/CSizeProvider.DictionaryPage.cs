/*
 * Builds the layout settings for the dictionary page, covering the word card, its indicators and
 * stars, the test question and answer areas, the progress area and the ad banner. It starts from
 * the generic page sizes returned by PageSkinSizesGet and gives each control's offset object its
 * alignment. It then chooses one of two sets of portrait or landscape numbers from the device
 * orientation and the page's logical shape. Every length goes through CUnitConverter from base
 * units to physical pixels. The body runs between CExceptionService.BeforeBodyProcess and
 * AfterBodyProcess: an exception thrown in the body is caught, handed to AfterBodyProcess, and the
 * partly filled result is still returned.
 */
using System;
using AIPortableService2;
using GalroRio;

namespace PGPortableUISettingsProvider2
{
    public static partial class CSizeProvider
    {

        /// <summary>
        ///     Определяет размеры страници экрана словаря для текущих условий.
        /// </summary>
        /// <returns>Настройки размера страници экрана словаря.</returns>
        public static SDictionaryPageSkinSizes DictionaryPageSkinSizesGet()
        {
            // oCException is passed by ref to BeforeBodyProcess and then on to AfterBodyProcess.
            // oResCException is passed to AfterBodyProcess as null from this method.
            var oCException = (CException)null;
            var oResCException = (CException)null;
            var oCurrentCall = (IExceptionHandle)null;
            // The method takes no arguments, so no parameter table is built and AfterBodyProcess
            // receives null here.
            object [,] aParameters = null;
            var oCallerType = typeof(CSizeProvider);
            // Built with nameof, so the text stays "DictionaryPageSkinSizesGet()" and follows the
            // method if it is renamed.
            string sMethodName = nameof(DictionaryPageSkinSizesGet) + "()";
            // Starts as the type's default value and is replaced by the PageSkinSizesGet result.
            // If the body throws, the value reached so far is what gets returned.
            var oResSizes = default(SDictionaryPageSkinSizes);
            var oException = (Exception)null;
            try
            {
                // The call sits inside the try, so an exception it raises is also caught below and
                // passed to AfterBodyProcess instead of leaving the method directly.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CRITICAL, oCurrentCall, oCallerType, sMethodName, ref oCException);

                // This must run first because it replaces oResSizes as a whole. Every assignment
                // below adds dictionary-specific members on top of the generic page sizes, and
                // moving any of them above this line would lose that assignment.
                oResSizes = PageSkinSizesGet<SDictionaryPageSkinSizes>();
                // Each offset object is created and aligned here, before the orientation branch.
                // Both branches only assign .Offsets on these objects, so the branches depend on
                // this block having run.
                oResSizes.ProgressOffset = new SControlOffsets();
                oResSizes.ProgressOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.ProgressOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.AdBannerOffsets = new SControlOffsets();
                oResSizes.AdBannerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.AdBannerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
                // The banner's offsets are set once, outside the orientation branch, so portrait
                // and landscape share the same all-zero offsets.
                oResSizes.AdBannerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

                oResSizes.WordCardOffset = new SControlOffsets();
                oResSizes.WordCardOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.WordCardOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardIndicatorOffset = new SControlOffsets();
                oResSizes.WordCardIndicatorOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
                oResSizes.WordCardIndicatorOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardIndicatorElementsBlockOffset = new SControlOffsets();
                oResSizes.WordCardIndicatorElementsBlockOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
                oResSizes.WordCardIndicatorElementsBlockOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardIndicator2Offset = new SControlOffsets();
                oResSizes.WordCardIndicator2Offset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.WordCardIndicator2Offset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardImageOffset = new SControlOffsets();
                oResSizes.WordCardImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.WordCardImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;

                oResSizes.WordCardTranslationOffset = new SControlOffsets();
                oResSizes.WordCardTranslationOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.WordCardTranslationOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardOriginalOffset = new SControlOffsets();
                oResSizes.WordCardOriginalOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.WordCardOriginalOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardTranscriptionOffset = new SControlOffsets();
                oResSizes.WordCardTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.WordCardTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardWordFormsOffset = new SControlOffsets();
                oResSizes.WordCardWordFormsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.WordCardWordFormsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.WordCardWordFormsTextOffset = new SControlOffsets();
                oResSizes.WordCardWordFormsTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.WordCardWordFormsTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

                // These fresh sizes are fallbacks. WordCardImageSize and WordCardStarSize are
                // replaced in both branches, but WordCardWordFormsMaxSize is not replaced: the
                // branches set Width and Height on this instance.
                oResSizes.WordCardImageSize = new SSize();
                oResSizes.WordCardStarSize = new SSize();
                oResSizes.WordCardWordFormsMaxSize = new SSize();
                // The star count is set once, so both orientations use five stars. Only sizes and
                // spacing come from the branches, and those are the same in both.
                oResSizes.WordCardStarsCount = 5;

                // TestOffset gets its alignment here, but its Offsets are only filled after the
                // branch, from WordCardOffset.
                oResSizes.TestOffset = new SControlOffsets();
                oResSizes.TestOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.TestOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.TestQuestionOffset = new SControlOffsets();
                oResSizes.TestQuestionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.TestQuestionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.TestAnswerOffset = new SControlOffsets();
                oResSizes.TestAnswerOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.TestAnswerOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.TestTranscriptionOffset = new SControlOffsets();
                oResSizes.TestTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                oResSizes.TestTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.TestWordFormsOffset = new SControlOffsets();
                oResSizes.TestWordFormsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.TestWordFormsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

                oResSizes.TestWordFormsTextOffset = new SControlOffsets();
                oResSizes.TestWordFormsTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.TestWordFormsTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

                oResSizes.TestAnswerVariantsOffset = new SControlOffsets();
                oResSizes.TestAnswerVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.TestAnswerVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

                oResSizes.TestLetterVariantsOffset = new SControlOffsets();
                oResSizes.TestLetterVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.TestLetterVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

                oResSizes.TestImageOffset = new SControlOffsets();
                oResSizes.TestImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                oResSizes.TestImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

                // The device information is read once. Its orientation and page rectangle decide
                // which branch fills the numbers. A page that is 800×1200 logical pixels goes to
                // the portrait branch even if the orientation is reported as landscape. A square
                // page with a landscape orientation goes to the landscape branch, because equal
                // width and height fail the strict "<" test.
                var oDeviceInfo = CDeviceInformation.DeviceInformation;
                // Портретная ориентация
                if (oDeviceInfo.CurrentOrientation == DisplayOrientationEnum.Portrait
                 || oDeviceInfo.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped
                 || oDeviceInfo.PageRectLogicalPixels.Width < oDeviceInfo.PageRectLogicalPixels.Height)
                {
                    // MaxWidth is assigned only in this branch. In landscape it keeps whatever
                    // PageSkinSizesGet produced.
                    oResSizes.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(750);

                    // Portrait gives the progress area and the word card the same 12-unit values
                    // in the first and third SOffset positions. Landscape uses zeros for both.
                    oResSizes.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0));

                    oResSizes.WordCardOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0));

                    oResSizes.WordCardIndicatorOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 16, 0));
                    oResSizes.WordCardIndicatorElementsBlockOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));
                    oResSizes.WordCardIndicatorBetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(10);
                    oResSizes.WordCardIndicatorLineSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(20, 4));
                    oResSizes.WordCardIndicatorLineOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);

                    // The second indicator's elements are 40×40 here and 48×48 in landscape, with
                    // the same 6-unit spacing.
                    oResSizes.WordCardIndicator2Offset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 18, 0, 0));
                    oResSizes.WordCardIndicator2BetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(6);
                    oResSizes.WordCardIndicator2ElementSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(40, 40));

                    // The image has 143 units in the last SOffset position here and 82 in
                    // landscape. Its size is 576×384, a 1.5 ratio. The landscape size of 1304×870
                    // is about 1.499, so both are close to 3:2.
                    oResSizes.WordCardImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 143));
                    oResSizes.WordCardImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(576, 384));
                    oResSizes.WordCardStarSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(36, 42));
                    // Star size 36×42 and the 16-unit spacing are identical in both branches.
                    oResSizes.WordCardBetweenStarsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);

                    // The translation block uses 75 units in the second SOffset position and a
                    // height of 100. Landscape uses 67 and 120.
                    oResSizes.WordCardTranslationOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 75, 0, 0));
                    oResSizes.WordCardTranslationHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

                    oResSizes.WordCardOriginalOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 2, 0, 0));
                    oResSizes.WordCardOriginalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(130);

                    oResSizes.WordCardTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.WordCardTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

                    // The word forms block is capped at 576 wide here, the same width as the card
                    // image. Landscape uses 678×136.
                    oResSizes.WordCardWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 37, 0, 0));
                    oResSizes.WordCardWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.WordCardWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(576);
                    oResSizes.WordCardWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(130);

                    // The test image copies the word card image numbers in each branch: 143 and
                    // 576×384 here, 82 and 1304×870 in landscape.
                    oResSizes.TestImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 143));
                    oResSizes.TestImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(576, 384));

                    oResSizes.TestAnswerOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    // The answer, question and transcription heights are 170 in both orientations.
                    // Only the transcription's second SOffset value differs: 12 here, 18 in
                    // landscape.
                    oResSizes.TestAnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);

                    oResSizes.TestQuestionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.TestQuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);

                    oResSizes.TestTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 12, 0, 0));
                    oResSizes.TestTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);

                    // The test word forms offset is 97 in the second position here and 32 in
                    // landscape.
                    oResSizes.TestWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 97, 0, 0));
                    oResSizes.TestWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.TestWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(576);
                    oResSizes.TestWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(130);

                    // The answer grid is 3 rows by 2 columns in portrait and 2 by 3 in landscape.
                    // Both give room for at most 6 answer variants.
                    oResSizes.TestAnswerVariantsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 32));
                    oResSizes.TestAnswerVariantsMaxRowCount = 3;
                    oResSizes.TestAnswerVariantsMaxColumnCount = 2;
                    oResSizes.TestAnswerVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
                    oResSizes.TestAnswerVariantBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
                    // Portrait lets a variant's width range from 306 to 400 base units at a fixed
                    // height of 116. Landscape fixes it at 433×163.
                    oResSizes.TestAnswerVariantMinSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(306, 116));
                    oResSizes.TestAnswerVariantMaxSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(400, 116));
                    oResSizes.TestAnswerVariantsMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 0));
                    // The maximum gap between variants is (100, 10) here and (10, 100) in
                    // landscape. The two components are swapped between orientations, and the
                    // minimum gap is zero in both.
                    oResSizes.TestAnswerVariantsMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(100, 10));
                    oResSizes.TestAnswerVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));

                    // Letter variants use the same radius, borders (3 inactive, 8 active), 110×110
                    // size, 12×12 spacing and text offset in both branches.
                    oResSizes.TestLetterVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
                    oResSizes.TestLetterVariantInactiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(3);
                    oResSizes.TestLetterVariantActiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
                    oResSizes.TestLetterVariantSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(110, 110));
                    oResSizes.TestLetterVariantsDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(12, 12));
                    oResSizes.TestLetterVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));

                    // The only letter-variant value that depends on orientation: 4 in portrait, 5
                    // in landscape.
                    oResSizes.TestLetterVariantsInMiddleRowCount = 4;

                }
                // Альбомная ориентация
                else
                {
                    // In landscape the progress area and the word card get zero offsets. Because
                    // TestOffset copies WordCardOffset after the branch, tests get zero offsets
                    // here too.
                    oResSizes.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

                    oResSizes.WordCardOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

                    oResSizes.WordCardIndicatorOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 32, 0));
                    oResSizes.WordCardIndicatorElementsBlockOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0));
                    oResSizes.WordCardIndicatorBetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(12);
                    oResSizes.WordCardIndicatorLineSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(24, 6));
                    oResSizes.WordCardIndicatorLineOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);

                    oResSizes.WordCardIndicator2Offset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 20, 0, 0));
                    oResSizes.WordCardIndicator2BetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(6);
                    oResSizes.WordCardIndicator2ElementSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(48, 48));

                    // The landscape image has 82 units in the last SOffset position, versus 143 in
                    // portrait.
                    oResSizes.WordCardImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 82));
                    oResSizes.WordCardImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1304, 870));
                    oResSizes.WordCardStarSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(36, 42));
                    oResSizes.WordCardBetweenStarsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);

                    oResSizes.WordCardTranslationOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 67, 0, 0));
                    oResSizes.WordCardTranslationHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(120);

                    oResSizes.WordCardOriginalOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.WordCardOriginalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(130);

                    oResSizes.WordCardTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.WordCardTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

                    oResSizes.WordCardWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 55, 0, 0));
                    oResSizes.WordCardWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.WordCardWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(678);
                    oResSizes.WordCardWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(136);

                    oResSizes.TestImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 82));
                    oResSizes.TestImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1304, 870));

                    oResSizes.TestAnswerOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.TestAnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);

                    oResSizes.TestQuestionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.TestQuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);

                    oResSizes.TestTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 18, 0, 0));
                    oResSizes.TestTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);

                    oResSizes.TestWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 32, 0, 0));
                    oResSizes.TestWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
                    oResSizes.TestWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(678);
                    oResSizes.TestWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(136);

                    // Landscape puts 82 units in both the second and fourth SOffset positions of
                    // the answer area. Portrait uses only 32 in the fourth.
                    oResSizes.TestAnswerVariantsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 82, 0, 82));
                    oResSizes.TestAnswerVariantsMaxRowCount = 2;
                    oResSizes.TestAnswerVariantsMaxColumnCount = 3;
                    oResSizes.TestAnswerVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
                    oResSizes.TestAnswerVariantBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
                    oResSizes.TestAnswerVariantMinSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(433, 163));
                    // This copies the already converted minimum, so min and max are equal and the
                    // value is not converted a second time. Variants get one fixed size in
                    // landscape.
                    oResSizes.TestAnswerVariantMaxSize = oResSizes.TestAnswerVariantMinSize;
                    oResSizes.TestAnswerVariantsMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 0));
                    oResSizes.TestAnswerVariantsMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(10, 100));
                    // The answer text offset is 20 units here and 10 in portrait.
                    oResSizes.TestAnswerVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(20, 0, 20, 0));

                    oResSizes.TestLetterVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
                    oResSizes.TestLetterVariantInactiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(3);
                    oResSizes.TestLetterVariantActiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
                    oResSizes.TestLetterVariantSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(110, 110));
                    oResSizes.TestLetterVariantsDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(12, 12));
                    oResSizes.TestLetterVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));

                    oResSizes.TestLetterVariantsInMiddleRowCount = 5;
                }

                // TestOffset keeps its own object and alignment built above and takes the same
                // margins as WordCardOffset. Set TestOffset.Offsets separately here if tests ever
                // need their own margins.
                oResSizes.TestOffset.Offsets = oResSizes.WordCardOffset.Offsets;
            }
            catch (Exception oExc)
            {
                // The exception is kept rather than rethrown. Handling is left to
                // AfterBodyProcess, which runs next.
                oException = oExc;
            }

            // The catch takes any Exception, so control reaches this call both after a normal run
            // and after a failure. It receives the CRITICAL handling type and the caught
            // exception, which is null on success.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CRITICAL, oCurrentCall, oException, oCException, aParameters, oResCException);

            // If AfterBodyProcess returns, the method hands back oResSizes as far as the body
            // filled it. After a failure, some members may still be unset or hold PageSkinSizesGet
            // values.
            return oResSizes;
        }

    } // class CSizeProvider

} // namespace PGPortableUISettingsProvider2
