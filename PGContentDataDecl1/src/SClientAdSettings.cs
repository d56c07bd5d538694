/*
 * Holds the client's ad settings for serialization: a full-screen banner time interval, two
 * minimum task counts for that banner, and an ad-show count for the buy message.
 */
using System;
using System.Runtime.Serialization;


namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientAdSettings
    {
        [DataMember]
        public TimeSpan FullScreenBannerTimeInterval;
        [DataMember]
        public Int64 FullScreenBannerMinDictionaryTasksCount;
        [DataMember]
        public Int64 FullScreenBannerMinQuestionTasksCount;
        [DataMember]
        public Int64 BuyMessageShowAfterAdsShowCount;
    }
}
