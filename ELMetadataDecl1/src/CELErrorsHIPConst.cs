/*
 * Holds GUIDs for a HIP tree: a root, a HIP node, ten tool entries directly under HIP, and a
 * MainToolbar whose ten children reuse exactly those ten tool names in a different order. Each
 * name therefore exists twice, once as HIP.X and once as HIP.MainToolbar.X, with different GUIDs,
 * so code must use the full path to get the one it means. Each class parses its ID in its own
 * static constructor the first time it is read, independent of its parents.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorsHIPConst
    {
        /// <summary>
        /// The root ID is separate from HIP.ID, and neither static constructor runs the other.
        /// </summary>
        public static Guid ID;
        static CELErrorsHIPConst()
        {
            ELMetadataDecl1.CELErrorsHIPConst.ID = new Guid("{25d07595-3ff8-4a00-8930-fdefec61c110}");
        }
        public static class HIP
        {
            public static Guid ID;
            static HIP()
            {
                ELMetadataDecl1.CELErrorsHIPConst.HIP.ID = new Guid("{2da0b1f6-7302-4ce6-9617-195788adc60c}");
            }
            /// <summary>
            /// The direct HIP tools begin here, and each of the ten has a MainToolbar twin further
            /// down.
            /// </summary>
            public static class ELFromDateTool
            {
                public static Guid ID;
                static ELFromDateTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELFromDateTool.ID = new Guid("{9807feb8-ce05-4d3c-a98c-0f8d57f379a9}");
                }
            }
            /// <summary>
            /// Paired with ELFromDateTool above; both exist again under MainToolbar with their own
            /// GUIDs.
            /// </summary>
            public static class ELToDateTool
            {
                public static Guid ID;
                static ELToDateTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELToDateTool.ID = new Guid("{61076fc2-3db3-4729-90f8-372f768534ec}");
                }
            }
            /// <summary>
            /// The ELErrorEditTool under HIP; its MainToolbar twin is the last class in this file.
            /// </summary>
            public static class ELErrorEditTool
            {
                public static Guid ID;
                static ELErrorEditTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELErrorEditTool.ID = new Guid("{7e65725b-aef0-4ecd-9c64-4a7f714c47a6}");
                }
            }
            /// <summary>
            /// The preview tool at HIP level; its twin sits between ELErrorTypeTool and
            /// ELErrorCreateTool under MainToolbar.
            /// </summary>
            public static class ELPreviewTool
            {
                public static Guid ID;
                static ELPreviewTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELPreviewTool.ID = new Guid("{24703ff3-58a6-42c1-afe0-6dc5d8b9c320}");
                }
            }
            /// <summary>
            /// ELDeleteAllTool and ELErrorDeleteTool are separate entries with separate GUIDs at
            /// both levels.
            /// </summary>
            public static class ELDeleteAllTool
            {
                public static Guid ID;
                static ELDeleteAllTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELDeleteAllTool.ID = new Guid("{ab04660f-81bb-4aa5-ae6f-a1190665a635}");
                }
            }
            public static class ELErrorDeleteTool
            {
                public static Guid ID;
                static ELErrorDeleteTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELErrorDeleteTool.ID = new Guid("{1bf222b8-1674-4ee6-b1c3-c50832d764b7}");
                }
            }
            /// <summary>
            /// A direct HIP entry. The MainToolbar entry of the same name is a separate type, so
            /// reading one never initialises the other.
            /// </summary>
            public static class ELRefreshTool
            {
                public static Guid ID;
                static ELRefreshTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELRefreshTool.ID = new Guid("{57c7fd9f-4e26-4caa-8643-9ffa6e11fbb4}");
                }
            }
            public static class ELExportToXMLTool
            {
                public static Guid ID;
                static ELExportToXMLTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELExportToXMLTool.ID = new Guid("{6b40ad85-7166-4044-b708-5af9761cd5b1}");
                }
            }
            public static class ELErrorCreateTool
            {
                public static Guid ID;
                static ELErrorCreateTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELErrorCreateTool.ID = new Guid("{4a7dfd2d-86bb-4a74-b781-6e78424281af}");
                }
            }
            /// <summary>
            /// The last direct HIP tool. MainToolbar follows as the only child of HIP that itself
            /// has children.
            /// </summary>
            public static class ELErrorTypeTool
            {
                public static Guid ID;
                static ELErrorTypeTool()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.ELErrorTypeTool.ID = new Guid("{8307a4f8-c8c1-46a5-ad59-cedc8d9df3a2}");
                }
            }
            /// <summary>
            /// MainToolbar sets only its own ID. Each of its ten nested tool classes initialises on
            /// its own first access, and reading MainToolbar.ELRefreshTool.ID does not touch
            /// HIP.ELRefreshTool.
            /// </summary>
            public static class MainToolbar
            {
                public static Guid ID;
                static MainToolbar()
                {
                    ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ID = new Guid("{793062c8-d316-43ba-b796-ea60fcc1c8d1}");
                }
                /// <summary>
                /// Listed in a different order from the direct HIP tools. Order has no effect,
                /// since each value is fixed by its own class rather than by position.
                /// </summary>
                public static class ELExportToXMLTool
                {
                    public static Guid ID;
                    static ELExportToXMLTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELExportToXMLTool.ID = new Guid("{2dba325f-4e55-4b6f-8486-27eb7b4b7a30}");
                    }
                }
                public static class ELRefreshTool
                {
                    public static Guid ID;
                    static ELRefreshTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELRefreshTool.ID = new Guid("{57d1c3f4-ff8f-4adf-a9e6-2dec5e1434b8}");
                    }
                }
                public static class ELToDateTool
                {
                    public static Guid ID;
                    static ELToDateTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELToDateTool.ID = new Guid("{3c7637b9-057b-4faf-9e16-8414923dea99}");
                    }
                }
                public static class ELFromDateTool
                {
                    public static Guid ID;
                    static ELFromDateTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELFromDateTool.ID = new Guid("{1d051bc8-74f9-481c-8863-7c60d27b8eeb}");
                    }
                }
                public static class ELErrorDeleteTool
                {
                    public static Guid ID;
                    static ELErrorDeleteTool()
                    {
                        // MainToolbar's delete tool, distinct from HIP.ELErrorDeleteTool and from
                        // MainToolbar.ELDeleteAllTool just below.
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELErrorDeleteTool.ID = new Guid("{4c494143-b58d-4dbc-8bca-f7f84ab3b747}");
                    }
                }
                public static class ELDeleteAllTool
                {
                    public static Guid ID;
                    static ELDeleteAllTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELDeleteAllTool.ID = new Guid("{3a13d307-6cb6-4ec2-8a8b-dbc3b186bb76}");
                    }
                }
                public static class ELErrorTypeTool
                {
                    public static Guid ID;
                    static ELErrorTypeTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELErrorTypeTool.ID = new Guid("{bf4746da-a06e-4558-bebb-d4a1fb2d9052}");
                    }
                }
                public static class ELPreviewTool
                {
                    public static Guid ID;
                    static ELPreviewTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELPreviewTool.ID = new Guid("{b8120fd5-8e39-43d9-9c1d-ffb6fb43c742}");
                    }
                }
                public static class ELErrorCreateTool
                {
                    public static Guid ID;
                    static ELErrorCreateTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELErrorCreateTool.ID = new Guid("{387d97d3-b512-443a-b6a3-e5401944048f}");
                    }
                }
                /// <summary>
                /// Every tool here exists at both levels, so each one is made of a class under HIP
                /// and another under MainToolbar, each with its own GUID.
                /// </summary>
                public static class ELErrorEditTool
                {
                    public static Guid ID;
                    static ELErrorEditTool()
                    {
                        ELMetadataDecl1.CELErrorsHIPConst.HIP.MainToolbar.ELErrorEditTool.ID = new Guid("{4db0577f-79aa-42d7-985f-edb52f2445e6}");
                    }
                }
            }
        }
    }
}
