/*
 * Publishes Guids for an owner toolbar HIP entry with date-range and applications tools, plus a
 * HasApplicationsFilter entry that also carries a Name. Every class fills its fields in an
 * explicit static constructor, run once just before first access to that class's statics.
 * PGDateFromTool, PGDateToTool and PGApplicationsTool sit both directly under HIP and under
 * HIP.MainToolbar, with distinct Guids in each place.
 */
using System;
namespace GarviViaMetadataDecl1
{
    /// <summary>
    /// Owner toolbar identifiers, kept apart from CGarviViaOwnersHIPConst. The two classes share
    /// no Guids, even for tools with the same name.
    /// </summary>
    public static class CGarviViaOwnersToolbarConst
    {
        static CGarviViaOwnersToolbarConst()
        {
            ID = new Guid("{46089987-5a53-4695-8a54-c769ddf2c00e}");
        }
        public static Guid ID;
        public static class HIP
        {
            static HIP()
            {
                ID = new Guid("{33ddb29b-881b-4fbe-848d-3cd038c79784}");
            }
            public static Guid ID;
            /// <summary>
            /// HIP lists PGDateToTool before MainToolbar and PGDateFromTool after it. Declaration
            /// order has no effect on which constructor runs first; each runs on its own first
            /// access.
            /// </summary>
            public static class PGDateToTool
            {
                static PGDateToTool()
                {
                    ID = new Guid("{616bfaeb-6ba5-463d-a1cb-0eed7ece5186}");
                }
                public static Guid ID;
            }
            public static class MainToolbar
            {
                static MainToolbar()
                {
                    ID = new Guid("{6da8b979-1616-4b54-9de8-f56dfa1d8779}");
                }
                public static Guid ID;
                public static class PGApplicationsTool
                {
                    static PGApplicationsTool()
                    {
                        ID = new Guid("{d6db9737-5670-4b88-9744-04d8710c7aea}");
                    }
                    public static Guid ID;
                    /// <summary>
                    /// Only the MainToolbar copy of PGApplicationsTool holds this data point;
                    /// HIP.PGApplicationsTool has no nested class.
                    /// </summary>
                    public static class HasApplicationsFilterDataPointID
                    {
                        static HasApplicationsFilterDataPointID()
                        {
                            ID = new Guid("{e2c7a3b1-b002-4fdf-b47e-e44b2ac7b986}");
                        }
                        public static Guid ID;
                    }
                }
                public static class PGDateFromTool
                {
                    static PGDateFromTool()
                    {
                        ID = new Guid("{68c20aea-5f19-4df2-a02f-605a5e477825}");
                    }
                    public static Guid ID;
                }
                public static class PGDateToTool
                {
                    static PGDateToTool()
                    {
                        ID = new Guid("{eb33aa45-0cc2-4ffe-9945-c8d7d1b6b634}");
                    }
                    public static Guid ID;
                }
            }
            public static class PGDateFromTool
            {
                static PGDateFromTool()
                {
                    ID = new Guid("{2e48f332-18f1-477c-9ccc-f5c8ef6c08a0}");
                }
                public static Guid ID;
            }
            public static class PGApplicationsTool
            {
                static PGApplicationsTool()
                {
                    ID = new Guid("{6c012b3f-da7f-4862-b8e6-7ddba5e0488f}");
                }
                public static Guid ID;
            }
        }
        /// <summary>
        /// Name is a literal equal to the class name, not nameof, so a rename leaves it behind.
        /// This ID differs from HasApplicationsFilterDataPointID.ID.
        /// </summary>
        public static class HasApplicationsFilter
        {
            static HasApplicationsFilter()
            {
                ID = new Guid("{7d4aab02-9aa4-451a-92c7-c31f56858937}");
                Name = "HasApplicationsFilter";
            }
            public static Guid ID;
            public static string Name;
        }
    }
}
