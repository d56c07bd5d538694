/*
 * Names the grammatical construction kinds as a serializable enum. The values are 0 for none and 1
 * to 4 for the four constructions, and the aliases below reuse those values without adding
 * members.
 */
namespace PGContentDataDecl1
{
    /// <summary>
    /// Тип грамматической конструкции
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum GrammaticConstructionTypesEnum
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SimpleTense = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContiniousTense = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PerfectTense = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PerfectContiniousTense = 4,

        // Names that the question skins use for these constructions.
        Simple = SimpleTense,
        /// <summary>
        /// Each alias equals its target, so Continious == ContiniousTense is true. Only the marked
        /// member belongs to the data contract, and ToString on such a value may return either
        /// name.
        /// </summary>
        Continious = ContiniousTense,
        Perfect = PerfectTense,
        PerfectContinious = PerfectContiniousTense,
    }
}
