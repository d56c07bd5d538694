/*
 * Two small data contracts: one carries a session Guid and the other a base URL string for
 * redirection. Both have only parameterless constructors, so their fields are set after
 * construction.
 */
using System;
using System.Runtime.Serialization;

namespace CALTARIOClientLibraryDecl1
{
    [DataContract(IsReference = true)]
    public class SVideoComplexRequest
    {
        [DataMember]
        public Guid SessionID;

        public SVideoComplexRequest()
        {
        }
    }

    [DataContract(IsReference = true)]
    public class SVideoComplexRequestRedirectionInfo
    {
        [DataMember]
        public String RedirectionURLBase;

        public SVideoComplexRequestRedirectionInfo()
        {
        }
    }
}
