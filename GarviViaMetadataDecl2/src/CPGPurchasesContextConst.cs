/*
 * Supplies fixed Guid identifiers for a purchases context: the container, its Context class, and
 * two classes under Context, HasFilters and PGPurchasesContextPlugin1. Each value lives in a
 * static readonly field set by its own class's static constructor on first use.
 */
using System;
namespace GarviViaMetadataDecl2
{
    public static class CPGPurchasesContextConst
    {
        public readonly static System.Guid ID;

        static CPGPurchasesContextConst()
        {
            ID = new System.Guid(0xd625dd4d, 0xa597, 0x41ce, 0x8a, 0x9e, 0x0e, 0xfd, 0x98, 0xc0, 0x82, 0xd9);
        }

        public static class Context
        {
            public readonly static System.Guid ID;
            static Context()
            {
                ID = new System.Guid(0x1a20b22a, 0xb474, 0x47a1, 0xbe, 0x1b, 0x2d, 0x2e, 0xce, 0x92, 0x59, 0xd7);
            }
            /// <summary>
            /// HasFilters is a class holding a Guid, not a bool. Reading HasFilters.ID says nothing
            /// about whether any filters exist.
            /// </summary>
            public static class HasFilters
            {
                public readonly static System.Guid ID;
                static HasFilters()
                {
                    ID = new System.Guid(0x19900ae4, 0xdaa3, 0x4de7, 0x89, 0xf4, 0xdd, 0xa0, 0x20, 0xa2, 0xdb, 0xda);
                }
            }
            public static class PGPurchasesContextPlugin1
            {
                public readonly static System.Guid ID;
                static PGPurchasesContextPlugin1()
                {
                    ID = new System.Guid(0x121821ee, 0x06b9, 0x42f5, 0x8e, 0xad, 0xe6, 0xe1, 0xf1, 0x91, 0x2c, 0x65);
                }
            }
        }
    }
}
