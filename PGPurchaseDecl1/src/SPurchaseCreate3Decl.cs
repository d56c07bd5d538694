/*
 * Declares the request, reply and nested purchase-record contracts for a purchase-creation
 * exchange. SPurchaseCreate3Params is sent with a content reference, a price, an
 * InternalCurrencyVersion and a FunctionalityType. SPurchaseCreate3Result returns a
 * PurchaseCreate3Result value, an SPurchaseCreate3PurchaseData record and an Int64
 * NotEnoughInternalCurrency. The record has no SourceType member. Each class is a DataContract
 * with IsReference = true, so one instance referenced twice in a graph is written once.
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
    public class SPurchaseCreate3PurchaseData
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
        /// <summary>
        /// Non-nullable bool: it is always written and reads as false when the sender left it
        /// unset.
        /// </summary>
        [DataMember]
        public bool IsConsumed;
        [DataMember]
        public System.Nullable<System.Guid> PromoCodeID;
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string StorePurchaseID;
        [DataMember]
        public System.Nullable<System.Double> Sum;
        [DataMember]
        public System.Nullable<System.DateTime> ClientLastUpdateDate;
        [DataMember]
        public System.Nullable<System.DateTime> ServerLastUpdateDate;
        /// <summary>
        /// Shares PurchaseCreate3FunctionalityTypesEnum with
        /// SPurchaseCreate3Params.FunctionalityType, so a value can move between the request and
        /// the returned record without any conversion.
        /// </summary>
        [DataMember]
        public PurchaseCreate3FunctionalityTypesEnum FunctionalityType;
        [DataMember]
        public string ContentShortID;
        [DataMember]
        public System.Nullable<System.Guid> ContentItemID;
        [DataMember]
        public System.Nullable<System.Int64> InternalCurrencySum;
        /// <summary>
        /// Non-nullable Int64, so it is written in every record and reads as 0 if the sender
        /// omitted it, unlike the nullable InternalCurrencySum above.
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
    public class SPurchaseCreate3Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public PurchaseCreate3Result Result;   
        [DataMember]
        public SPurchaseCreate3PurchaseData PurchaseData;   
        /// <summary>
        /// Non-nullable Int64 written in every reply, so it reads 0 whenever the sender did not set
        /// it.
        /// </summary>
        [DataMember]
        public System.Int64 NotEnoughInternalCurrency;  
        //-!PP<Body>
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseCreate3Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public SClientRequestInfo RequestInfo;
        [DataMember]
        public System.String ContentShortID;
        [DataMember]
        public System.Guid ContentItemID;
        /// <summary>
        /// Price and InternalCurrencyVersion are both non-nullable Int64 members, so each is sent
        /// even when it is 0.
        /// </summary>
        [DataMember]
        public System.Int64 InternalCurrencyPrice;
        [DataMember]
        public System.Int64 InternalCurrencyVersion;
        /// <summary>
        /// Enum member: the sender and receiver must both define the value being sent.
        /// </summary>
        [DataMember]
        public PurchaseCreate3FunctionalityTypesEnum FunctionalityType;    
        //-!PP<Body>
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
