/*
 * A mutable bag of public fields describing what to draw and how. The constructor sets centered
 * alignment on both axes and AspectFit. Every other field keeps its type default, so Data, Name
 * and ColorMapping start null and Tiled and HasShadow start false.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using AIPortableService2;

namespace XASvgView1
{
    public class SSvgViewSettings
    {
        public Aspect Aspect;
        public string Name;
        public byte[] Data;
        public TextAlignment XAlign;
        public TextAlignment YAlign;
        public bool Tiled;
        /// <summary>
        /// Maps uint to uint, and null means no mapping; SettingsGet copies it entry by entry
        /// rather than sharing it.
        /// </summary>
        public Dictionary<uint, uint> ColorMapping;
        /// <summary>Shadow as in SRoundedRectSettings (width and offset in pixels).</summary>
        public bool HasShadow;
        public Color ShadowColor;
        public double ShadowWidth;
        public SPoint ShadowOffset;
        /// <summary>Size of one tile when Tiled.</summary>
        public SSize TileSize;

        public SSvgViewSettings()
        {
            XAlign = TextAlignment.Center;
            YAlign = TextAlignment.Center;
            Aspect = Aspect.AspectFit;
        }
    }

}
