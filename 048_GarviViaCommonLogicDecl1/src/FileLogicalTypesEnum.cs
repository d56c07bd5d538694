namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Logical file kinds; SFileInfo uses them to decide which IDs and which payload apply.
    /// </summary>
    public enum FileLogicalTypesEnum
    {
        None,

        LocalSettings,

        LocalSettings2,

        RoamingUsers,

        UserRoamingData,

        UserSession,

        ApplicationStatistics,

        ApplicationVersion,

        ContentMain,

        LessonsContentCommon,

        LessonsContentLesson,

        LessonsContentTranslations,

        LessonsContentExam,

        LessonsContentExamTranslations,

        LessonsContentDictionary,

        LessonsRoamingUserLessonTasks,

        LessonsRoamingUserLessonDictionaries,

        LessonsRoamingUserExams,

        LessonsRoamingUserDictionaryLearn,

        LessonsRoamingUserDictionaryLearnRound,

        LessonsRoamingUserDictionaryExam,

        DictionaryContentCommon,

        DictionaryContentDictionary,

        /// <summary>
        /// The Dictionary variants repeat the Lessons roaming kinds for dictionary-only content.
        /// </summary>
        DictionaryRoamingUserDictionaryLearnRound,

        DictionaryRoamingUserDictionaryExam
    }
}
