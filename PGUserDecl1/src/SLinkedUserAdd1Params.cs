/*
 * Request to add a linked user: the caller's request info, the linked user's application ID, its
 * sign-in type and its external ID.
 */
using System;
using System.Runtime.Serialization;
using ElvaNix;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SLinkedUserAdd1Params
	{
		[DataMember]
		public SClientRequestInfo2 RequestInfo;
		[DataMember]
		public Guid LinkedUserApplicationID;
		[DataMember]
		public LinkedUserAdd1AuthenticationTypesEnum AuthenticationType;
		[DataMember]
		public String OtherSystemUserID;
	}
}
