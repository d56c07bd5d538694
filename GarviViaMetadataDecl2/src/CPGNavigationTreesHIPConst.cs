/*
 * Holds Guid identifiers for a HIP and its tools in two layers: tool classes declared directly
 * under HIP, and a MainToolbar class whose tool classes reuse the same names. The two sets are
 * separate classes with separate fields, so the class that contains a reference decides which ID
 * is read. For example, HIP.PGEditTool.ID and HIP.MainToolbar.PGEditTool.ID hold different GUIDs.
 */
namespace GarviViaMetadataDecl2 {
    using System;

    public static class CPGNavigationTreesHIPConst {
        public static Guid ID = new Guid("{51E8B48F-9E95-4F5C-897E-7EB07EFACED0}");
        
        public static class HIP {
            public static Guid ID = new Guid("{7763693E-3A73-48DF-93DD-A6FAB4B4B0A1}");
            
            /// <summary>
            /// HIP.PGRefreshTool and HIP.MainToolbar.PGRefreshTool hold different GUIDs, so a
            /// reference that leaves out MainToolbar gets this value instead of the toolbar's.
            /// </summary>
            public static class PGRefreshTool {
                public static Guid ID = new Guid("{85828D4D-37BC-4BF1-9DF1-17E253B30D16}");
            }

            public static class MainToolbar {
                public static Guid ID = new Guid("{3A897B5B-7D27-47DB-B1D2-D33958E45F73}");
                
                /// <summary>
                /// Like its siblings here, this toolbar tool shares its name with a tool class
                /// declared directly under HIP, and that class holds a different value.
                /// </summary>
                public static class PGEditTool {
                    public static Guid ID = new Guid("{3B91A09B-B870-4E0D-992E-D72AC2F99E5D}");
                }

                public static class PGRefreshTool {
                    public static Guid ID = new Guid("{5985926B-2F83-4D45-A32E-C9FD3558D011}");
                }

                public static class PGCreateTool {
                    public static Guid ID = new Guid("{60E79A5C-CCF1-46EC-987D-6990D8E9C66C}");
                }

                public static class PGPreviewTool {
                    public static Guid ID = new Guid("{A9D2F943-D9E1-4B75-B812-EDA1325CCB41}");
                }

                public static class PGDeleteTool {
                    public static Guid ID = new Guid("{7FCB721B-4214-4BA3-B6E7-F41BB06E4F1A}");
                }
            }

            public static class PGEditTool {
                public static Guid ID = new Guid("{B36E14E7-A869-447F-B400-A3BFE7CEF72B}");
            }

            public static class PGDeleteTool {
                public static Guid ID = new Guid("{ab702968-4ce5-4bf1-90c8-ad96ac63fe5f}");
            }

            public static class PGPreviewTool {
                public static Guid ID = new Guid("{6e7992fd-64bf-4922-9321-947d7a211f37}");
            }

            public static class PGCreateTool {
                public static Guid ID = new Guid("{d32c6986-f6c1-4008-bb6b-f512364798ee}");
            }
        }
    }
}
