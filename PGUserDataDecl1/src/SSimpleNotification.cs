/*
 * Serializable notification with a short ID, nullable begin and end dates, non-null begin and end
 * TimeSpans, a list of items and a long field named LastShowUniqueItemsCount.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SSimpleNotification
	{
		[DataMember()]
		public short ID;
		[DataMember()]
		public DateTime? BeginDate;
		[DataMember()]
		public DateTime? EndDate;
		[DataMember()]
		public TimeSpan BeginTime;
		[DataMember()]
		public TimeSpan EndTime;
		[DataMember()]
		public List<SSimpleNotificationItem> Items;
		[DataMember()]
		public long LastShowUniqueItemsCount;

		public SSimpleNotification()
		{
			this.Items = new List<SSimpleNotificationItem>();

		}
	}
}
