using System.Runtime.Serialization;

namespace PGUserDecl1
{
	/// <summary>
	/// Same numbering as versions 1 and 2, with Apple added as 9.
	/// </summary>
	[DataContract]
	public enum Authenticate3AuthenticationTypesEnum
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		Polyglot = 1,
		[EnumMember]
		VKontakte = 2,
		[EnumMember]
		Facebook = 3,
		[EnumMember]
		Yandex = 4,
		[EnumMember]
		Google = 5,
		[EnumMember]
		Microsoft = 6,
		[EnumMember]
		Odnoklassniki = 7,
		[EnumMember]
		MailRu = 8,
		[EnumMember]
		Apple = 9,
		// Name that the settings logic uses for this sign-in type.
		PolyglotUser = Polyglot,
		// Sign-in types that the settings logic names and this enum lacks.
		[EnumMember]
		Twitter = 10,
		[EnumMember]
		Instagram = 11,
		[EnumMember]
		Anonymous = 12
	}
}
