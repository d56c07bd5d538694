using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// One version-3 reward band: a count range and the currency paid for it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet3RewardVideoRule
    {
        /// <summary>
        /// Минимальное количество ошибок
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long MinCount;

        /// <summary>
        /// Максимальное количество ошибок
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long? MaxCount;

        /// <summary>
        /// Сумма начислений внутренней валюты
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long InternalCurrencyReward;
    }
}
