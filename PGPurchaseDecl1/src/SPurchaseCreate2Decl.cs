/*
 * Declares the request, reply and nested purchase-record contracts for a purchase-creation
 * exchange. SPurchaseCreate2Params is sent in, and SPurchaseCreate2Result comes back holding a
 * PurchaseCreate2Result value and an SPurchaseCreate2PurchaseData record. Both the record and the
 * request carry a non-nullable Int64 InternalCurrencyVersion next to their currency amounts. Every
 * class is a DataContract with IsReference = true, so a repeated instance in one graph is written
 * once and read back as one shared object.
 */
using System;
using System.Runtime.Serialization;
using ElvaNix;
 
//+!PP<CommonHeader>
 
//-!PP<CommonHeader>
namespace PGPurchaseDecl1
{
    //+!PP<Using>
    //-!PP<Using>
    //+!PP<Tail>
    //-!PP<Tail>
    //+!PP<CommonTypes>
    [DataContract(IsReference = true)]
    public class SPurchaseCreate2PurchaseData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        [DataMember]
        public bool IsDeleted;
        [DataMember]
        public bool IsActive;
        [DataMember]
        public System.Nullable<System.Guid> DeviceID;
        [DataMember]
        public System.Nullable<System.DateTime> PurchaseDate;
        [DataMember]
        public System.Nullable<System.DateTime> EndDate;
        [DataMember]
        public System.Nullable<System.TimeSpan> GameTime;
        [DataMember]
        public bool IsConsumed;
        /// <summary>
        /// SourceType is an enum member, so the sender and receiver must both define the value
        /// being sent.
        /// </summary>
        [DataMember]
        public PurchaseCreate2PurchaseSourceTypesEnum SourceType;
        [DataMember]
        public System.Nullable<System.Guid> PromoCodeID;
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string StorePurchaseID;
        /// <summary>
        /// Nullable Double: a null Sum is distinct from 0.0, and a non-null value is subject to
        /// floating-point rounding.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Double> Sum;
        [DataMember]
        public System.Nullable<System.DateTime> ClientLastUpdateDate;
        [DataMember]
        public System.Nullable<System.DateTime> ServerLastUpdateDate;
        [DataMember]
        public PurchaseCreate2FunctionalityTypesEnum FunctionalityType;
        [DataMember]
        public string ContentShortID;
        [DataMember]
        public System.Nullable<System.Guid> ContentItemID;
        /// <summary>
        /// Nullable, so null here is distinct from 0, unlike InternalCurrencyVersion below.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int64> InternalCurrencySum;
        /// <summary>
        /// Non-nullable Int64: if a message omits this member, DataContractSerializer leaves it at
        /// 0, so a receiver cannot tell an absent value from 0.
        /// </summary>
        [DataMember]
        public System.Int64 InternalCurrencyVersion;  
        //-!PP<Body>
    }
    //-!PP<CommonTypes>
    //+!PP<DispatchInfo>
    //-!PP<DispatchInfo>
    //+!PP<ClientDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseCreate2Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public PurchaseCreate2Result Result;   
        /// <summary>
        /// Reads as null when the reply carries nil for it, so a reader should check it before
        /// reading the record's fields.
        /// </summary>
        [DataMember]
        public SPurchaseCreate2PurchaseData PurchaseData;   
        //-!PP<Body>
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseCreate2Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public SClientRequestInfo RequestInfo;
        /// <summary>
        /// String member that may be null, while ContentItemID below is a non-nullable Guid and is
        /// always written.
        /// </summary>
        [DataMember]
        public System.String ContentShortID;
        [DataMember]
        public System.Guid ContentItemID;
        [DataMember]
        public System.Int64 InternalCurrencyPrice;
        /// <summary>
        /// Written beside InternalCurrencyPrice. Both are non-nullable Int64 members, so each one
        /// is sent even when it is 0.
        /// </summary>
        [DataMember]
        public System.Int64 InternalCurrencyVersion;    
        //-!PP<Body>
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
