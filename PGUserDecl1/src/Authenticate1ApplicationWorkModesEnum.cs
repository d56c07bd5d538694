/*
 * Work modes serialized by data contract; None is zero, the value of an unassigned field of this
 * type.
 */
using System.Runtime.Serialization;

namespace PGUserDecl1
{
	[DataContract]
	public enum Authenticate1ApplicationWorkModesEnum
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		Trial = 1,
		[EnumMember]
		LessonsAvailable = 2,
		[EnumMember]
		LessonsPaid = 3
	}
}
