/*
 * Declares two serializable enums for store products: one for the functionality a product unlocks
 * and one for the kinds of product lists. Every number is fixed by the code, and the numbers run
 * without gaps from 0 to 26 and from 0 to 4, so a cast integer keeps its meaning while existing
 * numbers stay unchanged.
 */
namespace PGContentDataDecl1
{
    [System.Runtime.Serialization.DataContractAttribute]
    public enum StoreProductFunctionalityTypesEnum
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        /// <summary>
        /// Up to 12, the functions come in pairs: a trial, then the full value right after it (1
        /// and 2, 3 and 4, on to 11 and 12). ContentDictionary_All at 13 has no trial.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentLessons_Trial = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentLessons_All = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Polyglot16_Trial = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Polyglot16 = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Polyglot32_Trial = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Polyglot32 = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RuGramma_Trial = 7,

        /// <summary>
        /// This value is derived from the trial, so RuGramma is 7 + 1 = 8, and it moves with the
        /// trial if that number changes. For example, if RuGramma_Trial became 8, RuGramma would
        /// become 9, the value of RussianAsForeign_Trial.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RuGramma = RuGramma_Trial + 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RussianAsForeign_Trial = 9,

        /// <summary>
        /// Derived the same way: 9 + 1 = 10.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RussianAsForeign = RussianAsForeign_Trial + 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentDictionaries_Trial = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentDictionaries_All = 12,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentDictionary_All = 13,

        // Functionality types that the settings logic names and this enum lacks, numbered
        // after the last value above.
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuestionnaireApplicationInApp = 14,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformationApplicationInApp = 15,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TourFullInApp = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TourDatabaseInApp = 17,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TourMapInApp = 18,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveAdsInApp = 19,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullPolyglotServerFunctionalityInApp = 20,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InApp = 21,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Product = 22,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PurchasedProductComponentSubscription = 23,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CustomTemplateInApp = 24,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Service = 25,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PurchasedProductComponentExtend = 26,
    }

    /// <summary>
    /// Kinds of product lists; 0 means none.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum StoreProductsListTypesEnum
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApplicationMainProducts = 1,

        /// <summary>
        /// This value can also be reached by the alias Content, which is also 2. Both names give
        /// the same value, and only this one is part of the data contract.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentMainProducts = 2,

        // Name that the startup page uses for the content list.
        Content = ContentMainProducts,

        // List types that the settings logic names and this enum lacks.
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OrderedByUsage15Products = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        OrderedByDateTimeSince15Products = 4,
    }
}
