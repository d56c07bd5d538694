/*
 * Adapts packed ARGB integers to Android colors: AndroidColor holds one behind the shared IColor
 * interface, the Color extension converts a uint directly, and Scale resizes a size in place to
 * fit requested pixel limits.
 */
using Android.Graphics;
using XamSvg.Shared.Cross;

namespace XamSvg
{
    public class AndroidColor : IColor
    {
        public Color Color;
        public void SetColor(uint argb)
        {
            Color = new Color((int)argb);
        }
    }

    public static class GraphicsExtensions
    {
        public static Color Color(this uint cxColor)
        {
            return new Color((int)cxColor);
        }

        /// <summary>
        /// A fill value of zero or less leaves that side unconstrained, and when both are set the
        /// smaller ratio wins so the result fits inside both. For example, 200x100 with fill
        /// 100x100 gives ratios 0.5 and 1, so the factor is 0.5 and the size becomes 100x50.
        /// </summary>
        public static float Scale(ref System.Drawing.SizeF size, float fillWidthPixels = 0, float fillHeightPixels = 0)
        {
            float scaleFactor = 1;

            bool isConstrainWidth = fillWidthPixels > float.Epsilon;
            bool isConstrainHeight = fillHeightPixels > float.Epsilon;

            if (isConstrainWidth || isConstrainHeight)
            {
                float scaleWidth = fillWidthPixels / size.Width;
                float scaleHeight = fillHeightPixels / size.Height;

                scaleFactor = isConstrainWidth && isConstrainHeight ? System.Math.Min(scaleWidth, scaleHeight) : isConstrainWidth ? scaleWidth : scaleHeight;

                size.Width *= scaleFactor;
                size.Height *= scaleFactor;
            }

            return scaleFactor;
        }
    }
}
