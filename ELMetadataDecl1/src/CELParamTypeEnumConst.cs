/*
 * Holds one GUID, parsed from a braced string by the static constructor when ID is first read.
 */
using System;
namespace ELMetadataDecl1
{
    public static class CELParamTypeEnumConst
    {
        public static Guid ID;
        static CELParamTypeEnumConst()
        {
            ELMetadataDecl1.CELParamTypeEnumConst.ID = new Guid("{bbb72531-e159-422d-a606-fad2c07f14ea}");
        }
    }
}
