/*
 * Exam page sizes: description height and offsets, statistics indicator and navigator offsets.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SExamPageSkinSizes : SPageSkinSizes
    {
        public double DescriptionHeight;
        public SControlOffsets DescriptionOffsets;

        public SControlOffsets StatisticsIndicatorOffsets;
        public SControlOffsets NavigatorOffsets;
    }
}
