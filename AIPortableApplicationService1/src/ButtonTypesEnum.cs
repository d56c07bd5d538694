using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Типы кнопок в окне сообщений.
    /// </summary>
    [DataContract]
    public enum ButtonTypesEnum
    {
        /// <summary>
        /// Не определено.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// Простая кнопка.
        /// </summary>
        [EnumMember]
        Simple = 1,
        /// <summary>
        /// По умолчанию.
        /// </summary>
        [EnumMember]
        Default = 2,
        /// <summary>
        /// Отмена.
        /// </summary>
        [EnumMember]
        Cancel = 3
    }
}
