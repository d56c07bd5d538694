/*
 * Size settings for the dictionary page, grouped by prefix into the progress area, the word card,
 * the test view and the ad banner, on top of the fields inherited from SPageSkinSizes. Most groups
 * pair an SControlOffsets with a height or an SSize for the same element.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SDictionaryPageSkinSizes : SPageSkinSizes
    {
        public SControlOffsets ProgressOffset;

        public SControlOffsets WordCardOffset;

        public SControlOffsets WordCardImageOffset;
        public SSize WordCardImageSize;

        public SControlOffsets WordCardStarsOffset;
        public SSize WordCardStarSize;
        public double WordCardBetweenStarsOffset;
        /// <summary>
        /// An int, so it is 0 until something sets it.
        /// </summary>
        public int WordCardStarsCount;

        public SControlOffsets WordCardTranslationOffset;
        public double WordCardTranslationHeight;

        public SControlOffsets WordCardOriginalOffset;
        public double WordCardOriginalHeight;

        public SControlOffsets WordCardTranscriptionOffset;
        public double WordCardTranscriptionHeight;

        public SControlOffsets WordCardWordFormsOffset;
        public SControlOffsets WordCardWordFormsTextOffset;
        /// <summary>
        /// The word forms block has an offset for the block and a separate one for its text, plus a
        /// maximum size.
        /// </summary>
        public SSize WordCardWordFormsMaxSize;

        public SControlOffsets WordCardNotRememberButtonOffsets;
        public SSize WordCardNotRememberButtonSize;

        public SControlOffsets WordCardRememberButtonOffsets;
        public SSize WordCardRememberButtonSize;

        public SControlOffsets WordCardSpeakButtonOffsets;
        public SSize WordCardSpeakButtonSize;

        public SControlOffsets WordCardNextButtonOffsets;
        public SSize WordCardNextButtonSize;

        public SControlOffsets WordCardIndicatorOffset;
        /// <summary>
        /// The first indicator has a block offset, a spacing between elements and a line size and
        /// offset, while Indicator2 has only a spacing and an element size.
        /// </summary>
        public SControlOffsets WordCardIndicatorElementsBlockOffset;
        public double WordCardIndicatorBetweenElementOffset;
        public SSize WordCardIndicatorLineSize;
        public double WordCardIndicatorLineOffset;

        public SControlOffsets WordCardIndicator2Offset;
        public double WordCardIndicator2BetweenElementOffset;
        public SSize WordCardIndicator2ElementSize;

        public SControlOffsets TestOffset;

        public SControlOffsets TestQuestionOffset;
        public double TestQuestionHeight;

        public SControlOffsets TestAnswerOffset;
        public double TestAnswerHeight;

        public SControlOffsets TestTranscriptionOffset;
        public double TestTranscriptionHeight;

        public SControlOffsets TestWordFormsOffset;
        public SControlOffsets TestWordFormsTextOffset;
        public SSize TestWordFormsMaxSize;

        public SControlOffsets TestImageOffset;
        public SSize TestImageSize;

        public SControlOffsets TestSpeakButtonOffsets;
        public SSize TestSpeakButtonSize;

        public SControlOffsets TestNextButtonOffsets;
        public SSize TestNextButtonSize;

        /// <summary>
        /// The row and column limits are ints and default to 0 when not set.
        /// </summary>
        public int TestAnswerVariantsMaxRowCount;
        public int TestAnswerVariantsMaxColumnCount;
        public SControlOffsets TestAnswerVariantsOffset;
        /// <summary>
        /// Distances and variant sizes are each given as a min and max SSize pair, so both
        /// dimensions have their own range.
        /// </summary>
        public SSize TestAnswerVariantsMinDistance;
        public SSize TestAnswerVariantsMaxDistance;
        public SSize TestAnswerVariantMinSize;
        public SSize TestAnswerVariantMaxSize;
        /// <summary>
        /// The border radius is an SSize, carrying two values, while the border thickness is a
        /// single double.
        /// </summary>
        public SSize TestAnswerVariantBorderRadius;
        public double TestAnswerVariantBorderThickness;
        public SOffset TestAnswerVariantTextOffset;

        public SControlOffsets TestLetterVariantsOffset;
        public SSize TestLetterVariantsDistance;
        public SSize TestLetterVariantSize;
        public SSize TestLetterVariantBorderRadius;
        /// <summary>
        /// Letter variants have separate border thicknesses for the inactive and active states,
        /// unlike answer variants, which have one.
        /// </summary>
        public double TestLetterVariantInactiveBorderThickness;
        public double TestLetterVariantActiveBorderThickness;
        public SOffset TestLetterVariantTextOffset;
        /// <summary>
        /// An int count, 0 until set.
        /// </summary>
        public int TestLetterVariantsInMiddleRowCount;

        public SControlOffsets AdBannerOffsets;
    }
}
