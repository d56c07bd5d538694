using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Настройки диалогового окна.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SMessageBoxSettings: AComponentSettings
    {
        /// <summary>
        /// Skin manager of the message box (XAMessageBox1 requires it).
        /// </summary>
        [DataMember]
        public SDynamicReference SkinManager;

        /// <summary>
        /// Тип диалогового окна.
        /// </summary>
        [DataMember]
        public MessageBoxTypesEnum MessageBoxType;

        /// <summary>
        /// Заголовок диалогового окна.
        /// </summary>
        [DataMember]
        public String Caption;

        /// <summary>
        /// Текст диалогового окна.
        /// </summary>
        [DataMember]
        public String Message;

        /// <summary>
        /// Расширенный контент диалогового окна.
        /// </summary>
        [DataMember]
        public SWebContent RichMessage;

        /// <summary>
        /// Кнопки диалогового окна.
        /// </summary>
        [DataMember]
        public List<SMessageBoxButtonSettings> Buttons;

        /// <summary>
        /// Кнопка по умолчанию.
        /// </summary>
        [DataMember]
        public SMessageBoxButtonSettings DefaultButton = null;

        /// <summary>
        /// Кнопка для страховки.
        /// </summary>
        [DataMember]
        public SMessageBoxButtonSettings CancelButton = null;

        /// <summary>
        /// Параметр формы.
        /// </summary>
        [DataMember]
        public List<SMessageBoxParameter> Parameters = null;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SMessageBoxSettings()
        {
            // Buttons starts as an empty list, while DefaultButton, CancelButton and Parameters
            // start null. DataContract deserialization skips this constructor, so Buttons can
            // still be null when it is missing from the data.
            Buttons = new List<SMessageBoxButtonSettings>();
        }
    }
}
