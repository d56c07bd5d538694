/*
 * Reward table for lesson answers. Each rule pairs a MinCount and a nullable MaxCount with a
 * currency reward. The group keeps its rules in list order, and this code neither sorts them nor
 * checks them for overlap.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SLessonAnswerRewardRule
    {
        [DataMember]
        public Int64 MinCount;
        [DataMember]
        public Nullable<Int64> MaxCount;
        [DataMember]
        public Int64 InternalCurrencyReward;
    }

    [DataContract(IsReference = true)]
    public class SLessonAnswerRewardRules
    {
        [DataMember]
        public List<SLessonAnswerRewardRule> AnswerRules;


        public SLessonAnswerRewardRules()
        {
            AnswerRules = new List<SLessonAnswerRewardRule>();
        }
    }
}
