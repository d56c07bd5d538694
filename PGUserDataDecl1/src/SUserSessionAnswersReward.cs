/*
 * Serializable long reward amount tied to a content short ID and a content item Guid.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserSessionAnswersReward
	{
		[DataMember()]
		public string ContentShortID;
		[DataMember()]
		public System.Guid ContentItemID;
		[DataMember()]
		public long Reward;

		public SUserSessionAnswersReward()
		{
		}
	}
}
