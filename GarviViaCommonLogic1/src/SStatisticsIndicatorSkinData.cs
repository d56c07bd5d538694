/*
 * Groups three public long counters: tasks, word errors and grammatic errors.
 */
namespace GarviViaCommonLogic1
{
    public class SStatisticsIndicatorSkinData
    {
        public long TasksCount;
        public long WordErrorsCount;
        public long GrammaticErrorsCount;
    }
}
