/*
 * Builds size and offset settings for the buy control and for pages, turning base-unit numbers
 * into physical pixels through CUnitConverter. Each method reads
 * CDeviceInformation.DeviceInformation and takes one set of numbers when the orientation is
 * LandscapeLeft or LandscapeRight or the page is narrower than tall, and another set otherwise.
 * Every method calls CExceptionService.BeforeBodyProcess first, passes any exception to
 * CExceptionService.AfterBodyProcess, and still returns its local, which may then be null or
 * partly filled. RootPageSkinSizesGet starts from the PageSkinSizesGet defaults and overrides some
 * of them, while PageSkinSizes2Get gives another page layout with a top-aligned header row.
 */
using System;
using AIPortableService2;
using GalroRio;

namespace PGPortableUISettingsProvider2
{
    public static partial class CSizeProvider
    {
        /// <summary>
        /// Returns the buy control sizes; the two orientation branches differ only in which flag
        /// icon is chosen and how wide it is.
        /// </summary>
        public static SBuyControlSizes BuyControlSizesGet()
        {
            // Runs before the try, so it is called even when the body later throws.
            CExceptionService.BeforeBodyProcess();
            // Starts as null so that a failure in the constructor leaves the caller a null result
            // rather than a partial object.
            SBuyControlSizes skinSizes = null;
            try
            {
                skinSizes = new SBuyControlSizes();

                skinSizes.ButtonOffsets = new SControlOffsets();
                skinSizes.ShoppingCartOffsets = new SControlOffsets();

                // Only the third component of the shopping cart offset is non-zero (18 base
                // units); the alignments of both SControlOffsets are left at their defaults.
                skinSizes.ShoppingCartOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 18.0, 0.0));

                // Unlike the other values here, this one is stored as given and not passed through
                // CUnitConverter.
                skinSizes.FlagOffsetLeft = -2.0;

                // Both flag keys get an empty size first, so IconSizes always holds an entry for
                // FlagLong and FlagShort; the branch below then overwrites just the chosen one.
                skinSizes.IconSizes.Add(IconTypesEnum.FlagLong, new SSize());
                skinSizes.IconSizes.Add(IconTypesEnum.FlagShort, new SSize());
                // The shopping cart size goes through the uniform conversion, while the flag sizes
                // below use BaseToPhysicalPixelsConvert.
                skinSizes.IconSizes.Add(IconTypesEnum.ShoppingCart, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(54.0, 40.0)));

                SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;

