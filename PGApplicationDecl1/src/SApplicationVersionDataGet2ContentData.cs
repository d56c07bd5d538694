using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Content entry of the version-2 result.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet2ContentData
    {
        /// <summary>
        /// Short ID that navigation nodes and products use to refer to this content.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentShortID;
        /// <summary>
        /// Минимальная версия клиентского приложения для загрузки контента
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long MinContentVersion;
        /// <summary>
        /// Размер данных контента
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ContentSize;
    }
}
