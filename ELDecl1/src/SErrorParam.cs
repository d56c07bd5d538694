/*
 * Pairs a parameter type with an untyped value. The KnownType attribute lets the serializer accept
 * an ELErrorTypesEnum value in Value.
 */
using System;
using System.Runtime.Serialization;
using ELMetadataDecl1;

namespace ELDecl1
{
    [DataContract(IsReference = true), KnownType(typeof(ELErrorTypesEnum))]
    public class SErrorParam
    {
        [DataMember]
        public ELParamTypesEnum Type;
        [DataMember]
        public Object Value;

        public SErrorParam(ELParamTypesEnum iType, Object iValue)
        {
            this.Type = iType;
            this.Value = iValue;
        }
        /// <summary>
        /// Leaves both fields at their defaults.
        /// </summary>
        public SErrorParam()
        {

        }
    }
}
