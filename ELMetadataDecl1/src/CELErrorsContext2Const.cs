/*
 * Gives GUIDs to a three-level chain: a root, a Context under it and one plug-in entry inside
 * Context. Each level sets its ID in its own static constructor, so reading the plug-in's ID does
 * not initialise Context or the root.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorsContext2Const
    {
        public static Guid ID;
        static CELErrorsContext2Const()
        {
            ELMetadataDecl1.CELErrorsContext2Const.ID = new Guid("{dcab22cd-57be-47c8-93db-5338265f360d}");
        }
        public static class Context
        {
            public static Guid ID;
            static Context()
            {
                ELMetadataDecl1.CELErrorsContext2Const.Context.ID = new Guid("{be99248a-80d5-4652-a174-e2100278298a}");
            }
            public static class ELUIPlugIns2_CErrorsContextPlugIn
            {
                public static Guid ID;
                static ELUIPlugIns2_CErrorsContextPlugIn()
                {
                    ELMetadataDecl1.CELErrorsContext2Const.Context.ELUIPlugIns2_CErrorsContextPlugIn.ID = new Guid("{1442bff4-3e51-4b80-9c6e-57946fa5d3fc}");
                }
            }
        }
    }
}
