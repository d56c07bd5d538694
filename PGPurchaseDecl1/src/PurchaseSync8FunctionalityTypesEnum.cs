/*
 * Holds every functionality name and number of PurchaseSync7FunctionalityTypesEnum, 0 to 12, then
 * continues through 31. Each member carries EnumMember, so DataContractSerializer writes it by
 * name; a cast int outside 0 to 31 has no name and fails serialization.
 */
using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    [DataContractAttribute]
    public enum PurchaseSync8FunctionalityTypesEnum: int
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
        [EnumMemberAttribute]ContentLessons_lesson= 12,
        /// <summary>
        /// Values 13 to 15 follow the suffix order of 10 to 12: _trial, _all, then _dictionary in
        /// the place of _lesson.
        /// </summary>
        [EnumMemberAttribute]ContentDictionaries_trial= 13,
        [EnumMemberAttribute]ContentDictionaries_all= 14,
        /// <summary>
        /// ContentDictionaries_all at 14 and ContentDictionary_all at 31 differ only as plural and
        /// singular; they serialize under different names, so picking the other one changes both
        /// number and name.
        /// </summary>
        [EnumMemberAttribute]ContentDictionaries_dictionary= 15,
        // Functionality types that the settings logic names and this list lacks, numbered after
        // the last value above.
        [EnumMemberAttribute]InApp= 16,
        [EnumMemberAttribute]Product= 17,
        [EnumMemberAttribute]Service= 18,
        [EnumMemberAttribute]FeatureInApp= 19,
        [EnumMemberAttribute]QuestionnaireApplicationInApp= 20,
        [EnumMemberAttribute]InformationApplicationInApp= 21,
        [EnumMemberAttribute]CustomTemplateInApp= 22,
        [EnumMemberAttribute]FullPolyglotServerFunctionalityInApp= 23,
        [EnumMemberAttribute]RemoveAdsInApp= 24,
        [EnumMemberAttribute]PurchasedProductComponentSubscription= 25,
        [EnumMemberAttribute]PurchasedProductComponentExtend= 26,
        /// <summary>
        /// The four Tour members run in sequence from 27 to 30.
        /// </summary>
        [EnumMemberAttribute]TourMapInApp= 27,
        [EnumMemberAttribute]TourDatabaseInApp= 28,
        [EnumMemberAttribute]TourResultsInApp= 29,
        [EnumMemberAttribute]TourFullInApp= 30,
        // A dictionary course bought whole (the store product's ContentDictionary_All).
        [EnumMemberAttribute]ContentDictionary_all= 31
    }
}
