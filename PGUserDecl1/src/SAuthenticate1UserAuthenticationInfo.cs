/*
 * One sign-in identity of a user: its type, login and password, an ID in another system, name and
 * email; every string defaults to null.
 */
using System;
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	/// <summary>
	/// IsReference keeps object identity, so one instance referenced twice is written once and read
	/// back as one shared object.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SAuthenticate1UserAuthenticationInfo
	{
		[DataMember]
		public Authenticate1AuthenticationTypesEnum Type;
		[DataMember]
		public String PolyglotLogin = null;
		[DataMember]
		public String PolyglotPassword = null;
		[DataMember]
		public String OtherSystemUserID = null;
		[DataMember]
		public String FirstName = null;
		[DataMember]
		public String LastName = null;
		[DataMember]
		public String Email = null;
	}
}
