using System;
using System.Runtime.Serialization;

namespace AIPortableService2
{
    // Структура данных о результатах запроса лицензионной информации с сервера:
    [DataContract(IsReference = true)]
    public class SLicenseInformationAquirementTaskInfo
    {
        /// <summary>
        /// Members without Order are serialized first, alphabetically. Description and CompleteDate
        /// follow them in Order sequence.
        /// </summary>
        [DataMember(Order = 100)]
        public String Description;                    // Описание состояния открытых задвдач по запросу лицензионной информации
        [DataMember(Order = 101)]
        public DateTime? CompleteDate;                // Время завершения задачи
        [DataMember]
        public DateTime? CreationDate;                // Время создания объекта
        [DataMember]
        public String State;                          // Состояние задачи на сервере
        [DataMember]
        public String StateDescription;               // Подробное описание состояния
    }
}
