/*
 * Declares only the reply contract SPurchaseSync5Result. It holds a TimeSpan UserGameTime and
 * lists of SPurchaseSync5ResultSessionData and SPurchaseSync5PurchaseData, and it is serialized as
 * a DataContract with IsReference = true.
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
    //-!PP<CommonTypes>
    //+!PP<DispatchInfo>
    //-!PP<DispatchInfo>
    //+!PP<ClientDispatch>
    [DataContract(IsReference = true)]
    public class SPurchaseSync5Result
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.TimeSpan UserGameTime;
        /// <summary>
        /// Non-nullable TimeSpan, so it is always written and reads as zero length when unset.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync5ResultSessionData> AccountedSessions;
        [DataMember]
        public System.Collections.Generic.List<SPurchaseSync5PurchaseData> Purchases;   
        //-!PP<Body>

        public SPurchaseSync5Result()
        {
            // The constructor gives both lists empty instances for code that builds a reply.
            // DataContractSerializer skips it when reading, so a deserialized result has lists
            // only if the message carried them.
            AccountedSessions = new System.Collections.Generic.List<SPurchaseSync5ResultSessionData>();
            Purchases = new System.Collections.Generic.List<SPurchaseSync5PurchaseData>();
        }
    }
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
