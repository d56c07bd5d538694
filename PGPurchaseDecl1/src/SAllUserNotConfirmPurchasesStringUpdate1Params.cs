using System;
using System.Runtime.Serialization;
using PGPurchaseDecl1;
 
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
    //-!PP<ClientDispatch>
    //+!PP<AuxClientDispatch>
    //-!PP<AuxClientDispatch>
    //+!PP<ServerDispatch>
    [DataContract(IsReference = true)]
    public class SAllUserNotConfirmPurchasesStringUpdate1Params
    {
        //+!PP<MembersHeader>
        //-!PP<MembersHeader>
        //+!PP<Body>
        [DataMember]
        public System.Guid ApplicationID;    
        //-!PP<Body>
    }
    //-!PP<ServerDispatch>
    //+!PP<AuxServerDispatch>
    //-!PP<AuxServerDispatch>
}
