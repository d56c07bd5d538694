using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Контенты версии приложения. Одному контенту в рамках версии приложения соответствует одна запись в этом массиве.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionContentData
    {
        /// <summary>
        /// Identifier of the content itself, not of this link record.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink ID;

        /// <summary>
        /// Lowest content version this application version accepts for the content.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink MinContentVersionID;
    }
}
