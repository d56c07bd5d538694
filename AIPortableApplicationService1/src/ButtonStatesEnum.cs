using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Состояния кнопки.
    /// </summary>
    [DataContract]
    public enum ButtonStatesEnum
    {
        /// <summary>
        /// Не определено.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// Обычное.
        /// </summary>
        [EnumMember]
        Normal = 1,
        /// <summary>
        /// Движение указателя над кнопкой.
        /// </summary>
        [EnumMember]
        Hot = 2,
        /// <summary>
        /// Нажатие на кнопку.
        /// </summary>
        [EnumMember]
        Pressed = 3,
        /// <summary>
        /// Нажатие на кнопку с указателем в ее пределах.
        /// </summary>
        [EnumMember]
        HotPressed = 4,
        /// <summary>
        /// Заблокировано.
        /// </summary>
        [EnumMember]
        Disabled = 5
    }
}
