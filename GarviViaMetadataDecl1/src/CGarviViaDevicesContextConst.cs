/*
 * Holds fixed Guid identifiers arranged as nested static classes, so a caller reaches an
 * identifier by its path, such as
 * CGarviViaDevicesContextConst.Context.SessionsComponent.DateFilterExist.ID. Each nested class is
 * a separate type with its own static initializer, which parses its Guid string the first time
 * that class is touched. Reading an inner ID does not initialize the outer classes.
 */
using System;

namespace GarviViaMetadataDecl1
{
    public static class CGarviViaDevicesContextConst
    {
        public static Guid ID = new Guid("25c0df50-59e5-40dd-b702-e49e50c585ef");

        public static class Context
        {
            public static Guid ID = new Guid("77c6dd7d-b89a-408f-9793-f3548ead7581");

            public static class InstallInfoParamsComponent
            {
                public static Guid ID = new Guid("3b204dcf-9460-4bf9-880e-245fb40428e5");
            }

            public static class FilesComponent
            {
                public static Guid ID = new Guid("5db62a38-8324-4c95-8e5f-91d3822ee191");
            }

            /// <summary>
            /// This DateFilterExist holds a different Guid from the one nested under
            /// SessionsComponent, so code must use the full path to pick one.
            /// </summary>
            public static class DateFilterExist
            {
                public static Guid ID = new Guid("09b3a14f-2a22-4984-9475-89f5d28d9411");
            }

            public static class SessionsComponent
            {
                public static Guid ID = new Guid("be27f48b-25eb-4278-84c9-b4cf304ca623");

                /// <summary>
                /// Same name as Context.DateFilterExist but a separate value, scoped under
                /// SessionsComponent.
                /// </summary>
                public static class DateFilterExist
                {
                    public static Guid ID = new Guid("974eef61-fe10-4eb9-ab30-7c87f7b9a427");
                }
            }

            public static class PGDevicesContextPlugIn1
            {
                public static Guid ID = new Guid("04870cad-4eca-4758-a675-e67e69c24daa");
            }
        }
    }
}
