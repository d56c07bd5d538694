/*
 * Builds the pixel sizes and offsets used to lay out the startup page and the question page. Every
 * number starts in base units and goes through CUnitConverter, which turns it into physical
 * pixels. Both getters follow the same pattern: BeforeBodyProcess is called with lastException by
 * ref, the body fills a new settings object, any exception is caught, and then AfterBodyProcess
 * receives both the caught exception and lastException. The question-page getter starts from the
 * shared PageSkinSizesGet and InternalPageCaptionSkinSizesGet results. It then branches on the
 * device's orientation and page shape, and on the application type.
 */
using System;
using GalroRio;
using AIPortableService2;

using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;

namespace PGPortableUISettingsProvider2
{
	/// <summary>
	/// Provider of size settings for UI.
	/// </summary>
	public static partial class CSizeProvider
  {
    /// <summary>
    /// Page sizes of start page.
    /// </summary>
    /// <returns>Proveded sizes.</returns>
    public static SStartupPageSizes StartupPageSizesGet()
		{
      // BeforeBodyProcess fills lastException by ref, and it is passed on to AfterBodyProcess, so
      // the two calls must stay paired around the body.
      CException lastException = null;
      Exception exception = null;

      // If an exception occurs before the object is created, the method returns null. If it occurs
      // later, a partly filled object is returned.
      SStartupPageSizes result = null;
		
			try
			{
        // This call sits inside the try, so an exception it raises is captured like any other
        // failure in the body.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, null, 
          typeof(CSizeProvider), "StartupPageSizesGet()", ref lastException);
        result = new SStartupPageSizes();
				// Two of the four offset components are 54 base units and the other two are zero.
				// The whole offset is converted together rather than one axis at a time.
				result.BorderOffset = 
          CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(54, 0, 54, 0));
        // The ring-to-text gap and the text-to-center gap below both use 50 base units on the
        // height scale, so they stay equal after conversion.
        result.ProgressRingToTextOffset =
          CUnitConverter.HeightBaseToPhysicalPixelsConvert(50);
        result.TextToCenterOffset =
          CUnitConverter.HeightBaseToPhysicalPixelsConvert(50);
        result.ProgressRingSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(120, 120));
      }
			catch(Exception ex)
			{
        exception = ex;
      }
      // This call is outside the try, so it runs on both paths. On success, exception is still
      // null.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, null, exception, 
        lastException, null, null);

      return result;
    }
    /// <summary>
    /// Size settings for question page.
    /// </summary>
    /// <returns>Provided size settings.</returns>
    public static SQuestionPageSkinSizes QuestionPageSkinSizesGet()
		{
      CException lastException = null;
      Exception exception = null;

      SQuestionPageSkinSizes result = null;
		
			try
			{
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, null, 
          typeof(CSizeProvider), "QuestionPageSkinSizesGet()", ref lastException);
        // The generic helper creates the result and fills the fields shared by all pages. The
        // assignments below run after it, so a field set in both places ends with the value set
        // here.
        result = PageSkinSizesGet<SQuestionPageSkinSizes>();
        // The question, answer, phonetics and EvveVo areas all use 170 base units of height, so
        // they scale to the same height.
        result.QuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
        result.AnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
        result.PhoneticsHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
        result.EvveVoHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(170);
        // The border thickness is a single number, so it is scaled on the width axis only.
        result.AnswerButtonBorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert(8);
        result.AnswerButtonCornerRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(
          new SSize(14, 14));
        result.AnswerButtonInnerMargin = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 10, 10, 10));
        // The caption sizes are fetched once and reused, so the task-type height and the
        // help-button height are always the same value.
        SPageCaptionSkinSizes tempSize = InternalPageCaptionSkinSizesGet();
        result.TaskTypeHeignt = tempSize.Height;
        result.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
        result.ProgressPercentWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(81);
        // SSize takes width first. Only the 308 width is used from this conversion, because the
        // next line replaces the zero height. Swapping the two lines would leave the height at
        // zero.
        result.AnswerHelpButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(308, 0));
        result.AnswerHelpButtonSize.Height = tempSize.Height;
        result.AnswerHelpButtonMargin = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        result.NextQuestionButtonOffsetBottom = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);
        result.NextQuestionButtonOffsetLeft = CUnitConverter.WidthBaseToPhysicalPixelsConvert(20);
        result.AnswerResultGradeStarsInterval = CUnitConverter.
          WidthBaseToPhysicalPixelsConvert(25);
        // The icon sizes are stored by IconTypesEnum key. The speaker, arrow and star use the
        // uniform conversion, while the Tip below uses the per-axis one.
        result.IconSizes[IconTypesEnum.BigSpeaker] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(
          new SSize(131, 131));
        // The Tip width of 308 matches the help button width set above. Change both together if
        // they must stay aligned.
        result.IconSizes[IconTypesEnum.Tip] = CUnitConverter.BaseToPhysicalPixelsConvert(
          new SSize(308, 8));
        result.IconSizes[IconTypesEnum.AngleArrowForward] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(
          new SSize(20, 36));
        result.IconSizes[IconTypesEnum.GradeStar] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(
          new SSize(60, 60));
        
        // The device information is read once, so every condition below is tested against the same
        // snapshot.
        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
        // The first branch is taken for either landscape orientation, or whenever the logical page
        // is narrower than it is tall. For example, a non-landscape page of 400 by 800 takes it
        // because 400 < 800. Only a non-landscape page whose width is at least its height goes to
        // the else branch.
        if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
          deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
          deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
        {
          // MaxWidth is assigned only in this branch. In the other branch it keeps whatever
          // PageSkinSizesGet set.
          result.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(750);
          result.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(52);
          // The buttons may be up to 100 apart horizontally and 10 vertically. The else branch
          // reverses this to 10 and 100.
          result.AnswerButtonMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(
            new SSize(100, 10));
          result.AnswerButtonMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(
            new SSize(0, 0));
          // Each control gets its own new SControlOffsets, centered and top-aligned. Most use 12
          // base units on two of the four sides.
          result.ProgressOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0))
          };
          result.QuestionOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0))
          };
          result.AnswerOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0))
          };
          result.PhoneticsOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 20, 12, 0))
          };
          result.EvveVoOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 20, 12, 0))
          };
          // This differs from its neighbours only by an extra 32-unit component in the last
          // position.
          result.AnswerButtonsOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 32))
          };
          result.AnswerResultOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(12, 0, 12, 0))
          };
          // The ad banner is the only control aligned to the bottom, in both branches, and it has
          // no offset.
          result.AdBannerOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Bottom,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0))
          };
          result.TaskTypeOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 19, 0, 0))
          };

          // These two application types get a button twice as wide (612 against 306), with the
          // same 116 height.
          if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.PolyglotSchool ||
            CApplicationInfo.ApplicationType == ApplicationTypesEnum.TestCreatorTool)
          {
            result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(
              new SSize(612, 116));
          }
          else
          {
            result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(
              new SSize(306, 116));
          }
          // A grid of 2 columns by 4 rows gives room for up to 8 answer buttons in this branch.
          result.AnswerButtonsMaxColumnCount = 2;
          result.AnswerButtonsMaxRowCount = 4;
        }
        else
        {
          // The progress area is 56 base units high here, against 52 in the first branch.
          result.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(56);
          result.AnswerButtonMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(
            new SSize(10, 100));
          result.AnswerButtonMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(
            new SSize(0, 0));
          // In this branch most offsets are zero on every side. Only phonetics, EvveVo, the answer
          // buttons and the task type keep non-zero components.
          result.ProgressOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0))
          };
          result.QuestionOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0))
          };
          result.AnswerOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0))
          };
          result.PhoneticsOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 18, 0, 0))
          };
          result.EvveVoOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 18, 0, 0))
          };
          // The answer buttons are pushed away by 82 base units in two of the four components.
          result.AnswerButtonsOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 82, 0, 82))
          };
          result.AnswerResultOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0))
          };
          result.AdBannerOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Bottom,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0))
          };
          // The task-type offset is 31 base units here, against 19 in the first branch.
          result.TaskTypeOffsets = new SControlOffsets
          {
            HorizontalAlignment = HorizontalAlignmentTypesEnum.Center,
            VerticalAlignment = VerticalAlignmentTypesEnum.Top,
            Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 31, 0, 0))
          };

          if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.PolyglotSchool ||
            CApplicationInfo.ApplicationType == ApplicationTypesEnum.TestCreatorTool)
          {
            // The wider button for these application types is 600 wide against 433, with the same
            // 163 height.
            result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(
              new SSize(600, 163));
          }
          else
          {
            result.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(
              new SSize(433, 163));
          }
          // A grid of 3 columns by 2 rows gives room for up to 6 answer buttons in this branch.
          result.AnswerButtonsMaxColumnCount = 3;
          result.AnswerButtonsMaxRowCount = 2;
        }
      }
			catch(Exception ex)
			{
        exception = ex;
      }
      // As in StartupPageSizesGet, this runs after the try on both paths, with the caught
      // exception or null.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, null, exception, 
        lastException, null, null);

      // The value returned is result as it was last assigned. After a failure it can be null or
      // only partly filled.
      return result;
    }
  }
}
