/*
 * Serializable special-offer notification item with the same ID, caption, message and Messages
 * members as SSimpleNotificationItem, plus two nullable TimeSpans named BeforeFinishMaxTime and
 * BeforeFinishMinTime.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SSpecialOfferNotificationItem
	{
		[DataMember(Order = 100)]
		public List<SNotificationItemMessage> Messages;
		[DataMember()]
		public byte ID;
		[DataMember()]
		public string Caption;
		[DataMember()]
		public string Message;
		[DataMember()]
		public TimeSpan? BeforeFinishMaxTime;
		[DataMember()]
		public TimeSpan? BeforeFinishMinTime;

		public SSpecialOfferNotificationItem()
		{
			this.Messages = new List<SNotificationItemMessage>();

		}
	}
}
