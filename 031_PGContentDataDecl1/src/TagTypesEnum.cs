namespace PGContentDataDecl1
{
    /// <summary>
    /// Тип тега элемента задания
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum TagTypesEnum
    {
        /// <summary>
        /// Tags name the properties of a task element that SLesson.SimilarTaskTags can compare.
        /// </summary>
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
        /// From here on values are implicit, counting up from LessonID = 7:
        /// GrammaticConstructionType is 8, FirstClauseTense 9, and
        /// ThirdClauseMainAdjectiveTaskElementID 20. Inserting a member anywhere here shifts every
        /// later value and breaks stored data, so add new members only at the end.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GrammaticConstructionType,

        /// <summary>
        /// The clause tags come in First, Second and Third groups, so a construction can be
        /// described by at most three clauses.
        /// </summary>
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
    }
}
