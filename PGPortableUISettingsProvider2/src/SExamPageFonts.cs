/*
 * Holds a button font and three statistics fonts for an exam page, covering the caption, item
 * captions and item values.
 */
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    public class SExamPageFonts
    {
        public SFontSettings ButtonFont;
        public SFontSettings StatisticsCaptionFont;
        public SFontSettings StatisticsItemCaptionFont;
        public SFontSettings StatisticsItemValueFont;

        /// <summary>
        /// Each field gets a fresh instance, so a newly built object never holds a null font.
        /// </summary>
        public SExamPageFonts()
        {
            ButtonFont = new SFontSettings();
            StatisticsCaptionFont = new SFontSettings();
            StatisticsItemCaptionFont = new SFontSettings();
            StatisticsItemValueFont = new SFontSettings();
        }
    }
}
