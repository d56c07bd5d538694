using System;
using System.Runtime.Serialization;

namespace PGUserDecl1
{
	/// <summary>
	/// None is the default value, so an unset result reads as None, not OK.
	/// </summary>
	[DataContract]
	public enum LinkUserTo1ResultsEnum
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		OK = 1,
		[EnumMember]
		LinkedUserNotFound = 2,
		[EnumMember]
		CurrentUserNotFound = 3,
		[EnumMember]
		SystemException = 4,
		// Names that the settings logic and the sign-in page use for these results.
		Success = OK,
		UserTraceSuccess = OK,
		Error = SystemException,
		// Results that the sign-in page names and this enum lacks.
		[EnumMember]
		AccessDenied = 5,
		[EnumMember]
		Inactive = 6,
		[EnumMember]
		LinkedToUsers = 7
	}
}
