/*
 * Holds Guid identifiers for a sessions HIP node, its tools, and a MainToolbar that repeats most
 * of those tools with its own Guids. Some toolbar tools nest a DataFilterExistDataPointID of their
 * own. The outer DateFilterExist also carries a Name string. Callers must give the full path,
 * because a tool name resolves to different values at the HIP level and at the MainToolbar level.
 * Each nested class initializes its own Guid independently.
 */
using System;

namespace GarviViaMetadataDecl1
{
    public static class CGarviViaSessionsHIPConst
    {
        public static Guid ID = new Guid("5aaed456-3703-48e3-9447-0c9945258e43");

        public static class HIP
        {
            public static Guid ID = new Guid("031157ad-a3f4-4192-b3bf-42c3c6734439");

            /// <summary>
            /// This HIP-level DataFilterExistDataPointID differs from the three copies nested under
            /// toolbar tools below.
            /// </summary>
            public static class DataFilterExistDataPointID
            {
                public static Guid ID = new Guid("006f95b8-d3d7-4ce4-82ec-6c4060c21764");
            }

            public static class PGGotoOwnerTool
            {
                public static Guid ID = new Guid("ce0cf881-1ad1-4748-8b9e-0182f703a434");
            }

            public static class PGDateToTool
            {
                public static Guid ID = new Guid("c76da571-a0b7-4a9f-8673-073cd9e1b097");
            }

            public static class PGXMLSaveTool
            {
                public static Guid ID = new Guid("ec23b978-adcd-4047-a29d-11038d9a4282");
            }

            public static class PGApplicationsTool
            {
                public static Guid ID = new Guid("194f1fb2-7029-4d1a-954d-1aef945806cc");
            }

            public static class PGDateFromTool
            {
                public static Guid ID = new Guid("6763b3e0-25be-4c5d-b9b8-2a0bcf0ccd05");
            }

            public static class PGGotoDeviceTool
            {
                public static Guid ID = new Guid("94a1b80f-0adf-4b75-a988-375f6b3332fc");
            }

            public static class PGRefreshTool
            {
                public static Guid ID = new Guid("685de80e-b219-4b16-83e7-df7f2ed66eb4");
            }

            /// <summary>
            /// Adds ToolbarSeparator, which has no HIP-level counterpart. Nested
            /// DataFilterExistDataPointID classes appear only under PGDateFromTool, PGDateToTool
            /// and PGApplicationsTool.
            /// </summary>
            public static class MainToolbar
            {
                public static Guid ID = new Guid("9c15e3ab-c57b-49c6-b03f-fa7821393200");

                public static class PGGotoOwnerTool
                {
                    public static Guid ID = new Guid("8b4989a7-8c11-4ff3-9fc0-4ccb8b46a34f");
                }

                public static class PGGotoSessionTool
                {
                    public static Guid ID = new Guid("75d71be8-602c-4f6c-8df2-6bcd99ee764e");
                }

                public static class PGXMLSaveTool
                {
                    public static Guid ID = new Guid("8bc03ef1-2e6f-4318-8089-1fa058243161");
                }

                public static class PGRefreshTool
                {
                    public static Guid ID = new Guid("eb9934ad-ee05-4959-b119-cfc7240a5b29");
                }

                /// <summary>
                /// Holds both the tool's Guid and a nested data-point Guid; reading the tool's ID
                /// does not touch the nested one.
                /// </summary>
                public static class PGDateFromTool
                {
                    public static Guid ID = new Guid("0f1f8e17-f251-4fd0-850f-f685612711ac");

                    /// <summary>
                    /// Scoped to the toolbar PGDateFromTool; its value differs from the
                    /// PGDateToTool and PGApplicationsTool copies.
                    /// </summary>
                    public static class DataFilterExistDataPointID
                    {
                        public static Guid ID = new Guid("cca8715d-6c2a-43bb-bf72-cbea973fda34");
                    }
                }

                /// <summary>
                /// Exists only under MainToolbar.
                /// </summary>
                public static class ToolbarSeparator
                {
                    public static Guid ID = new Guid("4034118f-66de-42ea-95b6-adfa668731b8");
                }

                public static class PGDateToTool
                {
                    public static Guid ID = new Guid("dafd0446-3011-4749-aba2-ec403260cdc8");

                    public static class DataFilterExistDataPointID
                    {
                        public static Guid ID = new Guid("9902855e-292f-488d-ad2d-481b2483919b");
                    }
                }

                public static class PGGotoDeviceTool
                {
                    public static Guid ID = new Guid("927e632c-5732-4aca-9ead-f59f865b158a");
                }

                public static class PGApplicationsTool
                {
                    public static Guid ID = new Guid("6df931dd-7b31-4a1e-931a-ba66d5c28027");

                    /// <summary>
                    /// Third copy of DataFilterExistDataPointID, each keyed to the tool class that
                    /// encloses it.
                    /// </summary>
                    public static class DataFilterExistDataPointID
                    {
                        public static Guid ID = new Guid("1ed9bdad-cede-4994-bf3e-329eb1b51b1e");
                    }
                }
            }

            /// <summary>
            /// HIP-level counterpart of MainToolbar.PGGotoSessionTool, with a different Guid.
            /// </summary>
            public static class PGGotoSessionTool
            {
                public static Guid ID = new Guid("3e69e80c-5ced-4540-b140-e441195add15");
            }
        }

        /// <summary>
        /// Sits outside HIP, directly under the outer class, and pairs a Guid with a Name string.
        /// </summary>
        public static class DateFilterExist
        {
            public static Guid ID = new Guid("f14d59f9-dea0-4a70-a198-7e500500b478");
            /// <summary>
            /// A literal that matches the class name. Renaming the class would not change it, so
            /// text lookups still use "DateFilterExist".
            /// </summary>
            public static string Name = "DateFilterExist";
        }
    }
}
