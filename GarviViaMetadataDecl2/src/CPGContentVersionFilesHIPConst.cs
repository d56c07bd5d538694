/*
 * Holds fixed Guid identifiers for a screen, its HIP level and the tools on that level and on its
 * main toolbar. They are nested as static classes, so the path of class names selects a value.
 * Each class carries one readonly static ID, set by its own static constructor, and no class reads
 * another's value, so there is no shared state and no required call order. Reading one ID runs
 * only that class's static constructor, not those of the classes around it.
 */
using System;
namespace GarviViaMetadataDecl2
{
    /// <summary>
    /// Identifiers for the content version files screen and its tools.
    /// </summary>
    public static class CPGContentVersionFilesHIPConst
    {
        /// <summary>
        /// Static readonly rather than const, so it cannot be a switch case label or an attribute
        /// argument. Compiled callers read it at run time instead of embedding it.
        /// </summary>
        public readonly static System.Guid ID;

        static CPGContentVersionFilesHIPConst()
        {
            // The first argument is above the signed int range, so this call binds to the Guid
            // constructor that takes uint, ushort and ushort ahead of the eight bytes.
            ID = new System.Guid(0xfe3c189e, 0xf046, 0x42d3, 0x83, 0xca, 0x91, 0x00, 0x71, 0xa1, 0x8b, 0x29);
        }

        public static class HIP
        {
            public readonly static System.Guid ID;
            static HIP()
            {
                ID = new System.Guid(0x541c5f9c, 0x83c0, 0x4924, 0x9b, 0xed, 0xb0, 0x6a, 0x96, 0xf7, 0x91, 0x89);
            }
            /// <summary>
            /// The HIP-level Edit. MainToolbar.PGEditTool is a different Guid.
            /// </summary>
            public static class PGEditTool
            {
                public readonly static System.Guid ID;
                static PGEditTool()
                {
                    ID = new System.Guid(0xd0147042, 0x6fb3, 0x4192, 0xb7, 0x10, 0x24, 0xcb, 0x94, 0x3e, 0x9b, 0x0a);
                }
            }
            /// <summary>
            /// The toolbar has Create, Delete, Edit, a separator and ZIP upload. Each has its own
            /// Guid.
            /// </summary>
            public static class MainToolbar
            {
                /// <summary>
                /// The toolbar's own identifier, not derived from any of the five tool IDs nested
                /// inside it.
                /// </summary>
                public readonly static System.Guid ID;
                static MainToolbar()
                {
                    ID = new System.Guid(0x6518a53e, 0xb90c, 0x4d70, 0x9a, 0x00, 0x2f, 0x0a, 0xd9, 0xd0, 0xa8, 0xee);
                }
                /// <summary>
                /// Example: reading HIP.MainToolbar.PGCreateTool.ID runs only this class's static
                /// constructor. HIP and MainToolbar keep their fields unset until one of their own
                /// members is read.
                /// </summary>
                public static class PGCreateTool
                {
                    public readonly static System.Guid ID;
                    static PGCreateTool()
                    {
                        ID = new System.Guid(0x26d0af7d, 0x739e, 0x4b3a, 0x98, 0xb6, 0x64, 0x69, 0x79, 0xf9, 0x1e, 0xc3);
                    }
                }
                /// <summary>
                /// Toolbar Delete. HIP.PGDeleteTool holds a different value, so a comparison
                /// against one never matches the other.
                /// </summary>
                public static class PGDeleteTool
                {
                    public readonly static System.Guid ID;
                    static PGDeleteTool()
                    {
                        ID = new System.Guid(0xa9f4588c, 0x21c6, 0x4cf8, 0x95, 0xb6, 0x89, 0x22, 0x0b, 0x90, 0x2c, 0x76);
                    }
                }
                public static class PGEditTool
                {
                    public readonly static System.Guid ID;
                    static PGEditTool()
                    {
                        ID = new System.Guid(0x350988eb, 0xcd8b, 0x4f2f, 0xa7, 0x47, 0xa6, 0x89, 0x72, 0x3e, 0x5c, 0xea);
                    }
                }
                /// <summary>
                /// The separator gets a Guid like any tool. Treat it as an entry in its own right,
                /// not as a gap.
                /// </summary>
                public static class ToolbarSeparator
                {
                    public readonly static System.Guid ID;
                    static ToolbarSeparator()
                    {
                        ID = new System.Guid(0x4aa31271, 0x6eda, 0x44e1, 0x8a, 0x6f, 0x88, 0x86, 0xa2, 0x12, 0x61, 0x39);
                    }
                }
                public static class PGZIPUpload
                {
                    public readonly static System.Guid ID;
                    static PGZIPUpload()
                    {
                        ID = new System.Guid(0x3d98ee29, 0x9ef0, 0x4e3f, 0x87, 0xc4, 0x67, 0xae, 0x7b, 0xce, 0xb6, 0x00);
                    }
                }
            }
            /// <summary>
            /// HIP-level Create, distinct from MainToolbar.PGCreateTool, so code has to use the
            /// path of the element it handles.
            /// </summary>
            public static class PGCreateTool
            {
                public readonly static System.Guid ID;
                static PGCreateTool()
                {
                    ID = new System.Guid(0x66943620, 0x3e67, 0x4c3b, 0x9d, 0x64, 0xc9, 0x5e, 0xa9, 0x0e, 0xfd, 0xcf);
                }
            }
            public static class PGDeleteTool
            {
                public readonly static System.Guid ID;
                static PGDeleteTool()
                {
                    ID = new System.Guid(0xe1345409, 0x69bb, 0x47b0, 0x88, 0x01, 0xb0, 0xc6, 0xff, 0x70, 0x08, 0xa7);
                }
            }
            /// <summary>
            /// The HIP-level ZIP upload. Its Guid is distinct from MainToolbar.PGZIPUpload.
            /// </summary>
            public static class PGZIPUpload
            {
                public readonly static System.Guid ID;
                static PGZIPUpload()
                {
                    // All twelve IDs in this file differ, so any of them can key a dictionary
                    // alongside the others without collision.
                    ID = new System.Guid(0x2945ddca, 0xf998, 0x4805, 0x87, 0xa0, 0x8d, 0xf1, 0xe9, 0x37, 0xba, 0xe0);
                }
            }
        }
    }
}
