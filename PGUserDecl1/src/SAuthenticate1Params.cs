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
	public class SAuthenticate1Params
	{
		[DataMember]
		public Guid ApplicationID;
		[DataMember]
		public SAuthenticate1UserAuthenticationInfo AuthenticationData = null;
		[DataMember]
		public SAuthenticate1UserInfo DefaultUserData = null;
	}
}
