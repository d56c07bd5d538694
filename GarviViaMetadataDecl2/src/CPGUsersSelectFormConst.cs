/*
 * Holds Guid identifiers for a user-selection form: the Form, a plugin class, and a MainDataStep
 * with FromContext and ApplicationID entries. A top-level ApplicationID also carries a name string
 * besides its ID.
 */
namespace GarviViaMetadataDecl2 {
    using System;

    public static class CPGUsersSelectFormConst {
        public static Guid ID = new Guid("{BDFB6F6C-DA1C-4C2B-92B5-489BBCF6C12F}");
        
        public static class Form {
            public static Guid ID = new Guid("{82a9f937-62fa-49c2-851f-36e87b5ece45}");
            
            public static class PGUserSelectFormPlugIn {
                public static Guid ID = new Guid("{9C4B058F-95A1-472F-A437-01E9949CFC7B}");
            }

            public static class MainDataStep {
                public static Guid ID = new Guid("{e46328d4-016b-41b0-b7d2-3ed690c39410}");
                
                public static class FromContext {
                    public static Guid ID = new Guid("{3750a7c5-9915-4889-ad82-61f160fc7ad2}");
                }

                public static class ApplicationID {
                    /// <summary>
                    /// Its value differs from the top-level ApplicationID.ID, and this step-level
                    /// class has no Name field.
                    /// </summary>
                    public static Guid ID = new Guid("{15E37D57-0711-4381-97ED-AB421B7A2018}");
                }
            }
        }

        public static class ApplicationID {
            public static Guid ID = new Guid("{1418d5e4-0c27-42c3-af54-8db94e72551b}");
            /// <summary>
            /// The text matches the class name exactly, but renaming the class would not update it.
            /// </summary>
            public static string Name = "ApplicationID";
        }
    }
}
