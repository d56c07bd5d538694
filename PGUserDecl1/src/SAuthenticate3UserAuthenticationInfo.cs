/*
 * One sign-in identity of a user: its type, login and password, an ID in another system, name,
 * email and two dates; all default to null.
 */
using System;
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SAuthenticate3UserAuthenticationInfo
	{
		[DataMember]
		public Authenticate3AuthenticationTypesEnum Type;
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
		/// <summary>
		/// Both dates are nullable and start null, unlike the non-nullable CreateDate of
		/// SAuthenticate3UserInfo.
		/// </summary>
		[DataMember]
		public DateTime? CreateDate = null;
		[DataMember]
		public DateTime? LastAuthenticationDate = null;
	}
}
