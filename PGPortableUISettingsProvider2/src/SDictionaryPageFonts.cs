/*
 * Holds the fonts for dictionary word cards and dictionary tests.
 */
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    public class SDictionaryPageFonts
    {
        /// <summary>
        /// No constructor sets these eleven fields, so each starts null and must be assigned before
        /// its settings are read.
        /// </summary>
        public SFontSettings WordCardIndicatorElementFont;
        public SFontSettings WordCardOriginalFont;
        public SFontSettings WordCardTranslationFont;
        public SFontSettings WordCardTranscriptionFont;
        public SFontSettings WordCardWordFormsFont;
        public SFontSettings TestQuestionFont;
        public SFontSettings TestAnswerFont;
        public SFontSettings TestTranscriptionFont;
        public SFontSettings TestWordFormsFont;
        public SFontSettings TestAnswerVariantFont;
        public SFontSettings TestLetterVariantFont;
    }
}
