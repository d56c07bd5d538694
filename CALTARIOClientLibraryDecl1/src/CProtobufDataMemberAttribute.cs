/*
 * Declares an attribute carrying one public PreserveReferences flag, which stays false unless set
 * where the attribute is applied.
 */
using System;

namespace CALTARIOClientLibraryDecl1
{
    // --------- ProtobufCustomAttributes ---------  
    public class CProtobufDataMemberAttribute : Attribute
    {
        public bool PreserveReferences;

        public CProtobufDataMemberAttribute()
        {
        }
    }
}
