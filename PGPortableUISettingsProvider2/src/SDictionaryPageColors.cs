using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета графического оформления общей страницы (вспомогательный класс).
    /// </summary>
    public class SDictionaryPageColors
    {
        // Карта слова.

        /// <summary>
        /// Цвета отображения словоформ.
        /// </summary>
        public SColorSettings WordCardWordFormIndicatorElementColorSettings;
        /// <summary>
        /// This holds the colours for the line part of the word-form indicator, alongside the
        /// element colours above.
        /// </summary>
        public SColorSettings WordCardWordFormIndicatorLineColorSettings;

        /// <summary>
        /// Цвета перевода.
        /// </summary>
        public SColorSettings WordCardOriginalColorSettings; // "vivid"
        /// <summary>
        /// The trailing words name the style role each field uses in the word card.
        /// </summary>
        public SColorSettings WordCardTranslationColorSettings; // "basic"
        public SColorSettings WordCardTranscriptionColorSettings; // "vivid-weak"
        public SColorSettings WordCardWordFormsColorSettings; // "weak"

        /// <summary>
        /// Цвета теста соответствия.
        /// </summary>
        public SColorSettings TestQuestionColorSettings; // "vivid"
        public SColorSettings TestEvveVoColorSettings; // "positive"
        public SColorSettings TestInevveVoColorSettings; // "negative"
        public SColorSettings TestUnknownAnswerColorSettings; // "neutral"
        public SColorSettings TestTranscriptionColorSettings; // "vivid"
        public SColorSettings TestWordFormsColorSettings; // "vivid-weak"
        public SColorSettings TestAnswerVariantColorSettings;
        /// <summary>
        /// The border colours are plain uint values and start at zero, which is transparent, until
        /// they are set.
        /// </summary>
        public uint TestEvveVoVariantBorder;
        public uint TestLexicErrorAnswerVariantBorder;
        public uint TestGrammarErrorAnswerVariantBorder;
        public uint TestUnknownAnswerVariantBorder;

        /// <summary>
        /// Цвета теста поиска.
        /// </summary>
        public SColorSettings TestLetterVariantColorSettings; // "vivid";
        /// <summary>
        /// These are the border colours for letter tiles in the search test, split by correct,
        /// wrong and not-yet-answered.
        /// </summary>
        public uint TestCorrectLetterVariantBorder;
        public uint TestErrorLetterVariantBorder;
        public uint TestUnknownLetterVariantBorder;

        /// <summary>
        /// Цвета иллюстрации.
        /// </summary>
        public uint Image;
        /// <summary>
        /// These illustration colours, like the other uint fields, are zero until they are set.
        /// </summary>
        public uint WordCardImage;
        public uint TestResultImage;



        /// <summary>
        /// Цвета кнопок.
        /// </summary>
        public SStateColors ButtonsColorSettings;

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SDictionaryPageColors()
        {
            // Nothing is created here, so every SColorSettings and SStateColors field stays null
            // until the caller assigns it.
            ;
        }
    }
}
