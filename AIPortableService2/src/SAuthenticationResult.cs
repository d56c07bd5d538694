/*
 * Carries the outcome of a sign-in: the service, token, cancel flag, user identity and timestamp.
 * IsReference on the DataContract preserves shared references when the object is serialized.
 * Exception has no DataMember, so it is left out of serialized data.
 */
using System;
using System.Runtime.Serialization;
using GalroRio;

namespace AIPortableService2
{
    [DataContract(IsReference = true)]
    public class SAuthenticationResult
    {
        public Exception Exception;
        [DataMember]
        public AuthenticationServicesEnum AuthenticationService;
        [DataMember]
        public string Token;
        [DataMember]
        public bool Cancelled;
        [DataMember]
        public string UserID;
        [DataMember]
        public string UserEmail;
        [DataMember]
        public string UserFirstName;
        [DataMember]
        public string UserLastName;
        [DataMember]
        public DateTime? Timestamp;
    }
}
