/*
 * Carries one error record through data contract serialization: a link ID, a message, an optional
 * time, an object field, the exception as raw bytes with two serialization format flags, and
 * parameters keyed by parameter type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;

namespace ELDecl1
{
    [DataContract(IsReference = true)]
    public class SError
    {
        [DataMember]
        public SLink ID;
        [DataMember]
        public bool IsProtoBufSerialization;
        [DataMember]
        public byte[] ExceptionBinary;
        [DataMember]
        public string Message;
        [DataMember]
        public DateTime? Time;
        [DataMember]
        public object ScalarTаg;
        /// <summary>
        /// Being keyed by type, the dictionary holds at most one parameter of each type.
        /// </summary>
        [DataMember]
        public Dictionary<ELMetadataDecl1.ELParamTypesEnum, ELDecl1.SErrorParam> Parameters;
        /// <summary>
        /// Order = 100 puts this member after all members without an Order in the serialized
        /// output.
        /// </summary>
        [DataMember(Order = 100)]
        public bool IsProtoBuf2Serialization;

      
        public SError()
        {
            this.Parameters = new Dictionary<ELMetadataDecl1.ELParamTypesEnum, SErrorParam>();
        }
    }
}
