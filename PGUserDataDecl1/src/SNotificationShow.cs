/*
 * Groups item show entries under a short notification ID, the ID type both notification classes
 * use.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SNotificationShow
	{
		[DataMember()]
		public short NotificationID;
		[DataMember()]
		public List<SNotificationItemShow> Items;

		public SNotificationShow()
		{
			this.Items = new List<SNotificationItemShow>();

		}
	}
}
