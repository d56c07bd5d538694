/*
 * Holds one purchase as a plain, mutable set of public fields. Identifiers are typed as SLink, and
 * the other fields are value types or strings. Unlike the contract classes here, it carries no
 * DataContract or DataMember attributes.
 */
using System;
using CALTARIOClientLibraryDecl1;
using GarviViaMetadataDecl2;
 
namespace PGPurchaseDecl1
{
    public class SPurchaseData
    {
        public SLink ID;
        public SLink ApplicationID;
        public Boolean IsActive;
        public SLink StoreProductID;
        public String StorePurchaseID;
        public DateTime? StorePurchaseIDLastCheckDate;
        public DateTime? StorePurchaseIDConfirmDate;
        public DateTime? PurchaseDate;
        public DateTime? EndDate;
        public DateTime? ClientLastUpdateDate;
        /// <summary>
        /// Non-nullable DateTime, while ClientLastUpdateDate above is nullable.
        /// </summary>
        public DateTime ServerLastUpdateDate;
        public TimeSpan? GameTime;
        public PGPurchaseSourceTypesEnum SourceType;
        public PGApplicationFunctionalityTypesEnum FunctionalityType;
        public SLink ContentID;
        public Double? Sum;
        public SLink PromoCodeID;
        public SLink UserID;
        public SLink DeviceID;
        /// <summary>
        /// Boolean? here, while the contract types use a plain bool, so copying into them must
        /// choose a value for null.
        /// </summary>
        public Boolean? IsConsumed;
        public Guid? ContentItemID;
        public Int64? InternalCurrencySum;
        public Int64? InternalCurrencyVersion;
    }
}
