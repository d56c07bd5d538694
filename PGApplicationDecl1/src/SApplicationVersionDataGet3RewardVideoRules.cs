using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Version-3 limits for offering the reward video plus the payout bands.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet3RewardVideoRules
    {
        /// <summary>
        /// Минимальное количество ошибок, при котором начисляется видео за отказ просмотра
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MinErrorsForRewardedVideo;

        /// <summary>
        /// Максимальное количество ошибок, при котором начисляется видео за отказ просмотра
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxErrorsForRewardedVideo;

        /// <summary>
        /// Минимальное количество вопросов, при котором начисляется видео за отказ просмотра
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MinQuestionsForRewardedVideo;

        /// <summary>
        /// Максимальное количество вопросов, при котором начисляется видео за отказ просмотра
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxQuestionsForRewardedVideo;

        /// <summary>
        /// Bands are not sorted or checked for overlap here; the reader decides which one applies.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet3RewardVideoRule> Rules;

        public SApplicationVersionDataGet3RewardVideoRules()
        {
            // Deserialized objects skip this constructor, so Rules may be null.
            Rules = new List<SApplicationVersionDataGet3RewardVideoRule>();
        }
    }
}
