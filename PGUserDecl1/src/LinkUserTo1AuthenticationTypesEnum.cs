using System.Runtime.Serialization;

namespace PGUserDecl1
{
	/// <summary>
	/// No Polyglot entry before the providers (PolyglotUser comes last), so each provider is one
	/// lower than its Authenticate counterpart.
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
		Apple = 8,
		// Sign-in types that the settings logic names and this enum lacks.
		[EnumMember]
		Twitter = 9,
		[EnumMember]
		Instagram = 10,
		[EnumMember]
		PolyglotUser = 11,
		[EnumMember]
		Anonymous = 12
	}
}
