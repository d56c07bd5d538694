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
    /// <summary>
    /// Written for this repo from the version 4 types and from CPurchaseLogic.InternalPurchasesSync,
    /// which sends and reads them.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync8ResultSessionData
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ID;
        [DataMember]
        public System.TimeSpan AccountedActivityDuration;   
        //-!PP<Body>
    }
    //-!PP<CommonTypes>
    //+!PP<DispatchInfo>
    //-!PP<DispatchInfo>
    //+!PP<ClientDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseSync8Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.TimeSpan UserGameTime;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync8ResultSessionData> AccountedSessions;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync8PurchaseData> Purchases;   
        //-!PP<Body>

        public SPurchaseSync8Result()
        {
            AccountedSessions = new System.Collections.Generic.List<SPurchaseSync8ResultSessionData>();
            Purchases = new System.Collections.Generic.List<SPurchaseSync8PurchaseData>();
        }
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    /// <summary>
    /// The version 4 record with the content members of SPurchaseCreate3PurchaseData. A purchase the
    /// server already has goes up with only ID and ServerLastUpdateDate.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync8PurchaseData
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
        [DataMember]
        public PurchaseSync8PurchaseSourceTypesEnum SourceType;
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
        [DataMember]
        public PurchaseSync8FunctionalityTypesEnum FunctionalityType;
        [DataMember]
        public string ContentShortID;
        [DataMember]
        public System.Nullable<System.Guid> ContentItemID;
        [DataMember]
        public System.Nullable<System.Int64> InternalCurrencySum;
        [DataMember]
        public System.Int64 InternalCurrencyVersion;    
        //-!PP<Body>
    }
    [DataContract(IsReference = true)]
    public class SPurchaseSync8ParamsSessionData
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
        [DataMember]
        public System.TimeSpan ActivityDuration;    
        //-!PP<Body>
    }
    /// <summary>
    /// Version 8 names the application, device and user through RequestInfo, as SPurchaseCreate3Params
    /// does.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPurchaseSync8Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public SClientRequestInfo RequestInfo;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync8ParamsSessionData> Sessions;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync8PurchaseData> Purchases;    
        //-!PP<Body>

        public SPurchaseSync8Params()
        {
            Sessions = new System.Collections.Generic.List<SPurchaseSync8ParamsSessionData>();
            Purchases = new System.Collections.Generic.List<SPurchaseSync8PurchaseData>();
        }
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
