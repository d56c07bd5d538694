using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Контент WEB-страницы.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SWebContent
    {
        /// <summary>
        /// Стартовая страница.
        /// </summary>
        [DataMember]
        public String StartPage;

        /// <summary>
        /// Набор статических файлов и их значений в байтах.
        /// </summary>
        [DataMember]
        public Dictionary<String, Byte[]> StaticRelatedFiles;

        /// <summary>
        /// The name older callers use for StaticRelatedFiles.
        /// </summary>
        public Dictionary<String, Byte[]> RelatedFiles
        {
            get { return StaticRelatedFiles; }
            set { StaticRelatedFiles = value; }
        }

        /// <summary>
        /// Набор динамических файлов и их значений в байтах.
        /// </summary>
        [DataMember]
        public Dictionary<String, Byte[]> DynamicRelatedFiles;

        /// <summary>
        /// Положение полосы прокрутки.
        /// </summary>
        [DataMember]
        public SPoint ScrollPosition;

        /// <summary>
        /// Якорная ссылка.
        /// </summary>
        [DataMember]
        public String Anchor;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SWebContent()
        {
            // New instances start with empty dictionaries. DataContract deserialization does not
            // run constructors, so a deserialized instance has null here when the member was
            // absent.
            StaticRelatedFiles = new Dictionary<string, byte[]>();
            DynamicRelatedFiles = new Dictionary<string, byte[]>();
        }
    }
}
