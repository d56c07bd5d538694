using System;
using System.Runtime.Serialization;

namespace PGUserDecl1
{
	/// <summary>
	/// None is the default value, so an unset result reads as None, not OK.
	/// </summary>
	[DataContract]
	public enum LinkedUserAdd1ResultsEnum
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
		Error = SystemException,
		// Results that the sign-in page names and this enum lacks.
		[EnumMember]
		Inactive = 5,
		[EnumMember]
		LinkedAlreadyExists = 6,
		[EnumMember]
		OwnerUserCountLimited = 7
	}
}
