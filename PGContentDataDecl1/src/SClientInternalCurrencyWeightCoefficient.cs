/*
 * Holds, for one InternalCurrencyVersion value, a double weight coefficient for answers and
 * another for reward videos; SClientApplicationVersionData keeps these in a list.
 */
using System;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientInternalCurrencyWeightCoefficient
    {
        [DataMember]
        public Int64 InternalCurrencyVersion;
        [DataMember]
        public Double AnswerInternalCurrencyWeightCoefficient;
        [DataMember]
        public Double RewardVideoInternalCurrencyWeightCoefficient;
    }
}
