using System;
using System.Runtime.Serialization;

namespace AIPortableService2
{
    // Структура данных о добавленных в хранилище сообщениях:
    [DataContract(IsReference = true)]
    public class SStoreMessage
    {
        /// <summary>
        /// Without Order, DataContract writes these members alphabetically: Message, Source,
        /// ThreadID, Timestamp.
        /// </summary>
        [DataMember]
        public String Source;               // Источник данных
        [DataMember]
        public String Message;              // Сообщение
        [DataMember]
        public DateTime Timestamp;          // Зафиксированное время сообщения
        [DataMember]
        public Int32 ThreadID;              // Код потока
    }
}
