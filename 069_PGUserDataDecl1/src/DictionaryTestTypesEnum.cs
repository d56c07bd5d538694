using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Stored by member name, so renaming a member breaks old data.
    /// </summary>
    [DataContract]
    public enum DictionaryTestTypesEnum
    {
        /// <summary>
        /// This is the default value, zero.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        WordCard,
        [EnumMember]
        OriginalToTranslation,
        [EnumMember]
        TranslationToOriginal,
        [EnumMember]
        TranslationToOriginalByLetters,
        [EnumMember]
        RememberNotRemember,
    }
}
