/*
 * Builds the Dictionary page's skin sizes. It takes a base SDictionaryPageSkinSizes from the
 * generic PageSkinSizes2Get and gives each offset member it sets a new SControlOffsets with a
 * fixed alignment. It then fills offsets, sizes, heights and counts from one of two value sets,
 * chosen by the current display orientation and the page's shape. All numbers except the plain
 * counts go through a CUnitConverter method before they are stored, so the literals in the code
 * are the values before that conversion. The body is wrapped by
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, with any exception held in a local
 * between the two calls.
 */
using System;
using AIPortableService2;
using GalroRio;

namespace PGPortableUISettingsProvider2
{
  /// <summary>
  /// Provide sizes for condidered pages
  /// </summary>
  public static partial class CSizeProvider
  {
    #region public properties
    /// <summary>
    /// Provide skin sizes for Dictionary page
    /// </summary>
    public static SDictionaryPageSkinSizes DictionaryPageSkinSizes2Get()
    {
      #region description
      // Stays null in this method and is passed unchanged to both CExceptionService calls.
      IExceptionHandle vExceptionHandle = null;
      // Stays null here and is handed to AfterBodyProcess as is.
      object[,] vErrorCondition = null;
      #endregion
      // The type and the method name identify this method to CExceptionService, so the name string
      // must be edited by hand if the method is renamed.
      Type vType = typeof(CSizeProvider);
      string vMethodName = "DictionaryPageSkinSizes2Get()";
      // Starts as null, so if an exception occurs before PageSkinSizes2Get returns, the value
      // reaching the return statement is null.
      SDictionaryPageSkinSizes vResult = null;
      // Holds any exception caught from the body; it stays null on success, which is how
      // AfterBodyProcess receives the outcome.
      Exception vExceptionToPass = null;
      // Never assigned in this method; it reaches AfterBodyProcess as null.
      CException vException = null;
      // Passed by ref to BeforeBodyProcess, so that call may set it, and whatever it holds is
      // passed on to AfterBodyProcess.
      CException vExceptionToProcess = null;

      // The try covers BeforeBodyProcess as well as the body, so an exception from that call is
      // caught the same way as one from the body.
      try
      {
        #region before body process
        // The RethrowThrowed mode is the same one given to AfterBodyProcess below; the two calls
        // are made with matching arguments.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RethrowThrowed,
                                            vExceptionHandle,
                                            vType,
                                            vMethodName,
                                            ref vExceptionToProcess);

        #endregion

        // body

        vResult = PageSkinSizes2Get<SDictionaryPageSkinSizes>();

        // Each offset member is given a new SControlOffsets here, so any alignment or offsets
        // PageSkinSizes2Get left on these members are replaced, not kept. Alignment is set once
        // before the orientation check, so the two branches below only assign the Offsets values.
        vResult.ProgressOffset = new SControlOffsets();
        vResult.ProgressOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.ProgressOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.AdBannerOffsets = new SControlOffsets();
        vResult.AdBannerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.AdBannerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
        // The ad banner's offsets are set here once, outside the orientation branches, so they are
        // the same in both layouts.
        vResult.AdBannerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0d, 0d, 0d, 0d));

        vResult.WordCardOffset = new SControlOffsets();
        vResult.WordCardOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.WordCardOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardIndicatorOffset = new SControlOffsets();
        vResult.WordCardIndicatorOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
        vResult.WordCardIndicatorOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardIndicatorElementsBlockOffset = new SControlOffsets();
        vResult.WordCardIndicatorElementsBlockOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
        vResult.WordCardIndicatorElementsBlockOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardIndicator2Offset = new SControlOffsets();
        vResult.WordCardIndicator2Offset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.WordCardIndicator2Offset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardImageOffset = new SControlOffsets();
        vResult.WordCardImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.WordCardImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;

