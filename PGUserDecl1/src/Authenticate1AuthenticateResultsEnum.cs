/*
 * Outcome codes for SAuthenticate1Result.ResultType; None is zero, so a result whose ResultType
 * was never set reads as None.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDecl1
{
	[DataContract]
	public enum Authenticate1AuthenticateResultsEnum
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
		SystemException = 5
	}
}
