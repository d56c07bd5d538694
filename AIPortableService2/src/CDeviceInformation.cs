/*
 * Gives static access to device display data held by a platform-specific logic object, and
 * converts sizes between the device's native and current orientation. Init must run first, because
 * every other member reads mclsPlatformSpecificLogic without a null check. DeviceInformation and
 * DeviceInformationRefresh delegate to that object, while the orientation helpers read its
 * snapshot once per call. Each method wraps its body in the CExceptionService
 * BeforeBodyProcess/AfterBodyProcess pair in SystemExceptionThrow mode, handing any caught
 * exception and the named argument pairs to AfterBodyProcess.
 */
using System;

using GalroRio;

namespace AIPortableService2
  {
  // -------------------------------------------------------
  public static class CDeviceInformation
    {
    // -------------------------------------------------------
    private static IPlatformSpecificDeviceInfoLogic mclsPlatformSpecificLogic;

    // -------------------------------------------------------
    public static void Init(IPlatformSpecificDeviceInfoLogic iPlatformSpecificLogic)
      {
      // Name/value pairs of the arguments, handed to AfterBodyProcess together with any caught
      // exception.
      object[,] lclsParams = { { "iPlatformSpecificLogic", iPlatformSpecificLogic } };

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CDeviceInformation), "Init(AIPortableService2.IPlatformSpecificDeviceInfoLogic)", ref mlclsException);
        // A later call replaces the instance, so all readers then see the new platform logic.
        mclsPlatformSpecificLogic = iPlatformSpecificLogic;
        }
      catch(Exception e)
        {
        // The exception is not rethrown here; it is passed on to AfterBodyProcess below.
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static SDeviceInformation DeviceInformation
      {
      // Returns whatever object the platform logic currently holds, so its contents can change
      // after DeviceInformationRefresh.
      get {  return mclsPlatformSpecificLogic.DeviceInformation; }
      }

    // -------------------------------------------------------
    public static void DeviceInformationRefresh()
      {
      // The method takes no arguments, so there are no pairs to pass on.
      object[,] lclsParams = null;

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CDeviceInformation), "DeviceInformationRefresh()", ref mlclsException);
        // The refresh is left to the platform logic; the DeviceInformation property reflects its
        // result only if that logic updates the object it returns.
        mclsPlatformSpecificLogic.DeviceInformationRefresh();
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static void DeviceInformationAdditionalParamsCalculate(SDeviceInformation iDeviceInformation)
      {
      object[,] lclsParams = { { "iDeviceInformation", iDeviceInformation } };

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CDeviceInformation), "DeviceInformationAdditionalParamsCalculate(AIPortableService2.SDeviceInformation)", ref mlclsException);
        // All three values must be positive, or the division below could use a zero height and
        // produce infinity or NaN.
        if(iDeviceInformation.PageRectLogicalPixels.Width > 0 && iDeviceInformation.PageRectLogicalPixels.Height > 0 && iDeviceInformation.RawPixelsPerViewPixel > 0)
          {
          // Example: a 360x640 logical page at 3 raw pixels per view pixel gives 1080x1920, so the
          // ratio is 1080 / 1920 = 0.5625. Math.Round rounds halves to even by default, so 2.5
          // becomes 2.
          var lclsScreenSizePixelsRounded = new SSize(Math.Round(iDeviceInformation.PageRectLogicalPixels.Width * iDeviceInformation.RawPixelsPerViewPixel), Math.Round(iDeviceInformation.PageRectLogicalPixels.Height * iDeviceInformation.RawPixelsPerViewPixel));

          iDeviceInformation.ScreenAspectRatio = lclsScreenSizePixelsRounded.Width / lclsScreenSizePixelsRounded.Height;
          }
        else
          {
          // Falls back to a square ratio when the page size or pixel scale is not usable.
          iDeviceInformation.ScreenAspectRatio = 1;
          }

        // Computed in both branches, so with a zero scale or page size PageSize becomes 0 in that
        // dimension. The changes are made on the passed object, so the caller sees them.
        iDeviceInformation.PageSize = new SSize(Math.Round(iDeviceInformation.PageRectLogicalPixels.Width * iDeviceInformation.RawPixelsPerViewPixel), Math.Round(iDeviceInformation.PageRectLogicalPixels.Height * iDeviceInformation.RawPixelsPerViewPixel));
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static SSize CurrentOrientationSizeGet(Double iNativeOrientationWidth, Double iNativeOrientationHeight)
      {
      object[,] lclsParams = { { "iNativeOrientationWidth", iNativeOrientationWidth }, { "iNativeOrientationHeight", iNativeOrientationHeight } };

      IExceptionHandle lclsExceptionHandle = null;

      SSize lclsResult = new SSize();

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CDeviceInformation), "CurrentOrientationSizeGet(System.Double, System.Double)", ref mlclsException);
        // Reads the snapshot once, so both orientation checks below use the same values.
        var lclsDeviceInformation = mclsPlatformSpecificLogic.DeviceInformation;

        switch(lclsDeviceInformation.NativeOrientation)
          {
          case DisplayOrientationEnum.Landscape:
          case DisplayOrientationEnum.LandscapeFlipped:
            {
            // Width and height stay as given when the current orientation is on the same axis as
            // the native one; any other current value swaps them.
            if(lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.Landscape || lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeFlipped)
              {
              lclsResult = new SSize(iNativeOrientationWidth, iNativeOrientationHeight);
              }
            else
              {
              // Example: a native landscape size of 800x480 with a portrait current orientation
              // returns 480x800.
              lclsResult = new SSize(iNativeOrientationHeight, iNativeOrientationWidth);
              }

            break;
            }

          case DisplayOrientationEnum.Portrait:
          case DisplayOrientationEnum.PortraitFlipped:
            {
            if(lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped)
              {
              lclsResult = new SSize(iNativeOrientationWidth, iNativeOrientationHeight);
              }
            else
              {
              lclsResult = new SSize(iNativeOrientationHeight, iNativeOrientationWidth);
              }

            break;
            }

          default:
            {
            // A native orientation outside the four handled values raises an exception, and the
            // result stays the default SSize.
            CExceptionService.SystemExceptionThrow("Указано нераспознаннное значение нумератора DisplayOrientations.", "mclsDeviceInformation.NativeOrientation", lclsDeviceInformation.NativeOrientation);

            break;
            }
          }
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);

      return lclsResult;
      }

    // -------------------------------------------------------
    public static SSize NativeOrientationSizeGet(Double iCurrentOrientationWidth, Double iCurrentOrientationHeight)
      {
      // Same mapping as CurrentOrientationSizeGet, with the roles of the arguments reversed.
      // Swapping width and height undoes itself, so feeding one method's result into the other
      // returns the original size.
      object[,] lclsParams = { { "iCurrentOrientationWidth", iCurrentOrientationWidth }, { "iCurrentOrientationHeight", iCurrentOrientationHeight } };

      IExceptionHandle lclsExceptionHandle = null;

      SSize lclsResult = new SSize();

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CDeviceInformation), "NativeOrientationSizeGet(System.Double, System.Double)", ref mlclsException);
        var lclsDeviceInformation = mclsPlatformSpecificLogic.DeviceInformation;

        // The branch is chosen by the native orientation, then width and height are swapped only
        // when the current orientation lies on the other axis.
        switch(lclsDeviceInformation.NativeOrientation)
          {
          case DisplayOrientationEnum.Landscape:
          case DisplayOrientationEnum.LandscapeFlipped:
            {
            if(lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.Landscape || lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeFlipped)
              {
              lclsResult = new SSize(iCurrentOrientationWidth, iCurrentOrientationHeight);
              }
            else
              {
              lclsResult = new SSize(iCurrentOrientationHeight, iCurrentOrientationWidth);
              }

            break;
            }

          case DisplayOrientationEnum.Portrait:
          case DisplayOrientationEnum.PortraitFlipped:
            {
            if(lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped)
              {
              lclsResult = new SSize(iCurrentOrientationWidth, iCurrentOrientationHeight);
              }
            else
              {
              // Example: a current portrait size of 480x800 on a native landscape device returns
              // 800x480.
              lclsResult = new SSize(iCurrentOrientationHeight, iCurrentOrientationWidth);
              }

            break;
            }

          default:
            {
            CExceptionService.SystemExceptionThrow("Указано нераспознаннное значение нумератора DisplayOrientations.", "mclsDeviceInformation.NativeOrientation", lclsDeviceInformation.NativeOrientation);

            break;
            }
          }
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);

      return lclsResult;
      }
    }
  }
