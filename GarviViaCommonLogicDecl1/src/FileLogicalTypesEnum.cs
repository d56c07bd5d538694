/*
 * Names the logical kinds of file and gives some of them second names, which SFileInfo uses to
 * pick IDs and payload. No main member sets a number, so each takes its position from None upward
 * (0 to 24). The aliases below reuse those numbers, so two aliases of one kind compare equal.
 */
namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Logical file kinds; SFileInfo uses them to decide which IDs and which payload apply.
    /// </summary>
    public enum FileLogicalTypesEnum
    {
        /// <summary>
        /// None is 0, the value a default-initialized field of this type holds.
        /// </summary>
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

        /// <summary>
        /// Numbers run on by one: LessonsContentLesson is 10 and LessonsContentTranslations is 11.
        /// Inserting a member above shifts every later value.
        /// </summary>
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

        /// <summary>
        /// DictionaryContentDictionary is 22. The Dictionary roaming kinds that follow are 23 and
        /// 24.
        /// </summary>
        DictionaryContentDictionary,

        /// <summary>
        /// The Dictionary variants repeat the Lessons roaming kinds for dictionary-only content.
        /// </summary>
        DictionaryRoamingUserDictionaryLearnRound,

        /// <summary>
        /// At 24 this is the last declared number. No Dictionary counterpart is declared for
        /// LessonsRoamingUserDictionaryLearn (18).
        /// </summary>
        DictionaryRoamingUserDictionaryExam,

        // Names used by CFileNameLogic and CNewSettingsLogic for the same file kinds.
        LocalApplicationData = LocalSettings,
        LocalApplicationData2 = LocalSettings2,
        RoamingApplicationData = RoamingUsers,
        /// <summary>
        /// RoamingApplicationData and DeviceRoamingData both equal RoamingUsers (3), so one switch
        /// can have a case label for only one of them.
        /// </summary>
        DeviceRoamingData = RoamingUsers,
        Statistics = UserSession,
        LocalApplicationStatistics = ApplicationStatistics,
        ContentFileGroup = ContentMain,
        LessonsContentMainData = ContentMain,
        LessonsContentCommonData = LessonsContentCommon,
        LessonsContentLessonData = LessonsContentLesson,
        LessonsContentLessonTranslationsData = LessonsContentTranslations,
        LessonsContentExamData = LessonsContentExam,
        LessonsContentExamTranslationsData = LessonsContentExamTranslations,
        LessonsContentDictionaryData = LessonsContentDictionary,
        LessonTasksData = LessonsRoamingUserLessonTasks,
        RoamingLessonTasksData = LessonsRoamingUserLessonTasks,
        LessonDictionariesData = LessonsRoamingUserLessonDictionaries,
        RoamingLessonDictionariesData = LessonsRoamingUserLessonDictionaries,
        ExamData = LessonsRoamingUserExams,
        RoamingLessonsContentExamData = LessonsRoamingUserExams,
        DictionaryLearnData = LessonsRoamingUserDictionaryLearn,
        /// <summary>
        /// Each pair here, one name with the Roaming prefix and one without, shares one value, such
        /// as 18 for this pair.
        /// </summary>
        RoamingDictionaryContentDictionaryLearnData = LessonsRoamingUserDictionaryLearn,
        DictionaryLearnRoundData = LessonsRoamingUserDictionaryLearnRound,
        RoamingLessonsContentDictionaryLearnRoundData = LessonsRoamingUserDictionaryLearnRound,
        DictionaryExamData = LessonsRoamingUserDictionaryExam,
        RoamingLessonsContentDictionaryExamData = LessonsRoamingUserDictionaryExam,
        DictionaryContentCommonData = DictionaryContentCommon,
        DictionaryContentDictionaryData = DictionaryContentDictionary,
        DictionaryContentDictionaryLearnRoundData = DictionaryRoamingUserDictionaryLearnRound,
        RoamingDictionaryContentDictionaryLearnRoundData = DictionaryRoamingUserDictionaryLearnRound,
        DictionaryContentDictionaryExamData = DictionaryRoamingUserDictionaryExam,
        RoamingDictionaryContentDictionaryExamData = DictionaryRoamingUserDictionaryExam
    }
}
