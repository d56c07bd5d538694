/*
 * Holds Guid identifiers for a HIP node, its tool entries and a MainToolbar nested inside it,
 * addressed by full class path. Each tool name appears twice, once directly under HIP and once
 * under MainToolbar, and the two copies hold different Guids. Code must pick the path that matches
 * where the tool is placed. Each nested class initializes its own Guid on first access.
 */
using System;

namespace GarviViaMetadataDecl1
{
    public static class CGarviViaFilesHIPConst
    {
        public static Guid ID = new Guid("538777d4-3ae4-461c-bc80-86403a7eaf7e");

        public static class HIP
        {
            public static Guid ID = new Guid("552d5da7-fd1d-4996-9d21-09f2cf21b39c");

            /// <summary>
            /// Holds a different value from MainToolbar.PGXMLSaveTool.ID; the two are not
            /// interchangeable.
            /// </summary>
            public static class PGXMLSaveTool
            {
                public static Guid ID = new Guid("d6f017a0-34a6-41c2-ae9d-0e4450f17c8a");
            }

            public static class PGDeleteTool
            {
                public static Guid ID = new Guid("48b46c95-44a0-4ae3-a72d-0ff55790ba39");
            }

            public static class PGFileSaveTool
            {
                public static Guid ID = new Guid("55c6bd00-f9ec-48b1-9de1-19f799c61533");
            }

            /// <summary>
            /// Repeats the four tool names from HIP, each with its own Guid, plus its own ID for
            /// the toolbar itself.
            /// </summary>
            public static class MainToolbar
            {
                public static Guid ID = new Guid("bce7c6f9-0f41-4951-b1c2-d86245f1c5d2");

                public static class PGXMLSaveTool
                {
                    public static Guid ID = new Guid("7e89636d-24e5-42cb-a405-00d9f4d6c308");
                }

                public static class PGRefreshTool
                {
                    public static Guid ID = new Guid("91c8bc27-069f-42dd-a15b-a920035aaf26");
                }

                public static class PGFileSaveTool
                {
                    public static Guid ID = new Guid("a31f94d0-5116-49e3-b3fc-64fc685e3a25");
                }

                public static class PGDeleteTool
                {
                    public static Guid ID = new Guid("91bfc7e9-a300-4910-a989-786f39bc487a");
                }
            }

            /// <summary>
            /// Pairs with MainToolbar.PGRefreshTool, which holds a different Guid.
            /// </summary>
            public static class PGRefreshTool
            {
                public static Guid ID = new Guid("2199fd76-e1da-4c73-9508-f377eccdd7a6");
            }
        }
    }
}
