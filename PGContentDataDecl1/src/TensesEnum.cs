namespace PGContentDataDecl1
{
    /// <summary>
    /// Временная группа (единиц)
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum TensesEnum
    {

        /// <summary>
        /// None is the unset default; FutureInThePast is a separate value, not a mix of Future and
        /// Past.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Future = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Present = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Past = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FutureInThePast = 4,

        // Names that the question skin and the hint logic use for these tenses.
        PresentInThePast = FutureInThePast,
        PresentContinuous = Future,
        PastContinuous = Past,
    }
}
