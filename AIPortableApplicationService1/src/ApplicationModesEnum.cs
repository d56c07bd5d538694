using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Режимы работы приложения.
    /// </summary>
    [DataContract]
    public enum ApplicationModesEnum
    {
        /// <summary>
        /// Неопределенно.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// Основной.
        /// </summary>
        [EnumMember]
        Foreground = 1,
        /// <summary>
        /// Фоновый.
        /// </summary>
        [EnumMember]
        Background = 2,
        /// <summary>
        /// Names AMainActivity uses for the modes above.
        /// </summary>
        StateFull = Foreground,
        StateLight = Background
    }
}
