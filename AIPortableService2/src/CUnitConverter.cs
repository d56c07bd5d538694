/*
 * Converts lengths, sizes, points, rectangles and nullable offsets between three pixel spaces: the
 * base space the layout data was authored in, the device's physical pixels and its logical pixels.
 * Init stores a portrait and a landscape base size plus an aspect-ratio threshold, and it must run
 * before any conversion. After that, every conversion reads the current SDeviceInformation from
 * CDeviceInformation and derives a multiplier from it, so results follow the device state at the
 * moment of the call. Base factors come from BaseToSizeFactorGet, while physical/logical factors
 * come from the ratio of logical to pixel screen size chosen by native orientation. Results in
 * physical pixels are rounded up with Math.Ceiling; results in logical or base units are left
 * fractional.
 */
using System;
using GalroRio;

namespace AIPortableService2
{
    /// <summary>
    /// 単位変換クラス
    /// 
    /// ベースピクセル座標系　・・・　辞書製作時に使用した座標系
    ///     - 辞書製作時に使用した座標系
    ///     - ディスプレイ解像度に依らない非連続値
    ///     - 縦横別の係数を持つ
    /// 
    /// 物理ピクセル座標系　・・・　デバイスピクセル
    ///     - ５インチ＝６４０ｐｘ（PCの場合は解像度）
    ///     - 連続する値（ディスプレイの物理的な連続値）
    /// 
    /// 論理ピクセル座標系
    ///     - 物理ピクセル座標系に対して、拡大表示がかかっている
    ///     - Ｒｅｔｉｎａの場合４ピクセルを１つとして扱う等
    ///     - 連続する値
    /// </summary>
    public static class CUnitConverter
    {
        #region フィールド

        // ベースサイズ
        static SSize mclsPortraitBaseSize;
        /// <summary>
        /// Landscape base size, used when the screen aspect ratio is at or above the threshold; the
        /// portrait base size above it is used only when the ratio is strictly below.
        /// </summary>
        static SSize mclsLandscapeBaseSize;
        
        // ベースサイズアスペクト比
        static double mdblPortraitAspectRatio;
        /// <summary>
        /// Width divided by Height of each base size, computed once in Init. BaseToSizeFactorGet
        /// compares it with ScreenAspectRatio to decide whether the height ratio or the width ratio
        /// drives the scale.
        /// </summary>
        static double mdblLandscapeAspectRatio;
        
        // サイズ決定閾値アスペクト比
        static double mdblThresholdAspectRatio;

        // タブレット拡大率
        const double TABLET_SCALE_FACTOR = 1.7;

        #endregion

        #region メソッド
        #region 初期化

        /// <summary>
        /// Must be called before any conversion: until then the static fields hold their default
        /// values and the factors derived from them are meaningless. Calling it again replaces all
        /// stored sizes and ratios, and the very next conversion uses the new values.
        /// </summary>
        public static void Init(SSize iPortraitBaseSize, SSize iLandscapeBaseSize, double iThresholdAspectRatio)
        {
            mclsPortraitBaseSize = iPortraitBaseSize;
            // For example, a portrait base of 320 x 640 gives 0.5; a landscape base of 640 x 320
            // would give 2.0.
            mdblPortraitAspectRatio = mclsPortraitBaseSize.Width / mclsPortraitBaseSize.Height;
            mclsLandscapeBaseSize = iLandscapeBaseSize;
            mdblLandscapeAspectRatio = mclsLandscapeBaseSize.Width / mclsLandscapeBaseSize.Height;
            // A ScreenAspectRatio strictly below this threshold selects the portrait base size and
            // ratio; equal or greater selects the landscape ones.
            mdblThresholdAspectRatio = iThresholdAspectRatio;
        }

        #endregion

        #region 画面サイズ係数取得

        #region private double BaseToSizeFactorGet(SDeviceInformation iDeviceInfo, SSize iSize)

