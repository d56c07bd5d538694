/*
 * Totals the tasks, word errors and grammatical errors, together with the time spent.
 */
using System;

namespace GarviViaCommonLogicDecl1
{
    public class SStatistics
    {
        #region Fields

        public long TasksCount;

        public long WordErrorsCount;

        public long GrammaticErrorsCount;

        public TimeSpan Duration;

        #endregion
    }
}
