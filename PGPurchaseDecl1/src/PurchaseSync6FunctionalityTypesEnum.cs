/*
 * Extends the functionality list of PurchaseSync5FunctionalityTypesEnum by one member while
 * keeping values 0 to 11 unchanged, so a number cast from that type lands on the same name.
 */
using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    [DataContractAttribute]
    public enum PurchaseSync6FunctionalityTypesEnum: int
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
        [EnumMemberAttribute]ContentLessons_all= 11,
        /// <summary>
        /// Takes 12, the next free number, so no earlier value changes.
        /// </summary>
        [EnumMemberAttribute]ContentLessons_lesson= 12
    }
}
