using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Members are serialized by name. Renaming one breaks stored records that use the old name.
    /// </summary>
    [DataContract]
    public enum AuthenticationTypesEnum
    {
        /// <summary>
        /// None is first and therefore zero, so an unset field reads as None.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        Polyglot,
        [EnumMember]
        VKontakte,
        [EnumMember]
        Facebook,
        [EnumMember]
        Yandex,
        [EnumMember]
        Google,
        [EnumMember]
        Microsoft,
        [EnumMember]
        Odnoklassniki,
        [EnumMember]
        MailRu,
        [EnumMember]
        Apple,

        // Names the pages, skins and CEnumConvert use for the declared services; an e-mail
        // sign-in is the application's own account.
        PolyglotUser = Polyglot,
        Email = Polyglot,
        UNDEFINED = Polyglot,
        FACEBOOK = Facebook,
        GOOGLE = Google,
        YANDEX = Yandex,
        VK = VKontakte,
        Vk = VKontakte,
        OK = Odnoklassniki,
        Ok = Odnoklassniki,

        // Services the list above lacks.
        [EnumMember]
        Twitter = 10,
        [EnumMember]
        Instagram = 11,
        [EnumMember]
        Anonymous = 12,
        [EnumMember]
        AnonymousInSocialNetwork = 13,
        [EnumMember]
        GITHUB = 14,
        TWITTER = Twitter,
    }
}
