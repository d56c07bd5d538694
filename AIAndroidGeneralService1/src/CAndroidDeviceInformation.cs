/*
 * Collects Android display and build data into one static SDeviceInformation and keeps it current.
 * Init registers an instance with CDeviceInformation, creates the information object, then fills
 * it. The fill is reused by the interface's refresh, and it runs in order: orientation, pixel
 * sizes, logical sizes, inches, device type and OS text. Its last step passes the result to
 * CDeviceInformation.DeviceInformationAdditionalParamsCalculate. IsEmulator is a separate static
 * check that counts build and telephony markers. Exceptions passed to ExceptionHandle are
 * rethrown.
 */
using System;
using System.Globalization;
using GalroRio;
using AIPortableService2;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms;

namespace AIAndroidGeneralService1;

public class CAndroidDeviceInformation : IPlatformSpecificDeviceInfoLogic, IExceptionHandleMethod
{
    /// <summary>
    /// The tablet test uses a strict greater-than, so a diagonal of exactly 7.99 inches stays a
    /// phone and an 8.0-inch diagonal becomes a tablet.
    /// </summary>
    private const double TABLET_DISPLAY_DIAGONAL_MINIMUM_INCHES = 7.99;

    /// <summary>
    /// Static, so the instance registered in Init, the interface property and every refresh all
    /// read and write the same object.
    /// </summary>
    private static SDeviceInformation mclsDeviceInformation;
    /// <summary>
    /// Holds the first nonzero density read and keeps it across refreshes, so ScaleFactor can
    /// compare each later density with it.
    /// </summary>
    private static double mdblInitialDensity;

    /// <summary>
    /// The information object must exist before InternalDeviceInformationGet writes into it;
    /// calling Init again replaces it with a fresh one.
    /// </summary>
    public static void Init()
    {
        CDeviceInformation.Init(new CAndroidDeviceInformation());

        mclsDeviceInformation = new SDeviceInformation();

        InternalDeviceInformationGet();
    }