        vResult.WordCardTranslationOffset = new SControlOffsets();
        vResult.WordCardTranslationOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.WordCardTranslationOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardOriginalOffset = new SControlOffsets();
        vResult.WordCardOriginalOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.WordCardOriginalOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardTranscriptionOffset = new SControlOffsets();
        vResult.WordCardTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.WordCardTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardWordFormsOffset = new SControlOffsets();
        vResult.WordCardWordFormsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.WordCardWordFormsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.WordCardWordFormsTextOffset = new SControlOffsets();
        vResult.WordCardWordFormsTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.WordCardWordFormsTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        // Both branches replace WordCardImageSize and WordCardStarSize with new converted values,
        // but WordCardWordFormsMaxSize is written only through its Width and Height, so those
        // assignments rely on the instance created here.
        vResult.WordCardImageSize = new SSize();
        vResult.WordCardStarSize = new SSize();
        vResult.WordCardWordFormsMaxSize = new SSize();
        // The star count is fixed at 5 and does not depend on orientation.
        vResult.WordCardStarsCount = 5;

        vResult.TestOffset = new SControlOffsets();
        vResult.TestOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.TestOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.TestQuestionOffset = new SControlOffsets();
        vResult.TestQuestionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.TestQuestionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.TestAnswerOffset = new SControlOffsets();
        vResult.TestAnswerOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.TestAnswerOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.TestTranscriptionOffset = new SControlOffsets();
        vResult.TestTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        vResult.TestTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.TestWordFormsOffset = new SControlOffsets();
        vResult.TestWordFormsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.TestWordFormsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        vResult.TestWordFormsTextOffset = new SControlOffsets();
        vResult.TestWordFormsTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.TestWordFormsTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        vResult.TestAnswerVariantsOffset = new SControlOffsets();
        vResult.TestAnswerVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.TestAnswerVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        vResult.TestLetterVariantsOffset = new SControlOffsets();
        vResult.TestLetterVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.TestLetterVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        vResult.TestImageOffset = new SControlOffsets();
        vResult.TestImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        vResult.TestImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        // The device information is read once, and that one value serves all three tests in the
        // condition.
        SDeviceInformation vDeviceInformation = CDeviceInformation.DeviceInformation;
        // The portrait set is chosen when the orientation is Portrait or ReversePortrait, or when
        // the page is narrower than it is tall, whatever the orientation. For example, a Landscape
        // report with a 600 by 900 logical page takes this branch. A Landscape page of 900 by 900
        // takes the else branch, because the comparison is strictly less than.
        if (vDeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
            vDeviceInformation.CurrentOrientation == DisplayOrientationEnum.ReversePortrait ||
            vDeviceInformation.PageRectLogicalPixels.Width < vDeviceInformation.PageRectLogicalPixels.Height)
        {
          // The portrait maximum width is 616 before conversion; the other branch uses 1304.
          vResult.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(616);

          // In portrait, the progress, word card and test areas all get the same (12, 0, 12, 0)
          // offsets; in the other branch all three get zeros.
          vResult.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0));

          vResult.WordCardOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0));
          vResult.TestOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0));

          // The third offset value is 16 here and 32 in the other branch; the remaining three are
          // zero in both.
          vResult.WordCardIndicatorOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 16, 0));

          // The indicator block, the spacing between its elements and its line size are 10, 10 and
          // 20 by 4 here, and 12, 12 and 24 by 6 in the other branch. The line offset is 0 in
          // both.
          vResult.WordCardIndicatorElementsBlockOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));
          vResult.WordCardIndicatorBetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(10);
          vResult.WordCardIndicatorLineSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(20, 4));
          vResult.WordCardIndicatorLineOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);

          // The second indicator keeps the same 6 spacing in both branches; only its top offset
          // (18 against 20) and its element size (40 by 40 against 48 by 48) change.
          vResult.WordCardIndicator2Offset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 18, 0, 0));
          vResult.WordCardIndicator2BetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(6);
          vResult.WordCardIndicator2ElementSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(40, 40));

          // The image's last offset value is 143 here and 82 in the other branch. The size 576 by
          // 384 matches the word forms maximum width of 576 set below.
          vResult.WordCardImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 143));
          vResult.WordCardImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(576, 384));

          // The star size and the spacing between stars are the same in both branches.
          vResult.WordCardStarSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(36, 42));
          vResult.WordCardBetweenStarsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);

          // The translation offset and height are 75 and 100 here, and 67 and 120 in the other
          // branch.
          vResult.WordCardTranslationOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 75, 0, 0));
          vResult.WordCardTranslationHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

          // The original text's height is 130 in both branches; only this portrait branch gives it
          // a nonzero offset value of 2.
          vResult.WordCardOriginalOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 2, 0, 0));
          vResult.WordCardOriginalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(130);

          vResult.WordCardTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.WordCardTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

          // The word forms block's second offset value is 37 here and 55 in the other branch. Its
          // maximum size is 576 by 130 here and 678 by 136 there.
          vResult.WordCardWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 37, 0, 0));
          vResult.WordCardWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          // Width and Height are assigned separately on the object created before the branch
          // instead of replacing it.
          vResult.WordCardWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(576);
          vResult.WordCardWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(130);

          // The test image repeats the word card image's offsets and size in each branch: 143 with
          // 576 by 384 here, and 82 with 1304 by 870 in the other branch.
          vResult.TestImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 143));
          vResult.TestImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(576, 384));
          vResult.TestAnswerOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          // The answer, question and transcription heights are all 170 in both branches.
          vResult.TestAnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
          vResult.TestQuestionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.TestQuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
          vResult.TestTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 12, 0, 0));
          vResult.TestTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
          // The test word forms' second offset value is 97 here and 32 in the other branch.
          vResult.TestWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 97, 0, 0));
          vResult.TestWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          // These members are set through Width and Height on TestWordFormsMaxSize, which this
          // method does not create, so they write into the instance that came with the result from
          // PageSkinSizes2Get.
          vResult.TestWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(576);
          vResult.TestWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(130);

          // This portrait grid is at most 3 rows by 2 columns; the other branch uses 2 by 3. Both
          // give up to 6 answer variants, only arranged differently.
          vResult.TestAnswerVariantsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 32));
          vResult.TestAnswerVariantsMaxRowCount = 3;
          vResult.TestAnswerVariantsMaxColumnCount = 2;
          vResult.TestAnswerVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
          vResult.TestAnswerVariantBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
          // Here a variant's size ranges from 306 by 116 to 400 by 116, so only the width can
          // vary. In the other branch the maximum is set equal to a 433 by 163 minimum.
          vResult.TestAnswerVariantMinSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(306, 116));
          vResult.TestAnswerVariantMaxSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(400, 116));
          vResult.TestAnswerVariantsMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 0));
          // The maximum distance is 100 by 10 here, and the same two values swapped to 10 by 100
          // in the other branch.
          vResult.TestAnswerVariantsMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(100, 10));
          vResult.TestAnswerVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));

          // The letter variant settings are identical in both branches except the middle row
          // count, which is 4 here and 5 in the other branch.
          vResult.TestLetterVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
          vResult.TestLetterVariantInactiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(3);
          vResult.TestLetterVariantActiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
          vResult.TestLetterVariantSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(110, 110));
          vResult.TestLetterVariantsDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(12, 12));
          vResult.TestLetterVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));
          vResult.TestLetterVariantsInMiddleRowCount = 4;
        }
        else
        {
          // Wide layout: the maximum width is 1304, which equals the image width set below in this
          // branch.
          vResult.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304);

          // The progress, word card and test areas get all-zero offsets in this branch, in
          // contrast to the 12 side offsets used in portrait.
          vResult.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

          vResult.WordCardOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.TestOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

          vResult.WordCardIndicatorOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 32, 0));

          vResult.WordCardIndicatorElementsBlockOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0));
          vResult.WordCardIndicatorBetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(12);
          vResult.WordCardIndicatorLineSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(24, 6));
          vResult.WordCardIndicatorLineOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);

          vResult.WordCardIndicator2Offset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 20, 0, 0));
          vResult.WordCardIndicator2BetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(6);
          vResult.WordCardIndicator2ElementSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(48, 48));

          vResult.WordCardImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 82));
          vResult.WordCardImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1304, 870));

          vResult.WordCardStarSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(36, 42));
          vResult.WordCardBetweenStarsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);

          vResult.WordCardTranslationOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 67, 0, 0));
          vResult.WordCardTranslationHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(120);

          vResult.WordCardOriginalOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.WordCardOriginalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(130);

          vResult.WordCardTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.WordCardTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

          vResult.WordCardWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 55, 0, 0));
          vResult.WordCardWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.WordCardWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(678);
          vResult.WordCardWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(136);

          vResult.TestImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 82));
          vResult.TestImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1304, 870));
          vResult.TestAnswerOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.TestAnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
          vResult.TestQuestionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.TestQuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);

          vResult.TestTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 18, 0, 0));
          vResult.TestTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
          vResult.TestWordFormsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 32, 0, 0));
          vResult.TestWordFormsTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          vResult.TestWordFormsMaxSize.Width = CUnitConverter.WidthBaseToPhysicalPixelsConvert(678);
          vResult.TestWordFormsMaxSize.Height = CUnitConverter.WidthBaseToPhysicalPixelsConvert(136);

          // Unlike the portrait branch, which uses only a last value of 32, the answer variants
          // here get 82 as both the second and the fourth offset value.
          vResult.TestAnswerVariantsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 82, 0, 82));
          vResult.TestAnswerVariantsMaxRowCount = 2;
          vResult.TestAnswerVariantsMaxColumnCount = 3;
          vResult.TestAnswerVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
          vResult.TestAnswerVariantBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
          vResult.TestAnswerVariantMinSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(433, 163));
          // In this branch the maximum variant size is set to the same value as the minimum, so
          // the minimum and maximum are equal.
          vResult.TestAnswerVariantMaxSize = vResult.TestAnswerVariantMinSize;
          vResult.TestAnswerVariantsMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 0));
          vResult.TestAnswerVariantsMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(10, 100));
          // The text offset inside an answer variant is 20 on two sides here, twice the 10 used in
          // portrait.
          vResult.TestAnswerVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(20, 0, 20, 0));

          vResult.TestLetterVariantBorderRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
          vResult.TestLetterVariantInactiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(3);
          vResult.TestLetterVariantActiveBorderThickness = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
          vResult.TestLetterVariantSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(110, 110));
          vResult.TestLetterVariantsDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(12, 12));
          vResult.TestLetterVariantTextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));
          // The middle row holds 5 letter variants in this branch and 4 in portrait.
          vResult.TestLetterVariantsInMiddleRowCount = 5;
        }

        // TestOffset keeps its own object with Left/Center alignment and gets the same
        // orientation-specific offsets as the word card.
      }
      catch (Exception vEx)
      {
        // The exception is only stored here, not rethrown. If it occurs after PageSkinSizes2Get
        // returns, vResult still holds the partly filled object.
        vExceptionToPass = vEx;
      }
      // This call sits outside the try, so it runs after both success and failure. It receives a
      // null vExceptionToPass on success and the caught exception otherwise, and whether the
      // method then returns or throws depends on this call.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RethrowThrowed,
                                         vExceptionHandle,
                                         vExceptionToPass,
                                         vExceptionToProcess,
                                         vErrorCondition,
                                         vException);

      // This is reached only if AfterBodyProcess returns normally. The value is null or partly
      // filled when the body failed early or partway through.
      return vResult;
    }
    #endregion
  }
}
