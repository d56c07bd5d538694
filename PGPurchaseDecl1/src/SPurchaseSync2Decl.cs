/*
 * Declares the contracts for one synchronization exchange of sessions and purchases.
 * SPurchaseSync2Params sends a UserID, a DeviceID and lists of SPurchaseSync2ParamsSessionData and
 * SPurchaseSync2PurchaseData. SPurchaseSync2Result returns a UserGameTime, a list of
 * SPurchaseSync2ResultSessionData and a list of SPurchaseSync2PurchaseData. The purchase record
 * type is therefore shared by request and reply. The constructors of both list holders start every
 * list empty, and every class is a DataContract with IsReference = true.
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
    public class SPurchaseSync2ResultSessionData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        /// <summary>
        /// Non-nullable TimeSpan, so it is always written and reads as zero length if unset. ID
        /// matches the Guid type of SPurchaseSync2ParamsSessionData.ID.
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
    public class SPurchaseSync2Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.TimeSpan UserGameTime;
        /// <summary>
        /// Per-session entries of the reply, each holding an ID and an AccountedActivityDuration.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync2ResultSessionData> AccountedSessions;
        /// <summary>
        /// Uses the same element type as the request's Purchases, so changing
        /// SPurchaseSync2PurchaseData reshapes both messages.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync2PurchaseData> Purchases;   
        //-!PP<Body>

        public SPurchaseSync2Result()
        {
            // This constructor runs only when code creates the object with new.
            // DataContractSerializer skips it, so deserialized lists come only from the message
            // and are null if it omits them.
            AccountedSessions = new System.Collections.Generic.List<SPurchaseSync2ResultSessionData>();
            // Starting empty lets code that builds a reply append purchases directly.
            Purchases = new System.Collections.Generic.List<SPurchaseSync2PurchaseData>();
        }
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseSync2PurchaseData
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
        /// Nullable end date carried in both directions, because request and reply share this
        /// record type. Null is written as nil.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> EndDate;
        [DataMember]
        public System.Nullable<System.TimeSpan> GameTime;
        [DataMember]
        public bool IsConsumed;
        [DataMember]
        public PurchaseSync2PurchaseSourceTypesEnum SourceType;
        [DataMember]
        public System.Nullable<System.Guid> PromoCodeID;
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string StorePurchaseID;
        /// <summary>
        /// Nullable Double: null differs from 0.0, and non-null values are subject to
        /// floating-point rounding.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Double> Sum;
        [DataMember]
        public System.Nullable<System.DateTime> ClientLastUpdateDate;
        [DataMember]
        public System.Nullable<System.DateTime> ServerLastUpdateDate;
        [DataMember]
        public PurchaseSync2FunctionalityTypesEnum FunctionalityType;    
        //-!PP<Body>
    }
    /// <summary>
    /// With IsReference = true, the same session object placed twice in Sessions is written once
    /// plus a reference, and it deserializes as one shared instance in both slots.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync2ParamsSessionData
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
        /// Stored as sent. This type does not derive it from BeginDate and LastUpdateDate.
        /// </summary>
        [DataMember]
        public System.TimeSpan ActivityDuration;    
        //-!PP<Body>
    }
    /// <summary>
    /// Request contract. UserID and DeviceID are non-nullable Guids and are written in every
    /// request.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync2Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid UserID;
        [DataMember]
        public System.Guid DeviceID;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync2ParamsSessionData> Sessions;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync2PurchaseData> Purchases;    
        //-!PP<Body>

        public SPurchaseSync2Params()
        {
            // A new request holds empty, non-null lists. With nothing added, it serializes two
            // empty collections instead of nil.
            Sessions = new System.Collections.Generic.List<SPurchaseSync2ParamsSessionData>();
            Purchases = new System.Collections.Generic.List<SPurchaseSync2PurchaseData>();
        }
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
