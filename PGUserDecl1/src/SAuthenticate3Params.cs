/*
 * Request for an authenticate call: the application ID, the credentials to check and a user
 * record, all serialized by data contract.
 */
using System;
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SAuthenticate3Params
	{
		[DataMember]
		public Guid ApplicationID;
		[DataMember]
		public SAuthenticate3UserAuthenticationInfo AuthenticationData = null;
		[DataMember]
		public SAuthenticate3UserInfo DefaultUserData = null;
	}
}
