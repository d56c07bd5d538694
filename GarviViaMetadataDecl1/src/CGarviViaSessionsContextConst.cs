/*
 * Holds Guid identifiers for a sessions context, a DateFilterExist marker and a
 * PGSessionsContextPlugIn1 entry, reached by full class path; each nested class parses its Guid on
 * first access.
 */
using System;

namespace GarviViaMetadataDecl1
{
    public static class CGarviViaSessionsContextConst
    {
        public static Guid ID = new Guid("4c13e48e-830c-47fa-b517-9f7ad3931f11");

        public static class Context
        {
            public static Guid ID = new Guid("a64556d6-e901-4cac-b6c7-7a612e689932");

            /// <summary>
            /// Separate from the DateFilterExist classes in the devices, owners and sessions HIP
            /// files.
            /// </summary>
            public static class DateFilterExist
            {
                public static Guid ID = new Guid("b00e95c0-e7fc-4fa2-894c-a1616c8a1860");
            }

            public static class PGSessionsContextPlugIn1
            {
                public static Guid ID = new Guid("dbf36425-6f54-4414-ac36-aff82546965c");
            }
        }
    }
}
