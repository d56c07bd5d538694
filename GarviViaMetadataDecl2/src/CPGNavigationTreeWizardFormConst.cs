/*
 * Holds Guid identifiers for a navigation-tree wizard form, laid out as Form, then a MainDataStep
 * with three input controls, then a NodesStep. Each control nests its own ClusterID, so references
 * must name the control as well. A NavigationTreeID class appears both under NodesStep and at the
 * top level, and the two hold different values.
 */
namespace GarviViaMetadataDecl2 {
    using System;

    public static class CPGNavigationTreeWizardFormConst {
        public static Guid ID = new Guid("{72BB578E-02E5-48B5-83C0-F688C1D4E34F}");
        
        public static class Form {
            public static Guid ID = new Guid("{0883B932-9081-4397-B5BC-F5B87F024343}");
            
            public static class MainDataStep {
                public static Guid ID = new Guid("{997256F0-5981-43CF-B036-CF0F2E0A1800}");
                
                public static class PGNavigationTreeRemarkInputControl {
                    public static Guid ID = new Guid("{9E50700B-B90D-4346-9CB3-00B91B7E208F}");
                    
                    /// <summary>
                    /// This is one of three ClusterID classes in this step, and only the enclosing
                    /// control class tells them apart.
                    /// </summary>
                    public static class ClusterID {
                        public static Guid ID = new Guid("{58743504-0d11-46a7-a1c4-bca6b08121d9}");
                    }
                }

                public static class PGNavigationTreePlatformTypeInputControl {
                    public static Guid ID = new Guid("{D03EE40C-9119-40C4-97F1-6E64A95C1395}");
                    
                    public static class ClusterID {
                        public static Guid ID = new Guid("{3ffa6ad7-6635-430d-afb2-b13975e30f18}");
                    }
                }

                public static class PGNavigationTreeNameInputControl {
                    public static Guid ID = new Guid("{206C0CF4-B2A2-4268-B14A-D4A5AEB578EC}");
                    
                    public static class ClusterID {
                        public static Guid ID = new Guid("{3df02fc6-5570-4fe1-96c9-63e1a80fb5aa}");
                    }
                }
            }

            public static class NodesStep {
                public static Guid ID = new Guid("{C10AF470-6966-46C8-9C54-D525D420CA46}");
                
                /// <summary>
                /// This value differs from the top-level NavigationTreeID.ID below, so choosing the
                /// wrong path quietly yields the other GUID.
                /// </summary>
                public static class NavigationTreeID {
                    public static Guid ID = new Guid("{5c3ac2b8-e05b-4a60-a617-e2f085800289}");
                }
            }
        }

        public static class NavigationTreeID {
            public static Guid ID = new Guid("{470645d6-7be7-4383-a8da-9a374b8550f6}");
            /// <summary>
            /// The text equals the class name, and only this top-level class has a Name field,
            /// while the step-level one carries just an ID.
            /// </summary>
            public static string Name = "NavigationTreeID";
        }
    }
}
