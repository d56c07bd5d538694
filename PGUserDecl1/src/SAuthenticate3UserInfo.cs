/*
 * A user as the authenticate contract sends it: ID, creation date, active flag, optional work
 * mode, sign-in identities and a set of device IDs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SAuthenticate3UserInfo
	{
		[DataMember]
		public Guid ID;
		[DataMember]
		public DateTime CreateDate;
		[DataMember]
		public bool IsActive;
		/// <summary>
		/// Nullable, so an absent mode (null) stays distinct from None.
		/// </summary>
		[DataMember]
		public Authenticate3ApplicationWorkModesEnum? Polyglot1ApplicationWorkMode = null;
		[DataMember]
		public List<SAuthenticate3UserAuthenticationInfo> Authentications = new List<SAuthenticate3UserAuthenticationInfo>();
		/// <summary>
		/// A HashSet drops repeated device IDs, as judged by SGuid's equality.
		/// </summary>
		[DataMember]
		public HashSet<SGuid> Polyglot1DeviceIDs = new HashSet<SGuid>();
	}
}
