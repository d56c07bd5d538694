namespace PGContentDataDecl1
{
    /// <summary>
    /// Тип алгоритма формирования информации по заданию
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum TaskElementAlgorithmTypesEnum
    {

        /// <summary>
        /// None is the unset default; Empty is a separate explicit choice with value 3.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 1,

        /// <summary>
        /// Limits the built information to the element's choice lists.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnlyTaskElementChoiceLists = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Empty = 3,

        // Names that the question page and the common logic use for these algorithms.
        ChoiceCorrectWord = Default,
        ChoiceEtalonWord = OnlyTaskElementChoiceLists,
        DoNotAnswer = Empty,
        Any = Empty,
        GetFixed = Empty,
    }
}
