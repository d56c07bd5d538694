/*
 * Serializable show entry pairing a byte item ID, the ID type notification items use, with a date.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SNotificationItemShow
	{
		[DataMember()]
		public byte NotificationItemID;
		[DataMember()]
		public DateTime Date;

		public SNotificationItemShow()
		{
		}
	}
}
