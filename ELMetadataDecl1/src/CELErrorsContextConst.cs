/*
 * Has the same three-level shape as the Context2 constants (a root, a Context and one plug-in
 * entry), but uses its own GUIDs at every level, so the two sets are not interchangeable. Each ID
 * is parsed in its own class's static constructor on first access.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorsContextConst
    {
        public static Guid ID;
        static CELErrorsContextConst()
        {
            ELMetadataDecl1.CELErrorsContextConst.ID = new Guid("{e623d59e-60ef-40ae-bcc3-df2b95675c4f}");
        }
        public static class Context
        {
            public static Guid ID;
            static Context()
            {
                ELMetadataDecl1.CELErrorsContextConst.Context.ID = new Guid("{19d6d2a2-aa6a-462b-bec3-c2eaabfd5a1a}");
            }
            public static class ELErrorsContextPlugIn1
            {
                public static Guid ID;
                static ELErrorsContextPlugIn1()
                {
                    ELMetadataDecl1.CELErrorsContextConst.Context.ELErrorsContextPlugIn1.ID = new Guid("{196cca7f-3973-4d54-bd8c-7f94efc71521}");
                }
            }
        }
    }
}
