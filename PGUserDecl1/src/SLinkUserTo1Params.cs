/*
 * Request for a link-user call: the caller's request info, the linked user's application ID,
 * sign-in type and external ID, and an unlink flag.
 */
using System;
using System.Runtime.Serialization;
using ElvaNix;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SLinkUserTo1Params
	{
		[DataMember]
		public SClientRequestInfo2 RequestInfo;
		[DataMember]
		public Guid LinkedUserApplicationID;
		[DataMember]
		public LinkUserTo1AuthenticationTypesEnum AuthenticationType;
		[DataMember]
		public String OtherSystemUserID;
		[DataMember]
		public bool UnlinkFromOtherUsers;
	}
}