                // The first branch is taken for any landscape orientation, or for a page whose
                // logical width is less than its height; for example a 600x900 page takes it.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
                    deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
                    deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    skinSizes.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(88.0);
                    skinSizes.ButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(2.0, 0.0, 2.0, 0.0));
                    skinSizes.FlagIcon = IconTypesEnum.FlagShort;
                    // Indexer assignment is needed here: the key was already added above, so
                    // Dictionary.Add would throw ArgumentException for a duplicate key.
                    skinSizes.IconSizes[skinSizes.FlagIcon] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(142.0, 60.0));
                    skinSizes.DiscountOffsetRight = CUnitConverter.WidthBaseToPhysicalPixelsConvert(30.0);
                }
                else
                {
                    skinSizes.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(88.0);
                    skinSizes.ButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(2.0, 0.0, 2.0, 0.0));
                    // The long flag is 200 base units wide against 142 for the short one; both are
                    // 60 tall.
                    skinSizes.FlagIcon = IconTypesEnum.FlagLong;
                    skinSizes.IconSizes[skinSizes.FlagIcon] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(200.0, 60.0));
                    skinSizes.DiscountOffsetRight = CUnitConverter.WidthBaseToPhysicalPixelsConvert(30.0);
                }
            }
            catch (Exception exception)
            {
                // The exception is not rethrown here, so the method goes on to return whatever
                // skinSizes holds.
                CExceptionService.AfterBodyProcess(exception);
            }

            return skinSizes;
        }

        /// <summary>
        /// Takes the shared page defaults and adds the root page's own offsets and item size.
        /// </summary>
        public static SRootPageSkinSizes RootPageSkinSizesGet()
        {
            CExceptionService.BeforeBodyProcess();
            SRootPageSkinSizes skinSizes = null;
            try
            {
                // If PageSkinSizesGet fails and returns null, the next assignment throws and the
                // catch below leads to a null return.
                skinSizes = PageSkinSizesGet<SRootPageSkinSizes>();

                // Clears the 1136 height cap that PageSkinSizesGet set for both orientations, so
                // the root page has no maximum height.
                skinSizes.MaxHeight = null;
                skinSizes.NavigatorOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));
                // A single width value rather than an SOffset, converted with the width
                // conversion.
                skinSizes.CommonOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(10.0);
                skinSizes.ContentOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(20.0, 20.0, 20.0, 20.0));

                SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;

                // Same orientation test as the other methods, so all page settings switch
                // together.
                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
                    deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
                    deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    // Square 290x290 items in this branch, and wider 350x250 items in the other.
                    skinSizes.ItemSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(290.0, 290.0));
                }
                else
                {
                    skinSizes.ItemSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(350.0, 250.0));
                }
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(exception);
            }

            return skinSizes;
        }

        /// <summary>
        /// Shared defaults for page-type settings; T must derive from SPageSkinSizes and have a
        /// parameterless constructor so it can be created here.
        /// </summary>
        private static T PageSkinSizesGet<T>() where T : SPageSkinSizes, new()
        {
            CExceptionService.BeforeBodyProcess();
            // default for a class type is null, which is what the caller gets if the constructor
            // throws.
            T skinSizes = default;
            try
            {
                skinSizes = new T();

                SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;

                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
                    deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
                    deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    // Only the width differs between branches (576 vs 1304 base units); the height
                    // cap is 1136 in both.
                    skinSizes.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(576.0);
                    skinSizes.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1136.0);
                }
                else
                {
                    skinSizes.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304.0);
                    skinSizes.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1136.0);
                }

                // Every control offset below is zero and centred vertically; only the horizontal
                // alignment differs per toolbar.
                skinSizes.BackgroundOffsets = new SControlOffsets();
                skinSizes.BackgroundOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                skinSizes.BackgroundOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                skinSizes.BackgroundOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));

                skinSizes.PageCaptionOffsets = new SControlOffsets();
                skinSizes.PageCaptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                skinSizes.PageCaptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                skinSizes.PageCaptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));

                skinSizes.LeftToolbarOffsets = new SControlOffsets();
                skinSizes.LeftToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                skinSizes.LeftToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                skinSizes.LeftToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));

                skinSizes.CenterToolbarOffsets = new SControlOffsets();
                // The centre toolbar stretches across the row here, while PageSkinSizes2Get
                // centres it instead.
                skinSizes.CenterToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Stretch;
                skinSizes.CenterToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                skinSizes.CenterToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));

                skinSizes.RightToolbarOffsets = new SControlOffsets();
                skinSizes.RightToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
                skinSizes.RightToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                skinSizes.RightToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(exception);
            }

            return skinSizes;
        }

        /// <summary>
        /// Internal alternative to PageSkinSizesGet, with widths of 616 or 1300 base units and a
        /// header row aligned to the top.
        /// </summary>
        internal static T PageSkinSizes2Get<T>() where T : SPageSkinSizes, new()
        {
            CExceptionService.BeforeBodyProcess();
            T skinSizes = default;
            try
            {
                skinSizes = new T();

                SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;

                if (deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
                    deviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
                    deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height)
                {
                    // 40 base units wider than the matching PageSkinSizesGet value in this branch,
                    // and 4 narrower in the other.
                    skinSizes.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(616.0);
                    skinSizes.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1136.0);
                }
                else
                {
                    skinSizes.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1300.0);
                    skinSizes.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1136.0);
                }

                skinSizes.BackgroundOffsets = new SControlOffsets();
                skinSizes.BackgroundOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                skinSizes.BackgroundOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
                skinSizes.BackgroundOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));

                // The caption and the toolbars are the header row at the top of the page (the pages
                // place them in the whole page's height).
                skinSizes.PageCaptionOffsets = new SControlOffsets();
                skinSizes.PageCaptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                // Top alignment here and on the toolbars below keeps the whole header row at the
                // page top.
                skinSizes.PageCaptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                skinSizes.PageCaptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));

                skinSizes.LeftToolbarOffsets = new SControlOffsets();
                skinSizes.LeftToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
                skinSizes.LeftToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                // The left toolbar is shifted by -12 in the first offset component and the right
                // toolbar by -12 in the third, the only non-zero offsets in this method.
                skinSizes.LeftToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(-12.0, 0.0, 0.0, 0.0));

                skinSizes.CenterToolbarOffsets = new SControlOffsets();
                // The centre toolbar lays its buttons out from its left edge, so it takes its own width
                // in the middle of the row (stretched, its buttons lay over the left toolbar's).
                skinSizes.CenterToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Center;
                skinSizes.CenterToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                skinSizes.CenterToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, 0.0, 0.0));

                skinSizes.RightToolbarOffsets = new SControlOffsets();
                skinSizes.RightToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
                skinSizes.RightToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
                skinSizes.RightToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0.0, 0.0, -12.0, 0.0));
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(exception);
            }

            // Returns the object even after a caught exception, so its fields may be only partly
            // set.
            return skinSizes;
        }
    }
}
