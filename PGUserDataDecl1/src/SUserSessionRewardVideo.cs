/*
 * Serializable pair of a date and a long reward amount.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserSessionRewardVideo
	{
		[DataMember()]
		public DateTime Date;
		[DataMember()]
		public long Reward;
		public SUserSessionRewardVideo()
		{
		}
	}
}
