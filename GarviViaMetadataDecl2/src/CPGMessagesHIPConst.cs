/*
 * Holds a tree of fixed Guid identifiers, read through paths such as
 * CPGMessagesHIPConst.HIP.MainToolbar.PGCreateTool.ID. Each nested static class keeps its value in
 * a static readonly ID field that its own static constructor assigns. A value is therefore set the
 * first time that class's members are touched. Touching an inner class does not run the
 * constructors of the classes around it. Tool names repeat at two depths, and only the full path
 * picks one value.
 */
using System;
namespace GarviViaMetadataDecl2
{
    public static class CPGMessagesHIPConst
    {
        /// <summary>
        /// Static readonly rather than const, because C# does not allow a Guid const. A readonly
        /// field is also read from this assembly at run time, so callers see the value assigned
        /// here rather than a copy compiled into them.
        /// </summary>
        public readonly static System.Guid ID;

        /// <summary>
        /// An explicit static constructor makes the runtime run it just before the first access to
        /// this class's ID, and only once.
        /// </summary>
        static CPGMessagesHIPConst()
        {
            ID = new System.Guid(0x0e841a3a, 0xee38, 0x4ec6, 0x91, 0xa6, 0xfb, 0xac, 0x66, 0x0e, 0x27, 0x2c);
        }

        /// <summary>
        /// HIP's own ID is separate from the IDs of the tool classes nested in it. Reading HIP.ID
        /// does not initialize any of them.
        /// </summary>
        public static class HIP
        {
            public readonly static System.Guid ID;
            static HIP()
            {
                ID = new System.Guid(0x51479efa, 0x5267, 0x4692, 0x84, 0x74, 0xe4, 0x24, 0x2e, 0xf7, 0xa7, 0xb9);
            }
            /// <summary>
            /// HIP.PGCreateTool and HIP.MainToolbar.PGCreateTool share a name but hold different
            /// Guids, so a reference must spell out the full path.
            /// </summary>
            public static class PGCreateTool
            {
                public readonly static System.Guid ID;
                static PGCreateTool()
                {
                    ID = new System.Guid(0xf7a9acf0, 0x67aa, 0x4c45, 0x9e, 0xca, 0x0f, 0xbe, 0xe1, 0xfa, 0xda, 0x7b);
                }
            }
            public static class PGRefreshTool
            {
                public readonly static System.Guid ID;
                static PGRefreshTool()
                {
                    ID = new System.Guid(0xd429363d, 0x0b39, 0x4e64, 0x9e, 0x14, 0x27, 0x3a, 0x33, 0x70, 0xf4, 0xb2);
                }
            }
            public static class PGApplicationsTool
            {
                public readonly static System.Guid ID;
                static PGApplicationsTool()
                {
                    ID = new System.Guid(0xcc51c623, 0x1724, 0x4f8f, 0x86, 0x5f, 0x38, 0xa8, 0xad, 0xf4, 0xef, 0x73);
                }
            }
            public static class PGPreviewTool
            {
                public readonly static System.Guid ID;
                static PGPreviewTool()
                {
                    ID = new System.Guid(0xd169d985, 0x0dd8, 0x4612, 0x80, 0x18, 0x59, 0x70, 0xf5, 0xde, 0xb0, 0x86);
                }
            }
            public static class PGEditTool
            {
                public readonly static System.Guid ID;
                static PGEditTool()
                {
                    ID = new System.Guid(0x0acfb1ff, 0x2781, 0x4e57, 0x99, 0x88, 0xa0, 0x9a, 0x4b, 0xf1, 0xf5, 0x51);
                }
            }
            /// <summary>
            /// MainToolbar repeats all six tool names found directly under HIP, each with a value
            /// of its own. Moving a reference between the two levels silently changes which Guid it
            /// gets, since both are plain Guid fields.
            /// </summary>
            public static class MainToolbar
            {
                public readonly static System.Guid ID;
                static MainToolbar()
                {
                    ID = new System.Guid(0x79421a25, 0x8c78, 0x4e88, 0xaa, 0xa6, 0xa3, 0x31, 0x80, 0xe2, 0xf4, 0xdb);
                }
                public static class PGApplicationsTool
                {
                    public readonly static System.Guid ID;
                    static PGApplicationsTool()
                    {
                        ID = new System.Guid(0xd8be4a11, 0x7085, 0x4141, 0xa6, 0x68, 0x16, 0x1b, 0xf7, 0x36, 0x1e, 0xa6);
                    }
                }
                public static class PGCreateTool
                {
                    public readonly static System.Guid ID;
                    static PGCreateTool()
                    {
                        ID = new System.Guid(0x793d0262, 0xdeda, 0x46d0, 0x91, 0x00, 0x8d, 0x0a, 0x9e, 0x2a, 0xcd, 0x7f);
                    }
                }
                public static class PGEditTool
                {
                    public readonly static System.Guid ID;
                    static PGEditTool()
                    {
                        ID = new System.Guid(0x95dcdf98, 0x9956, 0x444f, 0xb1, 0x32, 0x7a, 0xfe, 0xf2, 0xce, 0x8a, 0x24);
                    }
                }
                public static class PGPreviewTool
                {
                    public readonly static System.Guid ID;
                    static PGPreviewTool()
                    {
                        ID = new System.Guid(0xbed5e372, 0x45de, 0x404d, 0x9e, 0x35, 0xd8, 0xc9, 0x44, 0xd4, 0x4b, 0x10);
                    }
                }
                public static class PGRefreshTool
                {
                    public readonly static System.Guid ID;
                    static PGRefreshTool()
                    {
                        ID = new System.Guid(0xa6db97e9, 0x0665, 0x4bbb, 0xbb, 0x8b, 0xe6, 0x3d, 0x96, 0x73, 0x33, 0x0f);
                    }
                }
                public static class PGDeleteTool
                {
                    public readonly static System.Guid ID;
                    static PGDeleteTool()
                    {
                        ID = new System.Guid(0x6f03f415, 0x378f, 0x4a74, 0x8a, 0x5a, 0xd7, 0x9e, 0x54, 0xdb, 0x77, 0x90);
                    }
                }
            }
            /// <summary>
            /// HIP.PGDeleteTool comes after MainToolbar in the source, but declaration order has no
            /// effect. Each class's ID is fixed by its own constructor when that class is first
            /// used.
            /// </summary>
            public static class PGDeleteTool
            {
                public readonly static System.Guid ID;
                static PGDeleteTool()
                {
                    ID = new System.Guid(0xc204f333, 0xcf81, 0x4a29, 0xa7, 0xb6, 0xd0, 0x77, 0x22, 0x3f, 0xb5, 0x10);
                }
            }
        }
    }
}