        /// <summary>
        /// ベースサイズ係数取得
        /// </summary>
        private static double BaseToSizeFactorGet(SDeviceInformation iDeviceInfo, SSize iSize)
        {
            // サイズ係数
            double dblSizeFactor;

            // アスペクト比で判定ベースサイズ決定
            // 1. 縦持ちと横持ち
            if (iDeviceInfo.ScreenAspectRatio < mdblThresholdAspectRatio)
            {
                // 縦持ち
                if (iDeviceInfo.ScreenAspectRatio > mdblPortraitAspectRatio)
                {
                    // 画面が細長いため、ベースサイズ高を優先して縮尺する
                    dblSizeFactor = iSize.Height / mclsPortraitBaseSize.Height;
                }
                else
                {
                    // 画面が低いため、ベースサイズ横を優先して縮尺する
                    dblSizeFactor = iSize.Width / mclsPortraitBaseSize.Width;
                }
            }
            else
            {
                // 横持ち
                if (iDeviceInfo.ScreenAspectRatio > mdblLandscapeAspectRatio)
                {
                    // 画面が細長いため、ベースサイズ高を優先して縮尺する
                    dblSizeFactor = iSize.Height / mclsLandscapeBaseSize.Height;
                }
                else
                {
                    // 画面が低いため、ベースサイズ横を優先して縮尺する
                    dblSizeFactor = iSize.Width / mclsLandscapeBaseSize.Width;
                }
            }

            // タブレット縮小
            if ((iDeviceInfo.CurrentOrientation != DisplayOrientationEnum.Portrait)
            && (iDeviceInfo.CurrentOrientation != DisplayOrientationEnum.PortraitFlipped)
            && !(iDeviceInfo.PageRectLogicalPixels.Width < iDeviceInfo.PageRectLogicalPixels.Height))
            {
                // 縦持ちではない場合、縮尺する
                dblSizeFactor /= TABLET_SCALE_FACTOR;
            }

            // The factor is chosen in two steps. First, the base size is picked by orientation and
            // scaled by height or by width. Example: portrait base 320 x 640 (ratio 0.5),
            // threshold 1.0, screen ratio 0.6 and iSize 360 x 600 take the portrait branch; since
            // 0.6 > 0.5, the result is 600 / 640 = 0.9375. Second, if the current orientation is
            // neither portrait variant and the logical page is not narrower than it is tall, the
            // factor is divided by 1.7, so 2.0 becomes about 1.18. The tablet check always reads
            // PageRectLogicalPixels, even when iSize is the physical page size.
            return dblSizeFactor;
        }

        #endregion

        #region private double BaseToPhysicalFactorGet()

        /// <summary>
        /// ベース→物理ピクセル係数取得
        /// </summary>
        private static double BaseToPhysicalFactorGet()
        {
            // デバイス情報
            SDeviceInformation clsDeviceInfo = CDeviceInformation.DeviceInformation;

            // Passes PageSize as the target, so the factor maps base units to physical page
            // pixels. The device information is fetched again on every call.
            return BaseToSizeFactorGet(clsDeviceInfo, clsDeviceInfo.PageSize);
        }

        #endregion

        #region private double BaseToLogicalFactorGet()

        /// <summary>
        /// ベース→論理ピクセル係数取得
        /// </summary>
        private static double BaseToLogicalFactorGet()
        {
            // デバイス情報
            SDeviceInformation clsDeviceInfo = CDeviceInformation.DeviceInformation;

            // Same selection as the physical factor, but measured against the width and height of
            // the logical page rectangle, so the factor maps base units to logical pixels.
            return BaseToSizeFactorGet(clsDeviceInfo, new SSize(clsDeviceInfo.PageRectLogicalPixels.Width, clsDeviceInfo.PageRectLogicalPixels.Height));
        }

        #endregion
        #endregion

        #region 単位変換
        #region private double BaseHeightToLogPixelsCoefficientGet()

        /// <summary>
        /// ベース縦→論理ピクセル変換係数取得
        /// </summary>
        private static double BaseHeightToLogPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // Base width and height share this one factor, so base-to-logical scaling keeps the
            // aspect ratio of what it converts.
            dblCoefficient = BaseToLogicalFactorGet();

            return dblCoefficient;
        }

        #endregion

        #region private double BaseWidthToLogPixelsCoefficientGet()

        /// <summary>
        /// ベース横→論理ピクセル変換係数取得
        /// </summary>
        private static double BaseWidthToLogPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // Same factor as the height coefficient; the two getters return equal values for the
            // same device state.
            dblCoefficient = BaseToLogicalFactorGet();

