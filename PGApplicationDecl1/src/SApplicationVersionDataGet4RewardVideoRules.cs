using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Limits for offering the reward video plus the bands that set the payout.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet4RewardVideoRules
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
        public List<SApplicationVersionDataGet4RewardVideoRule> Rules;

        public SApplicationVersionDataGet4RewardVideoRules()
        {
            // Deserialized objects skip this constructor, so Rules may be null.
            Rules = new List<SApplicationVersionDataGet4RewardVideoRule>();
        }
    }
}
