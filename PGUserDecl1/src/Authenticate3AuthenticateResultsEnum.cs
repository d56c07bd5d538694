using System;
using System.Runtime.Serialization;

namespace PGUserDecl1
{
	/// <summary>
	/// None is the default value, so an unset result reads as None, not OK.
	/// </summary>
	[DataContract]
	public enum Authenticate3AuthenticateResultsEnum
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		OK = 1,
		[EnumMember]
		InvalidAuthentication = 2,
		[EnumMember]
		InActiveUser = 3,
		[EnumMember]
		InvalidPolyglotPassword = 4,
		[EnumMember]
		SystemException = 5,
		// Names that the settings logic and the sign-in page use for these results.
		Authenticated = OK,
		Success = OK,
		RegularMode = OK,
		Failed = InvalidAuthentication,
		AccessDenied = InvalidPolyglotPassword,
		Inactive = InActiveUser,
		UnknownError = SystemException,
		// Result that the sign-in page names and this enum lacks.
		[EnumMember]
		ClosedAccount = 6
	}
}
