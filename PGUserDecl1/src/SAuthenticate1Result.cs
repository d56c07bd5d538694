/*
 * Reply to an authenticate call: an outcome code and a user record, which stays null unless
 * something sets it.
 */
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SAuthenticate1Result
	{
		[DataMember]
		public Authenticate1AuthenticateResultsEnum ResultType;
		[DataMember]
		public SAuthenticate1UserInfo UserData = null;
	}
}