            return dblCoefficient;
        }

        #endregion

        #region private double LogHeightToBasePixelsCoefficientGet()

        /// <summary>
        /// 論理縦→ベースピクセル変換係数取得
        /// </summary>
        private static double LogHeightToBasePixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // Reciprocal of the base-to-logical factor, so converting base to logical and back
            // returns the input up to floating-point error. A factor of 2 gives 0.5; a zero factor
            // would make this double division yield infinity.
            dblCoefficient = 1.0 / BaseToLogicalFactorGet();

            return dblCoefficient;
        }

        #endregion

        #region private double LogWidthToBasePixelsCoefficientGet()

        /// <summary>
        /// 論理横→ベースピクセル変換係数取得
        /// </summary>
        private static double LogWidthToBasePixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // Same reciprocal as the height version, so logical widths and heights map back to
            // base units with one value.
            dblCoefficient = 1.0 / BaseToLogicalFactorGet();

            return dblCoefficient;
        }

        #endregion

        #region private double PhysicalHeightToLogPixelsCoefficientGet()

        /// <summary>
        /// 物理縦→論理ピクセル変換係数取得
        /// </summary>
        private static double PhysicalHeightToLogPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            SDeviceInformation clsDeviceInfo = CDeviceInformation.DeviceInformation;
            // Portrait-native devices divide logical width by pixel width; all others divide the
            // heights. The same single ratio is returned for both axes. Example: 360 logical over
            // 1080 pixels gives about 0.333.
            if (clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.Portrait
                || clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.PortraitFlipped)
            {
                dblCoefficient = clsDeviceInfo.ScreenSizeLogicalPixels.Width / clsDeviceInfo.ScreenSizePixels.Width;
            }
            else
            {
                dblCoefficient = clsDeviceInfo.ScreenSizeLogicalPixels.Height / clsDeviceInfo.ScreenSizePixels.Height;
            }

            return dblCoefficient;
        }

        #endregion

        #region private double PhysicalWidthToLogPixelsCoefficientGet()

        /// <summary>
        /// 物理横→論理ピクセル変換係数取得
        /// </summary>
        private static double PhysicalWidthToLogPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            SDeviceInformation clsDeviceInfo = CDeviceInformation.DeviceInformation;
            // Identical to the height coefficient, so physical-to-logical conversion scales both
            // axes by one ratio.
            if (clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.Portrait
                || clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.PortraitFlipped)
            {
                dblCoefficient = clsDeviceInfo.ScreenSizeLogicalPixels.Width / clsDeviceInfo.ScreenSizePixels.Width;
            }
            else
            {
                dblCoefficient = clsDeviceInfo.ScreenSizeLogicalPixels.Height / clsDeviceInfo.ScreenSizePixels.Height;
            }

            return dblCoefficient;
        }

        #endregion

        #region private double LogHeightToPhysicalPixelsCoefficientGet()

        /// <summary>
        /// 論理縦→物理ピクセル変換係数取得
        /// </summary>
        private static double LogHeightToPhysicalPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            SDeviceInformation clsDeviceInfo = CDeviceInformation.DeviceInformation;
            // Inverse of the physical-to-logical ratio, chosen by native orientation in the same
            // way: 1080 pixels over 360 logical gives 3.0. A zero logical size would make the
            // division yield infinity.
            if (clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.Portrait
                || clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.PortraitFlipped)
            {
                dblCoefficient = clsDeviceInfo.ScreenSizePixels.Width / clsDeviceInfo.ScreenSizeLogicalPixels.Width;
            }
            else
            {
                dblCoefficient = clsDeviceInfo.ScreenSizePixels.Height / clsDeviceInfo.ScreenSizeLogicalPixels.Height;
            }

            return dblCoefficient;
        }

        #endregion

        #region private double LogWidthToPhysicalPixelsCoefficientGet()

        /// <summary>
        /// 論理横→物理ピクセル変換係数取得
        /// </summary>
        private static double LogWidthToPhysicalPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            SDeviceInformation clsDeviceInfo = CDeviceInformation.DeviceInformation;
            // Same value as the height version, so logical widths and heights scale alike into
            // physical pixels.
            if (clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.Portrait
                || clsDeviceInfo.NativeOrientation == DisplayOrientationEnum.PortraitFlipped)
            {
                dblCoefficient = clsDeviceInfo.ScreenSizePixels.Width / clsDeviceInfo.ScreenSizeLogicalPixels.Width;
            }
            else
            {
                dblCoefficient = clsDeviceInfo.ScreenSizePixels.Height / clsDeviceInfo.ScreenSizeLogicalPixels.Height;
            }

            return dblCoefficient;
        }

        #endregion

        #region private double PhysicalHeightToBasePixelsCoefficientGet()

        /// <summary>
        /// 物理縦→ベースピクセル変換係数取得
        /// </summary>
        private static double PhysicalHeightToBasePixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // Reciprocal of the base-to-physical factor. With a factor of 1.5, 300 physical pixels
            // map back to 200 base units.
            dblCoefficient = 1.0 / BaseToPhysicalFactorGet();

            return dblCoefficient;
        }

        #endregion

        #region private double PhysicalWidthToBasePixelsCoefficientGet()

        /// <summary>
        /// 物理横→ベースピクセル変換係数取得
        /// </summary>
        private static double PhysicalWidthToBasePixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // Same reciprocal as the height version; both axes use one value.
            dblCoefficient = 1.0 / BaseToPhysicalFactorGet();

            return dblCoefficient;
        }

        #endregion



        #region private double BaseHeightToPhysicalPixelsCoefficientGet()

        /// <summary>
        /// ベース縦→物理ピクセル変換係数取得
        /// </summary>
        private static double BaseHeightToPhysicalPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // The base-to-physical factor is shared by width and height, so the two coefficients
            // are equal whenever they are read under the same device state.
            dblCoefficient = BaseToPhysicalFactorGet();

            return dblCoefficient;
        }

        #endregion

        #region private double BaseWidthToPhysicalPixelsCoefficientGet()

        /// <summary>
        /// ベース横→物理ピクセル変換係数取得
        /// </summary>
        private static double BaseWidthToPhysicalPixelsCoefficientGet()
        {
            double dblCoefficient = 0;

            // Same factor as the height coefficient.
            dblCoefficient = BaseToPhysicalFactorGet();

            return dblCoefficient;
        }

        #endregion
        #endregion


        /// <summary>
        /// ベース縦 > 論理ピクセル変換
        /// </summary>
        /// <param name="iHeight">ベース縦</param>
        /// <returns>論理縦</returns>
        public static double HeightBaseToLogPixelsConvert(double iHeight)
        {
            double dblHeight = 0;

            //変換
            double dblCoefficient = BaseHeightToLogPixelsCoefficientGet();
            // The result is left unrounded, so fractional logical values pass through: 100 base
            // with a factor of 0.9375 gives 93.75.
            dblHeight = iHeight * dblCoefficient;

            return dblHeight;
        }



        /// <summary>
        /// ベース横 > 論理ピクセル変換
        /// </summary>
        /// <param name="iWidth">ベース横</param>
        /// <returns>論理横</returns>
        public static double WidthBaseToLogPixelsConvert(double iWidth)
        {
            double dblWidth = 0;

            //変換
            double dblCoefficient = BaseWidthToLogPixelsCoefficientGet();
            // Uses the same shared factor as the height conversion, so equal base width and height
            // give equal logical values.
            dblWidth = iWidth * dblCoefficient;

            return dblWidth;
        }


        /// <summary>
        /// ベースサイズ > 論理ピクセルサイズ変換
        /// </summary>
        /// <param name="iBaseSize">ベースサイズ</param>
        /// <returns>論理サイズ</returns>
        public static SSize BaseToLogPixelsConvert(SSize iBaseSize)
        {
            SSize clsSize = new SSize();

            //変換
            double dblCoefficientWidth = BaseWidthToLogPixelsCoefficientGet();
            // Each coefficient getter reads the device information again, so the two values come
            // from two separate reads.
            double dblCoefficientHeight = BaseHeightToLogPixelsCoefficientGet();

            clsSize.Width = iBaseSize.Width * dblCoefficientWidth;
            clsSize.Height = iBaseSize.Height * dblCoefficientHeight;

            return clsSize;
        }


        /// <summary>
        /// 論理縦 > ベース縦ピクセル変換
        /// </summary>
        /// <param name="iHeight">論理縦</param>
        /// <returns>ベース縦</returns>
        public static double HeightLogToBasePixelsConvert(double iHeight)
        {
            double dblHeight = 0;

            // 変換
            double dblCoefficient = LogHeightToBasePixelsCoefficientGet();
            // Multiplies by the reciprocal of the base-to-logical factor, with no rounding: 93.75
            // logical with a factor of 0.9375 gives 100 base.
            dblHeight = iHeight * dblCoefficient;

            return dblHeight;
        }


        /// <summary>
        /// 論理横 > ベース横ピクセル変換
        /// </summary>
        /// <param name="iWidth">論理横</param>
        /// <returns>ベース横</returns>
        public static double WidthLogToBasePixelsConvert(double iWidth)
        {
            double dblWidth = 0;

            // 変換
            double dblCoefficient = LogWidthToBasePixelsCoefficientGet();
            // Same reciprocal as the height conversion, unrounded.
            dblWidth = iWidth * dblCoefficient;

            return dblWidth;
        }


        /// <summary>
        /// 論理ピクセルサイズ > ベースサイズ変換
        /// </summary>
        /// <param name="iLogSize">論理ピクセルサイズ</param>
        /// <returns>ベースサイズ</returns>
        public static SSize LogToBasePixelsConvert(SSize iLogSize)
        {
            SSize clsSize = new SSize();

            // 変換
            double dblCoefficientWidth = LogWidthToBasePixelsCoefficientGet();
            // Both axes use the same reciprocal factor, so the logical aspect ratio is kept.
            double dblCoefficientHeight = LogHeightToBasePixelsCoefficientGet();

            clsSize.Width = iLogSize.Width * dblCoefficientWidth;
            clsSize.Height = iLogSize.Height * dblCoefficientHeight;

            return clsSize;
        }


        /// <summary>
        /// 物理縦 > 論理ピクセル変換
        /// </summary>
        /// <param name="iHeight">物理縦</param>
        /// <returns>論理縦</returns>
        public static double HeightPhysicalToLogPixelsConvert(double iHeight)
        {
            double dblHeight = 0;

            //変換
            double dblCoefficient = PhysicalHeightToLogPixelsCoefficientGet();
            // Unrounded: 1080 physical with a ratio of 1/3 gives 360 logical.
            dblHeight = iHeight * dblCoefficient;

            return dblHeight;

        }


        /// <summary>
        /// 物理横 > 論理ピクセル変換
        /// </summary>
        /// <param name="iWidth">物理横</param>
        /// <returns>論理横</returns>
        public static double WidthPhysicalToLogPixelsConvert(double iWidth)
        {
            double dblWidth = 0;

            //変換
            double dblCoefficient = PhysicalWidthToLogPixelsCoefficientGet();
            // Uses the same ratio as the height conversion, chosen by native orientation.
            dblWidth = iWidth * dblCoefficient;

            return dblWidth;
        }


        /// <summary>
        /// 物理ピクセルサイズ > 論理ピクセルサイズ変換
        /// </summary>
        /// <param name="iPhysicalSize">物理ピクセルサイズ</param>
        /// <returns>論理サイズ</returns>
        public static SSize PhysicalToLogPixelsConvert(SSize iPhysicalSize)
        {
            SSize clsSize = new SSize();

            //変換
            double dblCoefficientWidth = PhysicalWidthToLogPixelsCoefficientGet();
            // Both coefficients hold the same ratio, so the physical aspect ratio is kept.
            double dblCoefficientHeight = PhysicalHeightToLogPixelsCoefficientGet();

            clsSize.Width = iPhysicalSize.Width * dblCoefficientWidth;
            clsSize.Height = iPhysicalSize.Height * dblCoefficientHeight;

            return clsSize;
        }


        /// <summary>
        /// 論理縦 > 物理ピクセル変換
        /// </summary>
        /// <param name="iHeight">論理縦</param>
        /// <returns>物理縦</returns>
        public static double HeightLogToPhysicalPixelsConvert(double iHeight)
        {
            double dblHeight = 0;

            //変換
            double dblCoefficient = LogHeightToPhysicalPixelsCoefficientGet();
            // Rounded up to a whole physical pixel: 10.2 logical with a coefficient of 3.0 gives
            // 30.6 and becomes 31. Math.Ceiling rounds negative values toward zero, so -10.2 gives
            // -30.
            dblHeight = Math.Ceiling(iHeight * dblCoefficient);

            return dblHeight;

        }


        /// <summary>
        /// 論理横 > 物理ピクセル変換
        /// </summary>
        /// <param name="iWidth">論理横</param>
        /// <returns>物理横</returns>
        public static double WidthLogToPhysicalPixelsConvert(double iWidth)
        {
            double dblWidth = 0;

            //変換
            double dblCoefficient = LogWidthToPhysicalPixelsCoefficientGet();
            // Rounded up the same way as the height, so a tiny positive width never becomes zero
            // pixels.
            dblWidth = Math.Ceiling(iWidth * dblCoefficient);

            return dblWidth;
        }


        /// <summary>
        /// 論理ピクセルサイズ > 物理ピクセルサイズ変換
        /// </summary>
        /// <param name="iLogSize">論理ピクセルサイズ</param>
        /// <returns>物理ピクセルサイズ</returns>
        public static SSize LogToPhysicalPixelsConvert(SSize iLogSize)
        {
            SSize clsSize = new SSize();

            //変換
            double dblCoefficientWidth = LogWidthToPhysicalPixelsCoefficientGet();
            double dblCoefficientHeight = LogHeightToPhysicalPixelsCoefficientGet();

            // Each axis is rounded up independently, so a size can grow by up to one pixel per
            // axis.
            clsSize.Width = Math.Ceiling(iLogSize.Width * dblCoefficientWidth);
            clsSize.Height = Math.Ceiling(iLogSize.Height * dblCoefficientHeight);

            return clsSize;
        }


        /// <summary>
        /// 論理ピクセル矩形 > 物理ピクセル矩形変換
        /// </summary>
        /// <param name="iLogRect">論理ピクセル矩形</param>
        /// <returns>物理ピクセル矩形</returns>
        public static SRect LogToPhysicalPixelsConvert(SRect iLogRect)
        {
            SRect clsRec = new SRect();

            //変換
            double dblCoefficientWidth = LogWidthToPhysicalPixelsCoefficientGet();
            double dblCoefficientHeight = LogHeightToPhysicalPixelsCoefficientGet();

            // Left and Top are rounded up separately from Width and Height. As a result, the
            // rounded right edge Left + Width can differ from the rounded product of the original
            // right edge: at 3.0, Left 0.1 and Width 0.1 each become 1, giving 2, while 0.2 x 3.0
            // = 0.6 rounds to 1.
            clsRec.Left = Math.Ceiling(iLogRect.Left * dblCoefficientWidth);
            clsRec.Top = Math.Ceiling(iLogRect.Top * dblCoefficientHeight);
            clsRec.Width = Math.Ceiling(iLogRect.Width * dblCoefficientWidth);
            clsRec.Height = Math.Ceiling(iLogRect.Height * dblCoefficientHeight);

            return clsRec;
        }


        /// <summary>
        /// 物理縦 > ベースピクセル変換
        /// </summary>
        /// <param name="iHeight">物理縦</param>
        /// <returns>ベース縦</returns>
        public static double HeightPhysicalToBasePixelsConvert(double iHeight)
        {
            double dblHeight = 0;

            //変換
            double dblCoefficient = PhysicalHeightToBasePixelsCoefficientGet();
            // No rounding is applied when converting into base units, so callers receive
            // fractional values.
            dblHeight = iHeight * dblCoefficient;

            return dblHeight;
        }


        /// <summary>
        /// 物理横 > ベースピクセル変換
        /// </summary>
        /// <param name="iWidth">物理横</param>
        /// <returns>ベース横</returns>
        public static double WidthPhysicalToBasePixelsConvert(double iWidth)
        {
            double dblWidth = 0;

            //変換
            double dblCoefficient = PhysicalWidthToBasePixelsCoefficientGet();
            // Same reciprocal factor as the height conversion.
            dblWidth = iWidth * dblCoefficient;

            return dblWidth;
        }


        /// <summary>
        /// 物理ピクセルサイズ > ベースサイズ変換
        /// </summary>
        /// <param name="iPhysicalSize">物理ピクセルサイズ</param>
        /// <returns>ベースサイズ</returns>
        public static SSize PhysicalToBasePixelsConvert(SSize iPhysicalSize)
        {
            SSize clsSize = new SSize();

            //変換
            double dblCoefficientWidth = PhysicalWidthToBasePixelsCoefficientGet();
            // Both coefficients share the base-to-physical factor, so the conversion is uniform
            // across axes.
            double dblCoefficientHeight = PhysicalHeightToBasePixelsCoefficientGet();

            clsSize.Width = iPhysicalSize.Width * dblCoefficientWidth;
            clsSize.Height = iPhysicalSize.Height * dblCoefficientHeight;

            return clsSize;
        }


        /// <summary>
        /// ベース縦 > 物理ピクセル変換
        /// </summary>
        /// <param name="iHeight">ベース縦</param>
        /// <returns>物理縦</returns>
        public static double HeightBaseToPhysicalPixelsConvert(double iHeight)
        {
            double dblHeight = 0;

            //変換
            double dblCoefficient = BaseHeightToPhysicalPixelsCoefficientGet();
            // Rounded up to whole physical pixels: 100 base with a factor of 0.9375 gives 93.75
            // and becomes 94.
            dblHeight = Math.Ceiling(iHeight * dblCoefficient);

            return dblHeight;
        }


        /// <summary>
        /// ベース横  > 物理ピクセル変換
        /// </summary>
        /// <param name="iWidth">ベース横</param>
        /// <returns>物理横</returns>
        public static double WidthBaseToPhysicalPixelsConvert(double iWidth)
        {
            double dblWidth = 0;

            //変換
            double dblCoefficient = BaseWidthToPhysicalPixelsCoefficientGet();
            // Rounded up like the height conversion; negative widths round toward zero.
            dblWidth = Math.Ceiling(iWidth * dblCoefficient);

            return dblWidth;
        }


        /// <summary>
        /// ベースピクセルサイズ > 物理ピクセルサイズ変換
        /// </summary>
        /// <param name="iBaseSize">ベースサイズ</param>
        /// <returns>物理サイズ</returns>
        public static SSize BaseToPhysicalPixelsConvert(SSize iBaseSize)
        {
            SSize clsSize = new SSize();

            //変換
            double dblCoefficientWidth = BaseWidthToPhysicalPixelsCoefficientGet();
            double dblCoefficientHeight = BaseHeightToPhysicalPixelsCoefficientGet();

            // Width and height are rounded up independently after scaling by equal coefficients.
            clsSize.Width = Math.Ceiling(iBaseSize.Width * dblCoefficientWidth);
            clsSize.Height = Math.Ceiling(iBaseSize.Height * dblCoefficientHeight);

            return clsSize;
        }


        /// <summary>
        /// ベースサイズ > 物理ピクセルサイズ変換（端末間の表示領域を一致させる）
        /// </summary>
        /// <param name="iBaseSize">ベースサイズ</param>
        /// <returns>物理サイズ</returns>
        public static SSize BaseToPhysicalPixelsUniformConvert(SSize iBaseSize)
        {
            SSize clsSize = new SSize();

            //変換
            double dblCoefficient = BaseHeightToPhysicalPixelsCoefficientGet();

            // The height coefficient scales both axes. Because width and height coefficients both
            // come from BaseToPhysicalFactorGet, the output equals that of
            // BaseToPhysicalPixelsConvert for the same size.
            clsSize.Width = Math.Ceiling(iBaseSize.Width * dblCoefficient);
            clsSize.Height = Math.Ceiling(iBaseSize.Height * dblCoefficient);

            return clsSize;
        }


        /// <summary>
        /// ベースオフセット > 物理オフセット変換
        /// </summary>
        /// <param name="iBaseOffset">ベースオフセット</param>
        /// <returns>物理オフセット</returns>
        public static SOffset BaseToPhysicalPixelsUniformConvert(SOffset iBaseOffset)
        {
            // Read once and applied to all four sides, so horizontal and vertical offsets use the
            // same scale.
            double dblCoefficient = BaseHeightToPhysicalPixelsCoefficientGet();


            // A null side stays null in the result, so only the sides the caller set are
            // converted, and each of those is rounded up.
            double? dblLeft = null;
            if (iBaseOffset.Left != null)
            {
                // Multiplying a double? by a double yields a double?, and the cast cannot fail
                // here because Left was checked for null just above.
                dblLeft = Math.Ceiling((double)(iBaseOffset.Left * dblCoefficient));
            }

            double? dblTop = null;
            if (iBaseOffset.Top != null)
            {
                dblTop = Math.Ceiling((double)(iBaseOffset.Top * dblCoefficient));
            }

            double? dblRight = null;
            if (iBaseOffset.Right != null)
            {
                dblRight = Math.Ceiling((double)(iBaseOffset.Right * dblCoefficient));
            }

            double? dblBottom = null;
            if (iBaseOffset.Bottom != null)
            {
                dblBottom = Math.Ceiling((double)(iBaseOffset.Bottom * dblCoefficient));
            }


            // The new SOffset keeps the caller's pattern of present and absent sides.
            return new SOffset(dblLeft, dblTop, dblRight, dblBottom);
        }

        /// <summary>
        /// ベースポイント > 物理ポイント変換
        /// </summary>
        /// <param name="iBasePoint">ベースポイント</param>
        /// <returns>物理ポイント</returns>
        public static SPoint BaseToPhysicalPixelsConvert(SPoint iBasePoint)
        {
            //変換
            double dblCoefficientWidth = BaseWidthToPhysicalPixelsCoefficientGet();
            double dblCoefficientHeight = BaseHeightToPhysicalPixelsCoefficientGet();


            // X uses the width coefficient and Y the height coefficient, each rounded up. Negative
            // coordinates round toward zero.
            return new SPoint(
                            Math.Ceiling(iBasePoint.X * dblCoefficientWidth),
                            Math.Ceiling(iBasePoint.Y * dblCoefficientHeight)
                        );
        }

        /// <summary>
        /// ベース矩形 > 物理矩形変換
        /// </summary>
        /// <param name="iBaseRect">ベース矩形</param>
        /// <returns>物理矩形</returns>
        public static SRect BaseToPhysicalPixelsConvert(SRect iBaseRect)
        {
            //変換
            double dblCoefficientWidth = BaseWidthToPhysicalPixelsCoefficientGet();
            double dblCoefficientHeight = BaseHeightToPhysicalPixelsCoefficientGet();

            // Left and Width use the width coefficient, while Top and Height use the height
            // coefficient. All four values are rounded up independently.
            return new SRect(
                        Math.Ceiling(iBaseRect.Left * dblCoefficientWidth),
                        Math.Ceiling(iBaseRect.Top * dblCoefficientHeight),
                        Math.Ceiling(iBaseRect.Width * dblCoefficientWidth),
                        Math.Ceiling(iBaseRect.Height * dblCoefficientHeight)
                    );
        }

        /// <summary>
        /// ベースオフセット > 物理オフセット変換
        /// </summary>
        /// <param name="iBaseOffset">ベースオフセット</param>
        /// <returns>物理オフセット</returns>
        public static SOffset BaseToPhysicalPixelsConvert(SOffset iBaseOffset)
        {
            //変換
            double dblCoefficientWidth = BaseWidthToPhysicalPixelsCoefficientGet();
            // Unlike the uniform variant, Left and Right take the width coefficient and Top and
            // Bottom take the height coefficient, though both come from BaseToPhysicalFactorGet.
            double dblCoefficientHeight = BaseHeightToPhysicalPixelsCoefficientGet();


            // Null sides pass through as null; non-null sides are scaled and rounded up.
            double? dblLeft = null;
            if (iBaseOffset.Left != null)
            {
                dblLeft = Math.Ceiling((double)(iBaseOffset.Left * dblCoefficientWidth));
            }

            double? dblTop = null;
            if (iBaseOffset.Top != null)
            {
                dblTop = Math.Ceiling((double)(iBaseOffset.Top * dblCoefficientHeight));
            }

            double? dblRight = null;
            if (iBaseOffset.Right != null)
            {
                dblRight = Math.Ceiling((double)(iBaseOffset.Right * dblCoefficientWidth));
            }

            double? dblBottom = null;
            if (iBaseOffset.Bottom != null)
            {
                dblBottom = Math.Ceiling((double)(iBaseOffset.Bottom * dblCoefficientHeight));
            }


            // Returns a new offset, so the input is left unchanged.
            return new SOffset(dblLeft, dblTop, dblRight, dblBottom);
        }



        #endregion
    }
}
