namespace PGContentDataDecl1
{
    /// <summary>
    /// Способ проверки ответа после разбора вопроса
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum QuestionAnswerCheckTypesEnum
    {

        /// <summary>
        /// None is the default a missing value deserializes to.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        /// <summary>
        /// The two check modes differ only in when input is checked: after each input or once after
        /// the last.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckAfterEachInput = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckAfterEndInput = 2,

        // Names that the question page and the common logic use for these checks.
        OnlyComplete = CheckAfterEachInput,
        NoCheck = CheckAfterEndInput,
    }
}
