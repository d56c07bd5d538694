/*
 * Builds the size and offset sets that the portable UI uses to lay out its statistics, exam,
 * lesson, statistic-indicator and lesson-list screens, with two variants of most of them. Each
 * public method starts from a fresh or generic base object, overwrites selected fields with fixed
 * base-unit values, and converts most of those values to physical pixels through CUnitConverter.
 * Several methods read CDeviceInformation once and pick portrait or landscape values from it.
 * Every method runs the same pattern: BeforeBodyProcess, the body inside try, the caught exception
 * stored, then AfterBodyProcess, then return of whatever result holds.
 */
using System;

using GalroRio;
using AIPortableService2;

using GarviViaCommonLogic1;

namespace PGPortableUISettingsProvider2
  {
  public static partial class CSizeProvider
    {
    // <regionPublicMethods>

    /// <summary>
    /// Метод возвращает размеры элементов окна статистики.
    /// </summary>
    public static SStatisticsPageSkinSizes StatisticsPageSkinSizesGet()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "StatisticsPageSkinSizesGet()";

      // The result starts as null. If the body throws before the assignment and AfterBodyProcess
      // returns normally, the caller gets null. If it throws later, the caller gets a partly
      // filled object.
      SStatisticsPageSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        // This call sits inside the try, so a failure here is caught like any body failure.
        // newExceptionToThrow is passed by ref, so the value it leaves is the one handed to
        // AfterBodyProcess below.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = PageSkinSizesGet<SStatisticsPageSkinSizes>();

        // This replaces whatever MaxHeight the generic base call produced. The statistics page
        // therefore always carries null here, whatever the shared helper sets for other pages.
        result.MaxHeight = null;

        // Only the second of the four offset values is nonzero (60 base units). It is converted to
        // physical pixels, so the real gap depends on the current screen.
        result.StatisticsMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 60, 0, 0));

        // An all-zero offset still goes through the converter, so this field holds the same
        // converted type as the other margins.
        result.StatisticsInnerMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        // The exception is only recorded, not rethrown here. This ensures AfterBodyProcess is
        // always reached, whether the body succeeded or failed.
        exceptionCaught = exc;
        }
      // AfterBodyProcess receives the caught exception, or null on success, together with the
      // handles and stack set up above. Whether a failure propagates to the caller is decided
      // inside this call, not in this method.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      // This is reached only if AfterBodyProcess returns. The value is the object as far as the
      // body got to fill it.
      return result;
      // </epilog>
      } // StatisticsPageSkinSizesGet()

    /// <summary>
    /// Метод возвращает размеры элементов экранов теста.
    /// </summary>
    public static SExamPageSkinSizes ExamPageSkinSizesGet()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "ExamPageSkinSizesGet()";

      SExamPageSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = PageSkinSizesGet<SExamPageSkinSizes>();

        // A new SControlOffsets is created on each call, so changes a caller makes to the returned
        // object do not leak into later calls.
        result.DescriptionOffsets = new SControlOffsets();
        result.DescriptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.DescriptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.StatisticsIndicatorOffsets = new SControlOffsets();
        result.StatisticsIndicatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.StatisticsIndicatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.NavigatorOffsets = new SControlOffsets();
        // The navigator is centred horizontally, while the description and indicator stretch. Only
        // its Offsets differ between the orientation branches below.
        result.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        result.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        // Device information is read once into a local, so all three parts of the orientation test
        // see the same snapshot.
        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
        // The page is treated as portrait if the reported orientation is portrait or inverted
        // portrait, or if the page is narrower than it is tall. For example, a device reporting
        // landscape with a 600x900 logical page still takes the portrait branch. A square page
        // reporting landscape takes the else branch.
        if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
          deviceInformation.CurrentOrientation == DisplayOrientationEnum.InvertedPortrait ||
          deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
          {
          // In portrait the description and indicator get equal first and third values of 58 base
          // units, and the navigator gets none.
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(58, 0, 58, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(58, 0, 58, 0));
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          }
        else
          {
          // In landscape the description loses its side offsets, while the indicator gets a wider
          // symmetric 128 on the first and third values.
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(128, 0, 128, 0));
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          }

        // The description height is the same 208 base units in both orientations. It uses the
        // height-specific converter, not the offset converter.
        result.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(208);
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      // Same epilogue as above: the stored exception and the exception state go to
      // AfterBodyProcess before result is returned.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // ExamPageSkinSizesGet()

    /// <summary>
    /// Метод возвращает размеры элементов экрана урока.
    /// </summary>
    public static SLessonPageSkinSizes LessonPageSkinSizesGet()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "LessonPageSkinSizesGet()";

      SLessonPageSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = PageSkinSizesGet<SLessonPageSkinSizes>();

        // From here the body matches ExamPageSkinSizesGet value for value, differing only in the
        // result type. A change to one does not carry over to the other.
        result.DescriptionOffsets = new SControlOffsets();
        result.DescriptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.DescriptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.StatisticsIndicatorOffsets = new SControlOffsets();
        result.StatisticsIndicatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.StatisticsIndicatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.NavigatorOffsets = new SControlOffsets();
        result.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        result.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
        // This is the same portrait test as in the exam method: the orientation enum or the page's
        // logical width compared with its height.
        if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
          deviceInformation.CurrentOrientation == DisplayOrientationEnum.InvertedPortrait ||
          deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
          {
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(58, 0, 58, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(58, 0, 58, 0));
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          }
        else
          {
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(128, 0, 128, 0));
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          }

        // This is 208 base units in both orientations, as in the exam variant.
        result.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(208);
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // LessonPageSkinSizesGet()

    /// <summary>
    /// Метод возвращает размер элементов индикатора статистики.
    /// </summary>
    public static SStatisticIndicatorSkinSizes StatisticIndicatorSkinSizesGet()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "StatisticIndicatorSkinSizesGet()";

      SStatisticIndicatorSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = new SStatisticIndicatorSkinSizes();

        // Only Height is scaled through the converter (10 base units).
        result.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(10);
        // Interval and BorderWidth are assigned as raw numbers without CUnitConverter, so unlike
        // Height they do not scale with the screen.
        result.Interval = 2;
        result.BorderWidth = 3;
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // StatisticIndicatorSkinSizesGet()

    /// <summary>
    /// Метод возвращает размеры элементов экрана урока второго типа.
    /// </summary>
    public static SLessonPageSkinSizes LessonPageSkinSizes2Get()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "LessonPageSkinSizes2Get()";

      SLessonPageSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = PageSkinSizes2Get<SLessonPageSkinSizes>();

        // This second lesson variant starts from PageSkinSizes2Get instead of PageSkinSizesGet,
        // then applies the same alignments as the first variant.
        result.DescriptionOffsets = new SControlOffsets();
        result.DescriptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.DescriptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.StatisticsIndicatorOffsets = new SControlOffsets();
        result.StatisticsIndicatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.StatisticsIndicatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.NavigatorOffsets = new SControlOffsets();
        result.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        result.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
        // This uses the same portrait test. Here each branch also sets MaxWidth and
        // DescriptionHeight, rather than setting them once after the branch.
        if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
          deviceInformation.CurrentOrientation == DisplayOrientationEnum.InvertedPortrait ||
          deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
          {
          // In portrait MaxWidth is 616 base units, converted with the width converter. The
          // description gets no side offsets, and the navigator is pushed down by 38 in its second
          // value.
          result.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(616);
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(76, 3, 76, 0));
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 38, 0, 0));
          result.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(208);
          }
        else
          {
          // In landscape MaxWidth grows to 1304 and the description gets 72 on the first and third
          // values. The indicator offsets change to 127 and 5, and the description height drops
          // from 208 to 206.
          result.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304);
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 0, 72, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(127, 5, 127, 0));
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 38, 0, 0));
          result.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(206);
          }
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      // Same epilogue: nothing is rethrown in this method, and the outcome of a failure is left to
      // AfterBodyProcess.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // LessonPageSkinSizes2Get()

    /// <summary>
    /// Метод возвращает размеры элементов экранов теста второго типа.
    /// </summary>
    public static SExamPageSkinSizes ExamPageSkinSizes2Get()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "ExamPageSkinSizes2Get()";

      SExamPageSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = PageSkinSizes2Get<SExamPageSkinSizes>();

        // This mirrors the second lesson variant's setup, but it never assigns MaxWidth. The
        // result keeps whatever PageSkinSizes2Get put there.
        result.DescriptionOffsets = new SControlOffsets();
        result.DescriptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.DescriptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.StatisticsIndicatorOffsets = new SControlOffsets();
        result.StatisticsIndicatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
        result.StatisticsIndicatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        result.NavigatorOffsets = new SControlOffsets();
        result.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        result.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
        // This is the same portrait test as in every orientation-dependent method here.
        if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
          deviceInformation.CurrentOrientation == DisplayOrientationEnum.InvertedPortrait ||
          deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
          {
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(76, 3, 76, 0));
          // Unlike the other navigators, the portrait exam navigator has unequal first and third
          // values (20 and 10) and 38 in the second.
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(20, 38, 10, 0));
          result.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(208);
          }
        else
          {
          result.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          result.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(127, 5, 127, 0));
          // In landscape the navigator's second value is 37, not the 38 used in portrait or in the
          // lesson variant.
          result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 37, 0, 0));
          result.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(206);
          }
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // ExamPageSkinSizes2Get()

    /// <summary>
    /// Метод возвращает размеры элементов индикатора статистики второго типа.
    /// </summary>
    public static SStatisticIndicatorSkinSizes2 StatisticIndicatorSkinSizes2Get()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "StatisticIndicatorSkinSizes2Get()";

      SStatisticIndicatorSkinSizes2 result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = new SStatisticIndicatorSkinSizes2();

        // Height is the raw value 1 with no converter, while the first indicator variant converts
        // its 10-unit height.
        result.Height = 1;
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // StatisticIndicatorSkinSizes2Get()

    /// <summary>
    /// Метод возвращает размеры элементов решетки окна списка уроков.
    /// </summary>
    public static SLessonListPageSkinSizes LessonListPageSkinSizesGet()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "LessonListPageSkinSizesGet()";

      SLessonListPageSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = PageSkinSizesGet<SLessonListPageSkinSizes>();

        // As in the statistics page, any MaxHeight from the generic base is replaced with null.
        result.MaxHeight = null;

        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
        // MaxWidth is assigned only on the portrait path (640 base units). In landscape it keeps
        // the value produced by PageSkinSizesGet.
        if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
          deviceInformation.CurrentOrientation == DisplayOrientationEnum.InvertedPortrait ||
          deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
          result.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(640);

        // These offsets and the two 1-unit thicknesses below are set without CUnitConverter, so
        // they keep the same numbers on every screen.
        result.HighlightMargins = new SOffset(0, -1, 0, 1); // Наезжание на предыдущий элемент.
        result.BorderHeight = 1;
        result.HighlightBorderThickness = 1;

        // The uniform converter is used for sizes that should keep both dimensions scaled
        // together, here a 42x42 state image. A 0x0 radius still goes through it.
        result.StateImageSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(42, 42));
        result.StateImageBorder = CUnitConverter.WidthBaseToPhysicalPixelsConvert(6);
        result.StateImageRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(0, 0));
        // The number and state columns are each 106 base units wide, converted with the width
        // converter.
        result.NumberFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(106);
        result.StateFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(106);
        result.ItemTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        result.ItemListMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
        // The row height of 134 base units is converted with the height converter.
        result.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);

        // This writes one entry through the IconSizes indexer, so the collection must already
        // exist on the object returned by PageSkinSizesGet. A null there would throw and be caught
        // below.
        result.IconSizes[IconTypesEnum.Pencil] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(53, 42));

        // The navigator is centred at the top with all-zero offsets, converted like the other
        // offset values.
        result.NavigatorOffsets = new SControlOffsets();
        result.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        result.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
        result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // LessonListPageSkinSizesGet()

    /// <summary>
    /// Метод возвращает размеры элементов решетки окна списка уроков второго типа.
    /// </summary>
    public static SLessonListPageSkinSizes LessonListPageSkinSizesGet2()
      {
      // <ExceptionHandling>
      IExceptionHandle exceptionHandle = null;
      object[,] exceptionTrackStack = null;
      Type callerType = typeof(CSizeProvider);
      const String methodName = "LessonListPageSkinSizesGet2()";

      SLessonListPageSkinSizes result = null;

      Exception exceptionCaught = null;
      CException exceptionToThrow = null;
      CException newExceptionToThrow = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle,
          callerType, methodName, ref newExceptionToThrow);
        // </ExceptionHandling>

        // <MethodBody>
        result = PageSkinSizesGet<SLessonListPageSkinSizes>();

        // The start matches the first list variant: generic base, MaxHeight cleared, portrait-only
        // MaxWidth of 640, and the same raw highlight values.
        result.MaxHeight = null;

        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
        if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
          deviceInformation.CurrentOrientation == DisplayOrientationEnum.InvertedPortrait ||
          deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
          result.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(640);

        result.HighlightMargins = new SOffset(0, -1, 0, 1); // Наезжание на предыдущий элемент.
        result.BorderHeight = 1;
        result.HighlightBorderThickness = 1;

        // The state image is larger (70x70), its border is 7 and its corner radius is 14x14. This
        // compares with 42x42, 6 and 0x0 in the first variant.
        result.StateImageSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(70, 70));
        result.StateImageBorder = CUnitConverter.WidthBaseToPhysicalPixelsConvert(7);
        result.StateImageRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(14, 14));

        // NumberFieldWidth is set to the raw value 0, while the state column is 70 base units,
        // matching the state image width.
        result.NumberFieldWidth = 0;
        result.StateFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(70);

        result.ItemTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        result.ItemListMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
        result.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);

        result.IconSizes[IconTypesEnum.Pencil] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(53, 42));

        // CommonOffset is assigned only in this variant (32 base units, width converter). The
        // first list variant leaves it at whatever the base object holds.
        result.CommonOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(32);

        result.NavigatorOffsets = new SControlOffsets();
        result.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        result.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
        result.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

        // The buy control exists only in this variant. It is centred horizontally and aligned to
        // the bottom with zero offsets, while the navigator stays at the top.
        result.BuyControlOffsets = new SControlOffsets();
        result.BuyControlOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        result.BuyControlOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
        result.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        // </MethodBody>

        // <epilog>
        }
      catch (Exception exc)
        {
        exceptionCaught = exc;
        }
      // This is the last epilogue of the file, with the same contract as the others: the stored
      // exception goes to AfterBodyProcess, and result is returned only if that call returns.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CreateNewExceptionHandles, exceptionHandle, exceptionCaught,
        newExceptionToThrow, exceptionTrackStack, exceptionToThrow);

      return result;
      // </epilog>
      } // LessonListPageSkinSizesGet2()
    // </regionPublicMethods>
    } // CSizeProvider
  } // PGPortableUISettingsProvider2
