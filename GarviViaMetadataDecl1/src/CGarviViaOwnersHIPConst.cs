/*
 * Publishes fixed Guid identifiers for an owner-related HIP entry, its tools and its main toolbar.
 * Each identifier is set in an explicit static constructor that runs once, before that class's
 * first static access. PGPreviewTool, PGRefreshTool, PGAllUserNotConfirmPurchasesStringUpdateTool,
 * PGActivateTool and PGEditTool each appear twice, directly under HIP and under HIP.MainToolbar.
 * Each copy has a different Guid, so the nesting path picks the value. No class here holds a Name
 * string or a data point entry.
 */
using System;
namespace GarviViaMetadataDecl1
{
    public static class CGarviViaOwnersHIPConst
    {
        /// <summary>
        /// As in every class here, the Guid literal is parsed during type initialization. A
        /// malformed one makes each access to this class throw TypeInitializationException.
        /// </summary>
        static CGarviViaOwnersHIPConst()
        {
            ID = new Guid("{9cc36c57-cd12-4314-857e-f6f61af779d2}");
        }
        public static Guid ID;
        public static class HIP
        {
            static HIP()
            {
                ID = new Guid("{dafe2a5a-706b-488d-8e8a-f4b88b812bc6}");
            }
            public static Guid ID;
            public static class PGPreviewTool
            {
                static PGPreviewTool()
                {
                    ID = new Guid("{18bf899f-948a-46ca-9aa0-00793b54eb98}");
                }
                public static Guid ID;
            }
            public static class PGRefreshTool
            {
                static PGRefreshTool()
                {
                    ID = new Guid("{d7ac2aac-e740-4431-bf57-13095ccccfd0}");
                }
                public static Guid ID;
            }
            /// <summary>
            /// Its twin under MainToolbar has the same long name but another Guid, so the path, not
            /// the name, selects the value.
            /// </summary>
            public static class PGAllUserNotConfirmPurchasesStringUpdateTool
            {
                static PGAllUserNotConfirmPurchasesStringUpdateTool()
                {
                    ID = new Guid("{ff1ec9d5-065b-4c74-af60-19efae2174ef}");
                }
                public static Guid ID;
            }
            public static class PGActivateTool
            {
                static PGActivateTool()
                {
                    ID = new Guid("{c098f9ef-a77f-41a0-8f3f-249f2fdf3ec6}");
                }
                public static Guid ID;
            }
            /// <summary>
            /// Declares the same five tool names as HIP. Reading HIP.MainToolbar.PGEditTool.ID does
            /// not run HIP's static constructor, so HIP.ID stays unparsed until something reads it.
            /// </summary>
            public static class MainToolbar
            {
                static MainToolbar()
                {
                    ID = new Guid("{9e8460ee-233a-42c5-8a5e-9f4c8ead8a0d}");
                }
                public static Guid ID;
                public static class PGActivateTool
                {
                    static PGActivateTool()
                    {
                        ID = new Guid("{d2d827f8-6b0c-4c54-86b1-09c7cd10a16b}");
                    }
                    public static Guid ID;
                }
                public static class PGPreviewTool
                {
                    static PGPreviewTool()
                    {
                        ID = new Guid("{4ead5616-c3a3-47dd-80e5-1501d04c635d}");
                    }
                    public static Guid ID;
                }
                public static class PGRefreshTool
                {
                    static PGRefreshTool()
                    {
                        ID = new Guid("{f6f494f1-4a5c-4b3e-8d76-e9ae159be984}");
                    }
                    public static Guid ID;
                }
                public static class PGEditTool
                {
                    static PGEditTool()
                    {
                        ID = new Guid("{229ef242-41ef-4068-bf2a-9366212dd1f4}");
                    }
                    public static Guid ID;
                }
                public static class PGAllUserNotConfirmPurchasesStringUpdateTool
                {
                    static PGAllUserNotConfirmPurchasesStringUpdateTool()
                    {
                        ID = new Guid("{4d88469a-cf5a-4e98-bc51-fa7d151d5a63}");
                    }
                    public static Guid ID;
                }
            }
            /// <summary>
            /// Declared after MainToolbar and sharing only its name with
            /// HIP.MainToolbar.PGEditTool; the two Guids differ.
            /// </summary>
            public static class PGEditTool
            {
                static PGEditTool()
                {
                    ID = new Guid("{2f560227-cb51-4917-9ec7-bf1004b6bc91}");
                }
                public static Guid ID;
            }
        }
    }
}
