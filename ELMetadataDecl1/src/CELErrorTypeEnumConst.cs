/*
 * Holds a single GUID, parsed from a braced string by the static constructor the first time ID is
 * read.
 */
using System;
namespace ELMetadataDecl1
{
    public static class CELErrorTypeEnumConst
    {
        public static Guid ID;
        static CELErrorTypeEnumConst()
        {
            ELMetadataDecl1.CELErrorTypeEnumConst.ID = new Guid("{2537bc0a-e220-4da6-86af-9e9a4b2b9339}");
        }
    }
}
