/*
 * Defines the numbered kinds of system message, with four alias names that share values with the
 * reward video members, so an alias and its target compare equal.
 */
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Because of DataContract and EnumMember, the serializer writes members by name rather than
    /// number, so renaming a member breaks reading stored values.
    /// </summary>
    [DataContract]
    public enum SystemMessageTypesEnum
    {
        // 0
        [EnumMember]
        None,
        // 1
        [EnumMember]
        FirstAppRun,
        // 2
        [EnumMember]
        SecondAppRun,
        // 3
        [EnumMember]
        FirstContentRun,
        /// 4
        [EnumMember]
        SecondContentRun,
        // 5
        [EnumMember]
        FirstContentLessonsDictionaryRun,
        // 6
        [EnumMember]
        FirstContentLessonsLessonRun,
        // 7
        [EnumMember]
        FirstContentLessonsExamRun,
        // 8
        [EnumMember]
        FirstRewardVideoEnable,
        // 9
        [EnumMember]
        OneEvveVo,
        // 10
        [EnumMember]
        TwoEvveVo,
        // 11
        [EnumMember]
        ThreeEvveVo,
        /// 12
        [EnumMember]
        SecondRewardVideoEnable,
        /// 13
        [EnumMember]
        ThirdRewardVideoEnable,
        /// 14
        [EnumMember]
        FourthRewardVideoEnable,		

        // Names used by CPageCommonLogic for the four reward video notes.
        ADVICE_REWARDVIDEOENABLE_2 = FirstRewardVideoEnable,
        /// <summary>
        /// The aliases carry no EnumMember, so serialized data uses the target's name, for example
        /// 12 becomes SecondRewardVideoEnable.
        /// </summary>
        ADVICE_REWARDVIDEOENABLE_2_INSTEAD = SecondRewardVideoEnable,
        ADVICE_REWARDVIDEOENABLE_2_WITHOUT_MANUAL = ThirdRewardVideoEnable,
        /// <summary>
        /// Values count up implicitly from None = 0, so inserting a member earlier shifts every
        /// later number.
        /// </summary>
        ADVICE_REWARDVIDEOENABLE_2_WITHOUT_MANUAL_INSTEAD = FourthRewardVideoEnable,
    }

}
