/*
 * Sign-in types for SAuthenticate1UserAuthenticationInfo.Type. Each member carries EnumMember, so
 * the data-contract serializer writes and reads every one.
 */
using System.Runtime.Serialization;

namespace PGUserDecl1
{
	[DataContract]
	public enum Authenticate1AuthenticationTypesEnum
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
		MailRu = 8
	}
}
