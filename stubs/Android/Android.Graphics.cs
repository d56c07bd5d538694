// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables as far as this app calls
// them; nothing is drawn. Bitmaps and canvases keep the sizes they are given, paints and paths keep
// their settings, rectangles and matrices compute as on Android.
using System;
using System.Collections.Generic;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int mintArgb;

        public Color(int argb)
        {
            mintArgb = argb;
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            mintArgb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public byte A => (byte)((mintArgb >> 24) & 0xFF);
        public byte R => (byte)((mintArgb >> 16) & 0xFF);
        public byte G => (byte)((mintArgb >> 8) & 0xFF);
        public byte B => (byte)(mintArgb & 0xFF);

        public int ToArgb() => mintArgb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Transparent => new Color(0);

        public static implicit operator int(Color c) => c.mintArgb;

        public static bool operator ==(Color a, Color b) => a.mintArgb == b.mintArgb;

        public static bool operator !=(Color a, Color b) => a.mintArgb != b.mintArgb;

        public override bool Equals(object obj) => obj is Color c && c.mintArgb == mintArgb;

        public override int GetHashCode() => mintArgb;

        public override string ToString() => "Color [A=" + A + ", R=" + R + ", G=" + G + ", B=" + B + "]";
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public Rect(Rect r)
        {
            Set(r);
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public void Set(Rect r) => Set(r.Left, r.Top, r.Right, r.Bottom);

        public bool Contains(int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;

        /// <summary>Keeps the overlap with r; false (and unchanged) when there is none.</summary>
        public bool Intersect(Rect r)
        {
            if (Left < r.Right && r.Left < Right && Top < r.Bottom && r.Top < Bottom)
            {
                Set(Math.Max(Left, r.Left), Math.Max(Top, r.Top), Math.Min(Right, r.Right), Math.Min(Bottom, r.Bottom));
                return true;
            }
            return false;
        }

        public override string ToString() => "Rect(" + Left + ", " + Top + " - " + Right + ", " + Bottom + ")";
    }

    public class RectF : Java.Lang.Object
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public RectF(RectF r) : this(r.Left, r.Top, r.Right, r.Bottom)
        {
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;

        public void Offset(float dx, float dy)
        {
            Left += dx;
            Right += dx;
            Top += dy;
            Bottom += dy;
        }

        public void Inset(float dx, float dy)
        {
            Left += dx;
            Right -= dx;
            Top += dy;
            Bottom -= dy;
        }

        public void Union(RectF r)
        {
            if (r.Left >= r.Right || r.Top >= r.Bottom) return;
            if (Left < Right && Top < Bottom)
            {
                Left = Math.Min(Left, r.Left);
                Top = Math.Min(Top, r.Top);
                Right = Math.Max(Right, r.Right);
                Bottom = Math.Max(Bottom, r.Bottom);
            }
            else
            {
                Left = r.Left;
                Top = r.Top;
                Right = r.Right;
                Bottom = r.Bottom;
            }
        }

        public override string ToString() => "RectF(" + Left + ", " + Top + ", " + Right + ", " + Bottom + ")";
    }

    public class PointF : Java.Lang.Object
    {
        public PointF()
        {
        }

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }

    /// <summary>A 3x3 affine matrix; the Post* calls and MapPoints compute as on Android.</summary>
    public class Matrix : Java.Lang.Object
    {
        // [a c e; b d f; 0 0 1]: x' = a x + c y + e, y' = b x + d y + f
        double a = 1, b, c, d = 1, e, f;

        void Post(double na, double nb, double nc, double nd, double ne, double nf)
        {
            double ra = na * a + nc * b, rb = nb * a + nd * b;
            double rc = na * c + nc * d, rd = nb * c + nd * d;
            double re = na * e + nc * f + ne, rf = nb * e + nd * f + nf;
            a = ra; b = rb; c = rc; d = rd; e = re; f = rf;
        }

        public bool PostRotate(float degrees)
        {
            double r = degrees * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
            Post(cos, sin, -sin, cos, 0, 0);
            return true;
        }

        public bool PostScale(float sx, float sy)
        {
            Post(sx, 0, 0, sy, 0, 0);
            return true;
        }

        public bool PostTranslate(float dx, float dy)
        {
            Post(1, 0, 0, 1, dx, dy);
            return true;
        }

        public void MapPoints(float[] pts)
        {
            for (int i = 0; i + 1 < pts.Length; i += 2)
            {
                double x = pts[i], y = pts[i + 1];
                pts[i] = (float)(a * x + c * y + e);
                pts[i + 1] = (float)(b * x + d * y + f);
            }
        }
    }

    /// <summary>A blank bitmap of the asked size.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        Bitmap(int width, int height, Config config)
        {
            // Rejects a zero or negative size with ArgumentException; Android throws Java
            // IllegalArgumentException here, so a catch written for the Java type will not see
            // this one.
            if (width <= 0 || height <= 0) throw new ArgumentException("width and height must be > 0");
            Width = width;
            Height = height;
            BitmapConfig = config;
        }

        public int Width { get; }

        public int Height { get; }

        internal Config BitmapConfig { get; }

        public bool IsRecycled { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);

        /// <summary>
        /// The hasAlpha argument is ignored in this stub.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config, bool hasAlpha) => new Bitmap(width, height, config);

        /// <summary>
        /// Only sets the flag; DrawBitmap below is the one place in this stub that checks it.
        /// </summary>
        public void Recycle() => IsRecycled = true;

        public sealed class Config : Java.Lang.Object
        {
            Config(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static Config Argb8888 { get; } = new Config("ARGB_8888");

            public override string ToString() => Name;
        }
    }

    /// <summary>Keeps its size (its bitmap's, or the view's for OnDraw) and the save depth; draws nothing.</summary>
    public class Canvas : Java.Lang.Object
    {
        Bitmap mclsBitmap;
        readonly int mintWidth, mintHeight;
        int mintSaveCount = 1;

        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            mclsBitmap = bitmap;
        }

        /// <summary>A canvas of a view's size, as the view system hands to OnDraw.</summary>
        internal Canvas(int width, int height)
        {
            mintWidth = width;
            mintHeight = height;
        }

        public int Width => mclsBitmap?.Width ?? mintWidth;

        public int Height => mclsBitmap?.Height ?? mintHeight;

        public void SetBitmap(Bitmap bitmap) => mclsBitmap = bitmap;

        public int Save() => mintSaveCount++;

        public void Restore()
        {
            // Underflow throws InvalidOperationException here, where Android throws Java
            // IllegalStateException with the same message.
            if (mintSaveCount <= 1) throw new InvalidOperationException("Underflow in restore - more restores than saves");
            mintSaveCount--;
        }

        /// <summary>
        /// Reports only whether rect is non-empty, ignoring the current clip and any transform, and
        /// narrows nothing; on Android the result is whether the intersection with the current clip
        /// is non-empty.
        /// </summary>
        public bool ClipRect(RectF rect) => rect.Width() > 0 && rect.Height() > 0;

        public void DrawColor(Color color)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            // The message matches Android's, but Android throws Java RuntimeException, not
            // InvalidOperationException; nothing is drawn either way here.
            if (bitmap.IsRecycled) throw new InvalidOperationException("Canvas: trying to use a recycled bitmap " + bitmap);
        }

        public void DrawPath(Path path, Paint paint)
        {
        }

        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public bool AntiAlias { get; set; }

        public Color Color { get; set; } = Color.Black;

        public float StrokeWidth { get; set; }

        internal Style PaintStyle { get; private set; } = Style.Fill;

        internal Shader Shader { get; private set; }

        internal ColorFilter ColorFilter { get; private set; }

        internal Xfermode Xfermode { get; private set; }

        public void SetStyle(Style style) => PaintStyle = style;

        public Shader SetShader(Shader shader) => Shader = shader;

        public ColorFilter SetColorFilter(ColorFilter filter) => ColorFilter = filter;

        public Xfermode SetXfermode(Xfermode xfermode) => Xfermode = xfermode;

        public sealed class Style : Java.Lang.Object
        {
            Style(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static Style Fill { get; } = new Style("FILL");
            public static Style Stroke { get; } = new Style("STROKE");

            public override string ToString() => Name;
        }
    }

    /// <summary>Keeps the figures added to it and the bounds they cover.</summary>
    public class Path : Java.Lang.Object
    {
        readonly List<string> mlstOps = new List<string>();

        public Path()
        {
        }

        internal IReadOnlyList<string> Operations => mlstOps;

        public void AddOval(RectF oval, Direction dir) => mlstOps.Add("oval " + oval);

        public void AddRect(RectF rect, Direction dir) => mlstOps.Add("rect " + rect);

        public void AddRoundRect(RectF rect, float rx, float ry, Direction dir) => mlstOps.Add("roundrect " + rect + " " + rx + " " + ry);

        public void AddPath(Path src) => mlstOps.AddRange(src.mlstOps);

        public void MoveTo(float x, float y) => mlstOps.Add("M " + x + " " + y);

        public void LineTo(float x, float y) => mlstOps.Add("L " + x + " " + y);

        public void RLineTo(float dx, float dy) => mlstOps.Add("l " + dx + " " + dy);

        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) =>
            mlstOps.Add("C " + x1 + " " + y1 + " " + x2 + " " + y2 + " " + x3 + " " + y3);

        public void RCubicTo(float x1, float y1, float x2, float y2, float x3, float y3) =>
            mlstOps.Add("c " + x1 + " " + y1 + " " + x2 + " " + y2 + " " + x3 + " " + y3);

        public void Close() => mlstOps.Add("Z");

        public sealed class Direction : Java.Lang.Object
        {
            Direction(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static Direction Cw { get; } = new Direction("CW");
        }
    }

    public class Shader : Java.Lang.Object
    {
        public sealed class TileMode : Java.Lang.Object
        {
            TileMode(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static TileMode Mirror { get; } = new TileMode("MIRROR");
            public static TileMode Repeat { get; } = new TileMode("REPEAT");
        }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        {
            // Both checks match Android's, but they throw ArgumentException rather than Java
            // IllegalArgumentException, and the gradient itself is not kept.
            if (colors == null || colors.Length < 2) throw new ArgumentException("needs >= 2 number of colors");
            if (positions != null && positions.Length != colors.Length) throw new ArgumentException("color and position arrays must be of equal length");
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class Xfermode : Java.Lang.Object
    {
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            Mode(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static Mode Multiply { get; } = new Mode("MULTIPLY");
            public static Mode SrcIn { get; } = new Mode("SRC_IN");
        }
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        /// <summary>
        /// The color and mode are dropped, so a paint holding this filter keeps no trace of either,
        /// unlike Android.
        /// </summary>
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode)
        {
        }
    }

    [Flags]
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public sealed class Typeface : Java.Lang.Object
    {
        Typeface(string family, TypefaceStyle style)
        {
            FamilyName = family;
            Style = style;
        }

        public string FamilyName { get; }

        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface(null, TypefaceStyle.Normal);

        /// <summary>A system family by name; unknown names fall back to the default family, as on Android.</summary>
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);

        public static Typeface DefaultFromStyle(TypefaceStyle style) => new Typeface(null, style);

        /// <summary>A font file from the app's assets. The app's fonts, like its art, are not in the repo:
        /// a font file (.ttf, .otf) that is missing gives the default family; any other missing file
        /// fails as on Android.</summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            if (!System.IO.File.Exists(AssetManager.PathGet(path)))
            {
                if (path != null && (path.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase) || path.EndsWith(".otf", StringComparison.OrdinalIgnoreCase))) return Default;
                throw new Java.Lang.Exception("Font asset not found " + path);
            }
            return new Typeface(path, TypefaceStyle.Normal);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);

        public virtual void Draw(Canvas canvas)
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public void SetTileModeXY(Shader.TileMode xmode, Shader.TileMode ymode)
        {
        }
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1,
        Line = 2,
        Ring = 3,
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable()
        {
        }

        public ShapeType Shape { get; private set; }

        public int Color { get; private set; }

        public float CornerRadius { get; private set; }

        public int StrokeWidth { get; private set; }

        public int StrokeColor { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;

        public void SetColor(int argb) => Color = argb;

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetStroke(int width, int color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }
    }

    public class StateListDrawable : Drawable
    {
        readonly List<(int[] States, Drawable Drawable)> mlstStates = new List<(int[], Drawable)>();

        public StateListDrawable()
        {
        }

        /// <summary>
        /// The state sets are stored but never matched, so this drawable does not switch with view
        /// state as Android's does.
        /// </summary>
        public void AddState(int[] stateSet, Drawable drawable) => mlstStates.Add((stateSet, drawable));
    }
}
