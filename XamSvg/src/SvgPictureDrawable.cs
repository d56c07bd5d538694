/*
 * Android Drawable that paints a recorded SVG Picture inside its bounds, swapping in an optional
 * pressed Picture while pressed or focused. Bounds changes and the ForcedSize and FillMode setters
 * all recompute a cached size and offset, so Draw only reads those values. In Scale mode the SVG
 * is scaled and centered; otherwise it is stretched to fill the target. On hardware-accelerated
 * canvases before API 23, Draw first renders into a software bitmap.
 */
using System;
using System.Drawing;
using XamSvg.Platform;
using XamSvg.Shared;
using XamSvg.Shared.Cross;
using XamSvg.Shared.Utils;
using Color = Android.Graphics.Color;

namespace XamSvg
{
    public class SvgPictureDrawable : Android.Graphics.Drawables.Drawable
    {
        private static readonly ILogger logger = LoggerImpl.Instance;

        /// <summary>
        /// Null until bounds are first set. While it is null or empty, Draw paints nothing.
        /// </summary>
        private Android.Graphics.Rect lastBound;
        private readonly Android.Graphics.Paint paint = new Android.Graphics.Paint();
        
        private readonly Android.Graphics.RectF svgBounds;
        /// <summary>
        /// Used only to tell drawables apart in trace messages.
        /// </summary>
        private readonly int drawableId = lastDrawableId++;
        private static int lastDrawableId = 1;

        public SvgPictureDrawable(Android.Graphics.Picture pic, Android.Graphics.RectF svgBounds, Android.Graphics.Picture picPressed = null)
        {
            Picture = pic;
            PicturePressed = picPressed;
            this.svgBounds = svgBounds;
        }

        [Android.Runtime.Preserve]
        public SvgPictureDrawable(IntPtr ptr, Android.Runtime.JniHandleOwnership owner) : base(ptr, owner)
        {
        }

        public bool TraceEnabled
        {
            get { return logger.TraceEnabled; }
            set { logger.TraceEnabled = value; }
        }
        public int SvgId { get; set; }
        public Android.Graphics.Picture Picture { get; }
        public Android.Graphics.Picture PicturePressed { get; }

        /// <summary>
        /// Indicates whether a drawable is pressed.  Needed for PicturePressed when set
        /// </summary>
        public bool IsPressed { get; private set; }

        private System.Drawing.Size? forcedSize;

        public System.Drawing.Size? ForcedSize
        {
            get { return forcedSize; }
            set
            {
                forcedSize = value;
                ComputeCachedBounds();
            }
        }

        private SvgFillMode fillMode;

        public SvgFillMode FillMode
        {
            get { return fillMode; }
            set
            {
                fillMode = value;
                ComputeCachedBounds();
            }
        }

        private int cachedOffsetX;
        private int cachedOffsetY;
        private float cachedBoundsW;
        private float cachedBoundsH;

        /// <summary>
        /// The target size is ForcedSize if set, else the last bounds, else 0. In Scale mode the
        /// rounded SVG size is passed to DimensionExtensions.Scale and the result is centered. For
        /// example, a 100x50 result in a 100x100 target gives offset (0, (100-50)/2+0.5 truncated =
        /// 25).
        /// </summary>
        private void ComputeCachedBounds()
        {
            int width = ForcedSize?.Width ?? lastBound?.Width() ?? 0;
            int height = ForcedSize?.Height ?? lastBound?.Height() ?? 0;

            if (fillMode == SvgFillMode.Scale)
            {
                double w = (int)(svgBounds.Width() + 0.5), h = (int)(svgBounds.Height() + 0.5);
                DimensionExtensions.Scale(ref w, ref h, width, height, fillMode);
                cachedBoundsW = (float)w;
                cachedBoundsH = (float)h;
                cachedOffsetX = (int)((width - cachedBoundsW) / 2.0f + 0.5f);
                cachedOffsetY = (int)((height - cachedBoundsH) / 2.0f + 0.5f);
            }
            else
            {
                // Non-Scale modes stretch the picture over the whole target with no offset.
                cachedOffsetX = cachedOffsetY = 0;
                cachedBoundsW = width;
                cachedBoundsH = height;
            }
        }

