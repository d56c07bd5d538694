/*
 * Supplies fixed Guid identifiers for a ratings context and the single PGRatingsContextPlugIn1
 * class under it. Each value sits in a static readonly field that its class's static constructor
 * assigns on first access.
 */
using System;
namespace GarviViaMetadataDecl2
{
    public static class CPGRatingsContextConst
    {
        public readonly static System.Guid ID;

        static CPGRatingsContextConst()
        {
            ID = new System.Guid(0xbb8de872, 0x0624, 0x4dec, 0xa6, 0xc1, 0x47, 0x9f, 0xc2, 0x2d, 0x24, 0xc3);
        }

        public static class Context
        {
            public readonly static System.Guid ID;
            static Context()
            {
                ID = new System.Guid(0x22d72c8e, 0xbf34, 0x4900, 0xb0, 0xf6, 0x39, 0x9c, 0xb3, 0x6d, 0x57, 0x3b);
            }
            /// <summary>
            /// Spelled PlugIn1 here but Plugin1 in the purchases context. C# names are
            /// case-sensitive, so the two spellings must be typed exactly.
            /// </summary>
            public static class PGRatingsContextPlugIn1
            {
                public readonly static System.Guid ID;
                static PGRatingsContextPlugIn1()
                {
                    ID = new System.Guid(0x320ee21a, 0x8d8b, 0x4fd6, 0xa0, 0x89, 0xed, 0x47, 0xbb, 0x47, 0xdc, 0x81);
                }
            }
        }
    }
}
