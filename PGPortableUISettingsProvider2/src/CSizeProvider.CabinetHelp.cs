/*
 * Builds the skin size sets for the purchase, synopsis, help, cabinet and authentication pages as
 * static members of the partial CSizeProvider class. Each method takes a starting object from
 * PageSkinSizesGet or PageSkinSizes2Get and overwrites its layout fields with base-unit numbers
 * passed through CUnitConverter. Most methods also read CDeviceInformation.DeviceInformation once
 * to pick a narrow or a wide value set. Every method wraps its body in the same GalroRio exception
 * protocol. BeforeBodyProcess runs first, any exception is caught into a local, and
 * AfterBodyProcess runs afterwards on both the normal and the failed path before the result is
 * returned. The methods keep no state of their own in this file, so each call reflects the device
 * state at the moment it is made.
 */
using System;

using GalroRio;
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// サイズ提供クラスです。
    /// </summary>
    public static partial class CSizeProvider
    {
        /// <summary>
        /// 購入ページのスキンサイズを取得します。
        /// </summary>
        /// <returns>購入ページスキンサイズです。</returns>
        public static SPurchasePageSizes2 PurchasePageSkinSizesGet4()
        {
            // Starts as null and is replaced only by the PageSkinSizes2Get result. If that call
            // throws, null is what the method returns. If a later line throws, the caller gets an
            // object holding only the fields assigned up to that point.
            SPurchasePageSizes2 aSPurchasePageSkinSizes
                = null;

            // aExceptionHandle, aParameters and aParentException stay null for the whole call and
            // are passed to the exception service unchanged. Only aException and aMethodException
            // carry information from one step to the next.
            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            // A hand-written literal that names this method to the exception service. Renaming the
            // method does not update it, so it has to be edited by hand to stay in step.
            String aMethodName
                = "PurchasePageSkinSizesGet4()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            // Everything from BeforeBodyProcess to the last size assignment is inside this try. A
            // failure at any of these steps skips the remaining assignments and goes to the catch.
            try
            {
                // Runs before any work and may fill aMethodException through the ref parameter.
                // That same variable is later handed to AfterBodyProcess, so the two calls form a
                // pair around the body and neither should be moved or removed alone.
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // Takes the starting object from PageSkinSizes2Get, the same factory the other
                // ...2Get methods use. Everything below only overwrites or adds to that object's
                // fields, so any field not assigned here keeps the factory's value.
                aSPurchasePageSkinSizes = PageSkinSizes2Get<SPurchasePageSizes2>();

                // Assigned as a raw 1 without CUnitConverter, so unlike the converted values
                // around it, it does not scale with the device.
                aSPurchasePageSkinSizes.BorderHeight
                    = 1;

                aSPurchasePageSkinSizes.ContentCheckButtonMargins
                    = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));


                // A new SControlOffsets is assigned first, so the alignment and offset writes
                // below start from a new instance. They do not start from whatever
                // PageSkinSizes2Get placed in ContentOffsets.
                aSPurchasePageSkinSizes.ContentOffsets
                    = new SControlOffsets();

                // Right and Center alignment are shared by both orientations. Only
                // ContentOffsets.Offsets is set separately in each branch, and both branches set
                // it to zero.
                aSPurchasePageSkinSizes.ContentOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Right;
                aSPurchasePageSkinSizes.ContentOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                // Read once per call. The branch taken depends on the device state at that moment,
                // so after the page rotates or is resized, the method has to be called again to
                // get the other value set.
                var deviceInformation
                    = CDeviceInformation.DeviceInformation;

                // Chooses the narrow layout when the orientation is Portrait or PortraitDown, or
                // when the page is taller than it is wide. An 800 by 1280 logical page takes this
                // branch even if the orientation reports landscape. A 1280 by 800 page, or a
                // square 1000 by 1000 page with a landscape orientation, falls to the else branch
                // because Width < Height is false.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait
                    || deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
                    || deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    // The narrow layout is limited to 616 base units, against 1304 in the wide
                    // branch. The value goes through the width converter, like the other MaxWidth
                    // values in this file.
                    aSPurchasePageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 616 );

                    // A zero offset, converted anyway. It is identical in both branches.
                    aSPurchasePageSkinSizes.ContentOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0d, 0d, 0d, 0d));

                    // The caption has 0 as the first component and 170 as the second. The wide
                    // branch sets the same values, so only the margins around the caption differ
                    // by orientation.
                    aSPurchasePageSkinSizes.ContentCaptionSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0d,
                                170d));

                    aSPurchasePageSkinSizes.ContentCaptionMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0))
                        ;

                    // In the narrow layout only the second component of the content margins is
                    // non-zero: 12 for the discount code and check button, 20 for the price, 0 for
                    // the caption and description. The wide branch adds 252 in the first and third
                    // components.
                    aSPurchasePageSkinSizes.ContentDiscountCodeMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 12, 0, 0));

                    aSPurchasePageSkinSizes.ContentProductDescriptionMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

                    aSPurchasePageSkinSizes.ContentCheckButtonMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                0,
                                12,
                                0,
                                0));

                    aSPurchasePageSkinSizes.ContentPriceMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                0,
                                20,
                                0,
                                0));

                    // The discount code, check button, purchase option button and purchase button
                    // all use 0 and 88 here, matching the wide branch.
                    aSPurchasePageSkinSizes.ContentDiscountCodeSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    aSPurchasePageSkinSizes.ContentCheckButtonSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    aSPurchasePageSkinSizes.PurchaseOptionButtonSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    // The purchase option price uses 160 in the second component where the button
                    // sizes use 88. Both branches set it the same way.
                    aSPurchasePageSkinSizes.PurchaseOptionPriceSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 160));

                    aSPurchasePageSkinSizes.ContentPurchaseButtonSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    // The second component is passed as null rather than 0, so it carries no
                    // value, unlike the explicit zeros in the other offsets. The fourth component
                    // is 12 here and 27 in the wide branch.
                    aSPurchasePageSkinSizes.ContentPurchaseButtonMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                0,
                                null,
                                0,
                                12));

                    // CountersHeight and CountersInterval are scaled with
                    // WidthBaseToPhysicalPixelsConvert, the same converter as MaxWidth, not the
                    // height converter used for the price values further down. The narrow layout
                    // uses 146 and 8, the wide one 118 and 14.
                    aSPurchasePageSkinSizes.CountersHeight
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 146 );

                    aSPurchasePageSkinSizes.CountersInterval
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 8 );
                }
                else
                {
                    // The wide layout allows 1304 base units, a little more than twice the 616 of
                    // the narrow branch.
                    aSPurchasePageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 1304 );

                    aSPurchasePageSkinSizes.ContentOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0d, 0d, 0d, 0d));

                    aSPurchasePageSkinSizes.ContentCaptionSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0d,
                                170d));

                    aSPurchasePageSkinSizes.ContentCaptionMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

                    // The wide layout pads the discount code, description, check button and price
                    // blocks with 252 in the first and third components. The price block also gets
                    // 54 in the second component instead of the 20 used in the narrow layout.
                    aSPurchasePageSkinSizes.ContentDiscountCodeMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                252,
                                12,
                                252,
                                0));

                    aSPurchasePageSkinSizes.ContentProductDescriptionMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                252,
                                0,
                                252,
                                0));

                    aSPurchasePageSkinSizes.ContentCheckButtonMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                252,
                                12,
                                252,
                                0));

                    aSPurchasePageSkinSizes.ContentPriceMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                252,
                                54,
                                252,
                                0));

                    // Control heights stay at 88, and the option price at 160, exactly as in the
                    // narrow branch. Only margins, MaxWidth and the counter values change with
                    // orientation.
                    aSPurchasePageSkinSizes.ContentDiscountCodeSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    aSPurchasePageSkinSizes.ContentCheckButtonSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    aSPurchasePageSkinSizes.PurchaseOptionButtonSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    aSPurchasePageSkinSizes.PurchaseOptionPriceSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 160));

                    aSPurchasePageSkinSizes.ContentPurchaseButtonSize
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SSize(
                                0,
                                88));

                    // The second component is null, as in the narrow branch, and 27 is used as the
                    // fourth component instead of 12.
                    aSPurchasePageSkinSizes.ContentPurchaseButtonMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                0,
                                null,
                                0,
                                27));

                    // The counters become shorter here (118 instead of 146) but more widely spaced
                    // (14 instead of 8).
                    aSPurchasePageSkinSizes.CountersHeight
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 118 );

                    aSPurchasePageSkinSizes.CountersInterval
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 14 );
                }

                // Runs after the branch, so both orientations get the same 170 by 170 star icons.
                // The entries are added to the IconSizes collection of the object
                // PageSkinSizes2Get returned, not to a new collection created here.
                aSPurchasePageSkinSizes.IconSizes.Add(
                    IconTypesEnum.StarLeft,
                    CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SSize(
                            170,
                            170)));

                aSPurchasePageSkinSizes.IconSizes.Add(
                    IconTypesEnum.StarRight,
                    CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SSize(
                            170,
                            170)));

                // These price values use the height converter: 10 and 11 around a price without a
                // discount, 50 for a price line and 70 for a discounted one.
                aSPurchasePageSkinSizes.NoDiscountPriceOffsetTop
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 10 );

                aSPurchasePageSkinSizes.NoDiscountPriceOffsetBottom
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 11 );

                aSPurchasePageSkinSizes.PriceHeight
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 50 );

                aSPurchasePageSkinSizes.DiscountPriceHeight
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 70 );


                // CountersBottomMargin (20) and NoCountersHeight (12) use the width converter,
                // like the counter values set inside the branches.
                aSPurchasePageSkinSizes.CountersBottomMargin
                    = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 20 );

                aSPurchasePageSkinSizes.NoCountersHeight
                    = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 12 );

                // The strikethrough width of 2 base units goes through the height converter and is
                // the same for both orientations.
                aSPurchasePageSkinSizes.StrikethroughWidth
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 2 );
            }
            catch ( Exception exception )
            {
                // The exception is only stored here, not rethrown. AfterBodyProcess below decides
                // how the failure is reported and whether the caller sees it.
                aException = exception;
            }

            // Sits outside the try, so it runs on both the normal and the failed path. It receives
            // the stored exception, which is null on success, together with the aMethodException
            // filled by BeforeBodyProcess.
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            // Returns whatever was built. That can be null or a partly filled object if the body
            // failed and AfterBodyProcess returned normally.
            return aSPurchasePageSkinSizes;
        }


        /// <summary>
        /// あらすじページのスキンサイズを取得します。
        /// </summary>
        /// <returns>ページ情報スキンサイズです。</returns>
        public static SSynopsisPageSkinSizes SynopsisPageSkinSizesGet()
        {
            // Starts at the default of SSynopsisPageSkinSizes and is replaced by the factory
            // result. If the factory call fails, that default is what the method returns.
            var aSynopsisPageSkinSizes
                = default( SSynopsisPageSkinSizes );

            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            // The literal differs from the one in SynopsisPageSkinSizes2Get, so reports from the
            // two methods can be told apart.
            String aMethodName
                = "SynopsisPageSkinSizesGet()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            try
            {
                // The same before/after pairing as in the purchase method, with aMethodException
                // passed by ref here and read again by AfterBodyProcess.
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // Uses PageSkinSizesGet, not PageSkinSizes2Get. SynopsisPageSkinSizes2Get differs
                // in this factory call and in setting MaxWidth per orientation.
                aSynopsisPageSkinSizes
                    = PageSkinSizesGet<SSynopsisPageSkinSizes>();

                // MaxWidth and MaxHeight are both set to a null Nullable<Double>, replacing
                // whatever the factory set. No orientation check follows, so the result is the
                // same in every orientation.
                aSynopsisPageSkinSizes.MaxWidth
                    = default( Nullable<Double> );

                aSynopsisPageSkinSizes.MaxHeight
                    = default( Nullable<Double> );

                // Content is centred both ways with zero offsets. The help page methods repeat
                // this exact block.
                aSynopsisPageSkinSizes.ContentOffsets
                    = new SControlOffsets();

                aSynopsisPageSkinSizes.ContentOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aSynopsisPageSkinSizes.ContentOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                aSynopsisPageSkinSizes.ContentOffsets.Offsets
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SOffset(
                            0,
                            0,
                            0,
                            0));
            }
            catch(Exception exception)
            {
                // Stored for AfterBodyProcess, as in the purchase method. The value returned below
                // is whatever had been assigned before the failure.
                aException = exception;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            return aSynopsisPageSkinSizes;
        }

        /// <summary>
        /// あらすじページのスキンサイズを取得します。
        /// </summary>
        /// <returns>ページ情報スキンサイズです。</returns>
        public static SSynopsisPageSkinSizes SynopsisPageSkinSizes2Get()
        {
            // Starts at the default of SSynopsisPageSkinSizes, which is also what the method
            // returns if the factory call fails.
            var aSynopsisPageSkinSizes
                = default( SSynopsisPageSkinSizes );

            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            // A separate literal from SynopsisPageSkinSizesGet, so the exception service can tell
            // the two methods apart.
            String aMethodName
                = "SynopsisPageSkinSizes2Get()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // Starts from PageSkinSizes2Get. MaxHeight is never assigned in this method, so it
                // keeps whatever that factory set, unlike SynopsisPageSkinSizesGet, which clears
                // it.
                aSynopsisPageSkinSizes
                    = PageSkinSizes2Get<SSynopsisPageSkinSizes>();

                var deviceInformation
                    = CDeviceInformation.DeviceInformation;

                // The same narrow/wide test as the purchase page. Portrait, PortraitDown or a page
                // taller than it is wide selects 616; anything else, including a square page,
                // selects 1304.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait
                    || deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
                    || deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    aSynopsisPageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 616 );
                }
                else
                {
                    aSynopsisPageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 1304 );
                }

               

                // A new SControlOffsets is assigned, then centred with zero offsets, in both
                // orientations.
                aSynopsisPageSkinSizes.ContentOffsets
                    = new SControlOffsets();

                aSynopsisPageSkinSizes.ContentOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aSynopsisPageSkinSizes.ContentOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                aSynopsisPageSkinSizes.ContentOffsets.Offsets
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SOffset(
                            0,
                            0,
                            0,
                            0));
            }
            catch(Exception exception)
            {
                // Caught and stored only; AfterBodyProcess handles it.
                aException = exception;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            // Can return the default value or a partly filled object when the body failed and
            // AfterBodyProcess returned normally.
            return aSynopsisPageSkinSizes;
        }

        /// <summary>
        /// ヘルプページのスキンサイズを取得します。
        /// </summary>
        /// <returns>ページ情報スキンサイズです。</returns>
        public static SHelpPageSkinSizes HelpPageSkinSizesGet()
        {
            // Starts at the default of SHelpPageSkinSizes and keeps it if the factory call fails.
            var aHelpPageSkinSizes
                = default( SHelpPageSkinSizes );

            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            String aMethodName
                = "HelpPageSkinSizesGet()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // The same shape as SynopsisPageSkinSizesGet but for SHelpPageSkinSizes: the
                // starting object comes from PageSkinSizesGet, both size limits are cleared to
                // null, and the content is centred with zero offsets.
                aHelpPageSkinSizes
                    = PageSkinSizesGet<SHelpPageSkinSizes>();

                // Clears MaxWidth and MaxHeight to null, so nothing set by the factory for these
                // two limits survives, whatever the orientation.
                aHelpPageSkinSizes.MaxWidth
                    = default( Nullable<Double> );

                aHelpPageSkinSizes.MaxHeight
                    = default( Nullable<Double> );

                aHelpPageSkinSizes.ContentOffsets
                    = new SControlOffsets();

                aHelpPageSkinSizes.ContentOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aHelpPageSkinSizes.ContentOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                // A zero offset passed through the converter, as in the synopsis methods.
                aHelpPageSkinSizes.ContentOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                        0,
                        0,
                        0,
                        0));
            }
            catch(Exception exception)
            {
                // Stored for AfterBodyProcess; the method still returns the value built so far.
                aException = exception;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            return aHelpPageSkinSizes;
        }

        /// <summary>
        /// ヘルプページのスキンサイズを取得します。
        /// </summary>
        /// <returns>ページ情報スキンサイズです。</returns>
        public static SHelpPageSkinSizes HelpPageSkinSizes2Get()
        {
            // Starts at the default of SHelpPageSkinSizes and keeps it if PageSkinSizes2Get fails.
            var aHelpPageSkinSizes
                = default( SHelpPageSkinSizes );

            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            // A distinct literal from HelpPageSkinSizesGet, so failures in the two variants are
            // reported separately.
            String aMethodName
                = "HelpPageSkinSizes2Get()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // Starts from PageSkinSizes2Get and leaves MaxHeight at the factory's value. Only
                // MaxWidth depends on orientation.
                aHelpPageSkinSizes
                    = PageSkinSizes2Get<SHelpPageSkinSizes>();

                var deviceInformation
                    = CDeviceInformation.DeviceInformation;

                // Narrow (616) when the orientation is Portrait or PortraitDown or the page is
                // taller than it is wide; otherwise wide (1304). A 1024 by 768 landscape page gets
                // 1304.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait
                    || deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
                    || deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    aHelpPageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 616 );
                }
                else
                {
                    aHelpPageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 1304 );
                }

                // The content block is identical to HelpPageSkinSizesGet: centred with zero
                // offsets, whatever the orientation.
                aHelpPageSkinSizes.ContentOffsets
                    = new SControlOffsets();

                aHelpPageSkinSizes.ContentOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aHelpPageSkinSizes.ContentOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                aHelpPageSkinSizes.ContentOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                0,
                                0,
                                0,
                                0));
            }
            catch(Exception exception)
            {
                // Caught and stored only; AfterBodyProcess below decides what happens next.
                aException = exception;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            return aHelpPageSkinSizes;
        }

        /// <summary>
        /// キャビネットページのスキンサイズを取得します。
        /// </summary>
        /// <returns>ページ情報スキンサイズです。</returns>
        public static SCabinetPageSkinSizes CabinetPageSkinSizesGet()
        {
            // Starts at the default of SCabinetPageSkinSizes; that value is returned if the
            // factory call fails.
            SCabinetPageSkinSizes aCabinetPageSkinSizes
                = default( SCabinetPageSkinSizes );

            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            // The literal identifies this method to the exception service and has to be kept in
            // step with the method name by hand.
            String aMethodName
                = "CabinetPageSkinSizesGet()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // Starts from PageSkinSizesGet. MaxHeight is cleared to null, but MaxWidth is set
                // only in the narrow branch, so in the wide layout it keeps the value the factory
                // set.
                aCabinetPageSkinSizes
                    = PageSkinSizesGet<SCabinetPageSkinSizes>();

                aCabinetPageSkinSizes.MaxHeight
                    = default( Nullable<Double> );

                aCabinetPageSkinSizes.NavigatorOffsets
                    = new SControlOffsets();

                aCabinetPageSkinSizes.NavigatorOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aCabinetPageSkinSizes.NavigatorOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                // The navigator gets 41 base units in the second component and 0 elsewhere.
                // CabinetPageSkinSizes2Get uses 22, 38, 22 and 0 instead.
                aCabinetPageSkinSizes.NavigatorOffsets.Offsets
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SOffset(
                            0d,
                            41d,
                            0d,
                            0d));

                // SeparatorOffsets and UserNameOffsets are created and centred here, but their
                // Offsets are filled only inside the orientation branch below. A failure before
                // the branch leaves them without offsets.
                aCabinetPageSkinSizes.SeparatorOffsets
                    = new SControlOffsets();

                aCabinetPageSkinSizes.SeparatorOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aCabinetPageSkinSizes.SeparatorOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;


                aCabinetPageSkinSizes.UserNameOffsets
                    = new SControlOffsets();

                aCabinetPageSkinSizes.UserNameOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aCabinetPageSkinSizes.UserNameOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                // A raw 1 that is not passed through the converter, like BorderHeight on the
                // purchase page.
                aCabinetPageSkinSizes.SeparatorHeight
                    = 1;

                // These values are shared by both orientations: user info 208, icon 68 by 68, line
                // offset 12 and image-to-text 60 base units. CabinetPageSkinSizes2Get uses 202, 14
                // and 39 for the same fields.
                aCabinetPageSkinSizes.UserInfoHeight
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 208 );

                aCabinetPageSkinSizes.IconSize
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SSize(
                            68d,
                            68d));

                aCabinetPageSkinSizes.LinesOffset
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 12 );

                aCabinetPageSkinSizes.ImageToTextOffset
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 60 );

                // Read once, after the fixed values have been set, to choose the per-orientation
                // values that follow.
                var deviceInformation
                    = CDeviceInformation.DeviceInformation;

                // Narrow when the orientation is Portrait or PortraitDown or the page is taller
                // than it is wide. This branch then sets a 640 maximum width and 64 in the first
                // and third components of both rows.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait
                    || deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
                    || deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    aCabinetPageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 640 );

                    // In the narrow layout the separator and the user-name row share the same
                    // offsets, 64, 0, 64 and 0.
                    aCabinetPageSkinSizes.SeparatorOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                64,
                                0,
                                64,
                                0));

                    aCabinetPageSkinSizes.UserNameOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                64,
                                0,
                                64,
                                0));
                }
                else
                {
                    // The wide branch doubles the padding to 128 in the first and third
                    // components. It does not assign MaxWidth, unlike CabinetPageSkinSizes2Get, so
                    // the value from PageSkinSizesGet remains.
                    aCabinetPageSkinSizes.SeparatorOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                128,
                                0,
                                128,
                                0));

                    aCabinetPageSkinSizes.UserNameOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                128,
                                0,
                                128,
                                0));
                }
            }
            catch ( Exception exception )
            {
                // Stored only; the separator and user-name offsets may be unset in the returned
                // object if the failure came before the branch.
                aException = exception;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            return aCabinetPageSkinSizes;
        }

        /// <summary>
        /// キャビネットページのスキンサイズを取得します。
        /// </summary>
        /// <returns>ページ情報スキンサイズです。</returns>
        public static SCabinetPageSkinSizes CabinetPageSkinSizes2Get()
        {
            // Starts at the default of SCabinetPageSkinSizes; that value is returned if
            // PageSkinSizes2Get fails.
            SCabinetPageSkinSizes aCabinetPageSkinSizes
                = default( SCabinetPageSkinSizes );

            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            String aMethodName
                = "CabinetPageSkinSizes2Get()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // Starts from PageSkinSizes2Get and clears MaxHeight to null. Unlike
                // CabinetPageSkinSizesGet, it assigns MaxWidth in both orientations.
                aCabinetPageSkinSizes
                    = PageSkinSizes2Get<SCabinetPageSkinSizes>();

                aCabinetPageSkinSizes.MaxHeight
                    = default( Nullable<Double> );

                aCabinetPageSkinSizes.NavigatorOffsets
                    = new SControlOffsets();

                aCabinetPageSkinSizes.NavigatorOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aCabinetPageSkinSizes.NavigatorOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                // The navigator gets 22 in the first and third components and 38 in the second,
                // compared with 0, 41, 0 and 0 in CabinetPageSkinSizesGet.
                aCabinetPageSkinSizes.NavigatorOffsets.Offsets
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SOffset(
                            22,
                            38,
                            22,
                            0));

                // These rows are created and centred here, and their Offsets are filled per
                // orientation below.
                aCabinetPageSkinSizes.SeparatorOffsets
                    = new SControlOffsets();

                aCabinetPageSkinSizes.SeparatorOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aCabinetPageSkinSizes.SeparatorOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                aCabinetPageSkinSizes.UserNameOffsets
                    = new SControlOffsets();

                aCabinetPageSkinSizes.UserNameOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aCabinetPageSkinSizes.UserNameOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                // A raw 1 that does not scale with the device.
                aCabinetPageSkinSizes.SeparatorHeight
                    = 1;

                // The fixed values differ slightly from CabinetPageSkinSizesGet: user info 202
                // instead of 208, line offset 14 instead of 12, image-to-text 39 instead of 60.
                // The icon stays 68 by 68.
                aCabinetPageSkinSizes.UserInfoHeight
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 202 );

                aCabinetPageSkinSizes.IconSize
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SSize(
                            68d,
                            68d));

                aCabinetPageSkinSizes.LinesOffset
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 14 );

                aCabinetPageSkinSizes.ImageToTextOffset
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert( 39 );

                var deviceInformation
                    = CDeviceInformation.DeviceInformation;

                // The same narrow/wide test as in the other methods. A page reported as landscape
                // but measuring 600 by 900 logical pixels still takes the narrow branch.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait
                    || deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
                    || deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    // The narrow width is 616 here, not the 640 used by CabinetPageSkinSizesGet.
                    aCabinetPageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 616 );

                    // In the narrow layout the separator gets 75, 6, 75, 0 and the user-name row
                    // 7, 2, 7, 0. The two rows no longer share offsets, as they do in the wide
                    // branch.
                    aCabinetPageSkinSizes.SeparatorOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                75,
                                6,
                                75,
                                0));

                    aCabinetPageSkinSizes.UserNameOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                7,
                                2,
                                7,
                                0));
                }
                else
                {
                    // The wide layout sets 1304 and 128 in the first and third components for both
                    // rows. Apart from MaxWidth, this matches the wide branch of
                    // CabinetPageSkinSizesGet.
                    aCabinetPageSkinSizes.MaxWidth
                        = CUnitConverter.WidthBaseToPhysicalPixelsConvert( 1304 );

                    aCabinetPageSkinSizes.SeparatorOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                128,
                                0,
                                128,
                                0));

                    aCabinetPageSkinSizes.UserNameOffsets.Offsets
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                128,
                                0,
                                128,
                                0));
                }
            }
            catch ( Exception exception )
            {
                // Stored for AfterBodyProcess; the object built so far is still returned.
                aException = exception;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            return aCabinetPageSkinSizes;
        }


        /// <summary>
        /// 認証ページのスキンサイズ情報です。
        /// </summary>
        /// <returns>認証ページスキンサイズです。</returns>
        public static SAuthenticationPageSkinSizes AuthenticationPageSkinSizesGet()
        {
            // Starts at the default of SAuthenticationPageSkinSizes; that value is returned if the
            // factory call fails.
            SAuthenticationPageSkinSizes aAuthenticationPageSkinSizes
                = default( SAuthenticationPageSkinSizes );

            GalroRio.IExceptionHandle aExceptionHandle
                = null;
            object[,] aParameters
                = null;
            Type aType
                = typeof( CSizeProvider );
            String aMethodName
                = "AuthenticationPageSkinSizesGet()";
            Exception aException
                = null;
            GalroRio.CException aParentException
                = null;
            GalroRio.CException aMethodException
                = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Default,
                    aExceptionHandle,
                    aType,
                    aMethodName,
                    ref aMethodException);

                // Starts from PageSkinSizesGet. MaxHeight is cleared to null and MaxWidth is left
                // at the factory's value in every orientation.
                aAuthenticationPageSkinSizes
                    = PageSkinSizesGet<SAuthenticationPageSkinSizes>();

                aAuthenticationPageSkinSizes.MaxHeight
                    = default( Nullable<Double> );

                aAuthenticationPageSkinSizes.NavigatorOffsets
                    = new SControlOffsets();

                aAuthenticationPageSkinSizes.NavigatorOffsets.HorizontalAlignment
                    = HorizontalAlignmentTypesEnum.Center;
                aAuthenticationPageSkinSizes.NavigatorOffsets.VerticalAlignment
                    = VerticalAlignmentTypesEnum.Center;

                // The navigator is centred with zero offsets. This differs from the cabinet pages,
                // which push it in by 41 or 38 base units.
                aAuthenticationPageSkinSizes.NavigatorOffsets.Offsets
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SOffset(
                            0,
                            0,
                            0,
                            0));

                // The logo is 68 by 68 and the progress ring 120 by 120. The ring-to-caption gap
                // of 120 goes through the height converter.
                aAuthenticationPageSkinSizes.LogoSize
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SSize(
                            68,
                            68));

                aAuthenticationPageSkinSizes.ProgressRingSize
                    = CUnitConverter.BaseToPhysicalPixelsConvert(
                        new SSize(
                            120,
                            120));

                aAuthenticationPageSkinSizes.ProgressRingToCaptionOffset
                    = CUnitConverter.HeightBaseToPhysicalPixelsConvert(
                        120);

                // Read after the fixed sizes have been set. Only NavigatorItemMargins depends on
                // the branch chosen from it.
                var deviceInformation
                    = CDeviceInformation.DeviceInformation;

                // The same orientation test as the other pages. Both branches assign the same zero
                // offset, so NavigatorItemMargins ends up zero whichever way the device is held.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait
                    || deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown
                    || deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    aAuthenticationPageSkinSizes.NavigatorItemMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                0,
                                0,
                                0,
                                0));
                }
                else
                {
                    aAuthenticationPageSkinSizes.NavigatorItemMargins
                        = CUnitConverter.BaseToPhysicalPixelsConvert(
                            new SOffset(
                                0,
                                0,
                                0,
                                0));
                }
            }
            catch(Exception exception)
            {
                // Caught and stored; AfterBodyProcess receives it along with aMethodException.
                aException = exception;
            }

            // Runs whether or not the body failed, so the before/after pairing with
            // BeforeBodyProcess holds on every path that reaches it.
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Default,
                aExceptionHandle,
                aException,
                aMethodException,
                aParameters,
                aParentException);

            // Returns the default value or a partly filled object if the body failed and
            // AfterBodyProcess returned normally.
            return aAuthenticationPageSkinSizes;
        }

    }
}
