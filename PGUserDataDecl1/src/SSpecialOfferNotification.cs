/*
 * Serializable notification tied to a special offer by a non-null long SpecialOfferID, with the
 * same date and TimeSpan fields as SSimpleNotification and a list of offer-specific items.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SSpecialOfferNotification
	{
		[DataMember()]
		public short ID;
		[DataMember()]
		public long SpecialOfferID;
		[DataMember()]
		public DateTime? BeginDate;
		[DataMember()]
		public DateTime? EndDate;
		[DataMember()]
		public TimeSpan BeginTime;
		[DataMember()]
		public TimeSpan EndTime;
		[DataMember()]
		public List<SSpecialOfferNotificationItem> Items;

		public SSpecialOfferNotification()
		{
			this.Items = new List<SSpecialOfferNotificationItem>();

		}
	}
}
