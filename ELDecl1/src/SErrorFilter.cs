/*
 * Gives optional criteria for selecting errors by date range and error type. Every field is
 * nullable, so any criterion can be left out.
 */
using System;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;

namespace ELDecl1
{
    [DataContract(IsReference = true)]
    public class SErrorFilter
    {
        [DataMember]
        public DateTime? DateFrom;
        [DataMember]
        public DateTime? DateTo;
        [DataMember]
        public ELMetadataDecl1.ELErrorTypesEnum? Type;
    }
}
