/*
 * Declares the data contracts for four versions of a special-offer request, plus a static class of
 * names and offer ids. Each version, Get1 to Get4, has its own Params class holding the client
 * request info, a Result holding a list of offers, an offer class with its own list of
 * store-product pairs, a store-product class and an offer-type enum. Each version adds to the one
 * before it: Get2 adds InternalCurrencyVersion, Get3 adds an ID, makes the dates required and
 * takes SClientRequestInfo2, and Get4 adds purchase-page texts and six more offer types.
 * CSpecialOfferConst holds an assembly name, one class name per version and fixed offer ids.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using ElvaNix;

namespace PGSpecialOfferDecl1
{
    #region SSpecialOffersGet1

    /// <summary>
    /// IsReference = true makes the DataContractSerializer write each object once with an id and
    /// refer back to that id on repeats. This keeps shared or cyclic references intact but changes
    /// the XML shape, so both ends need the same setting.
    /// </summary>
    [DataContract( IsReference = true )]
    public class SSpecialOffersGet1SpecialOffer
    {
        /// <summary>
        /// Members carry no Order or Name, so the serializer writes them in alphabetical order
        /// under their field names. Reordering these fields leaves the wire format unchanged, while
        /// renaming one breaks peers built against the old name.
        /// </summary>
        [DataMember]
        public bool IsActive;
        /// <summary>
        /// BeginDate and EndDate are nullable in Get1 and Get2, so an offer may come without either
        /// bound; Get3 and later make them plain values.
        /// </summary>
        [DataMember]
        public DateTime? BeginDate;
        [DataMember]
        public DateTime? EndDate;
        /// <summary>
        /// Type and Percent are plain values, unlike most fields below, so an offer that sets
        /// neither reads as None and 0.
        /// </summary>
        [DataMember]
        public SpecialOffersGet1SpecialOfferTypesEnum Type;
        [DataMember]
        public String Caption;
        [DataMember]
        public String Description;
        [DataMember]
        public double Percent;
        /// <summary>
        /// Each nullable field from here on can be null independently of the others; nothing in
        /// this class ties one of them to the offer Type.
        /// </summary>
        [DataMember]
        public TimeSpan? AfterInstallStartTime;
        [DataMember]
        public TimeSpan? AfterInstallDuration;
        [DataMember]
        public Int64? OpenLessons;
        [DataMember]
        public Int64? InternalCurrency;
        [DataMember]
        public Int64? AnswersCount;
        [DataMember]
        public double? MiddleRate;
        [DataMember]
        public List<SSpecialOffersGet1StoreProduct> StoreProducts;

        /// <summary>
        /// The constructor gives a new offer an empty StoreProducts list so code can Add to it at
        /// once. The DataContractSerializer does not run constructors when it deserializes, so a
        /// received offer whose payload lacks the list keeps it null.
        /// </summary>
        public SSpecialOffersGet1SpecialOffer()
        {
            StoreProducts = new List<SSpecialOffersGet1StoreProduct>();
        }
    }

    /// <summary>
    /// Pairs an old store product id with a new one; both are plain strings and either may be null.
    /// </summary>
    [DataContract( IsReference = true )]
    public class SSpecialOffersGet1StoreProduct
    {
        [DataMember]
        public String OldStoreProductID;
        [DataMember]
        public String NewStoreProductID;
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet1Result
    {
        [DataMember]
        public List<SSpecialOffersGet1SpecialOffer> SpecialOffers;

        /// <summary>
        /// As with offers, the empty list exists only for objects built in code; a deserialized
        /// Result keeps SpecialOffers null if the member is absent.
        /// </summary>
        public SSpecialOffersGet1Result()
        {
            SpecialOffers = new List<SSpecialOffersGet1SpecialOffer>();
        }
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet1Params
    {
        /// <summary>
        /// RequestInfo is the only member of the Get1 and Get2 parameters. Get3 and Get4 change its
        /// type to SClientRequestInfo2, so the Params class has to match the request version.
        /// </summary>
        [DataMember]
        public SClientRequestInfo RequestInfo;
    }

    #endregion SSpecialOffersGet1

    #region SSpecialOffersGet2

    /// <summary>
    /// Has the same shape as the Get1 store product but is a distinct type, so its contract name
    /// differs and the two are not interchangeable on the wire.
    /// </summary>
    [DataContract( IsReference = true )]
    public class SSpecialOffersGet2StoreProduct
    {
        [DataMember]
        public String OldStoreProductID;
        [DataMember]
        public String NewStoreProductID;
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet2SpecialOffer
    {
        [DataMember]
        public bool IsActive;
        [DataMember]
        public DateTime? BeginDate;
        [DataMember]
        public DateTime? EndDate;
        [DataMember]
        public SpecialOffersGet2SpecialOfferTypesEnum Type;
        [DataMember]
        public String Caption;
        [DataMember]
        public String Description;
        [DataMember]
        public double Percent;
        [DataMember]
        public TimeSpan? AfterInstallStartTime;
        [DataMember]
        public TimeSpan? AfterInstallDuration;
        [DataMember]
        public Int64? OpenLessons;
        /// <summary>
        /// InternalCurrencyVersion is the member Get2 adds over Get1; as a plain Int64 it reads as
        /// 0 when a sender omits it.
        /// </summary>
        [DataMember]
        public Int64 InternalCurrencyVersion;
        [DataMember]
        public Int64? InternalCurrency;
        [DataMember]
        public Int64? AnswersCount;
        [DataMember]
        public double? MiddleRate;
        [DataMember]
        public List<SSpecialOffersGet2StoreProduct> StoreProducts;

        public SSpecialOffersGet2SpecialOffer()
        {
            StoreProducts = new List<SSpecialOffersGet2StoreProduct>();
        }
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet2Result
    {
        [DataMember]
        public List<SSpecialOffersGet2SpecialOffer> SpecialOffers;

        public SSpecialOffersGet2Result()
        {
            SpecialOffers = new List<SSpecialOffersGet2SpecialOffer>();
        }
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet2Params
    {
        [DataMember]
        public SClientRequestInfo RequestInfo;
    }

    #endregion SSpecialOffersGet2

    #region SSpecialOffersGet3

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet3StoreProduct
    {
        [DataMember]
        public String OldStoreProductID;
        [DataMember]
        public String NewStoreProductID;
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet3SpecialOffer
    {
        /// <summary>
        /// ID is new in Get3 and is an Int64, like the offer id constants in CSpecialOfferConst;
        /// Get1 and Get2 offers carry no id.
        /// </summary>
        [DataMember]
        public Int64 ID;
        [DataMember]
        public bool IsActive;
        /// <summary>
        /// BeginDate and EndDate are no longer nullable, so an offer without a date arrives as
        /// DateTime.MinValue rather than null. A check for a missing bound has to compare against
        /// that default.
        /// </summary>
        [DataMember]
        public DateTime BeginDate;
        [DataMember]
        public DateTime EndDate;
        [DataMember]
        public SpecialOffersGet3SpecialOfferTypesEnum Type;
        [DataMember]
        public String Caption;
        [DataMember]
        public String Description;
        [DataMember]
        public double Percent;
        [DataMember]
        public TimeSpan? AfterInstallStartTime;
        [DataMember]
        public TimeSpan? AfterInstallDuration;
        [DataMember]
        public Int64? OpenLessons;
        [DataMember]
        public Int64 InternalCurrencyVersion;
        [DataMember]
        public Int64? InternalCurrency;
        [DataMember]
        public Int64? AnswersCount;
        [DataMember]
        public double? MiddleRate;
        [DataMember]
        public List<SSpecialOffersGet3StoreProduct> StoreProducts;

        public SSpecialOffersGet3SpecialOffer()
        {
            StoreProducts = new List<SSpecialOffersGet3StoreProduct>();
        }
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet3Result
    {
        [DataMember]
        public List<SSpecialOffersGet3SpecialOffer> SpecialOffers;

        public SSpecialOffersGet3Result()
        {
            SpecialOffers = new List<SSpecialOffersGet3SpecialOffer>();
        }
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet3Params
    {
        /// <summary>
        /// Get3 is the first version to take SClientRequestInfo2 instead of SClientRequestInfo.
        /// </summary>
        [DataMember]
        public SClientRequestInfo2 RequestInfo;
    }

    #endregion SSpecialOffersGet3

    #region SSpecialOffersGet4

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet4StoreProduct
    {
        [DataMember]
        public String OldStoreProductID;
        [DataMember]
        public String NewStoreProductID;
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet4SpecialOffer
    {
        [DataMember]
        public Int64 ID;
        [DataMember]
        public bool IsActive;
        [DataMember]
        public DateTime BeginDate;
        [DataMember]
        public DateTime EndDate;
        [DataMember]
        public SpecialOffersGet4SpecialOfferTypesEnum Type;
        [DataMember]
        public String Caption;
        [DataMember]
        public String Description;
        [DataMember]
        public double Percent;
        [DataMember]
        public TimeSpan? AfterInstallStartTime;
        [DataMember]
        public TimeSpan? AfterInstallDuration;
        [DataMember]
        public Int64? OpenLessons;
        [DataMember]
        public Int64 InternalCurrencyVersion;
        [DataMember]
        public Int64? InternalCurrency;
        [DataMember]
        public Int64? AnswersCount;
        [DataMember]
        public double? MiddleRate;
        /// <summary>
        /// The four caption fields are what Get4 adds to the Get3 offer. They are plain strings
        /// with no initializer, so an offer built in code leaves them null until they are set.
        /// </summary>
        [DataMember]
        public String PurchasePageCaption;
        [DataMember]
        public String PurchasePageDescription;
        [DataMember]
        public String PurchasePageBuyButtonCaption;
        [DataMember]
        public String OtherPageBuyButtonCaption;
        [DataMember]
        public List<SSpecialOffersGet4StoreProduct> StoreProducts;

        public SSpecialOffersGet4SpecialOffer()
        {
            StoreProducts = new List<SSpecialOffersGet4StoreProduct>();
        }
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet4Result
    {
        [DataMember]
        public List<SSpecialOffersGet4SpecialOffer> SpecialOffers;

        public SSpecialOffersGet4Result()
        {
            SpecialOffers = new List<SSpecialOffersGet4SpecialOffer>();
        }
    }

    [DataContract( IsReference = true )]
    public class SSpecialOffersGet4Params
    {
        [DataMember]
        public SClientRequestInfo2 RequestInfo;
    }

    #endregion SSpecialOffersGet4

    #region CSpecialOfferConst

    /// <summary>
    /// Holds string and number constants for use outside this file; nothing in this file refers to
    /// them.
    /// </summary>
    public static class CSpecialOfferConst
    {
        /// <summary>
        /// Each class name below begins with the same text as this assembly name, so changing one
        /// without the others leaves them out of step.
        /// </summary>
        public const String SERVERLOGIC_ASSEMBLYNAME = "PGSpecialOfferManager1";

        /// <summary>
        /// There is one class name per request version, Get1 to Get4, each written in full with its
        /// namespace.
        /// </summary>
        public const String SPECIALOFFERSGET1_CLASSNAME =
                                "PGSpecialOfferManager1.CSpecialOffersGet1UniqueRequest";
        public const String SPECIALOFFERSGET2_CLASSNAME =
                                "PGSpecialOfferManager1.CSpecialOffersGet2UniqueRequest";
        public const String SPECIALOFFERSGET3_CLASSNAME =
                                "PGSpecialOfferManager1.CSpecialOffersGet3UniqueRequest";
        public const String SPECIALOFFERSGET4_CLASSNAME =
                                "PGSpecialOfferManager1.CSpecialOffersGet4UniqueRequest";

        /// <summary>
        /// Offer ids are typed Int64 to match the ID field of Get3 and Get4 offers. The two test
        /// ids, 1 and 2, and the V_1 group numbered 101 to 104 do not overlap.
        /// </summary>
        public const Int64 TEST_EN16_AFTER_INSTALL_SPECIAL_OFFER_ID = 1;
        public const Int64 TEST_EN32_SIMPLE_SPECIAL_OFFER_ID = 2;

        public const Int64 EN16_EN16_AFTER_INSTALL_SPECIAL_OFFER_ID_V_1 = 101;
        public const Int64 EN16_EN32_AFTER_INSTALL_SPECIAL_OFFER_ID_V_1 = 102;
        public const Int64 EN32_AFTER_INSTALL_SPECIAL_OFFER_ID_V_1 = 103;
        public const Int64 SI16_AFTER_INSTALL_SPECIAL_OFFER_ID_V_1 = 104;
    }
    #endregion CSpecialOfferConst

    #region SpecialOffersGet1SpecialOfferTypesEnum

    /// <summary>
    /// The four enums carry identical values up to 6 (Get4 adds more after them) but are separate
    /// types so that each contract version can change on its own. A value sent that has no EnumMember on the receiving side makes
    /// deserialization fail, so add new values only where every client reading that version knows
    /// them.
    /// </summary>
    [DataContract]
    public enum SpecialOffersGet1SpecialOfferTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Simple = 1,
        [EnumMember]
        AfterInstall = 2,
        [EnumMember]
        AfterOpenLessons = 3,
        [EnumMember]
        AfterInternalCurrency = 4,
        [EnumMember]
        AfterAnswers = 5,
        [EnumMember]
        AfterMiddleRate = 6
    }

    #endregion SpecialOffersGet1SpecialOfferTypesEnum

    #region SpecialOffersGet2SpecialOfferTypesEnum

    /// <summary>
    /// This enum is separate from the Get1 enum although the values match. A DataContract enum is
    /// written by member name, so renaming a member breaks readers, while its number matters only
    /// inside each end.
    /// </summary>
    [DataContract]
    public enum SpecialOffersGet2SpecialOfferTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Simple = 1,
        [EnumMember]
        AfterInstall = 2,
        [EnumMember]
        AfterOpenLessons = 3,
        [EnumMember]
        AfterInternalCurrency = 4,
        [EnumMember]
        AfterAnswers = 5,
        [EnumMember]
        AfterMiddleRate = 6
    }

    #endregion SpecialOffersGet2SpecialOfferTypesEnum

    #region SpecialOffersGet3SpecialOfferTypesEnum

    /// <summary>
    /// Has the same names and values as the Get2 enum; Get3 offers use this type for their Type
    /// field.
    /// </summary>
    [DataContract]
    public enum SpecialOffersGet3SpecialOfferTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Simple = 1,
        [EnumMember]
        AfterInstall = 2,
        [EnumMember]
        AfterOpenLessons = 3,
        [EnumMember]
        AfterInternalCurrency = 4,
        [EnumMember]
        AfterAnswers = 5,
        [EnumMember]
        AfterMiddleRate = 6
    }

    #endregion SpecialOffersGet3SpecialOfferTypesEnum

    #region SpecialOffersGet4SpecialOfferTypesEnum

    /// <summary>
    /// This is the only offer-type enum with values beyond AfterMiddleRate. Its first seven members
    /// keep the same names and numbers as the other three enums, so values 0 to 6 map between
    /// versions by name or by number alike.
    /// </summary>
    [DataContract]
    public enum SpecialOffersGet4SpecialOfferTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Simple = 1,
        [EnumMember]
        AfterInstall = 2,
        [EnumMember]
        AfterOpenLessons = 3,
        [EnumMember]
        AfterInternalCurrency = 4,
        [EnumMember]
        AfterAnswers = 5,
        [EnumMember]
        AfterMiddleRate = 6,
        // Offer types that the settings logic names and this enum lacks, numbered after the last
        // value above.
        [EnumMember]
        PurchaseToFunctionalitySpecialOffer = 7,
        /// <summary>
        /// Numbers continue one by one up to 12. Because names go on the wire, adding later values
        /// after ProductSpecialOffer leaves these unchanged.
        /// </summary>
        [EnumMember]
        PurchaseWithFunctionalitySpecialOffer = 8,
        [EnumMember]
        FunctionalitySpecialOffer = 9,
        [EnumMember]
        ReturnSubscriptionSpecialOffer = 10,
        [EnumMember]
        ReturnProductSpecialOffer = 11,
        [EnumMember]
        ProductSpecialOffer = 12
    }

    #endregion SpecialOffersGet4SpecialOfferTypesEnum
}
