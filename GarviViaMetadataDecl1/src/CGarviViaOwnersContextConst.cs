/*
 * Holds Guid identifiers for an owners context and the components nested under it, addressed by
 * full class path. Some components carry their own nested filter identifiers. Names repeat across
 * files with different values, so callers must qualify by the outer class. For example,
 * Context.SessionsComponent.DateFilterExist here differs from the same path in
 * CGarviViaDevicesContextConst.
 */
using System;

namespace GarviViaMetadataDecl1
{
    public static class CGarviViaOwnersContextConst
    {
        public static Guid ID = new Guid("2f39c690-1c94-4235-90d1-25250b343847");

        public static class Context
        {
            public static Guid ID = new Guid("7ca2d7ad-9f19-4e54-8cef-7086378cb268");

            public static class PurchasesComponent
            {
                public static Guid ID = new Guid("5d4255de-0788-4610-99d3-4dd355a6a4ea");

                /// <summary>
                /// PurchasesComponent uses a class named HasFilters, where SessionsComponent and
                /// DevicesComponent use DateFilterExist; each holds its own Guid.
                /// </summary>
                public static class HasFilters
                {
                    public static Guid ID = new Guid("84adf94b-5b47-4285-97ce-59aa5f21271e");
                }
            }

            public static class SessionsComponent
            {
                public static Guid ID = new Guid("f05e247a-2e65-40b8-9455-e4f2eccecb4a");

                /// <summary>
                /// Distinct from DevicesComponent.DateFilterExist below, though both share the
                /// name.
                /// </summary>
                public static class DateFilterExist
                {
                    public static Guid ID = new Guid("8636aa22-7a14-4c1d-9ec7-b59a60d0d46e");
                }
            }

            public static class PGOwnersContextPlugIn
            {
                public static Guid ID = new Guid("1fa35955-f747-4977-a67d-c1f6a8d6a2e4");
            }

            public static class FilesComponent
            {
                public static Guid ID = new Guid("f0a93116-7157-4d69-a937-93a6549f9ca0");
            }

            public static class DevicesComponent
            {
                public static Guid ID = new Guid("0e1b1dbb-c825-4842-acd7-b0e9cde36160");

                /// <summary>
                /// Scoped to DevicesComponent; it has its own value, separate from the sessions
                /// filter above.
                /// </summary>
                public static class DateFilterExist
                {
                    public static Guid ID = new Guid("0245f523-e0f2-4b79-bb3e-7d0dfdbf5e56");
                }
            }

            /// <summary>
            /// FromContext has no nested members; only its own Guid is defined here.
            /// </summary>
            public static class FromContext
            {
                public static Guid ID = new Guid("521e01ff-1104-464a-bc5c-cd73f5c7e6db");
            }

            public static class AdPartnerRequestsComponent
            {
                public static Guid ID = new Guid("ba351a7c-60b1-48e8-b158-c3fd0a922b31");
            }
        }
    }
}
