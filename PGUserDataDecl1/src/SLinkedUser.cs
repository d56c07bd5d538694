/*
 * Serializable pair of Guids linking a user ID to an application ID.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SLinkedUser
	{
		[DataMember()]
		public System.Guid LinkedUserID;
		[DataMember()]
		public System.Guid LinkedUserApplicationID;

		public SLinkedUser()
		{
		}
	}
}
