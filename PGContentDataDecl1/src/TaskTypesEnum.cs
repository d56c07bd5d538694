namespace PGContentDataDecl1
{
    /// <summary>
    /// Тип задания урока
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum TaskTypesEnum
    {
        /// <summary>
        /// None is the unset default; the three real kinds are the sentence forms a task asks for.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Interrogative = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Affirmative = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Negative = 3,

        // Name that the question page and the common logic use.
        Question = Interrogative,
    }
}