        public override void Draw(Android.Graphics.Canvas canvas)
        {
            if (lastBound == null || lastBound.IsEmpty || Picture == null)
            {
                return;
            }

            logger.Trace(
                () => $"svg{SvgId} drawable{drawableId} Draw cached fillMode={fillMode} cachedBounds={cachedBoundsW}x{cachedBoundsH} cachedOffset={cachedOffsetX}x{cachedOffsetY} svgBounds={svgBounds.Width()}x{svgBounds.Height()}");

            // On this path the picture is drawn into an offscreen bitmap of the cached size. That
            // bitmap is then drawn at the cached offset with paint, so the alpha and color filter
            // apply only here.
            if (canvas.IsHardwareAccelerated && (int)Android.OS.Build.VERSION.SdkInt < 23)
            {
                Android.Util.Log.Warn("svg", "The owning View is HardwareAccelerated and ApiLevel < 23. Svg will draw slowly. Use SetLayerType(LayerType.Software, null); to disable hardware acceleration on the view and avoid this message");

                using (var bitmap = Android.Graphics.Bitmap.CreateBitmap((int)cachedBoundsW, (int)cachedBoundsH, Android.Graphics.Bitmap.Config.Argb8888))
                {
                    using (var overlay = new Android.Graphics.Canvas(bitmap))
                    {
                        overlay.DrawColor(Color.Transparent);
                        var overlayBounds = new Android.Graphics.Rect(0, 0, (int)cachedBoundsW, (int)cachedBoundsH);
                        var pic = IsPressed && PicturePressed != null ? PicturePressed : Picture;
                        overlay.DrawPicture(pic, overlayBounds);
                    }
                    canvas.DrawBitmap(bitmap, cachedOffsetX, cachedOffsetY, paint);
                    // Frees the bitmap's pixel memory right away instead of waiting for garbage
                    // collection.
                    bitmap.Recycle();
                }
            }
            else
            {
                canvas.DrawColor(Color.Transparent);
                // The picture is shifted by the cached offset and drawn at the cached size.
                Android.Graphics.Rect offsetBounds = new Android.Graphics.Rect(lastBound);
                // For example, bounds (10,10,110,110) with offset (0,25) and a cached size of
                // 100x50 give (10,35,110,85).
                offsetBounds.Left += cachedOffsetX;
                offsetBounds.Top += cachedOffsetY;
                offsetBounds.Right = offsetBounds.Left + (int)cachedBoundsW;
                offsetBounds.Bottom = offsetBounds.Top + (int)cachedBoundsH;
                var pic = IsPressed && PicturePressed != null ? PicturePressed : Picture;
                canvas.DrawPicture(pic, offsetBounds);
            }
        }

        public override void SetBounds(int left, int top, int right, int bottom)
        {
            logger.Trace(() => $"svg{SvgId} drawable{drawableId} SetBounds to {left},{top},{right},{bottom}");
            base.SetBounds(left, top, right, bottom);
            // Keeps its own copy and recomputes the cache here as well, because the base reports a
            // bounds change only when the bounds actually differ.
            var newBounds = new Android.Graphics.Rect(left, top, right, bottom);
            lastBound = newBounds;
            ComputeCachedBounds();
        }

        protected override void OnBoundsChange(Android.Graphics.Rect bounds)
        {
            logger.Trace(() => $"svg{SvgId} drawable{drawableId} OnBoundsChange {bounds.Left},{bounds.Top},{bounds.Right},{bounds.Bottom}");
            lastBound = bounds;
            ComputeCachedBounds();
        }

        /// <summary>
        /// True so that view state changes reach OnStateChange and can switch to the pressed
        /// picture.
        /// </summary>
        public override bool IsStateful => true;

        /// <summary>
        /// Reported as translucent because the SVG can leave transparent areas.
        /// </summary>
        public override int Opacity => (int)Android.Graphics.Format.Translucent;

        /// <summary>
        /// Rounds to the nearest pixel, taking ForcedSize before the SVG's own bounds.
        /// </summary>
        public override int IntrinsicWidth => (int)(0.5f + (ForcedSize?.Width ?? svgBounds.Width()));

        public override int IntrinsicHeight => (int)(0.5f + (ForcedSize?.Height ?? svgBounds.Height()));

        public override void SetColorFilter(Android.Graphics.ColorFilter cf)
        {
            paint.SetColorFilter(cf);
        }

        public override void SetAlpha(int alpha)
        {
            paint.Alpha = alpha;
        }

        protected override bool OnStateChange(int[] states)
        {
            // Focus counts as pressed too, so keyboard focus also shows PicturePressed. A redraw
            // is requested only when the state actually flips, and true is returned in that case
            // alone.
            bool isPressed = Array.Exists(states, (state) => state == Android.Resource.Attribute.StatePressed || state == Android.Resource.Attribute.StateFocused);
            if (isPressed != IsPressed)
            {
                IsPressed = isPressed;
                InvalidateSelf();
                return true;
            }
            return false;       //no changes were necessary
        }
    }
}
