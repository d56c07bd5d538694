/*
 * Numbers each functionality type as an int for the data contract; an int cast to this type that
 * matches no member, such as 12, fails when serialized, since only marked members have names.
 */
using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    [DataContractAttribute]
    public enum PurchaseSync5FunctionalityTypesEnum: int
    {
        [EnumMemberAttribute]None= 0,
        [EnumMemberAttribute]GameTime= 1,
        [EnumMemberAttribute]Polyglot16= 2,
        [EnumMemberAttribute]Polyglot16_trial= 3,
        [EnumMemberAttribute]Polyglot32= 4,
        [EnumMemberAttribute]Polyglot32_trial= 5,
        [EnumMemberAttribute]RuGramma= 6,
        [EnumMemberAttribute]RuGramma_trial= 7,
        [EnumMemberAttribute]RussianAsForeign= 8,
        [EnumMemberAttribute]RussianAsForeign_trial= 9,
        [EnumMemberAttribute]ContentLessons_trial= 10,
        [EnumMemberAttribute]ContentLessons_all= 11
    }
}
