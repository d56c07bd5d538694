/*
 * Records one purchase: its ID, source, functionality, store IDs, sum, dates, flags and optional
 * game time. The six members with Orders 100 to 105 are each nullable or a string. Data that lacks
 * them therefore reads back with null in those members.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserPurchase
    {
        [DataMember(Order = 100)]
        public DateTime? EndDate;

        [DataMember(Order = 101)]
        public string ShortContentID;

        [DataMember(Order = 102)]
        public Guid? ContentItemID;

        [DataMember(Order = 103)]
        public Int64? InternalCurrencySum;

        [DataMember(Order = 104)]
        public Int64? InternalCurrencyVersion;

        [DataMember(Order = 105)]
        public Guid? DeviceID;

        [DataMember]
        public Guid ID;

        [DataMember]
        public Boolean IsActive;

        [DataMember]
        public DateTime? PurchaseDate;

        [DataMember]
        public TimeSpan? GameTime;

        [DataMember]
        public Boolean IsConsumed;

        [DataMember]
        public PurchaseSourceTypesEnum SourceType;

        [DataMember]
        public Guid? PromoCodeID;

        [DataMember]
        public string StoreProductID;

        [DataMember]
        public string StorePurchaseID;

        [DataMember]
        public Double? Sum;

        [DataMember]
        public DateTime? ClientLastUpdateDate;

        [DataMember]
        public Boolean SendToServer;

        [DataMember]
        public DateTime? ServerLastUpdateDate;

        /// <summary>
        /// The aliases of PurchaseFunctionalityTypesEnum equal base numbers, so setting Exam stores
        /// the same value as ContentLessons_All.
        /// </summary>
        [DataMember]
        public PurchaseFunctionalityTypesEnum FunctionalityType;

    }
}
