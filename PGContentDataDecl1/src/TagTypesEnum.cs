/*
 * Names the kinds of tag attached to task elements, as a serializable enum. The members from
 * GrammaticConstructionType through ThirdClauseMainAdjectiveTaskElementID have no written value,
 * so each takes the previous value plus one, giving 8 through 20; the later explicit members
 * therefore start at 21. The many aliases only give extra names to these same numbers, so tags
 * that look distinct, such as Image and Tense1, are one value.
 */
namespace PGContentDataDecl1
{
    /// <summary>
    /// Тип тега элемента задания
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum TagTypesEnum
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tense = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskType = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MainVerbTaskElementID = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskGroupNumber = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskNumberInGroup = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MainAdjectiveTaskElementID = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LessonID = 7,

        /// <summary>
        /// The implicit run starts here: 7 + 1 = 8, then FirstClauseTense is 9, SecondClauseTense
        /// 10, and so on up to 20. A member inserted in this run shifts every later implicit number
        /// by one, and ThirdClauseMainAdjectiveTaskElementID would then reach 21, the value of
        /// InfinitiveVerbType.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GrammaticConstructionType,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirstClauseTense,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecondClauseTense,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThirdClauseTense,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirstClauseType,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecondClauseType,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThirdClauseType,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirstClauseMainVerbTaskElementID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecondClauseMainVerbTaskElementID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThirdClauseMainVerbTaskElementID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirstClauseMainAdjectiveTaskElementID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecondClauseMainAdjectiveTaskElementID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThirdClauseMainAdjectiveTaskElementID,

        // Names that the pages and the hint logic use for these tags.
        Time = Tense,
        Task = TaskType,
        GrammaticConstruction = GrammaticConstructionType,
        SelectedTaskElementID = MainVerbTaskElementID,
        /// <summary>
        /// ExamLectionID and ExamCode both equal LessonID (7), so code cannot tell these three tags
        /// apart by value.
        /// </summary>
        ExamLectionID = LessonID,
        ExamCode = LessonID,
        TaskClauseTense = FirstClauseTense,
        TaskClauseTense2 = SecondClauseTense,
        TaskClauseTense3 = ThirdClauseTense,
        TaskClauseType = FirstClauseType,
        TaskClauseType2 = SecondClauseType,
        TaskClauseType3 = ThirdClauseType,
        Tense1 = FirstClauseTense,
        Tense2 = SecondClauseTense,
        Tense3 = ThirdClauseTense,
        /// <summary>
        /// Image, TaskClauseTense and Tense1 all equal FirstClauseTense (9); likewise NextImage is
        /// 10 and Combination is 11. A switch on this enum can therefore have only one case label
        /// for each of these values.
        /// </summary>
        Image = FirstClauseTense,
        NextImage = SecondClauseTense,
        Combination = ThirdClauseTense,
        // Names of the adjectives and simple tenses hint logics (039): the example's adjective or
        // verb element, and the tense tag ("<...> <tense>").
        AdjectiveExampleTaskElementID = MainAdjectiveTaskElementID,
        ExampleTaskElementID = MainVerbTaskElementID,
        LessonFacts = Tense,

        // Tags of their own, numbered after the last value above (20).
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfinitiveVerbType = 21,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsEqual = 22,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Remarks = 23,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArticleValue = 24,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        WordGender = 25,
    }
}
