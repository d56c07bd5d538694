/*
 * Gives GUIDs to a tree of nested static classes: a root, a HIP node, and tool entries that sit
 * either directly under HIP or under its Toolbar. Each class sets its own ID in its own static
 * constructor, so reading one ID initialises only that class. The same tool names appear at both
 * levels with different GUIDs, so the full nested path, not the short name, picks the value.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorEditHIPConst
    {
        public static Guid ID;
        static CELErrorEditHIPConst()
        {
            ELMetadataDecl1.CELErrorEditHIPConst.ID = new Guid("{a2fc888c-d2bc-4388-b35d-0c901821cc13}");
        }
        public static class HIP
        {
            public static Guid ID;
            static HIP()
            {
                ELMetadataDecl1.CELErrorEditHIPConst.HIP.ID = new Guid("{82153653-7c35-4bab-af0d-1f6347d78bda}");
            }
            /// <summary>
            /// Distinct from HIP.Toolbar.ELErrorParamAddTool below, and a path that reaches the
            /// wrong one still compiles but yields the other GUID.
            /// </summary>
            public static class ELErrorParamAddTool
            {
                public static Guid ID;
                static ELErrorParamAddTool()
                {
                    ELMetadataDecl1.CELErrorEditHIPConst.HIP.ELErrorParamAddTool.ID = new Guid("{fc071afd-60aa-4784-8b1c-3cfe5dcafa16}");
                }
            }
            /// <summary>
            /// Holds three tool entries (edit, delete and add) whose names repeat the direct HIP
            /// children, each with its own GUID.
            /// </summary>
            public static class Toolbar
            {
                public static Guid ID;
                static Toolbar()
                {
                    ELMetadataDecl1.CELErrorEditHIPConst.HIP.Toolbar.ID = new Guid("{1fd93de8-5353-44ce-9e61-b76f57e7cec5}");
                }
                public static class ELErrorParamEditTool
                {
                    public static Guid ID;
                    static ELErrorParamEditTool()
                    {
                        ELMetadataDecl1.CELErrorEditHIPConst.HIP.Toolbar.ELErrorParamEditTool.ID = new Guid("{27dd75a3-292e-4206-b410-2907cad3cb1a}");
                    }
                }
                public static class ELErrorParamDeleteTool
                {
                    public static Guid ID;
                    static ELErrorParamDeleteTool()
                    {
                        ELMetadataDecl1.CELErrorEditHIPConst.HIP.Toolbar.ELErrorParamDeleteTool.ID = new Guid("{19606419-320f-4cf6-8d27-1f7f6ffd4a72}");
                    }
                }
                public static class ELErrorParamAddTool
                {
                    public static Guid ID;
                    static ELErrorParamAddTool()
                    {
                        ELMetadataDecl1.CELErrorEditHIPConst.HIP.Toolbar.ELErrorParamAddTool.ID = new Guid("{5ff0e57e-073a-4438-85b7-2f51014d903d}");
                    }
                }
            }
            /// <summary>
            /// A direct child of HIP, separate from Toolbar.ELErrorParamDeleteTool, and the edit
            /// tool after it follows the same split.
            /// </summary>
            public static class ELErrorParamDeleteTool
            {
                public static Guid ID;
                static ELErrorParamDeleteTool()
                {
                    ELMetadataDecl1.CELErrorEditHIPConst.HIP.ELErrorParamDeleteTool.ID = new Guid("{b578811d-06dd-4b42-998d-9ec7a30d1757}");
                }
            }
            public static class ELErrorParamEditTool
            {
                public static Guid ID;
                static ELErrorParamEditTool()
                {
                    ELMetadataDecl1.CELErrorEditHIPConst.HIP.ELErrorParamEditTool.ID = new Guid("{1171d381-f38f-438c-a664-864704b39591}");
                }
            }
        }
    }
}
