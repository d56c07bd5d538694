/*
 * Serializable record pairing an enum message type with a content short ID, a nullable content
 * item Guid and a date.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserSystemMessageShow
	{
		[DataMember()]
		public SystemMessageTypesEnum MessageType;
		[DataMember()]
		public string ContentShortID;
		[DataMember()]
		public System.Guid? ContentItemID;
		[DataMember()]
		public DateTime Date;

		public SUserSystemMessageShow()
		{
		}
	}
}
