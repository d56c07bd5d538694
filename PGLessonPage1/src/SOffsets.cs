/*
 * Holds layout offsets for the background, page caption, three toolbar positions, lesson
 * description, navigator and statistics indicator, the value type returned by
 * ASkinManager.OffsetsGet.
 */
namespace PGLessonPage1
{
    using AIPortableService2;
    using GarviViaCommonLogicDecl1;

    public class SOffsets
    {
        public SControlOffsets BackgroundOffsets;
        public SControlOffsets PageCaptionOffsets;
        public SControlOffsets LeftToolbarOffsets;
        public SControlOffsets CenterToolbarOffsets;
        public SControlOffsets RightToolbarOffsets;
        public SControlOffsets LessonDescriptionOffsets;
        public SControlOffsets NavigatorOffsets;
        public SControlOffsets StatisticsIndicatorOffsets;
        /// <summary>
        /// Both limits are nullable, so either can be left unset.
        /// </summary>
        public double? MaxContentHeight;
        public double? MaxContentWidth;
        public SOffsets()
        {
        }
    }
}
