using System;
using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Ссылка на настройки диалогового окна.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SMessageBoxInstance
    {
        /// <summary>
        /// Настройки.
        /// </summary>
        [DataMember]
        public SMessageBoxSettings Settings;

        /// <summary>
        /// Элемент управления окна.
        /// </summary>
        [DataMember]
        public AIPortableService2.AUIElement Control;

        /// <summary>
        /// Пользовательские данные.
        /// </summary>
        [DataMember]
        public object UserData;

        /// <summary>
        /// Путь исполнения программы при вызове окна.
        /// </summary>
        [DataMember]
        public String StackTrace;
    }
}
