/*
 * Rewarded-video settings hold minimum and maximum error and question counts as Int32, plus a list
 * of rules. Each rule pairs a MinCount and a nullable MaxCount with a currency reward.
 * SRewardVideoRule has the same shape as SLessonAnswerRewardRule but is a separate type, so a
 * change to one does not reach the other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SRewardVideoRules
    {
        [DataMember]
        public Int32 MinErrorsForRewardedVideo;
        [DataMember]
        public Int32 MaxErrorsForRewardedVideo;
        [DataMember]
        public Int32 MinQuestionsForRewardedVideo;
        [DataMember]
        public Int32 MaxQuestionsForRewardedVideo;
        [DataMember]
        public List<SRewardVideoRule> Rules;


        /// <summary>
        /// Starts Rules empty, so new settings hold no rules.
        /// </summary>
        public SRewardVideoRules()
        {
            Rules = new List<SRewardVideoRule>();
        }
    }

    [DataContract(IsReference = true)]
    public class SRewardVideoRule
    {
        [DataMember]
        public Int64 MinCount;
        [DataMember]
        public Nullable<Int64> MaxCount;
        [DataMember]
        public Int64 InternalCurrencyReward;
    }
}
