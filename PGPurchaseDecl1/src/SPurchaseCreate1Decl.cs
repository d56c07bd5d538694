/*
 * Declares the data contracts for one purchase-creation exchange. SPurchaseCreate1Params carries
 * the request and SPurchaseCreate1Result carries the reply. The reply nests one
 * SPurchaseCreate1PurchaseData record in its PurchaseData field. All three classes use
 * DataContract(IsReference = true), so DataContractSerializer writes an instance once and refers
 * back to it by id if the same object appears again in one graph. No DataMember sets Name or
 * Order, so each wire name is the field name and members are written in alphabetical order;
 * renaming a field changes the message shape seen by the other side.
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
    public class SPurchaseCreate1PurchaseData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        /// <summary>
        /// Plain bool members are always written, and one left unset by the sender reads as false,
        /// so false and "not sent" look the same.
        /// </summary>
        [DataMember]
        public bool IsDeleted;
        [DataMember]
        public bool IsActive;
        [DataMember]
        public System.Nullable<System.Guid> DeviceID;
        /// <summary>
        /// Nullable member: a null value is written as nil, and a reader must check HasValue before
        /// taking Value.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> PurchaseDate;
        [DataMember]
        public System.Nullable<System.DateTime> EndDate;
        [DataMember]
        public System.Nullable<System.TimeSpan> GameTime;
        [DataMember]
        public bool IsConsumed;
        [DataMember]
        public PurchaseCreate1PurchaseSourceTypesEnum SourceType;
        [DataMember]
        public System.Nullable<System.Guid> PromoCodeID;
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string StorePurchaseID;
        /// <summary>
        /// Sum is a floating-point Double, so a value such as 0.1 is held inexactly, whereas
        /// InternalCurrencySum below holds whole Int64 units exactly.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Double> Sum;
        [DataMember]
        public System.Nullable<System.DateTime> ClientLastUpdateDate;
        [DataMember]
        public System.Nullable<System.DateTime> ServerLastUpdateDate;
        [DataMember]
        public PurchaseCreate1FunctionalityTypesEnum FunctionalityType;
        [DataMember]
        public string ContentShortID;
        [DataMember]
        public System.Nullable<System.Guid> ContentItemID;
        [DataMember]
        public System.Nullable<System.Int64> InternalCurrencySum;
        //-!PP<Body>
    }
    //-!PP<CommonTypes>
    //+!PP<DispatchInfo>
    //-!PP<DispatchInfo>
    //+!PP<ClientDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseCreate1Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public PurchaseCreate1Result Result;   
        /// <summary>
        /// Reference member: it reads as null when the serialized reply carries nil or omits it, so
        /// a reader should test it before use.
        /// </summary>
        [DataMember]
        public SPurchaseCreate1PurchaseData PurchaseData;   
        //-!PP<Body>
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseCreate1Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public SClientRequestInfo RequestInfo;
        /// <summary>
        /// ContentShortID is a string and may be null, while ContentItemID below is a non-nullable
        /// Guid and is written in every request.
        /// </summary>
        [DataMember]
        public System.String ContentShortID;
        [DataMember]
        public System.Guid ContentItemID;
        [DataMember]
        public System.Int64 InternalCurrencyPrice;  
        //-!PP<Body>
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
