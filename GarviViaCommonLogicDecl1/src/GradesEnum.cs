/*
 * Defines a fifteen-step grade scale, None followed by One through FivePlus, each step serialized
 * by name through EnumMember. Values rise with the grade, from One at 1 to FivePlus at 14, so
 * ordering comparisons between members follow the scale. For example, Four is 10 and FourPlus is
 * 11.
 */
using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    [DataContract]
    public enum GradesEnum
    {
        [EnumMember]
        None,

        [EnumMember]
        One,

        [EnumMember]
        OnePlus,

        [EnumMember]
        TwoMinus,

        [EnumMember]
        Two,

        [EnumMember]
        TwoPlus,

        [EnumMember]
        ThreeMinus,

        [EnumMember]
        Three,

        [EnumMember]
        ThreePlus,

        [EnumMember]
        FourMinus,

        [EnumMember]
        Four,

        [EnumMember]
        FourPlus,

        [EnumMember]
        FiveMinus,

        [EnumMember]
        Five,

        [EnumMember]
        FivePlus,

        // Names the parts use for the members above; no EnumMember, so serialized values keep their names.
        Awful = One,
        AwfulMinus = OnePlus,
        BadPlus = TwoMinus,
        Bad = Two,
        BadMinus = TwoPlus,
        NormalPlus = ThreeMinus,
        Normal = Three,
        NormalMinus = ThreePlus,
        GoodPlus = FourMinus,
        Good = Four,
        GoodMinus = FourPlus,
        ExcellentPlus = FiveMinus,
        Excellent = Five,
        ExcellentMinus = FivePlus,
    }
}
