/*
 * Records one sign-in of a user: the service in Type, the login fields, an external user ID, a
 * name and an e-mail, plus two nullable dates. Because of IsReference, one instance can be both in
 * SUserRoamingData.Authentications and in its LastAuthentication.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SAuthentication
    {
        [DataMember(Order = 100)]
        public DateTime? CreateDate;

        [DataMember(Order = 101)]
        public DateTime? LastAuthenticationDate;

        [DataMember]
        public AuthenticationTypesEnum Type;

        [DataMember]
        public string PolyglotLogin;

        [DataMember]
        public string PolyglotPassword;

        [DataMember]
        public string OtherSystemUserID;

        [DataMember]
        public string FirstName;

        [DataMember]
        public string LastName;

        [DataMember]
        public string Email;

    }
}
