/*
 * Declares two data holders with public fields and no behavior: one bundles what a page is set up
 * with, the other its size limits and per-control spacing.
 */
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using PGQuestionPage1;

namespace PGDictionaryPage1
{
    /// <summary>
    /// Reference fields start null until a caller assigns them.
    /// </summary>
    public class SDictionaryPageSettings
    {
        public SDynamicReference SkinManager;
        public SApplicationData ApplicationData;
        public string ContentShortID;

        public SClientStoreProductsListData MainStoreProductList;

        public SLesson LessonData;
    }

    public class SOffsets
    {
        /// <summary>
        /// Nullable, so an unset limit can be told apart from a limit of zero.
        /// </summary>
        public double? MaxContentWidth;
        public double? MaxContentHeight;

        public SControlOffsets BackgroundOffsets;
        public SControlOffsets PageCaptionOffsets;
        public SControlOffsets LeftToolbarOffsets;
        public SControlOffsets AdBannerOffsets;

        /// <summary>
        /// A single number rather than an SControlOffsets value like its neighbours; it is 0 when
        /// never assigned.
        /// </summary>
        public double AnswerHelpTopOffset;
        public SControlOffsets QuestionOffsets;
        public SControlOffsets AnswerOffsets;
        public SControlOffsets PhoneticsOffsets;
        public SControlOffsets AnswerButtonsOffsets;
        public SControlOffsets AnswerResultOffsets;

        /// <summary>
        /// Holds the enum's zero value unless assigned.
        /// </summary>
        public QuestionPageProgressLocationsEnum ProgressLocation;
        public SControlOffsets ProgressOffsets;
    }
}
