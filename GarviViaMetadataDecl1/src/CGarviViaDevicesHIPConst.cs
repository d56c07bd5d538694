/*
 * Publishes fixed Guid identifiers, grouped by nesting, for a device-related HIP entry, its tools,
 * its main toolbar and a DateFilterExist entry. Every class assigns its ID, and DateFilterExist
 * also its Name, in an explicit static constructor. The runtime runs that constructor once, just
 * before the first read of any static member of that class. Nesting only shapes names: reading
 * HIP.MainToolbar.PGRefreshTool.ID runs that class's constructor alone, not those of HIP or the
 * outer class. Same-named classes at different depths hold different Guids, so callers must use
 * the full path.
 */
using System;
namespace GarviViaMetadataDecl1
{
    public static class CGarviViaDevicesHIPConst
    {
        /// <summary>
        /// Guid has no const form, so each ID is a static field filled here; for the same reason
        /// these values cannot appear in case labels or attribute arguments. A malformed literal
        /// makes the Guid constructor throw. The runtime reports that as
        /// TypeInitializationException, and every later access to the class throws again.
        /// </summary>
        static CGarviViaDevicesHIPConst()
        {
            ID = new Guid("{6d053436-e545-437c-bc41-060825546ad3}");
        }
        public static Guid ID;
        public static class HIP
        {
            static HIP()
            {
                ID = new Guid("{93b5dd00-c674-4a3b-ad85-1cfe2d0d3c3b}");
            }
            public static Guid ID;
            /// <summary>
            /// The only data point entry placed directly under HIP. The four same-named entries
            /// under the MainToolbar tools each carry their own Guid.
            /// </summary>
            public static class DateFilterExistDataPointID
            {
                static DateFilterExistDataPointID()
                {
                    ID = new Guid("{1d46ac97-22a5-410b-9d6d-68419983dbd9}");
                }
                public static Guid ID;
            }
            /// <summary>
            /// Each of the six tools directly under HIP reappears under MainToolbar with a
            /// different Guid (this one versus HIP.MainToolbar.PGApplicationsTool), so the two sets
            /// are not interchangeable.
            /// </summary>
            public static class PGApplicationsTool
            {
                static PGApplicationsTool()
                {
                    ID = new Guid("{ab8742d1-1e75-4246-97c5-14b2092d5e9f}");
                }
                public static Guid ID;
            }
            public static class PGGotoDeviceTool
            {
                static PGGotoDeviceTool()
                {
                    ID = new Guid("{7a1c743b-1053-40b7-86e7-6c941018cd55}");
                }
                public static Guid ID;
            }
            /// <summary>
            /// Of its seven children, ToolbarSeparator exists only here. PGRefreshTool,
            /// PGGotoDeviceTool and ToolbarSeparator are the ones without a nested
            /// DateFilterExistDataPointID.
            /// </summary>
            public static class MainToolbar
            {
                static MainToolbar()
                {
                    ID = new Guid("{01d5c692-cee4-4a6d-b14c-bdd669e12fb2}");
                }
                public static Guid ID;
                public static class PGApplicationsTool
                {
                    static PGApplicationsTool()
                    {
                        ID = new Guid("{7350263a-3dee-4305-8622-2b67def8d493}");
                    }
                    public static Guid ID;
                    /// <summary>
                    /// Reached as HIP.MainToolbar.PGApplicationsTool.DateFilterExistDataPointID.ID;
                    /// its Guid differs from the same-named entries under the other tools and under
                    /// HIP.
                    /// </summary>
                    public static class DateFilterExistDataPointID
                    {
                        static DateFilterExistDataPointID()
                        {
                            ID = new Guid("{28782930-a1f5-4091-a662-ae5af66c691f}");
                        }
                        public static Guid ID;
                    }
                }
                public static class PGRefreshTool
                {
                    static PGRefreshTool()
                    {
                        ID = new Guid("{eb2dce0d-f9b0-4492-a9a0-436c859c9805}");
                    }
                    public static Guid ID;
                }
                public static class PGDateToTool
                {
                    static PGDateToTool()
                    {
                        ID = new Guid("{9ae44dde-ec8a-4ca6-8d4c-71f699a88f1a}");
                    }
                    public static Guid ID;
                    public static class DateFilterExistDataPointID
                    {
                        static DateFilterExistDataPointID()
                        {
                            ID = new Guid("{31c264ce-0109-4ab5-8fb4-178b0e235d6b}");
                        }
                        public static Guid ID;
                    }
                }
                public static class PGDateFromTool
                {
                    static PGDateFromTool()
                    {
                        ID = new Guid("{997e9da4-1e76-4ab1-89f3-81c6dd3dea50}");
                    }
                    public static Guid ID;
                    public static class DateFilterExistDataPointID
                    {
                        static DateFilterExistDataPointID()
                        {
                            ID = new Guid("{20678c90-7da5-4c3d-bbfe-4a114ac1220e}");
                        }
                        public static Guid ID;
                    }
                }
                public static class PGGotoDeviceTool
                {
                    static PGGotoDeviceTool()
                    {
                        ID = new Guid("{db8a79df-5106-4849-88aa-8814e59d8936}");
                    }
                    public static Guid ID;
                }
                public static class ToolbarSeparator
                {
                    static ToolbarSeparator()
                    {
                        ID = new Guid("{cac13388-a650-4431-8c71-c0fa01f468e4}");
                    }
                    public static Guid ID;
                }
                public static class PGGotoOwnerTool
                {
                    static PGGotoOwnerTool()
                    {
                        ID = new Guid("{ae830951-6d71-4660-8b08-b3da6ff5786f}");
                    }
                    public static Guid ID;
                    public static class DateFilterExistDataPointID
                    {
                        static DateFilterExistDataPointID()
                        {
                            ID = new Guid("{4460cc17-31d2-482c-a29a-782519be7b37}");
                        }
                        public static Guid ID;
                    }
                }
            }
            public static class PGRefreshTool
            {
                static PGRefreshTool()
                {
                    ID = new Guid("{70edf194-e003-4d57-8f57-9fe88d62fba0}");
                }
                public static Guid ID;
            }
            public static class PGDateToTool
            {
                static PGDateToTool()
                {
                    ID = new Guid("{f2c65d09-cbb9-4bf4-87c3-aa18097b0687}");
                }
                public static Guid ID;
            }
            public static class PGDateFromTool
            {
                static PGDateFromTool()
                {
                    ID = new Guid("{a9d68bfd-57fc-432e-a278-edc836a4d2c2}");
                }
                public static Guid ID;
            }
            public static class PGGotoOwnerTool
            {
                static PGGotoOwnerTool()
                {
                    ID = new Guid("{77f22a36-12c6-4018-8a7c-98a137f75d34}");
                }
                public static Guid ID;
            }
        }
        /// <summary>
        /// Unlike the classes above, this one also carries a Name. Name is a literal copy of the
        /// class name, so renaming the class leaves Name unchanged. None of the
        /// DateFilterExistDataPointID classes holds this ID; each has its own Guid.
        /// </summary>
        public static class DateFilterExist
        {
            static DateFilterExist()
            {
                ID = new Guid("{7e4a3924-2e00-437f-a39a-bf64df702a16}");
                Name = "DateFilterExist";
            }
            public static Guid ID;
            public static string Name;
        }
    }
}
