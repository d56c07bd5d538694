/*
 * Serializable rating entry with an ID, begin date and nullable end date, a long current value and
 * a flag named IsSendToServer.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserRatingItem
	{
		[DataMember()]
		public System.Guid ID;
		[DataMember()]
		public DateTime BeginDate;
		[DataMember()]
		public DateTime? EndDate;
		[DataMember()]
		public long CurrentValue;
		[DataMember()]
		public bool IsSendToServer;

		public SUserRatingItem()
		{
		}
	}
}