    private static void InternalDeviceInformationGet()
    {
        Android.Util.DisplayMetrics vclsDisplayMetrics = new();

        IWindowManager vobjWindowManager = Android.App.Application.Context.GetSystemService("window").JavaCast<IWindowManager>();

        vobjWindowManager!.DefaultDisplay!.GetRealMetrics(vclsDisplayMetrics);
        SurfaceOrientation vRotation = vobjWindowManager.DefaultDisplay.Rotation;

        // The native orientation comes from the current shape plus the rotation, and a 90 or 270
        // rotation means native is the opposite of the current shape. Example: metrics of
        // 2400x1080 with Rotation90 give native Vertical and current Horizontal.
        if (vclsDisplayMetrics.WidthPixels > vclsDisplayMetrics.HeightPixels)
        {
            switch (vRotation)
            {
                case SurfaceOrientation.Rotation0:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Horizontal;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.Horizontal;
                    break;

                case SurfaceOrientation.Rotation90:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Vertical;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.Horizontal;
                    break;

                case SurfaceOrientation.Rotation180:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Horizontal;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.HorizontalFlipped;
                    break;

                case SurfaceOrientation.Rotation270:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Vertical;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.HorizontalFlipped;
                    break;
            }
        }
        else
        {
            switch (vRotation)
            {
                case SurfaceOrientation.Rotation0:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Vertical;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.Vertical;
                    break;

                case SurfaceOrientation.Rotation90:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Horizontal;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.VerticalFlipped;
                    break;

                case SurfaceOrientation.Rotation180:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Vertical;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.VerticalFlipped;
                    break;

                case SurfaceOrientation.Rotation270:
                    mclsDeviceInformation.NativeOrientation = DisplayOrientationEnum.Horizontal;
                    mclsDeviceInformation.CurrentOrientation = DisplayOrientationEnum.Vertical;
                    break;
            }
        }

        int vintWidthPixels;
        int vintHeightPixels;

        // Swaps the sides so ScreenSizePixels is always in rotation-0 terms; 2400x1080 read at
        // Rotation90 is stored as 1080x2400.
        if (vRotation is SurfaceOrientation.Rotation90 or SurfaceOrientation.Rotation270)
        {
            vintWidthPixels = vclsDisplayMetrics.HeightPixels;
            vintHeightPixels = vclsDisplayMetrics.WidthPixels;
        }
        else
        {
            vintWidthPixels = vclsDisplayMetrics.WidthPixels;
            vintHeightPixels = vclsDisplayMetrics.HeightPixels;
        }

        mclsDeviceInformation.ScreenSizePixels = new SSize(vintWidthPixels, vintHeightPixels);

        mclsDeviceInformation.RawPixelsPerViewPixel = vclsDisplayMetrics.Density;

        // A zero density would divide by zero below, so the logical sizes are zeroed, while
        // ScaleFactor and StatusbarHeight keep their earlier values.
        if (vclsDisplayMetrics.Density == (float)0.0)
        {
            mclsDeviceInformation.ScreenSizeLogicalPixels = new SSize(0.0, 0.0);
            mclsDeviceInformation.PageRectLogicalPixels = new SRect(0.0, 0.0, 0.0, 0.0);
        }
        else
        {
            // If the density changes after start-up, ScaleFactor is initial over current; for
            // example, 2.75 first and 3.0 now gives about 0.917.
            if (mdblInitialDensity == 0.0)
                mdblInitialDensity = vclsDisplayMetrics.Density;

            // Without the main activity, this pass leaves ScaleFactor, the page rectangle, the
            // logical sizes and the status bar height unchanged.
            if (CAndroidApplication.MainActivity != null)
            {
                Android.Content.Res.Configuration vclsConfiguration =
                    CAndroidApplication.MainActivity.Resources.Configuration;

                mclsDeviceInformation.ScaleFactor = mdblInitialDensity / vclsDisplayMetrics.Density;

                mclsDeviceInformation.RawPixelsPerViewPixel *= CDeviceInformation.DeviceInformation.ScaleFactor.Value;

                // The window size in dp is divided by ScaleFactor, so the page is measured in
                // units of the first density.
                mclsDeviceInformation.PageRectLogicalPixels = new SRect(0, 0,
                    (double)vclsConfiguration.ScreenWidthDp / mclsDeviceInformation.ScaleFactor.Value,
                    (double)vclsConfiguration.ScreenHeightDp / mclsDeviceInformation.ScaleFactor.Value);

                // Floors the native pixels over density and ScaleFactor; 1080 px at density 2.75
                // with ScaleFactor 1 gives floor(392.7) = 392.
                mclsDeviceInformation.ScreenSizeLogicalPixels = new SSize(
                    Math.Floor(vintWidthPixels /
                               (double)vclsDisplayMetrics.Density / mclsDeviceInformation.ScaleFactor.Value),
                    Math.Floor(vintHeightPixels / (double)vclsDisplayMetrics.Density /
                               mclsDeviceInformation.ScaleFactor.Value));

                var vobjRect = new Android.Graphics.Rect();

                CAndroidApplication.MainActivity.Window.DecorView.GetWindowVisibleDisplayFrame(vobjRect);

                // The top of the visible frame is the height the status bar covers.
                mclsDeviceInformation.StatusbarHeight = vobjRect.Top;
            }
        }

        // Inches are pixels divided by reported dots per inch; with either dpi zero both sides are
        // 0, so the diagonal is 0 and never passes the tablet threshold.
        if (vclsDisplayMetrics.Xdpi == (float)0.0 || vclsDisplayMetrics.Ydpi == (float)0.0)
        {
            mclsDeviceInformation.ScreenSizeInches = new SSize(0.0, 0.0);
        }
        else
        {
            mclsDeviceInformation.ScreenSizeInches = new SSize(vintWidthPixels / (double)vclsDisplayMetrics.Xdpi,
                vintHeightPixels / (double)vclsDisplayMetrics.Xdpi);
        }

        // Pythagoras on the inch sizes; for example, 2.57 by 5.71 inches gives about 6.26, which
        // is below 7.99.
        mclsDeviceInformation.ScreenDiagonalInches =
            Math.Sqrt(Math.Pow(mclsDeviceInformation.ScreenSizeInches.Width, 2) +
                      Math.Pow(mclsDeviceInformation.ScreenSizeInches.Height, 2));

        // Desktop and TV both map to Television. A Tablet idiom with a diagonal of 7.99 or less is
        // treated as a phone. For Unsupported, a vertical native orientation always means a phone;
        // otherwise the diagonal decides.
        switch (Device.Idiom)
        {
            case TargetIdiom.Desktop:
            case TargetIdiom.TV:
                mclsDeviceInformation.DeviceType = DeviceTypeEnum.Television;
                break;

            case TargetIdiom.Phone:
                mclsDeviceInformation.DeviceType = DeviceTypeEnum.Phone;
                break;

            case TargetIdiom.Tablet:
                if (mclsDeviceInformation.ScreenDiagonalInches > TABLET_DISPLAY_DIAGONAL_MINIMUM_INCHES)
                    mclsDeviceInformation.DeviceType = DeviceTypeEnum.Tablet;
                else
                    mclsDeviceInformation.DeviceType = DeviceTypeEnum.Phone;
                break;

            case TargetIdiom.Unsupported:
                if (mclsDeviceInformation.NativeOrientation == DisplayOrientationEnum.Vertical)
                    mclsDeviceInformation.DeviceType = DeviceTypeEnum.Phone;
                else if (mclsDeviceInformation.ScreenDiagonalInches > TABLET_DISPLAY_DIAGONAL_MINIMUM_INCHES)
                    mclsDeviceInformation.DeviceType = DeviceTypeEnum.Tablet;
                else
                    mclsDeviceInformation.DeviceType = DeviceTypeEnum.Phone;
                break;

            default:
                // Any idiom value not listed is reported through the exception service, and
                // DeviceType keeps its previous value.
                CExceptionService.SystemExceptionThrow(
                    "Указано нераспознанное значение ");
                break;
        }

        // Builds the text from the platform, the release, the SDK level in parentheses and the
        // build display id.
        mclsDeviceInformation.OperatingSystem = Device.RuntimePlatform + " " + Android.OS.Build.VERSION.Release + " (" +
                                                Android.OS.Build.VERSION.SdkInt + ") " +
                                                Android.OS.Build.Display;

        mclsDeviceInformation.SystemManufacturer = Android.OS.Build.Manufacturer;
        mclsDeviceInformation.SystemProductName = Android.OS.Build.Model;
        mclsDeviceInformation.SystemSku = Android.OS.Build.Product;
        mclsDeviceInformation.ID = Android.OS.Build.Serial;
        mclsDeviceInformation.FriendlyName = Android.OS.Build.Device;
        mclsDeviceInformation.SystemLanguage = RegionInfo.CurrentRegion.EnglishName + " " +
                                               Java.Util.Locale.Default;
        // The version is parsed from the release string, and then its PackageName is overwritten
        // with the platform and SDK level.
        mclsDeviceInformation.OSVersion = new SVersion(Android.OS.Build.VERSION.Release);
        mclsDeviceInformation.OSVersion.PackageName = Device.RuntimePlatform + " " + Android.OS.Build.VERSION.SdkInt;

        mclsDeviceInformation.FontScale = (double)Android.Content.Res.Resources.System!.Configuration.FontScale;

        // Runs last so the derived calculation sees every field set above.
        CDeviceInformation.DeviceInformationAdditionalParamsCalculate(mclsDeviceInformation);
    }

