// Stand-in for XamSvg (Vapolia) as far as 026's CSvgRenderer and 054 call it. The SVG art is not in
// the repo: an image that is not among the resources reads as an empty document, parsing yields an
// Svg whose picture is blank (the size the document declares, else 100 x 100), and
// MakeBitmapFromSvg gives a blank bitmap of the asked size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Graphics;
using XamSvg.Shared.Cross;
using XamSvg.Shared.Utils;

namespace XamSvg.Shared
{
    public static class Config
    {
        /// <summary>The assemblies whose embedded resources hold the app's images.</summary>
        public static List<Assembly> ResourceAssemblies { get; set; }
    }
}

namespace XamSvg.Shared.Cross
{
    public enum SvgFillMode
    {
        Fill,
        AspectFit,
        AspectFill,
    }
}

namespace XamSvg.Shared.Utils
{
    public struct CxColor : IEquatable<CxColor>
    {
        public CxColor(uint argb)
        {
            Argb = argb;
        }

        public uint Argb { get; }

        public static explicit operator CxColor(uint argb) => new CxColor(argb);

        public bool Equals(CxColor other) => Argb == other.Argb;

        public override bool Equals(object obj) => obj is CxColor c && Equals(c);

        public override int GetHashCode() => (int)Argb;
    }

    public interface ISvgColorMapper
    {
        CxColor Map(CxColor color);
    }

    public static class SvgColorMapperFactory
    {
        public static ISvgColorMapper FromDic(Dictionary<CxColor, CxColor> colors) => new DictionaryMapper(colors);

        sealed class DictionaryMapper : ISvgColorMapper
        {
            readonly Dictionary<CxColor, CxColor> mdicColors;

            public DictionaryMapper(Dictionary<CxColor, CxColor> colors)
            {
                mdicColors = new Dictionary<CxColor, CxColor>(colors);
            }

            public CxColor Map(CxColor color) => mdicColors.TryGetValue(color, out var c) ? c : color;
        }
    }
}

namespace XamSvg
{
    public sealed class SvgPicture
    {
        internal SvgPicture(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }

        public float Height { get; }
    }

    public sealed class Svg
    {
        internal Svg(SvgPicture picture, ISvgColorMapper mapper)
        {
            Picture = picture;
            ColorMapper = mapper;
        }

        public SvgPicture Picture { get; }

        public ISvgColorMapper ColorMapper { get; }
    }

    public static class SVGParser
    {
        const float DefaultSize = 100;

        /// <summary>The embedded resource whose name ends with the given name, searched in
        /// Config.ResourceAssemblies; a missing one reads as an empty document.</summary>
        public static Stream GetStreamFromEmbeddedResources(string resourceName)
        {
            var name = (resourceName ?? "").Replace('/', '.').Replace('\\', '.');
            if (name.StartsWith("res:")) name = name.Substring(4);
            foreach (var asm in XamSvg.Shared.Config.ResourceAssemblies ?? new List<Assembly>())
            {
                var found = asm.GetManifestResourceNames().FirstOrDefault(n => n == name || n.EndsWith("." + name, StringComparison.Ordinal));
                if (found != null) return asm.GetManifestResourceStream(found);
            }
            return new MemoryStream(new byte[0]);
        }

        public static Svg ParseSvgFromStream(Stream stream, ISvgColorMapper colorMapper)
        {
            string text;
            using (var reader = new StreamReader(stream, leaveOpen: true)) text = reader.ReadToEnd();
            float width = 0, height = 0;
            var root = Regex.Match(text, @"<svg\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (root.Success)
            {
                width = Length(root.Value, "width");
                height = Length(root.Value, "height");
                var viewBox = Regex.Match(root.Value, "viewBox\\s*=\\s*[\"']([^\"']*)[\"']");
                if ((width <= 0 || height <= 0) && viewBox.Success)
                {
                    var v = viewBox.Groups[1].Value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (v.Length == 4)
                    {
                        float.TryParse(v[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var w);
                        float.TryParse(v[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var h);
                        if (width <= 0) width = w;
                        if (height <= 0) height = h;
                    }
                }
            }
            return new Svg(new SvgPicture(width > 0 ? width : DefaultSize, height > 0 ? height : DefaultSize), colorMapper);
        }

        static float Length(string tag, string attribute)
        {
            var m = Regex.Match(tag, "(?<![-\\w])" + attribute + "\\s*=\\s*[\"']\\s*([0-9.]+)");
            return m.Success && float.TryParse(m.Groups[1].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0;
        }
    }

    public static class SvgFactory
    {
        /// <summary>
        /// svg and fillMode are ignored, so neither the picture nor the color mapper affects the
        /// pixels, unlike XamSvg, which draws the document.
        /// </summary>
        public static Bitmap MakeBitmapFromSvg(Svg svg, int width, int height, SvgFillMode fillMode) =>
            Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
    }
}
