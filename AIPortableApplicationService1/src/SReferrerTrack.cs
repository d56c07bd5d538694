using GalroRio;
using AIPortableService2;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Ссылка о приходе на приложение.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SReferrerTrack
    {
        /// <summary>
        /// Версия приложения.
        /// </summary>
        [DataMember]
        public SVersion AppVersion;

        /// <summary>
        /// Идентификатор рекламы устройства.
        /// </summary>
        [DataMember]
        public String AdvertisingID;

        /// <summary>
        /// Ограничение использования идентификатора устройства в рекламе.
        /// </summary>
        [DataMember]
        public Boolean LimitAdvertisingIDUsage = false;

        /// <summary>
        /// Информация об ошибке.
        /// </summary>
        [DataMember]
        public SExceptionInfo ExceptionData;

        /// <summary>
        /// Данные ссылки.
        /// </summary>
        [DataMember]
        public String ReferrerData;

        /// <summary>
        /// Временная отметка доставки ссылки.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> DeliveryTimestamp;

        /// <summary>
        /// Временная отметка создания ссылки.
        /// </summary>
        [DataMember]
        public DateTime CreationTimestamp;

        /// <summary>
        /// Номер ссылки.
        /// </summary>
        [DataMember]
        public Int32 TrackIndex;

        /// <summary>
        /// Дополнительные параметры.
        /// </summary>
        [DataMember]
        public Dictionary<String, String> Params;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SReferrerTrack()
        {
            // Params starts empty for instances created in code. Deserialized instances skip this
            // constructor and get null when the member is absent, so readers of Params must allow
            // for both.
            Params = new Dictionary<String, string>();
        }
    }
}
