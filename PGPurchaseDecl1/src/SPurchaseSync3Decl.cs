/*
 * Declares the contracts for one synchronization exchange of sessions and purchases. A request of
 * type SPurchaseSync3Params carries a UserID, a DeviceID, session entries and purchase records. A
 * reply of type SPurchaseSync3Result carries a UserGameTime, accounted session entries and
 * purchase records. Both directions use SPurchaseSync3PurchaseData for purchases. Constructors of
 * the request and reply create empty lists, and each class is a DataContract with IsReference =
 * true, so shared instances in one graph are written once.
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
    public class SPurchaseSync3ResultSessionData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        /// <summary>
        /// Non-nullable TimeSpan that is always written. It reads as zero length when the sender
        /// left it unset, and ID has the same Guid type as the request's session ID.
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
    public class SPurchaseSync3Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.TimeSpan UserGameTime;
        /// <summary>
        /// Reply list of per-session entries, each an ID plus AccountedActivityDuration.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync3ResultSessionData> AccountedSessions;
        /// <summary>
        /// Element type shared with the request's Purchases, so one change to
        /// SPurchaseSync3PurchaseData affects both messages.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync3PurchaseData> Purchases;   
        //-!PP<Body>

        public SPurchaseSync3Result()
        {
            // DataContractSerializer does not call this constructor while reading. Deserialized
            // lists hold only what the message carried, and they are null if it omits them.
            AccountedSessions = new System.Collections.Generic.List<SPurchaseSync3ResultSessionData>();
            // A constructed reply starts with an empty Purchases list, ready for Add without a
            // null check.
            Purchases = new System.Collections.Generic.List<SPurchaseSync3PurchaseData>();
        }
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseSync3PurchaseData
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
        /// Nullable end date. Null is written as nil, and since request and reply share this type
        /// it can travel either way.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> EndDate;
        [DataMember]
        public System.Nullable<System.TimeSpan> GameTime;
        [DataMember]
        public bool IsConsumed;
        [DataMember]
        public PurchaseSync3PurchaseSourceTypesEnum SourceType;
        [DataMember]
        public System.Nullable<System.Guid> PromoCodeID;
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string StorePurchaseID;
        /// <summary>
        /// Nullable Double, where null differs from 0.0 and non-null values carry floating-point
        /// rounding.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Double> Sum;
        [DataMember]
        public System.Nullable<System.DateTime> ClientLastUpdateDate;
        [DataMember]
        public System.Nullable<System.DateTime> ServerLastUpdateDate;
        [DataMember]
        public PurchaseSync3FunctionalityTypesEnum FunctionalityType;    
        //-!PP<Body>
    }
    /// <summary>
    /// IsReference = true: a session object added twice to Sessions is serialized once with a
    /// reference for the repeat, and it comes back as one object in both slots.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync3ParamsSessionData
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
        /// Taken as sent. This type does not compute it from BeginDate and LastUpdateDate.
        /// </summary>
        [DataMember]
        public System.TimeSpan ActivityDuration;    
        //-!PP<Body>
    }
    /// <summary>
    /// Request contract. Its Guid members UserID and DeviceID are non-nullable and written in every
    /// request.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync3Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid UserID;
        [DataMember]
        public System.Guid DeviceID;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync3ParamsSessionData> Sessions;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync3PurchaseData> Purchases;    
        //-!PP<Body>

        public SPurchaseSync3Params()
        {
            // Fresh requests hold empty, non-null lists, so a request with nothing added
            // serializes two empty collections rather than nil.
            Sessions = new System.Collections.Generic.List<SPurchaseSync3ParamsSessionData>();
            Purchases = new System.Collections.Generic.List<SPurchaseSync3PurchaseData>();
        }
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
