/*
 * Serializable notification item with a byte ID, a caption, one message string and a list of
 * position-tagged messages.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SSimpleNotificationItem
	{
		/// <summary>
		/// Written after Caption, ID and Message, the unordered members.
		/// </summary>
		[DataMember(Order = 100)]
		public List<SNotificationItemMessage> Messages;
		[DataMember()]
		public byte ID;
		[DataMember()]
		public string Caption;
		[DataMember()]
		public string Message;

		public SSimpleNotificationItem()
		{
			this.Messages = new List<SNotificationItemMessage>();

		}
	}
}
