/*
 * Holds fixed Guid identifiers for a ratings screen, its HIP level and two parallel sets of tool
 * identifiers: seven tools declared directly under HIP and seven with the same class names under
 * HIP.MainToolbar. No Guid repeats anywhere in the file, so the full nesting path, not the final
 * class name, selects which value a caller gets. Each class sets one readonly static ID in its own
 * static constructor and reads no other class, so there is no shared state and no required
 * initialization order.
 */
using System;
namespace GarviViaMetadataDecl2
{
    /// <summary>
    /// Identifiers for the ratings screen and its tool buttons.
    /// </summary>
    public static class CPGRatingsHIPConst
    {
        /// <summary>
        /// Screen-level identifier, separate from HIP.ID and from each tool ID.
        /// </summary>
        public readonly static System.Guid ID;

        static CPGRatingsHIPConst()
        {
            // 0x6431bb83 fits a signed int, but 0x97f6 does not fit a short, so this binds to the
            // Guid constructor taking uint, ushort and ushort ahead of the eight bytes.
            ID = new System.Guid(0x6431bb83, 0x97f6, 0x4ce2, 0xbb, 0xb9, 0x2f, 0xb7, 0x86, 0x76, 0xb9, 0xc3);
        }

        /// <summary>
        /// The HIP level holds the screen's own tools. MainToolbar nested inside it holds a second
        /// set with the same class names.
        /// </summary>
        public static class HIP
        {
            /// <summary>
            /// Identifies the level that owns both tool sets. Nothing derives it from the tool IDs
            /// below.
            /// </summary>
            public readonly static System.Guid ID;
            static HIP()
            {
                ID = new System.Guid(0x7dcc4aec, 0xd7f1, 0x4bb6, 0xbd, 0x20, 0x8b, 0x19, 0xfc, 0x0d, 0x8e, 0x2f);
            }
            /// <summary>
            /// A tool with this name also exists under MainToolbar, but with a different Guid.
            /// HIP.PGCreateTool and HIP.MainToolbar.PGCreateTool are not interchangeable.
            /// </summary>
            public static class PGCreateTool
            {
                public readonly static System.Guid ID;
                static PGCreateTool()
                {
                    ID = new System.Guid(0x76e7730b, 0xadf4, 0x480e, 0xa5, 0xac, 0x19, 0x98, 0xc9, 0xc1, 0x15, 0xa1);
                }
            }
            /// <summary>
            /// HIP-level Delete. A comparison against this ID never matches
            /// MainToolbar.PGDeleteTool.ID, whose bytes differ.
            /// </summary>
            public static class PGDeleteTool
            {
                public readonly static System.Guid ID;
                static PGDeleteTool()
                {
                    ID = new System.Guid(0x7e646ec6, 0x8d8f, 0x4696, 0x90, 0xce, 0x28, 0xd1, 0xc6, 0x1d, 0x13, 0xc9);
                }
            }
            /// <summary>
            /// PGApplicationsTool also appears in the messages screen constants with yet another
            /// Guid, so the screen's outer class is part of the path that picks a value.
            /// </summary>
            public static class PGApplicationsTool
            {
                public readonly static System.Guid ID;
                static PGApplicationsTool()
                {
                    ID = new System.Guid(0x184a4b22, 0x03c1, 0x428f, 0x98, 0x8e, 0x32, 0xe8, 0x78, 0x1b, 0xfb, 0x5f);
                }
            }
            /// <summary>
            /// Toolbar identifiers. Every class under it has a Guid distinct from its same-named
            /// sibling at the HIP level.
            /// </summary>
            public static class MainToolbar
            {
                /// <summary>
                /// Example: reading HIP.MainToolbar.PGRefreshTool.ID runs that class's static
                /// constructor only. MainToolbar.ID, HIP.ID and the outer ID stay unset until
                /// members of their own classes are first read.
                /// </summary>
                public readonly static System.Guid ID;
                static MainToolbar()
                {
                    ID = new System.Guid(0x966c38c9, 0x3fa2, 0x4f6a, 0x95, 0xf6, 0x54, 0x75, 0xe7, 0x6d, 0xb0, 0xa9);
                }
                /// <summary>
                /// The toolbar holds six tools, Preview, RatingCalculate, Create, Edit,
                /// Applications and Delete, plus Refresh. Each has its own Guid.
                /// </summary>
                public static class PGPreviewTool
                {
                    public readonly static System.Guid ID;
                    static PGPreviewTool()
                    {
                        ID = new System.Guid(0xa0b5373a, 0xb0fc, 0x4dd9, 0x9f, 0xb0, 0x16, 0x0d, 0x1a, 0xf1, 0xd2, 0x32);
                    }
                }
                /// <summary>
                /// This class and its HIP-level namesake lack the Tool suffix the other tool
                /// classes carry. The name is used as it stands in both places.
                /// </summary>
                public static class PGRatingCalculate
                {
                    public readonly static System.Guid ID;
                    static PGRatingCalculate()
                    {
                        ID = new System.Guid(0x3aebdc0b, 0xd834, 0x4ff8, 0x8a, 0x20, 0x2c, 0x02, 0x56, 0xfb, 0x0d, 0x12);
                    }
                }
                public static class PGCreateTool
                {
                    public readonly static System.Guid ID;
                    static PGCreateTool()
                    {
                        ID = new System.Guid(0x53730a8f, 0x0819, 0x4480, 0x82, 0xc9, 0x5c, 0xc5, 0xd7, 0x44, 0xdc, 0x59);
                    }
                }
                /// <summary>
                /// Toolbar Edit, a distinct value from HIP.PGEditTool, which is declared at the end
                /// of HIP.
                /// </summary>
                public static class PGEditTool
                {
                    public readonly static System.Guid ID;
                    static PGEditTool()
                    {
                        ID = new System.Guid(0x15cb1880, 0x7572, 0x43ff, 0x9e, 0xbf, 0x54, 0x99, 0x20, 0x0f, 0x14, 0x21);
                    }
                }
                public static class PGApplicationsTool
                {
                    public readonly static System.Guid ID;
                    static PGApplicationsTool()
                    {
                        ID = new System.Guid(0x4d2313b0, 0x79b5, 0x4674, 0xaf, 0x2b, 0x90, 0x56, 0x53, 0xb9, 0x5e, 0x85);
                    }
                }
                /// <summary>
                /// Toolbar Delete. Its HIP-level counterpart sits near the top of HIP, and the two
                /// values differ.
                /// </summary>
                public static class PGDeleteTool
                {
                    public readonly static System.Guid ID;
                    static PGDeleteTool()
                    {
                        ID = new System.Guid(0xd41c5ba6, 0x7bf7, 0x4d52, 0x8f, 0x4f, 0xca, 0x57, 0xba, 0x67, 0xd4, 0x5f);
                    }
                }
                /// <summary>
                /// The seventh class in this toolbar. Its HIP-level namesake is declared after
                /// MainToolbar, and that order changes neither value.
                /// </summary>
                public static class PGRefreshTool
                {
                    public readonly static System.Guid ID;
                    static PGRefreshTool()
                    {
                        ID = new System.Guid(0xbe6ad7db, 0xded4, 0x4645, 0xaf, 0x84, 0x8d, 0x9f, 0x4c, 0x28, 0x3b, 0x04);
                    }
                }
            }
            /// <summary>
            /// The HIP-level Refresh. It is not the toolbar Refresh declared under MainToolbar.
            /// </summary>
            public static class PGRefreshTool
            {
                public readonly static System.Guid ID;
                static PGRefreshTool()
                {
                    ID = new System.Guid(0x8d3e99b6, 0xfbe9, 0x4acb, 0xa5, 0xa4, 0x69, 0xba, 0x12, 0x9b, 0x10, 0x96);
                }
            }
            /// <summary>
            /// The HIP-level RatingCalculate. Its Guid differs from MainToolbar.PGRatingCalculate.
            /// </summary>
            public static class PGRatingCalculate
            {
                public readonly static System.Guid ID;
                static PGRatingCalculate()
                {
                    ID = new System.Guid(0x015721a6, 0x19c2, 0x4a0d, 0xbd, 0xc6, 0x40, 0x27, 0xa9, 0x1d, 0x58, 0x02);
                }
            }
            /// <summary>
            /// HIP-level Preview. The messages screen has its own PGPreviewTool at the same path
            /// with a different Guid.
            /// </summary>
            public static class PGPreviewTool
            {
                public readonly static System.Guid ID;
                static PGPreviewTool()
                {
                    ID = new System.Guid(0x57f80862, 0x4aa9, 0x4375, 0xa9, 0x24, 0xab, 0xf2, 0xbe, 0x29, 0x55, 0x00);
                }
            }
            /// <summary>
            /// HIP-level Edit, the last class in the file. Because these fields are static readonly
            /// rather than constants, code compiled against this assembly reads the current value
            /// at run time instead of embedding it.
            /// </summary>
            public static class PGEditTool
            {
                public readonly static System.Guid ID;
                static PGEditTool()
                {
                    ID = new System.Guid(0x20109f73, 0xbe33, 0x4bca, 0x9a, 0xf5, 0x8f, 0x1c, 0xa8, 0xc9, 0x46, 0x30);
                }
            }
        }
    }
}