    /// <summary>
    /// Adds one to a counter for each marker found, and any count above zero returns true.
    /// iLicensedPlayers turns on two extra checks. A failure to get the telephony service or read
    /// the operator also counts as a marker.
    /// </summary>
    public static bool IsEmulator(bool iLicensedPlayers = false)
    {
        var vblnIsEmulator = false;

        var vintCounter = 0;

        try
        {
            var vobjTelephonyManager =
                (Android.Telephony.TelephonyManager)CAndroidApplication.MainActivity!.GetSystemService(Android.Content
                    .Context.TelephonyService);

            var vstrProviderName = "";

            try
            {
                vstrProviderName = vobjTelephonyManager.NetworkOperator;
                // An extra check, used only with iLicensedPlayers, that needs a specific carrier
                // name, an unknown radio and serial, and one manufacturer all at once.
                if (iLicensedPlayers && vobjTelephonyManager.NetworkOperatorName == "T-Mobile" &&
                    Android.OS.Build.Radio == "unknown" && Android.OS.Build.Serial == "unknown" &&
                    Android.OS.Build.Manufacturer == "samsung")
                {
                    vintCounter++;
                }
            }
            catch
            {
                vstrProviderName = "";
                // A failure while reading the operator counts as a marker, and the empty name
                // keeps the check below from throwing.
                vintCounter++;
            }

            if (vstrProviderName.Contains("Android")) vintCounter++;
        }
        catch
        {
            vintCounter++;
        }

        if (iLicensedPlayers)
        {
            if (Android.OS.Build.Display.Contains("andy") || Android.OS.Build.Hardware.Contains("andy")) vintCounter++;
        }

        // Each of these checks of build hardware, display, host and manufacturer text adds at most
        // one marker.
        if (Android.OS.Build.Hardware.Contains("goldfish")) vintCounter++;

        if (Android.OS.Build.Display.ToLowerInvariant().Contains("xamarin")) vintCounter++;

        if (Android.OS.Build.Hardware.Contains("vsemu")) vintCounter++;

        if (Android.OS.Build.Host.Contains("genymobile") ||
            Android.OS.Build.Manufacturer.ToLowerInvariant().Contains("genymotion")) vintCounter++;

        if (Android.OS.Build.Hardware.Contains("vbox") && Android.OS.Build.Hardware.Contains("86")) vintCounter++;

        if (vintCounter > 0) vblnIsEmulator = true;

        return vblnIsEmulator;
    }

    #region IPlatformSpecificDeviceInfoLogic Member

    /// <summary>
    /// Returns the shared static object, so every instance reports the same data.
    /// </summary>
    SDeviceInformation IPlatformSpecificDeviceInfoLogic.DeviceInformation => mclsDeviceInformation;

    /// <summary>
    /// Refills the existing object; the first density is kept, so ScaleFactor shows any density
    /// change since start-up.
    /// </summary>
    void IPlatformSpecificDeviceInfoLogic.DeviceInformationRefresh()
    {
        InternalDeviceInformationGet();
    }

    #endregion

    #region IExceptionHandleMethod Member

    void IExceptionHandleMethod.ExceptionHandle(CException iException)
    {
        throw iException;
    }

    #endregion
}
