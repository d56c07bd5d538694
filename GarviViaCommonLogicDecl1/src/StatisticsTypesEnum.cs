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

        LessonsByExam,

        // Names used by the lesson and exam pages.
        LESSON = LessonByRounds,
        Exam = ExamByRounds,

        // The exam over its last rounds; the statistics page does not build it yet.
        ExamByLastRounds = 4
    }
}
