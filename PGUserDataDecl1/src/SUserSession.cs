using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// A study session. It is keyed by its ID inside SUserRoamingData.Sessions.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SUserSession
    {
        [DataMember(Order = 100)]
        public DateTime? SendToServerDate;

        /// <summary>
        /// These collections are appended with Order 100 and up, so existing unordered members keep
        /// their positions.
        /// </summary>
        [DataMember(Order = 101)]
        public List<SUserSessionRewardVideo> RewardVideos;

        /// <summary>
        /// The key is SGuid rather than Guid. The same swap appears in the other ...Protobuf maps.
        /// </summary>
        [DataMember(Order = 102)]
        public Dictionary<SGuid, Int64> ContentItemsReward;

        [DataMember(Order = 103)]
        public Int64? InternalCurrencyVersion;

        [DataMember(Order = 104)]
        public List<SUserSessionAnswersReward> AnswersReward;

        [DataMember]
        public Guid ID;

        [DataMember]
        public DateTime BeginDate;

        [DataMember]
        public DateTime LastUpdateDate;

        /// <summary>
        /// This member and the next are separate TimeSpans. Their relation is not enforced here.
        /// </summary>
        [DataMember]
        public TimeSpan ActivityDuration;

        [DataMember]
        public TimeSpan AccountedActivityDuration;

        /// <summary>
        /// A deserialized instance skips this constructor. Check the lists and the dictionary for
        /// null before use. ContentItemsReward, the older form of AnswersReward, stays null in a new
        /// session: its reader takes any dictionary as older rewards.
        /// </summary>
        public SUserSession()
        {
            RewardVideos = new List<SUserSessionRewardVideo>();
            AnswersReward = new List<SUserSessionAnswersReward>();
        }
    }
}
