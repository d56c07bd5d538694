/*
 * Builds size, margin and alignment sets for the lesson list, settings and purchase pages of the
 * UI skin, with every value recomputed on each call. Each method gets a base object from one of
 * the generic getters PageSkinSizesGet or PageSkinSizes2Get, then sets page-specific fields from
 * base-unit numbers that CUnitConverter turns into physical pixels. Every method except
 * SettingsPageSkinSizesGet reads CDeviceInformation and picks a portrait or a landscape value set
 * through the same three-part test. All five wrap their body in one CExceptionService pattern:
 * BeforeBodyProcess inside the try, any exception captured, then AfterBodyProcess, then the
 * return.
 */
namespace PGPortableUISettingsProvider2
{
  using System;

  using GalroRio;
  using GarviViaCommonLogic1;
  using AIPortableService2;
  using GarviViaCommonLogicDecl1;

  public static partial class CSizeProvider
  {
    /// <summary>
    /// Returns lesson list page sizes built on the PageSkinSizes2Get base, with fixed highlight,
    /// state image and field values plus an orientation-dependent width, row height and text and
    /// buy control offsets.
    /// </summary>
    public static SLessonListPageSkinSizes LessonListPageSkinSizes2Get()
    {
      // These locals are the inputs of the CExceptionService calls; the handle, actual values and
      // generic exception are passed as null, and only internalException and specificException can
      // be filled during the call.
      IExceptionHandle aseptor = null;
      object[,] actualValues = null;
      Type declaringType = typeof(CSizeProvider);
      // The reported method name is the member name plus "()", giving
      // "LessonListPageSkinSizes2Get()", which BeforeBodyProcess receives with the declaring type.
      string methodName = nameof(LessonListPageSkinSizes2Get) + "()";
      SLessonListPageSkinSizes returnValue = null;
      Exception internalException = null;
      CException genericException = null;
      CException specificException = null;

      // Everything from BeforeBodyProcess to the last field assignment sits in the try, so an
      // exception from the base getter, the converter or the device query lands in
      // internalException instead of leaving the method directly.
      try
      {
        // Runs first so the exception service knows the method and type before any size work
        // starts; specificException is passed by ref and may be set here.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, declaringType, methodName, ref specificException);

        // The base object comes from PageSkinSizes2Get, not PageSkinSizesGet, so any field that
        // this method leaves alone keeps the value that getter gives it.
        returnValue = CSizeProvider.PageSkinSizes2Get<SLessonListPageSkinSizes>();
        // MaxHeight is cleared to null after the base getter runs, so any height cap the base
        // object carried is removed for this page.
        returnValue.MaxHeight = null;
        // HighlightMargins, BorderHeight and HighlightBorderThickness are set as plain numbers
        // without CUnitConverter, unlike the sizes around them, so they keep the same value on
        // every screen.
        returnValue.HighlightMargins = new SOffset(0, -1, 0, 1);
        returnValue.BorderHeight = 1;
        returnValue.HighlightBorderThickness = 1;
        // Image size and corner radius go through the uniform converter with square base sizes (84
        // by 84 and 14 by 14), while the border width uses the width-only converter.
        returnValue.StateImageSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(84, 84));
        returnValue.StateImageBorder = CUnitConverter.WidthBaseToPhysicalPixelsConvert(7);
        returnValue.StateImageRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(14, 14));
        // NumberFieldWidth is a raw 0 not passed through the converter, whereas StateFieldWidth
        // next to it is converted from 86 base units.
        returnValue.NumberFieldWidth = 0;
        returnValue.StateFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(86);
        returnValue.StateFieldMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, 0, 0, 0));
        returnValue.LessonListMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        returnValue.ItemListMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
        // New SControlOffsets objects are created for the navigator and the buy control before
        // their alignment is set, so values from the base object for these two are replaced, not
        // merged.
        returnValue.NavigatorOffsets = new SControlOffsets();
        returnValue.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        returnValue.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
        returnValue.BuyControlOffsets = new SControlOffsets();
        returnValue.BuyControlOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        // The buy control is pinned to the bottom (the lesson list takes its height off the
        // bottom of the navigator's area), as in LessonListPageSkinSizesGet2.
        returnValue.BuyControlOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;

        // The device information is read once and reused for the three parts of the orientation
        // test below.
        var device = CDeviceInformation.DeviceInformation;
        // Portrait values are chosen when the device reports PortraitUp or PortraitDown, or when
        // the page rectangle is narrower than it is tall; for example a device reporting landscape
        // with an 800 by 1280 page still takes the portrait branch, while a square page under a
        // landscape orientation takes the else branch.
        if (device.CurrentOrientation == DisplayOrientationEnum.PortraitUp
            || device.CurrentOrientation == DisplayOrientationEnum.PortraitDown
            || device.PageRectLogicalPixels.Width < device.PageRectLogicalPixels.Height)
        {
          // Portrait set: 616 base units of maximum width, 134 for a row, a common offset of 9,
          // and buy control offsets of 12 on two sides.
          returnValue.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(616);
          returnValue.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
          returnValue.CommonOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(9);
          returnValue.ItemTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(14, 0, 0, 0));
          returnValue.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          returnValue.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(-2, 12, -2, 12));
        }
        else
        {
          // Landscape set: 1304 base units of maximum width, a row height of 135 instead of 134,
          // no common offset and a smaller text margin of 2.
          returnValue.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304);
          returnValue.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(135);
          returnValue.CommonOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
          returnValue.ItemTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(2, 0, 0, 0));
          returnValue.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          // The landscape buy control offsets differ from portrait only in the second and fourth
          // components, 27 instead of 12; the -2 components stay the same in both branches.
          returnValue.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(-2, 27, -2, 27));
        }
      }
      catch (Exception excpt)
      {
        // The exception is only stored here; whether it is logged, rethrown or dropped is left to
        // AfterBodyProcess below.
        internalException = excpt;
      }
      // Runs after the try and catch on both paths, with internalException null on success, so the
      // exception service sees every exit of the method.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, internalException, specificException, actualValues, genericException);

      // If an exception was captured and AfterBodyProcess returns normally, this returns null when
      // the base getter failed, or a partly filled object when a later step failed.
      return (returnValue);
    }

    /// <summary>
    /// Returns settings page sizes built on the PageSkinSizesGet base, with left-aligned review and
    /// navigator offsets and star icon sizes; unlike the other methods here it does not look at the
    /// device orientation.
    /// </summary>
    public static SSettingsPageSkinSizes SettingsPageSkinSizesGet()
    {
      IExceptionHandle aseptor = null;
      object[,] actualValues = null;
      Type declaringType = typeof(CSizeProvider);
      string methodName = nameof(SettingsPageSkinSizesGet) + "()";
      SSettingsPageSkinSizes returnValue = null;
      Exception internalException = null;
      CException genericException = null;
      CException specificException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, declaringType, methodName, ref specificException);

        // Review and navigator offsets are all created new with zero offsets after the base object
        // is fetched, so only IconSizes and the fields not touched here keep what the base getter
        // gave.
        returnValue = CSizeProvider.PageSkinSizesGet<SSettingsPageSkinSizes>();
        returnValue.ReviewOffsets = new SControlOffsets();
        returnValue.ReviewOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        returnValue.ReviewOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
        returnValue.ReviewOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        returnValue.ReviewTextOffsets = new SControlOffsets();
        returnValue.ReviewTextOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        returnValue.ReviewTextOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
        returnValue.ReviewTextOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        // Both the colored and the gray grade star get the same 56 by 52 base size through the
        // uniform converter, so the two icons take the same space.
        returnValue.IconSizes.Add(IconTypesEnum.GradeStar_2, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(56, 52)));
        returnValue.IconSizes.Add(IconTypesEnum.GradeStar_Gray_2, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(56, 52)));
        // The gap between stars is a width value of 10 base units, converted with the width
        // converter rather than the uniform one.
        returnValue.ReviewStarsInterval = CUnitConverter.WidthBaseToPhysicalPixelsConvert(10);
        returnValue.NavigatorOffsets = new SControlOffsets();
        returnValue.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        returnValue.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
        returnValue.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
      }
      catch (Exception excpt)
      {
        internalException = excpt;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, internalException, specificException, actualValues, genericException);

      return (returnValue);
    }

    /// <summary>
    /// Returns settings page sizes built on the PageSkinSizes2Get base, adding centered navigator
    /// and buy control offsets and orientation-dependent review, navigator and buy control offsets
    /// and maximum width.
    /// </summary>
    public static SSettingsPageSkinSizes SettingsPageSkinSizes2Get()
    {
      IExceptionHandle aseptor = null;
      object[,] actualValues = null;
      Type declaringType = typeof(CSizeProvider);
      string methodName = nameof(SettingsPageSkinSizes2Get) + "()";
      SSettingsPageSkinSizes returnValue = null;
      Exception internalException = null;
      CException genericException = null;
      CException specificException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, declaringType, methodName, ref specificException);

        // The two star icon entries below use the same keys and sizes as in
        // SettingsPageSkinSizesGet, but are added to the object returned by PageSkinSizes2Get.
        returnValue = CSizeProvider.PageSkinSizes2Get<SSettingsPageSkinSizes>();
        returnValue.ReviewOffsets = new SControlOffsets();
        returnValue.ReviewOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        returnValue.ReviewOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
        // ReviewOffsets and ReviewTextOffsets get only their alignments here; their Offsets are
        // filled later in the orientation branches, so a failure before that branch leaves them
        // unset.
        returnValue.ReviewTextOffsets = new SControlOffsets();
        returnValue.ReviewTextOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        returnValue.ReviewTextOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
        returnValue.IconSizes.Add(IconTypesEnum.GradeStar_2, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(56, 52)));
        returnValue.IconSizes.Add(IconTypesEnum.GradeStar_Gray_2, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(56, 52)));
        returnValue.ReviewStarsInterval = CUnitConverter.WidthBaseToPhysicalPixelsConvert(10);
        returnValue.NavigatorOffsets = new SControlOffsets();
        returnValue.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        returnValue.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

        returnValue.BuyControlOffsets = new SControlOffsets();
        returnValue.BuyControlOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
        // The buy control stretches vertically here, while the lesson list page pins it to the
        // bottom.
        returnValue.BuyControlOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Stretch;

        // Same orientation test as in the lesson list method: a reported portrait orientation or a
        // page taller than wide selects the first branch.
        var device = CDeviceInformation.DeviceInformation;
        if (device.CurrentOrientation == DisplayOrientationEnum.PortraitUp
            || device.CurrentOrientation == DisplayOrientationEnum.PortraitDown
            || device.PageRectLogicalPixels.Width < device.PageRectLogicalPixels.Height)
        {
          returnValue.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(616);
          // In portrait the review block has no side offset and the navigator gets 22 base units
          // on two sides, with top values of 28, 38 and 30 for review, review text and navigator.
          returnValue.ReviewOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 28, 0, 0));
          returnValue.ReviewTextOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 38, 0, 0));
          returnValue.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 30, 22, 0));
          returnValue.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(-2, 12, -2, 12));
        }
        else
        {
          returnValue.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304);
          // In landscape the review block gets 350 base units on two sides inside a maximum width
          // of 1304, while the navigator loses its side offsets and keeps only the 30 top value.
          returnValue.ReviewOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(350, 28, 350, 0));
          returnValue.ReviewTextOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 38, 0, 0));
          returnValue.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 30, 0, 0));
          returnValue.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(-2, 27, -2, 27));
        }
      }
      catch (Exception excpt)
      {
        internalException = excpt;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, internalException, specificException, actualValues, genericException);

      return (returnValue);
    }

    /// <summary>
    /// Returns purchase page sizes built on the PageSkinSizesGet base, with a fixed border and
    /// content offsets and orientation-dependent sizes for caption, discount code, check button and
    /// purchase button.
    /// </summary>
    public static SPurchasePageSizes PurchasePageSkinSizesGet()
    {
      IExceptionHandle aseptor = null;
      object[,] actualValues = null;
      Type declaringType = typeof(CSizeProvider);
      string methodName = nameof(PurchasePageSkinSizesGet) + "()";
      SPurchasePageSizes returnValue = null;
      Exception internalException = null;
      CException genericException = null;
      CException specificException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, declaringType, methodName, ref specificException);

        // BorderHeight is a raw 1 without conversion, matching the lesson list method, while the
        // check button margins are converted zeros.
        returnValue = CSizeProvider.PageSkinSizesGet<SPurchasePageSizes>();
        returnValue.BorderHeight = 1;
        returnValue.ContentCheckButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
        // ContentOffsets is created here before use; PurchasePageSkinSizesGet2 sets
        // ContentOffsets.Offsets without creating it first.
        returnValue.ContentOffsets = new SControlOffsets();
        returnValue.ContentOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
        returnValue.ContentOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
        returnValue.ContentOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

        var device = CDeviceInformation.DeviceInformation;
        if (device.CurrentOrientation == DisplayOrientationEnum.PortraitUp
            || device.CurrentOrientation == DisplayOrientationEnum.PortraitDown
            || device.PageRectLogicalPixels.Width < device.PageRectLogicalPixels.Height)
        {
          // Portrait: the caption is 556 by 400 base units and the discount code, check and
          // purchase buttons all share a 556 by 134 size, so they line up in one column of equal
          // width.
          returnValue.ContentCaptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(556, 400));
          returnValue.ContentCaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          returnValue.ContentDiscountCodeMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 42));
          returnValue.ContentDiscountCodeSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(556, 134));
          returnValue.ContentCheckButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(556, 134));
          returnValue.ContentPurchaseButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(556, 134));
          // The second component of the purchase button margins is passed as null instead of 0, in
          // both branches, while the last component is 42 in portrait and 50 in landscape.
          returnValue.ContentPurchaseButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, null, 0, 42));
        }
        else
        {
          // Landscape: a wider but shorter caption of 916 by 214, and the three buttons share 700
          // by 134, narrower than the caption.
          returnValue.ContentCaptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(916, 214));
          returnValue.ContentCaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 50, 0, 0));
          returnValue.ContentDiscountCodeMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 50, 0, 50));
          returnValue.ContentDiscountCodeSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(700, 134));
          returnValue.ContentCheckButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(700, 134));
          returnValue.ContentPurchaseButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(700, 134));
          returnValue.ContentPurchaseButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, null, 0, 50));
        }
      }
      catch (Exception excpt)
      {
        internalException = excpt;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, internalException, specificException, actualValues, genericException);

      return (returnValue);
    }

    /// <summary>
    /// Returns sizes for the purchase page variant with purchase options, built on PageSkinSizesGet
    /// with SPurchasePageSizes2, adding option button, description, price and selection sizes and
    /// the offsets between them.
    /// </summary>
    public static SPurchasePageSizes2 PurchasePageSkinSizesGet2()
    {
      IExceptionHandle aseptor = null;
      object[,] actualValues = null;
      Type declaringType = typeof(CSizeProvider);
      string methodName = nameof(PurchasePageSkinSizesGet2) + "()";
      SPurchasePageSizes2 returnValue = null;
      Exception internalException = null;
      CException genericException = null;
      CException specificException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, declaringType, methodName, ref specificException);

        // ContentOffsets is not created in this method, so setting ContentOffsets.Offsets in the
        // branches relies on the base object already holding one; if it is null the assignment
        // throws and the exception is handed to AfterBodyProcess.
        returnValue = CSizeProvider.PageSkinSizesGet<SPurchasePageSizes2>();
        returnValue.BorderHeight = 1;
        returnValue.ContentCheckButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

        // Same three-part orientation test as the methods above, choosing the 616 or 1304 maximum
        // width.
        var device = CDeviceInformation.DeviceInformation;
        if (device.CurrentOrientation == DisplayOrientationEnum.PortraitUp
            || device.CurrentOrientation == DisplayOrientationEnum.PortraitDown
            || device.PageRectLogicalPixels.Width < device.PageRectLogicalPixels.Height)
        {
          returnValue.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(616);

          // In portrait the discount code field (380 by 134) and the square check button (134 by
          // 134) are smaller than the 556 wide caption and purchase button.
          returnValue.ContentOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

          returnValue.ContentCaptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(556, 200));
          returnValue.ContentCaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
          returnValue.ContentDiscountCodeMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 42));
          returnValue.ContentCheckButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 42));
          returnValue.ContentDiscountCodeSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(380, 134));
          returnValue.ContentCheckButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(134, 134));

          // Portrait purchase option parts are a square 134 button, a 230 description and a 190
          // price, all 134 high; selection size and offset are widths of 80 and 20.
          returnValue.PurchaseOptionButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(134, 134));
          returnValue.PurchaseOptionDescriptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(230, 134));
          returnValue.PurchaseOptionPriceSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(190, 134));
          returnValue.PurchaseOptionSelectionSize = CUnitConverter.WidthBaseToPhysicalPixelsConvert(80);
          returnValue.PurchaseOptionSelectionOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(20);
          returnValue.IntermediateHorizontalOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(5);
          returnValue.PurchaseOptionHorizontalOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(10);
          returnValue.IntermediateVerticalOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(20);

          returnValue.ContentPurchaseButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(556, 134));
          returnValue.ContentPurchaseButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, null, 0, 42));
        }
        else
        {
          // Landscape raises the maximum width to 1304 but shrinks the content heights from 134 to
          // 100 base units.
          returnValue.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304);

          returnValue.ContentOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

          // The landscape caption is 700 by 170 with a top value of 70 in its margins, shorter
          // than the portrait caption of 556 by 200.
          returnValue.ContentCaptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(700, 170));
          returnValue.ContentCaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 70, 0, 0));
          returnValue.ContentDiscountCodeMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 50));
          returnValue.ContentCheckButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 50));
          returnValue.ContentDiscountCodeSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(516, 100));
          returnValue.ContentCheckButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(100, 100));

          // Landscape option parts are a square 100 button, a 300 description and a 233 price,
          // with larger horizontal offsets of 20 and 45 than the portrait 5 and 10.
          returnValue.PurchaseOptionButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(100, 100));
          returnValue.PurchaseOptionDescriptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(300, 100));
          returnValue.PurchaseOptionPriceSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(233, 100));
          returnValue.PurchaseOptionSelectionSize = CUnitConverter.WidthBaseToPhysicalPixelsConvert(80);
          returnValue.PurchaseOptionSelectionOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(20);
          returnValue.IntermediateHorizontalOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(20);
          returnValue.PurchaseOptionHorizontalOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(45);
          returnValue.IntermediateVerticalOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(20);

          returnValue.ContentPurchaseButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(700, 100));
          returnValue.ContentPurchaseButtonMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, null, 0, 50));
        }
      }
      catch (Exception excpt)
      {
        internalException = excpt;
      }
      // As in the other methods, the service gets the captured exception, if any, after the body
      // has run.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StackExceptionHandle, aseptor, internalException, specificException, actualValues, genericException);

      // The caller gets null or a partly filled object when an exception was captured and
      // AfterBodyProcess returns normally.
      return (returnValue);
    }
  }
}
