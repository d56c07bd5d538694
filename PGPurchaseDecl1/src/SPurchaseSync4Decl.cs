/*
 * Declares the contracts for one synchronization exchange of sessions and purchases.
 * SPurchaseSync4Params sends an ApplicationID, a UserID, a DeviceID, session entries and purchase
 * records. SPurchaseSync4Result returns a UserGameTime, accounted session entries and purchase
 * records. Purchases use SPurchaseSync4PurchaseData in both directions. Constructors of both list
 * holders create empty lists, and all classes are DataContract types with IsReference = true, so
 * an instance repeated in one graph is written once and restored as one object.
 */
using System;
using System.Collections.Generic;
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
    public class SPurchaseSync4ResultSessionData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        /// <summary>
        /// Non-nullable TimeSpan, always written and zero length if unset. ID has the same Guid
        /// type as SPurchaseSync4ParamsSessionData.ID.
        /// </summary>
        [DataMember]
        public System.TimeSpan AccountedActivityDuration;   
        //-!PP<Body>
    }
    //-!PP<CommonTypes>
    //+!PP<DispatchInfo>
    //-!PP<DispatchInfo>
    //+!PP<ClientDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseSync4Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.TimeSpan UserGameTime;
        /// <summary>
        /// Reply list of per-session entries, each holding an ID and an AccountedActivityDuration.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync4ResultSessionData> AccountedSessions;
        /// <summary>
        /// Same element type as the request's Purchases, so editing SPurchaseSync4PurchaseData
        /// changes the shape of both messages.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync4PurchaseData> Purchases;   
        //-!PP<Body>

        public SPurchaseSync4Result()
        {
            // DataContractSerializer bypasses this constructor on read. Deserialized lists reflect
            // only the message, and they are null if it omits them.
            AccountedSessions = new System.Collections.Generic.List<SPurchaseSync4ResultSessionData>();
            // A new reply starts with an empty Purchases list that code can append to directly.
            Purchases = new System.Collections.Generic.List<SPurchaseSync4PurchaseData>();
        }
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseSync4PurchaseData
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
        /// <summary>
        /// Nullable end date shared by request and reply through this record type. Null is written
        /// as nil.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> EndDate;
        [DataMember]
        public System.Nullable<System.TimeSpan> GameTime;
        [DataMember]
        public bool IsConsumed;
        [DataMember]
        public PurchaseSync4PurchaseSourceTypesEnum SourceType;
        [DataMember]
        public System.Nullable<System.Guid> PromoCodeID;
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string StorePurchaseID;
        /// <summary>
        /// Nullable Double: null is distinct from 0.0, and non-null values use floating-point
        /// rounding.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Double> Sum;
        [DataMember]
        public System.Nullable<System.DateTime> ClientLastUpdateDate;
        [DataMember]
        public System.Nullable<System.DateTime> ServerLastUpdateDate;
        [DataMember]
        public PurchaseSync4FunctionalityTypesEnum FunctionalityType;    
        //-!PP<Body>
    }
    /// <summary>
    /// IsReference = true: a session instance added twice to Sessions is written once plus a
    /// reference, and it deserializes as one object held in both slots.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync4ParamsSessionData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        [DataMember]
        public System.DateTime BeginDate;
        [DataMember]
        public System.DateTime LastUpdateDate;
        /// <summary>
        /// Kept as sent. This type does not compute it from BeginDate and LastUpdateDate.
        /// </summary>
        [DataMember]
        public System.TimeSpan ActivityDuration;    
        //-!PP<Body>
    }
    /// <summary>
    /// Request contract. ApplicationID, UserID and DeviceID are all non-nullable Guids, so each is
    /// written in every request.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync4Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ApplicationID;
        [DataMember]
        public System.Guid UserID;
        [DataMember]
        public System.Guid DeviceID;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync4ParamsSessionData> Sessions;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync4PurchaseData> Purchases;    
        //-!PP<Body>

        public SPurchaseSync4Params()
        {
            // A new request has empty, non-null lists. With nothing added, it serializes two empty
            // collections instead of nil.
            Sessions = new System.Collections.Generic.List<SPurchaseSync4ParamsSessionData>();
            Purchases = new System.Collections.Generic.List<SPurchaseSync4PurchaseData>();
        }
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
