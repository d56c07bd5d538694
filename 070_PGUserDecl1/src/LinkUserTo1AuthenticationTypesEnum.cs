using System.Runtime.Serialization;

namespace PGUserDecl1
{
	/// <summary>
	/// No Polyglot entry, so each value is one lower than its Authenticate counterpart.
	/// </summary>
	[DataContract]
	public enum LinkUserTo1AuthenticationTypesEnum
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		VKontakte = 1,
		[EnumMember]
		Facebook = 2,
		[EnumMember]
		Yandex = 3,
		[EnumMember]
		Google = 4,
		[EnumMember]
		Microsoft = 5,
		[EnumMember]
		Odnoklassniki = 6,
		[EnumMember]
		MailRu = 7,
		[EnumMember]
		Apple = 8
	}
}
