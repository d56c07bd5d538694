/*
 * Declares two serializable notification contracts: SNotificationSettings describes a notification
 * passed to Show, and SNotificationActivationParameters carries its id, content id and type.
 * IsReference = true makes DataContractSerializer keep object identity, writing repeated
 * references once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AIPortableService2 {
	[DataContractAttribute(IsReference = true)]
	public class SNotificationActivationParameters {
		[DataMemberAttribute]
		public int NotificationId;
		[DataMemberAttribute]
		public string ContentId;
		[DataMemberAttribute]
		public NotificationTypeEnum NotificationType;
	}

	[DataContractAttribute(IsReference = true)]
	public class SNotificationSettings {
		[DataMemberAttribute]
		public int NotificationId;
		[DataMemberAttribute]
		public string ContentId;
		[DataMemberAttribute]
		public NotificationTypeEnum NotificationType;
		[DataMemberAttribute]
		public string NotificationChannel;
		[DataMemberAttribute]
		public string Caption;
		[DataMemberAttribute]
		public List<string> MessageParts;
	}

}
