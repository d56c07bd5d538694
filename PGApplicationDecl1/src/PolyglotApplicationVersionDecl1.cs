/*
 * Declares data contracts for a store-product request: its parameters, one product entry and a
 * result that holds the products and product lists. It also declares, for each of seven
 * version-data requests, enums of functionality, navigation-node and product-list types. Get1 to
 * Get4 repeat the same names and numbers, Get5 renumbers them and adds dictionary types, Get6 adds
 * single-dictionary entries, and Get7 extends Get6. Enums marked with EnumMember travel by name,
 * so a value keeps its meaning across sets by name but not by an int cast: Polyglot16 is 4 in
 * Get1, 2 in Get5 and 1 in the store-product set.
 */
namespace PGApplicationDecl1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    /// <summary>
    /// IsReference makes the serializer write each instance once with an id and refer back to it
    /// afterwards. An object reached twice, or through a cycle, keeps one identity after
    /// deserialization.
    /// </summary>
    [DataContract(IsReference=true)]
    public class SStoreProductsGet1StoreProductData
    {
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string Caption;
        [DataMember]
        public bool IsMain;
        [DataMember]
        public bool IsActive;
        [DataMember]
        public bool IsConsumable;
        [DataMember]
        public bool IsSubscription;
        /// <summary>
        /// Left unset, this holds None, the zero value; its numbers belong to the store-product set
        /// and do not match the version-data sets.
        /// </summary>
        [DataMember]
        public StoreProductsGet1FunctionalityTypesEnum FunctionalityType;
        /// <summary>
        /// GameTime and Sum are nullable, so a product may carry either, both or neither; a null
        /// goes out as a nil element, not as zero.
        /// </summary>
        [DataMember]
        public System.TimeSpan? GameTime;
        [DataMember]
        public double? Sum;
    }
    [DataContract(IsReference=true)]
    public class SStoreProductsGet1Result
    {
        [DataMember]
        public System.Collections.Generic.List<SStoreProductsGet1StoreProductData> StoreProducts;
        [DataMember]
        public System.Collections.Generic.List<SStoreProductsGet1StoreProductsListData> StoreProductsLists;
        /// <summary>
        /// The data-contract serializer does not run this constructor when deserializing, so these
        /// empty lists exist only for results built in code. A received result holds whatever lists
        /// the data carries, and a list missing from the data stays null.
        /// </summary>
        public SStoreProductsGet1Result()
        {
            StoreProducts = new System.Collections.Generic.List<SStoreProductsGet1StoreProductData>();
            StoreProductsLists = new System.Collections.Generic.List<SStoreProductsGet1StoreProductsListData>();
        }
    }
    [DataContract(IsReference=true)]
    public class SStoreProductsGet1Params
    {
        [DataMember]
        public System.Guid ApplicationID;
        /// <summary>
        /// An unassigned StoreType holds None and is still serialized under that name.
        /// </summary>
        [DataMember]
        public StoreProductsGet1StoreTypesEnum StoreType;
    }
    /// <summary>
    /// Each trial member sits one below its full member, for example Polyglot16_Trial 3 and
    /// Polyglot16 4, with the content-lesson pair first at 1 and 2.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet1FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ContentLessons_Trial = 1,
        [EnumMember]
        ContentLessons_All = 2,
        [EnumMember]
        Polyglot16_Trial = 3,
        [EnumMember]
        Polyglot16 = 4,
        [EnumMember]
        Polyglot32_Trial = 5,
        [EnumMember]
        Polyglot32 = 6,
        [EnumMember]
        RuGramma_Trial = 7,
        [EnumMember]
        RuGramma = 8,
        [EnumMember]
        RussianAsForeign_Trial = 9,
        [EnumMember]
        RussianAsForeign = 10,
    }
    /// <summary>
    /// ChildNavigationNodes is 3 here and in Get2 to Get4, but 1 from Get5 on, where Settings and
    /// ContentLessons each move up by one.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet1NavigationTreeNodeTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Settings = 1,
        [EnumMember]
        ContentLessons = 2,
        [EnumMember]
        ChildNavigationNodes = 3,
    }
    /// <summary>
    /// ContentLessonsMainProducts becomes ContentMainProducts from Get5 on while keeping the number
    /// 2, so a by-name mapping across that boundary has to pair the two names explicitly.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet1StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ApplicationMainProducts = 1,
        [EnumMember]
        ContentLessonsMainProducts = 2,
    }
    /// <summary>
    /// Same names and numbers as the Get1 set, so an int cast between Get1 and Get2 keeps its
    /// meaning.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet2FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ContentLessons_Trial = 1,
        [EnumMember]
        ContentLessons_All = 2,
        [EnumMember]
        Polyglot16_Trial = 3,
        [EnumMember]
        Polyglot16 = 4,
        [EnumMember]
        Polyglot32_Trial = 5,
        [EnumMember]
        Polyglot32 = 6,
        [EnumMember]
        RuGramma_Trial = 7,
        [EnumMember]
        RuGramma = 8,
        [EnumMember]
        RussianAsForeign_Trial = 9,
        [EnumMember]
        RussianAsForeign = 10,
    }
    /// <summary>
    /// Matches the Get1 node set member for member.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet2NavigationTreeNodeTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Settings = 1,
        [EnumMember]
        ContentLessons = 2,
        [EnumMember]
        ChildNavigationNodes = 3,
    }
    [DataContract]
    public enum ApplicationVersionDataGet2StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ApplicationMainProducts = 1,
        [EnumMember]
        ContentLessonsMainProducts = 2,
    }
    /// <summary>
    /// Get3 again repeats the Get1 numbering, so casts among Get1, Get2 and Get3 line up.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet3FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ContentLessons_Trial = 1,
        [EnumMember]
        ContentLessons_All = 2,
        [EnumMember]
        Polyglot16_Trial = 3,
        [EnumMember]
        Polyglot16 = 4,
        [EnumMember]
        Polyglot32_Trial = 5,
        [EnumMember]
        Polyglot32 = 6,
        [EnumMember]
        RuGramma_Trial = 7,
        [EnumMember]
        RuGramma = 8,
        [EnumMember]
        RussianAsForeign_Trial = 9,
        [EnumMember]
        RussianAsForeign = 10,
    }
    [DataContract]
    public enum ApplicationVersionDataGet3NavigationTreeNodeTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Settings = 1,
        [EnumMember]
        ContentLessons = 2,
        [EnumMember]
        ChildNavigationNodes = 3,
    }
    [DataContract]
    public enum ApplicationVersionDataGet3StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ApplicationMainProducts = 1,
        [EnumMember]
        ContentLessonsMainProducts = 2,
    }
    /// <summary>
    /// Get4 is the last set with the Get1 numbering; Get5 breaks it.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet4FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ContentLessons_Trial = 1,
        [EnumMember]
        ContentLessons_All = 2,
        [EnumMember]
        Polyglot16_Trial = 3,
        [EnumMember]
        Polyglot16 = 4,
        [EnumMember]
        Polyglot32_Trial = 5,
        [EnumMember]
        Polyglot32 = 6,
        [EnumMember]
        RuGramma_Trial = 7,
        [EnumMember]
        RuGramma = 8,
        [EnumMember]
        RussianAsForeign_Trial = 9,
        [EnumMember]
        RussianAsForeign = 10,
    }
    [DataContract]
    public enum ApplicationVersionDataGet4NavigationTreeNodeTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Settings = 1,
        [EnumMember]
        ContentLessons = 2,
        [EnumMember]
        ChildNavigationNodes = 3,
    }
    [DataContract]
    public enum ApplicationVersionDataGet4StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ApplicationMainProducts = 1,
        [EnumMember]
        ContentLessonsMainProducts = 2,
    }
    /// <summary>
    /// Get5 moves the product pairs to the front: Polyglot16_Trial goes from 3 to 1, and
    /// ContentLessons_Trial from 1 to 9. The new dictionary pair takes 11 and 12.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet5FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Polyglot16_Trial = 1,
        [EnumMember]
        Polyglot16 = 2,
        [EnumMember]
        Polyglot32_Trial = 3,
        [EnumMember]
        Polyglot32 = 4,
        [EnumMember]
        RuGramma_Trial = 5,
        [EnumMember]
        RuGramma = 6,
        [EnumMember]
        RussianAsForeign_Trial = 7,
        [EnumMember]
        RussianAsForeign = 8,
        [EnumMember]
        ContentLessons_Trial = 9,
        [EnumMember]
        ContentLessons_All = 10,
        [EnumMember]
        ContentDictionaries_Trial = 11,
        [EnumMember]
        ContentDictionaries_All = 12,
    }
    /// <summary>
    /// Adds ContentDictionaries at 4, and ChildNavigationNodes takes 1, so every node number except
    /// None differs from Get1 to Get4.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet5NavigationTreeNodeTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ChildNavigationNodes = 1,
        [EnumMember]
        Settings = 2,
        [EnumMember]
        ContentLessons = 3,
        [EnumMember]
        ContentDictionaries = 4,
    }
    /// <summary>
    /// Has the same numbers as the earlier list sets, with ContentMainProducts named in place of
    /// ContentLessonsMainProducts at 2.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet5StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ApplicationMainProducts = 1,
        [EnumMember]
        ContentMainProducts = 2,
    }
    /// <summary>
    /// Same as Get5 up to 12, plus ContentDictionary_All at 13. That is a separate name from
    /// ContentDictionaries_All at 12, and the two must not be swapped.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet6FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Polyglot16_Trial = 1,
        [EnumMember]
        Polyglot16 = 2,
        [EnumMember]
        Polyglot32_Trial = 3,
        [EnumMember]
        Polyglot32 = 4,
        [EnumMember]
        RuGramma_Trial = 5,
        [EnumMember]
        RuGramma = 6,
        [EnumMember]
        RussianAsForeign_Trial = 7,
        [EnumMember]
        RussianAsForeign = 8,
        [EnumMember]
        ContentLessons_Trial = 9,
        [EnumMember]
        ContentLessons_All = 10,
        [EnumMember]
        ContentDictionaries_Trial = 11,
        [EnumMember]
        ContentDictionaries_All = 12,
        [EnumMember]
        ContentDictionary_All = 13,
    }
    /// <summary>
    /// The Get5 node set plus ContentDictionary at 5.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet6NavigationTreeNodeTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ChildNavigationNodes = 1,
        [EnumMember]
        Settings = 2,
        [EnumMember]
        ContentLessons = 3,
        [EnumMember]
        ContentDictionaries = 4,
        [EnumMember]
        ContentDictionary = 5,
    }
    /// <summary>
    /// Identical to the Get5 list set in names and numbers.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet6StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ApplicationMainProducts = 1,
        [EnumMember]
        ContentMainProducts = 2,
    }
    /// <summary>
    /// Same names and numbers as the Get6 set up to 13; the settings logic's own names follow.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet7FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Polyglot16_Trial = 1,
        [EnumMember]
        Polyglot16 = 2,
        [EnumMember]
        Polyglot32_Trial = 3,
        [EnumMember]
        Polyglot32 = 4,
        [EnumMember]
        RuGramma_Trial = 5,
        [EnumMember]
        RuGramma = 6,
        [EnumMember]
        RussianAsForeign_Trial = 7,
        [EnumMember]
        RussianAsForeign = 8,
        [EnumMember]
        ContentLessons_Trial = 9,
        [EnumMember]
        ContentLessons_All = 10,
        [EnumMember]
        ContentDictionaries_Trial = 11,
        [EnumMember]
        ContentDictionaries_All = 12,
        [EnumMember]
        ContentDictionary_All = 13,
        // Functionality types that the settings logic names and this set lacks, numbered after
        // the last value above.
        [EnumMember]
        QuestionnaireApplicationInApp = 14,
        [EnumMember]
        InformationApplicationInApp = 15,
        [EnumMember]
        TourFullInApp = 16,
        [EnumMember]
        TourDatabaseInApp = 17,
        [EnumMember]
        TourMapInApp = 18,
        [EnumMember]
        RemoveAdsInApp = 19,
        [EnumMember]
        FullPolyglotServerFunctionalityInApp = 20,
        [EnumMember]
        InApp = 21,
        [EnumMember]
        Product = 22,
        [EnumMember]
        PurchasedProductComponentSubscription = 23,
        [EnumMember]
        CustomTemplateInApp = 24,
        [EnumMember]
        Service = 25,
        /// <summary>
        /// The added names run from 14 to 26 with no gap, and 26 is the highest functionality
        /// number in any set here.
        /// </summary>
        [EnumMember]
        PurchasedProductComponentExtend = 26,
    }
    /// <summary>
    /// Extends the Get6 node set, whose numbers 0 to 5 are kept unchanged.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet7NavigationTreeNodeTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ChildNavigationNodes = 1,
        [EnumMember]
        Settings = 2,
        [EnumMember]
        ContentLessons = 3,
        [EnumMember]
        ContentDictionaries = 4,
        /// <summary>
        /// The GroupOfFilledNodes alias after this member carries no EnumMember, so it adds no name
        /// to the data contract, and its value 1 is written as ChildNavigationNodes.
        /// </summary>
        [EnumMember]
        ContentDictionary = 5,
        // Name that the settings logic uses for this node type.
        GroupOfFilledNodes = ChildNavigationNodes,
        // Node types that the settings logic names and this set lacks.
        [EnumMember]
        FilledNode = 6,
        [EnumMember]
        PageView = 7,
        [EnumMember]
        PageViewBookmark = 8,
        /// <summary>
        /// 9 is the highest node number; a value outside 0 to 9 has no EnumMember name, and the
        /// serializer cannot write it.
        /// </summary>
        [EnumMember]
        GroupOfFilledNodesBookmark = 9,
    }
    /// <summary>
    /// Keeps the Get5 and Get6 list numbers and adds two types at 3 and 4.
    /// </summary>
    [DataContract]
    public enum ApplicationVersionDataGet7StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ApplicationMainProducts = 1,
        [EnumMember]
        ContentMainProducts = 2,
        // List types that the settings logic names and this set lacks.
        [EnumMember]
        OrderedByUsage15Products = 3,
        [EnumMember]
        OrderedByDateTimeSince15Products = 4,
    }
    /// <summary>
    /// GameTime at 2 sits between Polyglot16 at 1 and Polyglot32 at 3, and there are no trial
    /// members. No number here lines up with a version-data functionality set.
    /// </summary>
    [DataContract]
    public enum StoreProductsGet1FunctionalityTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Polyglot16 = 1,
        [EnumMember]
        GameTime = 2,
        [EnumMember]
        Polyglot32 = 3,
        [EnumMember]
        RuGramma = 4,
        [EnumMember]
        RussianAsForeign = 5,
    }
    /// <summary>
    /// Has one main-products list per product line, numbered 1 to 4 in the order Polyglot16,
    /// Polyglot32, RuGramma, RussianAsForeign.
    /// </summary>
    [DataContract]
    public enum StoreProductsGet1StoreProductsListTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Polyglot16MainProducts = 1,
        [EnumMember]
        Polyglot32MainProducts = 2,
        [EnumMember]
        RuGrammaMainProducts = 3,
        [EnumMember]
        RussianAsForeignMainProducts = 4,
    }
    /// <summary>
    /// None, the zero value, is what a params object holds when StoreType is never assigned.
    /// </summary>
    [DataContract]
    public enum StoreProductsGet1StoreTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        AppleStore = 1,
        [EnumMember]
        GoogleStore = 2,
        [EnumMember]
        WindowsStore = 3,
    }
}
