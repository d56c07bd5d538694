using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Which store page APlatformSpecificStore.StorePageShow opens.
    /// </summary>
    [DataContract]
    public enum StorePageModesEnum
    {
        /// <summary>
        /// Not set.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// The page to buy the application.
        /// </summary>
        [EnumMember]
        Purchase = 1,
        /// <summary>
        /// The page to download the application.
        /// </summary>
        [EnumMember]
        Download = 2,
        /// <summary>
        /// The page to review the application.
        /// </summary>
        [EnumMember]
        ApplicationReview = 3,
        /// <summary>
        /// The page of the text-to-speech software.
        /// </summary>
        [EnumMember]
        TextToSpeechSoftwareDetail = 4,
        /// <summary>
        /// The name UCLessonPage uses for ApplicationReview.
        /// </summary>
        REVIEW_APP = ApplicationReview
    }
}
