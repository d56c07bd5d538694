/*
 * Holds fixed Guid identifiers in nested static classes: the outer class, then Context, then one
 * class for each component or plugin. A caller names an item by its full path, such as
 * CPGApplicationsContextConst.Context.NavigationTreesComponent.ID.
 */
namespace GarviViaMetadataDecl2 {
    using System;

    public static class CPGApplicationsContextConst {
        /// <summary>
        /// Each ID is set by a static field initializer when its own class is first used, and
        /// because Guid is a struct, every read hands out a copy.
        /// </summary>
        public static Guid ID = new Guid("{fde4f6fb-6117-46eb-8a61-959d62c2d61c}");
        
        public static class Context {
            public static Guid ID = new Guid("{5d2509cf-cf21-4221-ae48-af5f4cd90613}");
            
            public static class NavigationTreesComponent {
                public static Guid ID = new Guid("{6A0B1C5B-4C58-4560-AA40-39EBC6A337C4}");
            }

            public static class ApplicationVersionsComponent {
                public static Guid ID = new Guid("{CA5D2A8D-9C57-4BF1-8FCF-4FAB6F422939}");
            }

            public static class PGApplicationsContextPlugin {
                public static Guid ID = new Guid("{A9CE07EC-A020-48E8-B8C3-F0BD93A6B306}");
            }
        }
    }
}
