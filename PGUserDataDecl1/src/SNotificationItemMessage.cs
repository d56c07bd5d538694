/*
 * Serializable text paired with a long position, the element type of both notification items'
 * Messages lists.
 */
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SNotificationItemMessage
	{
		[DataMember()]
		public long Position;
		[DataMember()]
		public string Text;

		public SNotificationItemMessage()
		{
		}
	}
}
