namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// The kinds of statistics report.
    /// </summary>
    public enum StatisticsTypesEnum
    {
        None,

        LessonByRounds,

        ExamByRounds,

        LessonsByExam
    }
}
