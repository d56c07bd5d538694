/*
 * Defines serializable request and result shapes for querying application version data in several
 * numbered variants (3, 5, 6, 7), for fetching a version file by Guid, for the latest-version
 * check, and for store product lists. The classes hold no logic beyond constructors that start
 * their list fields empty. A result links store products, product lists whose items point at
 * product data, content entries, and a navigation tree whose nodes nest through their own Nodes
 * list and may point at a product list. Each class uses IsReference = true, so one instance
 * reached along several paths is written once and referred to by id elsewhere.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;
using GarviViaMetadataDecl2;
using ElvaNix;
using System.Runtime.Serialization;





namespace PGApplicationDecl1
{
/// <summary>
/// Request for variant 3. With no Name on DataMember, the wire name is the field name, so this
/// class sends WithInactiveContentversions with a lower-case v while variants 5 to 7 send
/// WithInactiveContentVersions, and the two are not interchangeable on the wire.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet3Params
{

[DataMember()]
public ElvaNix.SClientRequestInfo RequestInfo;
[DataMember()]
public String ApplicationVersion;
[DataMember()]
public bool WithInactiveContentversions;
}

/// <summary>
/// Navigation tree node for variant 3; Nodes holds children of the same type, so depth is limited
/// only by the data.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet3NavigationTreeNodeData
{

[DataMember()]
public ApplicationVersionDataGet3NavigationTreeNodeTypesEnum Type;
[DataMember()]
public String Caption;
[DataMember()]
public long Position;
[DataMember()]
public String ContentShortID;
[DataMember()]
public SApplicationVersionDataGet3StoreProductsListData StoreProductsList;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet3NavigationTreeNodeData > Nodes;

/// <summary>
/// Starts Nodes empty for objects built with new; DataContractSerializer does not run constructors
/// when it deserializes, so Nodes stays null if the payload omits it.
/// </summary>
public SApplicationVersionDataGet3NavigationTreeNodeData(  )
		{
Nodes = new System.Collections.Generic.List< SApplicationVersionDataGet3NavigationTreeNodeData >();
		}
}

/// <summary>
/// Content entry for variant 3: a short id, a version number, and a size, all carried as given.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet3ContentData
{

[DataMember()]
public String ContentShortID;
[DataMember()]
public long MinContentVersion;
[DataMember()]
public long ContentSize;
}

/// <summary>
/// Places one product within a product list. ProductData is a reference, so with IsReference the
/// same product object can also sit in the result's StoreProducts and is written once.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5StoreProductsListItemData
{

[DataMember()]
public SApplicationVersionDataGet5StoreProductData ProductData;
[DataMember()]
public long Position;
}

/// <summary>
/// Named, typed product list for variant 5; Items carries Position per item, and nothing here sorts
/// them.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5StoreProductsListData
{

[DataMember()]
public String Name;
[DataMember()]
public ApplicationVersionDataGet5StoreProductsListTypesEnum Type;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5StoreProductsListItemData > Items;

/// <summary>
/// Starts Items empty when created with new; deserialization skips this constructor.
/// </summary>
public SApplicationVersionDataGet5StoreProductsListData(  )
		{
Items = new System.Collections.Generic.List< SApplicationVersionDataGet5StoreProductsListItemData >();
		}
}

/// <summary>
/// Store product for variant 5. IsConsumable and IsSubscription are separate flags, and nothing
/// here stops both being true.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5StoreProductData
{

[DataMember()]
public String StoreProductID;
[DataMember()]
public String Caption;
[DataMember()]
public String StoreProductTitle;
[DataMember()]
public String StoreProductDescription;
[DataMember()]
public bool IsConsumable;
[DataMember()]
public bool IsSubscription;
[DataMember()]
public ApplicationVersionDataGet5FunctionalityTypesEnum FunctionalityType;
[DataMember()]
public String ContentShortID;
}

/// <summary>
/// Reward video settings: two int min/max pairs plus a list of rules. Nothing here checks that each
/// Min is at or below its Max.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5RewardVideoRules
{

[DataMember()]
public int MinErrorsForRewardedVideo;
[DataMember()]
public int MaxErrorsForRewardedVideo;
[DataMember()]
public int MinQuestionsForRewardedVideo;
[DataMember()]
public int MaxQuestionsForRewardedVideo;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5RewardVideoRule > Rules;

public SApplicationVersionDataGet5RewardVideoRules(  )
		{
// Rules starts empty when built with new, so code adding rules need not create the list first.
Rules = new System.Collections.Generic.List< SApplicationVersionDataGet5RewardVideoRule >();
		}
}

/// <summary>
/// One reward rule with a count range and the reward for it.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5RewardVideoRule
{

[DataMember()]
public long MinCount;
/// <summary>
/// Unlike MinCount, MaxCount may be null, so readers must test HasValue before using it.
/// </summary>
[DataMember()]
public System.Nullable< long > MaxCount;
[DataMember()]
public long InternalCurrencyReward;
}

/// <summary>
/// Full answer for variant 5. The constructor fills the five list fields but not AdSettings or
/// RewardVideoRules, so those two stay null until assigned or deserialized.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5Result
{

[DataMember()]
public String ApplicationVersion;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5StoreProductData > StoreProducts;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5StoreProductsListData > StoreProductsLists;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5NavigationTreeNodeData > NavigationTreeFirstLevelNodes;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5ContentData > Contents;
[DataMember()]
public SApplicationVersionDataGet5AdSettings AdSettings;
/// <summary>
/// Nullable, so the result can carry no version at all; each weight coefficient entry below carries
/// a non-null version of its own.
/// </summary>
[DataMember()]
public System.Nullable< long > InternalCurrencyVersion;
[DataMember()]
public SApplicationVersionDataGet5RewardVideoRules RewardVideoRules;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5ClientInternalCurrencyWeightCoefficient > InternalCurrencyWeightCoefficients;

/// <summary>
/// Creates empty lists so a handler can add to them at once; AdSettings and RewardVideoRules must
/// be assigned separately.
/// </summary>
public SApplicationVersionDataGet5Result(  )
		{
StoreProducts = new System.Collections.Generic.List< SApplicationVersionDataGet5StoreProductData >();
StoreProductsLists = new System.Collections.Generic.List< SApplicationVersionDataGet5StoreProductsListData >();
NavigationTreeFirstLevelNodes = new System.Collections.Generic.List< SApplicationVersionDataGet5NavigationTreeNodeData >();
Contents = new System.Collections.Generic.List< SApplicationVersionDataGet5ContentData >();
InternalCurrencyWeightCoefficients = new System.Collections.Generic.List< SApplicationVersionDataGet5ClientInternalCurrencyWeightCoefficient >();
		}
}

/// <summary>
/// Request for variant 5; same shape as variant 3 apart from the flag's spelling.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5Params
{

[DataMember()]
public ElvaNix.SClientRequestInfo RequestInfo;
[DataMember()]
public String ApplicationVersion;
[DataMember()]
public bool WithInactiveContentVersions;
}

/// <summary>
/// Navigation node for variant 5, with the same fields as variant 3 but typed to variant 5 classes.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5NavigationTreeNodeData
{

[DataMember()]
public ApplicationVersionDataGet5NavigationTreeNodeTypesEnum Type;
[DataMember()]
public String Caption;
[DataMember()]
public long Position;
[DataMember()]
public String ContentShortID;
/// <summary>
/// A node may refer to a product list that also appears in the result's StoreProductsLists;
/// IsReference keeps them one object after a round trip.
/// </summary>
[DataMember()]
public SApplicationVersionDataGet5StoreProductsListData StoreProductsList;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet5NavigationTreeNodeData > Nodes;

public SApplicationVersionDataGet5NavigationTreeNodeData(  )
		{
Nodes = new System.Collections.Generic.List< SApplicationVersionDataGet5NavigationTreeNodeData >();
		}
}

/// <summary>
/// Content entry for variant 5, same fields as variant 3.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5ContentData
{

[DataMember()]
public String ContentShortID;
[DataMember()]
public long MinContentVersion;
[DataMember()]
public long ContentSize;
}

/// <summary>
/// Pairs an internal currency version with two double coefficients; nothing here enforces one entry
/// per version, so duplicates are kept as sent.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5ClientInternalCurrencyWeightCoefficient
{

[DataMember()]
public long InternalCurrencyVersion;
[DataMember()]
public double AnswerInternalCurrencyWeightCoefficient;
[DataMember()]
public double RewardVideoInternalCurrencyWeightCoefficient;
}

/// <summary>
/// Ad timing and count settings. TimeSpan and long are value types, so absent members read as zero
/// rather than null.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet5AdSettings
{

[DataMember()]
public TimeSpan FullScreenBannerTimeInterval;
[DataMember()]
public long FullScreenBannerMinDictionaryTasksCount;
[DataMember()]
public long FullScreenBannerMinQuestionTasksCount;
[DataMember()]
public long BuyMessageShowAfterAdsShowCount;
}

/// <summary>
/// Variant 6 types repeat the variant 5 field sets; only their type names and the request's
/// RequestInfo type differ.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6StoreProductsListItemData
{

[DataMember()]
public SApplicationVersionDataGet6StoreProductData ProductData;
[DataMember()]
public long Position;
}

/// <summary>
/// Product list for variant 6, same fields as variant 5.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6StoreProductsListData
{

[DataMember()]
public String Name;
[DataMember()]
public ApplicationVersionDataGet6StoreProductsListTypesEnum Type;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6StoreProductsListItemData > Items;

public SApplicationVersionDataGet6StoreProductsListData(  )
		{
Items = new System.Collections.Generic.List< SApplicationVersionDataGet6StoreProductsListItemData >();
		}
}

/// <summary>
/// Store product for variant 6, same fields as variant 5.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6StoreProductData
{

[DataMember()]
public String StoreProductID;
[DataMember()]
public String Caption;
[DataMember()]
public String StoreProductTitle;
[DataMember()]
public String StoreProductDescription;
[DataMember()]
public bool IsConsumable;
[DataMember()]
public bool IsSubscription;
[DataMember()]
public ApplicationVersionDataGet6FunctionalityTypesEnum FunctionalityType;
[DataMember()]
public String ContentShortID;
}

/// <summary>
/// Reward video settings for variant 6; same shape and same unchecked min/max pairs as variant 5.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6RewardVideoRules
{

[DataMember()]
public int MinErrorsForRewardedVideo;
[DataMember()]
public int MaxErrorsForRewardedVideo;
[DataMember()]
public int MinQuestionsForRewardedVideo;
[DataMember()]
public int MaxQuestionsForRewardedVideo;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6RewardVideoRule > Rules;

public SApplicationVersionDataGet6RewardVideoRules(  )
		{
Rules = new System.Collections.Generic.List< SApplicationVersionDataGet6RewardVideoRule >();
		}
}

[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6RewardVideoRule
{

[DataMember()]
public long MinCount;
/// <summary>
/// May be null; check HasValue before reading.
/// </summary>
[DataMember()]
public System.Nullable< long > MaxCount;
[DataMember()]
public long InternalCurrencyReward;
}

/// <summary>
/// Result for variant 6; AdSettings and RewardVideoRules are again left null by the constructor.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6Result
{

[DataMember()]
public String ApplicationVersion;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6StoreProductData > StoreProducts;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6StoreProductsListData > StoreProductsLists;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6NavigationTreeNodeData > NavigationTreeFirstLevelNodes;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6ContentData > Contents;
[DataMember()]
public SApplicationVersionDataGet6AdSettings AdSettings;
[DataMember()]
public System.Nullable< long > InternalCurrencyVersion;
[DataMember()]
public SApplicationVersionDataGet6RewardVideoRules RewardVideoRules;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6ClientInternalCurrencyWeightCoefficient > InternalCurrencyWeightCoefficients;

public SApplicationVersionDataGet6Result(  )
		{
StoreProducts = new System.Collections.Generic.List< SApplicationVersionDataGet6StoreProductData >();
StoreProductsLists = new System.Collections.Generic.List< SApplicationVersionDataGet6StoreProductsListData >();
NavigationTreeFirstLevelNodes = new System.Collections.Generic.List< SApplicationVersionDataGet6NavigationTreeNodeData >();
Contents = new System.Collections.Generic.List< SApplicationVersionDataGet6ContentData >();
InternalCurrencyWeightCoefficients = new System.Collections.Generic.List< SApplicationVersionDataGet6ClientInternalCurrencyWeightCoefficient >();
		}
}

/// <summary>
/// Request for variant 6. RequestInfo is SClientRequestInfo2 here, whereas variants 3 and 5 use
/// SClientRequestInfo.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6Params
{

[DataMember()]
public ElvaNix.SClientRequestInfo2 RequestInfo;
[DataMember()]
public String ApplicationVersion;
[DataMember()]
public bool WithInactiveContentVersions;
}

/// <summary>
/// Navigation node for variant 6, nesting through Nodes like the earlier variants.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6NavigationTreeNodeData
{

[DataMember()]
public ApplicationVersionDataGet6NavigationTreeNodeTypesEnum Type;
[DataMember()]
public String Caption;
[DataMember()]
public long Position;
[DataMember()]
public String ContentShortID;
[DataMember()]
public SApplicationVersionDataGet6StoreProductsListData StoreProductsList;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet6NavigationTreeNodeData > Nodes;

public SApplicationVersionDataGet6NavigationTreeNodeData(  )
		{
Nodes = new System.Collections.Generic.List< SApplicationVersionDataGet6NavigationTreeNodeData >();
		}
}

/// <summary>
/// Content entry for variant 6.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6ContentData
{

[DataMember()]
public String ContentShortID;
[DataMember()]
public long MinContentVersion;
[DataMember()]
public long ContentSize;
}

/// <summary>
/// Currency weight entry for variant 6, same shape as variant 5.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6ClientInternalCurrencyWeightCoefficient
{

[DataMember()]
public long InternalCurrencyVersion;
[DataMember()]
public double AnswerInternalCurrencyWeightCoefficient;
[DataMember()]
public double RewardVideoInternalCurrencyWeightCoefficient;
}

/// <summary>
/// Ad settings for variant 6, same fields as variant 5.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet6AdSettings
{

[DataMember()]
public TimeSpan FullScreenBannerTimeInterval;
[DataMember()]
public long FullScreenBannerMinDictionaryTasksCount;
[DataMember()]
public long FullScreenBannerMinQuestionTasksCount;
[DataMember()]
public long BuyMessageShowAfterAdsShowCount;
}

/// <summary>
/// Product list item for variant 7.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7StoreProductsListItemData
{

[DataMember()]
public SApplicationVersionDataGet7StoreProductData ProductData;
[DataMember()]
public long Position;
}

/// <summary>
/// Product list for variant 7; it adds four caption and description strings to the variant 6
/// fields, and these may be null if never set.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7StoreProductsListData
{

[DataMember()]
public String Name;
[DataMember()]
public ApplicationVersionDataGet7StoreProductsListTypesEnum Type;
[DataMember()]
public String PurchasePageCaption;
[DataMember()]
public String PurchasePageDescription;
[DataMember()]
public String PurchasePageBuyButtonCaption;
[DataMember()]
public String OtherPageBuyButtonCaption;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7StoreProductsListItemData > Items;

/// <summary>
/// Starts Items empty for new objects only.
/// </summary>
public SApplicationVersionDataGet7StoreProductsListData(  )
		{
Items = new System.Collections.Generic.List< SApplicationVersionDataGet7StoreProductsListItemData >();
		}
}

/// <summary>
/// Store product for variant 7; adds PricePrefix and PriceSuffix strings beside the variant 6
/// fields.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7StoreProductData
{

[DataMember()]
public String StoreProductID;
[DataMember()]
public String Caption;
[DataMember()]
public String StoreProductTitle;
[DataMember()]
public String StoreProductDescription;
[DataMember()]
public bool IsConsumable;
[DataMember()]
public bool IsSubscription;
[DataMember()]
public ApplicationVersionDataGet7FunctionalityTypesEnum FunctionalityType;
[DataMember()]
public String ContentShortID;
[DataMember()]
public String PricePrefix;
[DataMember()]
public String PriceSuffix;
}

/// <summary>
/// Reward video settings for variant 7, unchanged from variant 6.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7RewardVideoRules
{

[DataMember()]
public int MinErrorsForRewardedVideo;
[DataMember()]
public int MaxErrorsForRewardedVideo;
[DataMember()]
public int MinQuestionsForRewardedVideo;
[DataMember()]
public int MaxQuestionsForRewardedVideo;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7RewardVideoRule > Rules;

public SApplicationVersionDataGet7RewardVideoRules(  )
		{
Rules = new System.Collections.Generic.List< SApplicationVersionDataGet7RewardVideoRule >();
		}
}

/// <summary>
/// Reward rule for variant 7; MaxCount is again nullable.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7RewardVideoRule
{

[DataMember()]
public long MinCount;
[DataMember()]
public System.Nullable< long > MaxCount;
[DataMember()]
public long InternalCurrencyReward;
}

/// <summary>
/// Result for variant 7, same member set as variant 6 but typed to variant 7 classes.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7Result
{

[DataMember()]
public String ApplicationVersion;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7StoreProductData > StoreProducts;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7StoreProductsListData > StoreProductsLists;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7NavigationTreeNodeData > NavigationTreeFirstLevelNodes;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7ContentData > Contents;
[DataMember()]
public SApplicationVersionDataGet7AdSettings AdSettings;
[DataMember()]
public System.Nullable< long > InternalCurrencyVersion;
[DataMember()]
public SApplicationVersionDataGet7RewardVideoRules RewardVideoRules;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7ClientInternalCurrencyWeightCoefficient > InternalCurrencyWeightCoefficients;

/// <summary>
/// Same rule as before: five lists start empty, the two single objects start null.
/// </summary>
public SApplicationVersionDataGet7Result(  )
		{
StoreProducts = new System.Collections.Generic.List< SApplicationVersionDataGet7StoreProductData >();
StoreProductsLists = new System.Collections.Generic.List< SApplicationVersionDataGet7StoreProductsListData >();
NavigationTreeFirstLevelNodes = new System.Collections.Generic.List< SApplicationVersionDataGet7NavigationTreeNodeData >();
Contents = new System.Collections.Generic.List< SApplicationVersionDataGet7ContentData >();
InternalCurrencyWeightCoefficients = new System.Collections.Generic.List< SApplicationVersionDataGet7ClientInternalCurrencyWeightCoefficient >();
		}
}

/// <summary>
/// Request for variant 7; also takes SClientRequestInfo2.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7Params
{

[DataMember()]
public ElvaNix.SClientRequestInfo2 RequestInfo;
[DataMember()]
public String ApplicationVersion;
[DataMember()]
public bool WithInactiveContentVersions;
}

/// <summary>
/// Navigation node for variant 7.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7NavigationTreeNodeData
{

[DataMember()]
public ApplicationVersionDataGet7NavigationTreeNodeTypesEnum Type;
[DataMember()]
public String Caption;
[DataMember()]
public long Position;
[DataMember()]
public String ContentShortID;
[DataMember()]
public SApplicationVersionDataGet7StoreProductsListData StoreProductsList;
[DataMember()]
public System.Collections.Generic.List< SApplicationVersionDataGet7NavigationTreeNodeData > Nodes;

public SApplicationVersionDataGet7NavigationTreeNodeData(  )
		{
Nodes = new System.Collections.Generic.List< SApplicationVersionDataGet7NavigationTreeNodeData >();
		}
}

/// <summary>
/// Content entry for variant 7.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7ContentData
{

[DataMember()]
public String ContentShortID;
[DataMember()]
public long MinContentVersion;
[DataMember()]
public long ContentSize;
}

/// <summary>
/// Currency weight entry for variant 7.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7ClientInternalCurrencyWeightCoefficient
{

[DataMember()]
public long InternalCurrencyVersion;
[DataMember()]
public double AnswerInternalCurrencyWeightCoefficient;
[DataMember()]
public double RewardVideoInternalCurrencyWeightCoefficient;
}

/// <summary>
/// Ad settings for variant 7.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionDataGet7AdSettings
{

[DataMember()]
public TimeSpan FullScreenBannerTimeInterval;
[DataMember()]
public long FullScreenBannerMinDictionaryTasksCount;
[DataMember()]
public long FullScreenBannerMinQuestionTasksCount;
[DataMember()]
public long BuyMessageShowAfterAdsShowCount;
}

/// <summary>
/// File request keyed only by a Guid and carrying no RequestInfo; Guid is a value type, so an
/// absent member reads as Guid.Empty.
/// </summary>
[DataContract( IsReference = true )]
public class SApplicationVersionFileGet1Params
{

[DataMember()]
public System.Guid ApplicationVersionID;
}

/// <summary>
/// Latest-version answer: two version strings plus a list of further version strings. The strings
/// are not parsed or compared here.
/// </summary>
[DataContract( IsReference = true )]
public class SLastApplicationVersionGet1Result
{

[DataMember()]
public String LastVersion;
[DataMember()]
public String OldestVersion;
[DataMember()]
public System.Collections.Generic.List< String > CriticalVersions;

/// <summary>
/// CriticalVersions starts empty, so an answer built with new has no entries unless some are added.
/// </summary>
public SLastApplicationVersionGet1Result(  )
		{
CriticalVersions = new System.Collections.Generic.List< String >();
		}
}

/// <summary>
/// Latest-version request: caller info and the caller's own version string, using
/// SClientRequestInfo rather than SClientRequestInfo2.
/// </summary>
[DataContract( IsReference = true )]
public class SLastApplicationVersionGet1Params
{

[DataMember()]
public ElvaNix.SClientRequestInfo RequestInfo;
[DataMember()]
public String ApplicationVersion;
}

/// <summary>
/// Product list for the store products query; unlike the application version lists it has no Name
/// field, only Type and Items.
/// </summary>
[DataContract( IsReference = true )]
public class SStoreProductsGet1StoreProductsListData
{

[DataMember()]
public StoreProductsGet1StoreProductsListTypesEnum Type;
[DataMember()]
public System.Collections.Generic.List< SStoreProductsGet1StoreProductsListItemData > Items;

/// <summary>
/// Starts Items empty for objects built with new.
/// </summary>
public SStoreProductsGet1StoreProductsListData(  )
		{
Items = new System.Collections.Generic.List< SStoreProductsGet1StoreProductsListItemData >();
		}
}

/// <summary>
/// Item pairing a product reference with its Position; as elsewhere, ordering by Position is left
/// to the reader.
/// </summary>
[DataContract( IsReference = true )]
public class SStoreProductsGet1StoreProductsListItemData
{

[DataMember()]
public SStoreProductsGet1StoreProductData ProductData;
[DataMember()]
public long Position;
}
}
