/*
 * Declares the contracts for one synchronization exchange of sessions and purchases.
 * SPurchaseSync1Params sends a UserID, a DeviceID, a list of SPurchaseSync1ParamsSessionData and a
 * list of SPurchaseSync1PurchaseData. SPurchaseSync1Result answers with a UserGameTime, a list of
 * SPurchaseSync1ResultSessionData and a list of the same SPurchaseSync1PurchaseData type. As a
 * result, one class shapes purchase records in both directions. Both list-holding classes create
 * empty lists in their constructors. Every class is a DataContract with IsReference = true.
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
    public class SPurchaseSync1ResultSessionData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        /// <summary>
        /// AccountedActivityDuration is a non-nullable TimeSpan, so it is always written and reads
        /// as zero length when unset. ID has the same Guid type as
        /// SPurchaseSync1ParamsSessionData.ID.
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
    public class SPurchaseSync1Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.TimeSpan UserGameTime;
        /// <summary>
        /// List of per-session entries in the reply. The constructor starts it empty, and each
        /// entry carries an ID and an AccountedActivityDuration.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync1ResultSessionData> AccountedSessions;
        /// <summary>
        /// Same element type as the request's Purchases list, so a member added to
        /// SPurchaseSync1PurchaseData changes both messages at once.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync1PurchaseData> Purchases;   
        //-!PP<Body>

        public SPurchaseSync1Result()
        {
            // DataContractSerializer builds objects without running this constructor. After
            // deserialization these lists hold only what the message carried, and they stay null
            // if the message omits them.
            AccountedSessions = new System.Collections.Generic.List<SPurchaseSync1ResultSessionData>();
            // On a freshly constructed result, Purchases is empty and not null, so items can be
            // added without a null check.
            Purchases = new System.Collections.Generic.List<SPurchaseSync1PurchaseData>();
        }
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseSync1PurchaseData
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
        /// This record has PurchaseDate and GameTime but no EndDate member, so no end date travels
        /// through this type in either direction.
        /// </summary>
        [DataMember]
        public System.Nullable<System.TimeSpan> GameTime;
        [DataMember]
        public bool IsConsumed;
        [DataMember]
        public PurchaseSync1PurchaseSourceTypesEnum SourceType;
        [DataMember]
        public System.Nullable<System.Guid> PromoCodeID;
        [DataMember]
        public string StoreProductID;
        [DataMember]
        public string StorePurchaseID;
        /// <summary>
        /// Nullable Double: null is distinct from 0.0, and non-null values carry floating-point
        /// rounding.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Double> Sum;
        [DataMember]
        public System.Nullable<System.DateTime> ClientLastUpdateDate;
        [DataMember]
        public System.Nullable<System.DateTime> ServerLastUpdateDate;
        [DataMember]
        public PurchaseSync1FunctionalityTypesEnum FunctionalityType;    
        //-!PP<Body>
    }
    /// <summary>
    /// With IsReference = true, if one SPurchaseSync1ParamsSessionData instance is added twice to
    /// Sessions, it is written once and the second slot becomes a reference. The receiver then gets
    /// two list entries that point to one object.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync1ParamsSessionData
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
        /// ActivityDuration is a separate TimeSpan. Nothing in this type computes it from BeginDate
        /// and LastUpdateDate.
        /// </summary>
        [DataMember]
        public System.TimeSpan ActivityDuration;    
        //-!PP<Body>
    }
    /// <summary>
    /// Request contract. UserID and DeviceID are non-nullable Guids, so both are written in every
    /// request.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync1Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid UserID;
        [DataMember]
        public System.Guid DeviceID;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync1ParamsSessionData> Sessions;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync1PurchaseData> Purchases;    
        //-!PP<Body>

        public SPurchaseSync1Params()
        {
            // A new request starts with empty, non-null lists. A request with no sessions or
            // purchases therefore serializes two empty collections rather than nil.
            Sessions = new System.Collections.Generic.List<SPurchaseSync1ParamsSessionData>();
            Purchases = new System.Collections.Generic.List<SPurchaseSync1PurchaseData>();
        }
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
