/*
 * Publishes Guids for a task tree, its AdminGroup and the tasks in it, each assigned in an
 * explicit static constructor that runs once just before first access to that class's statics. The
 * nesting path mirrors tree position: TaskTree contains AdminGroup, which contains nine tasks.
 * Only DraftClearTask has a child, ContextSettingsInputParam. Reading one task's ID initializes
 * that task's class alone, not AdminGroup or TaskTree.
 */
using System;
namespace GarviViaMetadataDecl1
{
    public static class CPGTaskTreeSettingsConst
    {
        /// <summary>
        /// Guid has no const form, hence static fields set here. A malformed literal throws during
        /// type initialization, and every access to the class then throws
        /// TypeInitializationException.
        /// </summary>
        static CPGTaskTreeSettingsConst()
        {
            ID = new Guid("{c1d44c4c-f57e-4e77-97f5-6cd78317a9ce}");
        }
        public static Guid ID;
        public static class TaskTree
        {
            static TaskTree()
            {
                ID = new Guid("{4b4979e2-7101-4163-bd38-7ceb1a13f919}");
            }
            public static Guid ID;
            /// <summary>
            /// AdminGroup.ID identifies the group node; none of the task classes holds or reads it.
            /// </summary>
            public static class AdminGroup
            {
                static AdminGroup()
                {
                    ID = new Guid("{e289adae-fa4e-4dbd-8ed8-2fc6c17fa7d8}");
                }
                public static Guid ID;
                public static class SessionsTask
                {
                    static SessionsTask()
                    {
                        ID = new Guid("{4b9f5cb3-210a-4075-9b1f-06c748e3f232}");
                    }
                    public static Guid ID;
                }
                public static class PromoCodesTask
                {
                    static PromoCodesTask()
                    {
                        ID = new Guid("{77f11fc0-70fc-425d-a142-1acdd1e2ef15}");
                    }
                    public static Guid ID;
                }
                public static class OwnersTask
                {
                    static OwnersTask()
                    {
                        ID = new Guid("{a215b411-6c06-410b-9fbc-1cd450fc382e}");
                    }
                    public static Guid ID;
                }
                public static class DevicesTask
                {
                    static DevicesTask()
                    {
                        ID = new Guid("{5033ca93-2be9-4fb9-9443-3c339bf3dbea}");
                    }
                    public static Guid ID;
                }
                public static class DraftClearTask
                {
                    static DraftClearTask()
                    {
                        ID = new Guid("{a354e9ce-7a7e-490a-8945-6ec28b90d451}");
                    }
                    public static Guid ID;
                    /// <summary>
                    /// Reached as TaskTree.AdminGroup.DraftClearTask.ContextSettingsInputParam.ID;
                    /// its Guid is independent of DraftClearTask.ID.
                    /// </summary>
                    public static class ContextSettingsInputParam
                    {
                        static ContextSettingsInputParam()
                        {
                            ID = new Guid("{1b290693-0900-4b64-8ac1-2144683e07f8}");
                        }
                        public static Guid ID;
                    }
                }
                public static class PurchasesTask
                {
                    static PurchasesTask()
                    {
                        ID = new Guid("{da6374fa-ae43-4cd2-93ff-648783ed7868}");
                    }
                    public static Guid ID;
                }
                public static class ApplicationsTask
                {
                    static ApplicationsTask()
                    {
                        ID = new Guid("{d11d091b-8b45-4eb9-a63a-94a99b5ad596}");
                    }
                    public static Guid ID;
                }
                public static class MessagesTask
                {
                    static MessagesTask()
                    {
                        ID = new Guid("{6d25d725-fe0d-47fa-a0e4-83b78db11a7f}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Last task in declaration order. Initialization order follows first access, not
                /// declaration order.
                /// </summary>
                public static class ContentsTask
                {
                    static ContentsTask()
                    {
                        ID = new Guid("{9426c9b1-6c1e-4b32-b017-edc4dcdb7150}");
                    }
                    public static Guid ID;
                }
            }
        }
    }
}
