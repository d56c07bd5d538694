/*
 * Holds the number, percent and legend font settings for a graph.
 */
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    public class SGraphFonts
    {
        public SFontSettings NumberFontSettings;
        public SFontSettings PercentFontSettings;
        public SFontSettings LegendFontSettings;

        /// <summary>
        /// All three fields start as separate new instances instead of null.
        /// </summary>
        public SGraphFonts()
        {
            NumberFontSettings = new SFontSettings();
            PercentFontSettings = new SFontSettings();
            LegendFontSettings = new SFontSettings();
        }
    }
}
