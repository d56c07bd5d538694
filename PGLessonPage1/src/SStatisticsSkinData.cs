/*
 * Wraps a user's aggregated lesson statistics for handing to a statistics skin.
 */
namespace PGLessonPage1
{
    using GarviViaCommonLogic1;
    using GarviViaCommonLogicDecl1;

    public class SStatisticsSkinData
    {
        public SRTUserLessonStatisticsAggregation AggregatedStats;
        public SStatisticsSkinData()
        {
        }
    }
}
