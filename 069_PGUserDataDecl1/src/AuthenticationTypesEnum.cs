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
    }
}
