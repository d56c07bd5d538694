/*
 * Holds Guid identifiers for a wizard form, nested as the outer class, then Form, then its
 * MainDataStep and FilesStep, then one class for each input control inside a step. Each control
 * class nests a ClusterID class with its own ID, so the name ClusterID alone does not pick out one
 * item and references need the full path. ContentVersionID appears twice, once in FilesStep and
 * once at the top level, with different values, and only the top-level one also carries a name
 * string.
 */
namespace GarviViaMetadataDecl2 {
    using System;

    public static class CPGContentVersionWizardFormConst {
        public static Guid ID = new Guid("{6C60EE09-71A4-481B-8970-253A69DC66CB}");
        
        public static class Form {
            public static Guid ID = new Guid("{0AA0001B-B555-4286-BC34-50804FD401EF}");
            
            public static class MainDataStep {
                public static Guid ID = new Guid("{740F5A1E-B4A4-4624-8138-316FABEA90EE}");
                
                public static class PGContentVersionVersionInputControl {
                    public static Guid ID = new Guid("{f47ec30e-d09d-4d5e-b3ba-1552be83b7d3}");
                    
                    /// <summary>
                    /// Every input control below repeats this ClusterID name, and the enclosing
                    /// control class decides which value is read.
                    /// </summary>
                    public static class ClusterID {
                        public static Guid ID = new Guid("{2600fa54-b48b-4b73-99f6-0aa84cee669a}");
                    }
                }

                /// <summary>
                /// The class name is used exactly as spelled, so any code referring to it must
                /// match that spelling.
                /// </summary>
                public static class PGContentVersionIsActiveInputContol {
                    public static Guid ID = new Guid("{0B052504-0226-4B26-86CC-1F1FF5A1369B}");
                    
                    public static class ClusterID {
                        public static Guid ID = new Guid("{e16fc8e0-409b-4c2d-8651-d400928ecbc1}");
                    }
                }

                public static class PGContentVersionRemarkInputControl {
                    public static Guid ID = new Guid("{9ABD35B7-AADB-4616-A7EC-5EBC23F8D239}");
                    
                    public static class ClusterID {
                        public static Guid ID = new Guid("{26b9db2a-0056-4391-9d31-e889278d1472}");
                    }
                }

                public static class PGContentVersionMainFileIDInputControl {
                    public static Guid ID = new Guid("{1f97a2fe-14d5-4c54-b381-9a8b77ccba53}");
                    
                    public static class ClusterID {
                        public static Guid ID = new Guid("{da429cf9-76e7-4893-b73e-5a5f4ebad48c}");
                    }
                }

                public static class PGContentVersionSizeInputControl {
                    public static Guid ID = new Guid("{5cd438c8-94f9-4cfd-b46d-54cfa5ec5eb8}");
                    
                    public static class ClusterID {
                        public static Guid ID = new Guid("{f5fd4eb2-97ff-4770-8127-5839bfb6644f}");
                    }
                }

                public static class PGContentVersionHasBackCompatibilityInputContol {
                    public static Guid ID = new Guid("{8211731D-1400-4534-B02A-C5D4425996B2}");
                    
                    public static class ClusterID {
                        public static Guid ID = new Guid("{FAAC2A9C-866B-462E-8EEE-D2261D5B7696}");
                    }
                }
            }

            public static class FilesStep {
                public static Guid ID = new Guid("{5834A7AA-A88F-4867-B420-A314B5919EB9}");
                
                /// <summary>
                /// This is separate from the top-level ContentVersionID class, and the two hold
                /// different GUID values, so taking one path in place of the other gives a
                /// different identifier.
                /// </summary>
                public static class ContentVersionID {
                    public static Guid ID = new Guid("{D179C43E-3781-4EE4-A2B2-B8CAF1B407B5}");
                }
            }
        }

        public static class ContentVersionID {
            public static Guid ID = new Guid("{f0963f58-19fa-49eb-97e0-adc023232441}");
            /// <summary>
            /// The text is identical to the class name, but renaming the class leaves this string
            /// unchanged, so the two can drift apart.
            /// </summary>
            public static string Name = "ContentVersionID";
        }
    }
}
