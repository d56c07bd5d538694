/*
 * Reply to an authenticate call: an outcome code and a user record, which stays null unless
 * something sets it.
 */
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SAuthenticate2Result
	{
		[DataMember]
		public Authenticate2AuthenticateResultsEnum ResultType;
		[DataMember]
		public SAuthenticate2UserInfo UserData = null;
	}
}
