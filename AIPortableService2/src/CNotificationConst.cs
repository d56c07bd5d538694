/*
 * String keys whose values match the field names of SNotificationActivationParameters.
 */
using GalroRio;

namespace AIPortableService2 {
	public class CNotificationConst {
		public const string NOTIFICATION_PARAMETER_ID = "NotificationId";
		public const string NOTIFICATION_PARAMETER_CONTENT = "ContentId";
		public const string NOTIFICATION_PARAMETER_TYPE = "NotificationType";
	}
}
