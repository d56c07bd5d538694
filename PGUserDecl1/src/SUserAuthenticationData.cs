/*
 * Server-side form of one sign-in identity, keyed by an SLink and typed by
 * PGAuthenticationTypesEnum, which defaults to None; it has no data-contract attributes.
 */
using System;
using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGUserDecl1
{
	public class SUserAuthenticationData
	{
		public SLink ID = null;
		public PGAuthenticationTypesEnum AuthenticationType = PGAuthenticationTypesEnum.None;
		public String PolyglotLogin = null;
		public String PolyglotPassword = null;
		public String OtherSystemUserID = null;
		public String FirstName = null;
		public String LastName = null;
		public String Email = null;
		public DateTime? CreateDate;
		public DateTime? LastAuthenticationDate;
	}
}
