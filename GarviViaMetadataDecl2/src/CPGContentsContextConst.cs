/*
 * Holds Guid identifiers for a contents context: an outer ID, a Context ID, and one class each for
 * its versions component and its plugin, all reached through the full nested path.
 */
namespace GarviViaMetadataDecl2 {
    using System;

    public static class CPGContentsContextConst {
        public static Guid ID = new Guid("{F5146632-B6A4-47DE-9029-015B7A8F1333}");
        
        public static class Context {
            public static Guid ID = new Guid("{9087303f-3f38-4275-9cfd-082488a3817b}");
            
            public static class ContentVersionsComponent {
                public static Guid ID = new Guid("{67d6681d-62e9-4c1f-a123-25ec1091bc49}");
            }

            public static class PGContentsContextPlugIn {
                public static Guid ID = new Guid("{087ECFEE-9C45-4AEA-8BA0-D06E266597CD}");
            }
        }
    }
}
