/*
 * Builds the size sets used to lay out the authentication page, page captions, the navigator list
 * and the toolbar, turning fixed base-unit numbers into physical pixels through CUnitConverter. A
 * few values also depend on the current orientation or on the runtime platform. Every method
 * follows the same shape: CExceptionService.BeforeBodyProcess runs first, the body fills a new
 * result object, any exception is caught and stored, and CExceptionService.AfterBodyProcess
 * receives that stored exception before the result is returned. Both caption methods delegate to
 * one private builder, so they produce the same values.
 */
using System;

using GalroRio;

using AIPortableService2;

using GarviViaCommonLogic1;

using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
 public static partial class CSizeProvider
 {
  /// <summary>
  /// Starts from the generic page sizes from PageSkinSizes2Get, then overrides or adds the
  /// authentication-specific values. MaxWidth is chosen by a portrait-or-landscape test.
  /// </summary>
  public static SAuthenticationPageSkinSizes AuthenticationPageSkinSizes2Get()
  {
   // These locals feed the two CExceptionService calls. The handler, context data and main
   // exception stay null here; only the owner type, the method name and the caught exception carry
   // information.
   var xExceptionHandler = (IExceptionHandle)null;
   object[,] xContextData = null;
   var xThisMethodOwnerType = typeof(CSizeProvider);
   var xThisMethodName = "AuthenticationPageSkinSizes2Get()";
   SAuthenticationPageSkinSizes xResult = null;
   Exception xException = null;
   CException xExceptionMain = null;
   CException xThisMethodExceptionToRethrow = null;
   try
   {
    // The setup call sits inside the try, so an exception it throws is caught and stored like one
    // from the body.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xThisMethodOwnerType, xThisMethodName, ref xThisMethodExceptionToRethrow);
    // The rest of the method assumes this call returns a non-null object. If it returns null, the
    // next assignment throws and the catch below records the failure.
    xResult = PageSkinSizes2Get<SAuthenticationPageSkinSizes>();
    // Setting MaxHeight to null clears any height value the generic builder may have set. Only
    // MaxWidth is set again further down.
    xResult.MaxHeight = null;
    // A fresh SControlOffsets is created here, so none of the navigator offsets carry over from
    // the generic result.
    xResult.NavigatorOffsets = new SControlOffsets();
    xResult.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
    xResult.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
    // All four offsets are zero, so only the centre alignments position the navigator.
    xResult.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
    xResult.LogoSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(68, 68));
    xResult.ProgressRingSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(120, 120));
    xResult.ProgressRingToCaptionOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(120);
    // The device state is read once, and both the orientation and the page rectangle come from
    // this snapshot.
    var xDeviceInformation = CDeviceInformation.DeviceInformation;
    // The layout counts as portrait if the orientation is either portrait value, or if the page is
    // strictly narrower than tall in logical pixels. For example, an 800 x 1200 page reported as
    // landscape still takes the 616 branch. A square page, with equal width and height, takes the
    // 1304 branch.
    if (
     xDeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitUp
     ||
     xDeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
     ||
     (
      xDeviceInformation.PageRectLogicalPixels.Width
      <
      xDeviceInformation.PageRectLogicalPixels.Height
     )
    )
    {
     xResult.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(616);
    }
    else
    {
     // This width is used for landscape orientations whose page is at least as wide as it is tall.
     xResult.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304);
    }
   }
   catch (Exception xException1)
   {
    // The exception is only stored here. What happens next is left to AfterBodyProcess, which
    // receives it.
    xException = xException1;
   }
   CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xException, xThisMethodExceptionToRethrow, xContextData, xExceptionMain);
   return xResult;
  }

  /// <summary>
  /// Wraps InternalPageCaptionSkinSizesGet in this method's own error-handling mode. It returns
  /// exactly what the builder returns.
  /// </summary>
  public static SPageCaptionSkinSizes PageCaptionSkinSizesGet()
  {
   var xExceptionHandler = (IExceptionHandle)null;
   object[,] xContextData = null;
   var xThisMethodOwnerType = typeof(CSizeProvider);
   var xThisMethodName = "PageCaptionSkinSizesGet()";
   SPageCaptionSkinSizes xResult = null;
   Exception xException = null;
   CException xExceptionMain = null;
   CException xThisMethodExceptionToRethrow = null;
   try
   {
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xThisMethodOwnerType, xThisMethodName, ref xThisMethodExceptionToRethrow);
    xResult = InternalPageCaptionSkinSizesGet();
   }
   catch (Exception xException1)
   {
    xException = xException1;
   }
   CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xException, xThisMethodExceptionToRethrow, xContextData, xExceptionMain);
   return xResult;
  }

  /// <summary>
  /// Identical in body to PageCaptionSkinSizesGet apart from the method name passed to the
  /// exception service. Both return the same caption height.
  /// </summary>
  public static SPageCaptionSkinSizes PageCaptionSkinSizes2Get()
  {
   var xExceptionHandler = (IExceptionHandle)null;
   object[,] xContextData = null;
   var xThisMethodOwnerType = typeof(CSizeProvider);
   var xThisMethodName = "PageCaptionSkinSizes2Get()";
   SPageCaptionSkinSizes xResult = null;
   Exception xException = null;
   CException xExceptionMain = null;
   CException xThisMethodExceptionToRethrow = null;
   try
   {
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xThisMethodOwnerType, xThisMethodName, ref xThisMethodExceptionToRethrow);
    xResult = InternalPageCaptionSkinSizesGet();
   }
   catch (Exception xException1)
   {
    xException = xException1;
   }
   CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xException, xThisMethodExceptionToRethrow, xContextData, xExceptionMain);
   return xResult;
  }

  /// <summary>
  /// The single source of the caption size; only Height is set, from 88 base units of height. It
  /// passes the DescribeNoRethrowReturnClassDefaultResult mode, unlike its callers, so a failure
  /// here is reported under that mode before reaching the caller's own handling.
  /// </summary>
  static SPageCaptionSkinSizes InternalPageCaptionSkinSizesGet()
  {
   var xExceptionHandler = (IExceptionHandle)null;
   object[,] xContextData = null;
   var xThisMethodOwnerType = typeof(CSizeProvider);
   var xThisMethodName = "InternalPageCaptionSkinSizesGet()";
   SPageCaptionSkinSizes xResult = null;
   Exception xException = null;
   CException xExceptionMain = null;
   CException xThisMethodExceptionToRethrow = null;
   try
   {
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DescribeNoRethrowReturnClassDefaultResult, xExceptionHandler, xThisMethodOwnerType, xThisMethodName, ref xThisMethodExceptionToRethrow);
    xResult = new SPageCaptionSkinSizes();
    xResult.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(88);
   }
   catch (Exception xException1)
   {
    xException = xException1;
   }
   CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DescribeNoRethrowReturnClassDefaultResult, xExceptionHandler, xException, xThisMethodExceptionToRethrow, xContextData, xExceptionMain);
   return xResult;
  }

  /// <summary>
  /// Builds the first navigator size set, which does not depend on orientation or platform. Row and
  /// filler heights are both 134 base units, and every icon listed is 92 x 92.
  /// </summary>
  public static SNavigatorSkinSizes NavigatorSkinSizesGet()
  {
   var xExceptionHandler = (IExceptionHandle)null;
   object[,] xContextData = null;
   var xThisMethodOwnerType = typeof(CSizeProvider);
   var xThisMethodName = "NavigatorSkinSizesGet()";
   SNavigatorSkinSizes xResult = null;
   Exception xException = null;
   CException xExceptionMain = null;
   CException xThisMethodExceptionToRethrow = null;
   try
   {
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xThisMethodOwnerType, xThisMethodName, ref xThisMethodExceptionToRethrow);
    xResult = new SNavigatorSkinSizes();
    var xDeviceInformation = CDeviceInformation.DeviceInformation;
    xResult.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
    xResult.FillerRowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
    xResult.ItemListMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
    xResult.SwitchFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(116);
    // The switch size is converted separately from SwitchFieldWidth, so the field (116 wide) and
    // the switch inside it are set independently.
    xResult.SwitchSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(116, 46));
    // BorderHeight, HighlightBorderThickness and HighlightMargins are plain literals that bypass
    // CUnitConverter. They therefore stay the same on every screen, and the -1 entries sit in the
    // second and fourth positions of the offset.
    xResult.BorderHeight = 1;
    xResult.HighlightBorderThickness = 1;
    xResult.HighlightMargins = new SOffset(0, -1, 0, -1);
    xResult.ItemTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
    xResult.IconFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(92);
    // Each icon type is added once per call onto the IconSizes collection of the newly created
    // object.
    xResult.IconSizes.Add(IconTypesEnum.Synopsis_1, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Dictionary, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Lesson, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Video, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Statistics, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Exam, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Message, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
   }
   catch (Exception xException1)
   {
    xException = xException1;
   }
   CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xException, xThisMethodExceptionToRethrow, xContextData, xExceptionMain);
   return xResult;
  }

  /// <summary>
  /// Second navigator variant. It sets scrollbar width and text offset per platform, adds circle
  /// and icon offsets, and registers a wider icon table that includes lock and message-state icons.
  /// SwitchFieldWidth is 124 here against 116 in the first variant.
  /// </summary>
  public static SNavigatorSkinSizes NavigatorSkinSizes2Get()
  {
   var xExceptionHandler = (IExceptionHandle)null;
   object[,] xContextData = null;
   var xThisMethodOwnerType = typeof(CSizeProvider);
   var xThisMethodName = "NavigatorSkinSizes2Get()";
   SNavigatorSkinSizes xResult = null;
   Exception xException = null;
   CException xExceptionMain = null;
   CException xThisMethodExceptionToRethrow = null;
   try
   {
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xThisMethodOwnerType, xThisMethodName, ref xThisMethodExceptionToRethrow);
    xResult = new SNavigatorSkinSizes();
    var xDeviceInformation = CDeviceInformation.DeviceInformation;
    xResult.ItemListMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
    xResult.SwitchFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(124);
    xResult.SwitchSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(116, 46));
    xResult.BorderHeight = 1;
    xResult.HighlightBorderThickness = 1;
    xResult.HighlightMargins = new SOffset(0, -1, 0, -1);
    // Only UWP, Android and iOS are matched. On any other platform, ScrollbarWidth and
    // TextDownFromCenterOffset keep whatever the SNavigatorSkinSizes constructor gives them.
    // Android and iOS share the values 8 and 8; UWP uses 28 and 7.
    switch (Device.RuntimePlatform)
    {
     case Device.UWP:
      {
       xResult.ScrollbarWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(28);
       xResult.TextDownFromCenterOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(7);
       break;
      }
     case Device.Android:
      {
       xResult.ScrollbarWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(8);
       xResult.TextDownFromCenterOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
       break;
      }
     case Device.iOS:
      {
       xResult.ScrollbarWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(8);
       xResult.TextDownFromCenterOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
       break;
      }
    }
    // The circle is 84 x 84, the same size given to the Message icon below, whereas most other
    // large icons are 92 x 92.
    xResult.CircleSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(84, 84));
    xResult.CircleBorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(7);
    xResult.IconUpFromCenterOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(17);
    xResult.IconTextUpFromCenterOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
    xResult.TextDownFromCenterOffset2 = CUnitConverter.HeightBaseToPhysicalPixelsConvert(11);
    xResult.IconSizes.Add(IconTypesEnum.Statistics, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Synopsis_2, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(34, 24)));
    xResult.IconSizes.Add(IconTypesEnum.Dictionary, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Lesson, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Exam, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(92, 92)));
    xResult.IconSizes.Add(IconTypesEnum.Message, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(84, 84)));
    xResult.IconSizes.Add(IconTypesEnum.LockOpened_2, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(26, 22)));
    xResult.IconSizes.Add(IconTypesEnum.LockClosedBig, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(18, 26)));
    xResult.IconSizes.Add(IconTypesEnum.LockClosedSmall, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(16, 22)));
    xResult.IconSizes.Add(IconTypesEnum.ClosedMessage, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 26)));
    xResult.IconSizes.Add(IconTypesEnum.OpenedMessage, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 46)));
    // Uses the same portrait test as the authentication page. Both branches set identical
    // CircleMargins, RowHeight and FillerRowHeight; only ItemTextMargins differs, with 22 on the
    // first side in portrait against 37 on the first side and 5 on the last side otherwise.
    if (
     xDeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitUp
     ||
     xDeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
     ||
     (
      xDeviceInformation.PageRectLogicalPixels.Width
      <
      xDeviceInformation.PageRectLogicalPixels.Height
     )
    )
    {
     xResult.CircleMargins = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SOffset(22, 0, 10, 0));
     xResult.ItemTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 0, 0));
     xResult.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
     xResult.FillerRowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
    }
    else
    {
     xResult.CircleMargins = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SOffset(22, 0, 10, 0));
     xResult.ItemTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(37, 0, 0, 5));
     xResult.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
     xResult.FillerRowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
    }
   }
   catch (Exception xException1)
   {
    xException = xException1;
   }
   CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xException, xThisMethodExceptionToRethrow, xContextData, xExceptionMain);
   return xResult;
  }

  /// <summary>
  /// Builds the toolbar sizes: one button size converted with the non-uniform converter, plus an
  /// icon size for each toolbar icon type through the uniform converter.
  /// </summary>
  public static SToolbarSkinSizes ToolbarSkinSizesGet()
  {
   var xExceptionHandler = (IExceptionHandle)null;
   object[,] xContextData = null;
   var xThisMethodOwnerType = typeof(CSizeProvider);
   var xThisMethodName = "ToolbarSkinSizesGet()";
   SToolbarSkinSizes xResult = null;
   Exception xException = null;
   CException xExceptionMain = null;
   CException xThisMethodExceptionToRethrow = null;
   try
   {
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xThisMethodOwnerType, xThisMethodName, ref xThisMethodExceptionToRethrow);
    xResult = new SToolbarSkinSizes();
    xResult.ButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(102, 88));
    // Icons are stored with index assignment rather than Add, unlike the navigator builders.
    xResult.IconSizes[IconTypesEnum.Home] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(20, 36));
    xResult.IconSizes[IconTypesEnum.LessonList] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(42, 30));
    xResult.IconSizes[IconTypesEnum.CabinetNotAuthorized] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(55, 64));
    xResult.IconSizes[IconTypesEnum.CabinetAuthorized] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(55, 64));
    xResult.IconSizes[IconTypesEnum.CabinetHasMessages] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(55, 64));
    xResult.IconSizes[IconTypesEnum.Settings] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(38, 38));
    xResult.IconSizes[IconTypesEnum.SignOut] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(32, 36));
    xResult.IconSizes[IconTypesEnum.Backspace] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(51, 36));
    xResult.IconSizes[IconTypesEnum.Synopsis] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(34, 36));
    xResult.IconSizes[IconTypesEnum.LightBulb] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(25, 36));
    xResult.IconSizes[IconTypesEnum.Help] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
    xResult.IconSizes[IconTypesEnum.WithServerSync] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
    xResult.IconSizes[IconTypesEnum.WithServerSyncError] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
    xResult.IconSizes[IconTypesEnum.WithServerSyncProcess] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
   }
   catch (Exception xException1)
   {
    xException = xException1;
   }
   CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DescribeBeforeRethrowReturnClassDefaultResult, xExceptionHandler, xException, xThisMethodExceptionToRethrow, xContextData, xExceptionMain);
   return xResult;
  }
 }
}
