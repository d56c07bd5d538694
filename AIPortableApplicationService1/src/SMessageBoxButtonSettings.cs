using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Настройки кнопки окна сообщений.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SMessageBoxButtonSettings
    {
        /// <summary>
        /// Тип кнопки.
        /// </summary>
        [DataMember]
        public MessageBoxButtonsEnum ButtonType;

        /// <summary>
        /// Позиция размещения.
        /// </summary>
        [DataMember]
        public int Position;
    }
}
