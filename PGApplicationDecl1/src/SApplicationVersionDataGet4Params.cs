using ElvaNix;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Параметры процедуры
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet4Params
    {
        /// <summary>
        /// Client request information for the version-4 call.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SClientRequestInfo RequestInfo;

        /// <summary>
        /// Версия настройки приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion;

        /// <summary>
        /// Признак того, что сервер должен вернуть контент неактивной версии контента
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WithInactiveContentVersions;
    }
}
