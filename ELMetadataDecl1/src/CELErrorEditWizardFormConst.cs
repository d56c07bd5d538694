/*
 * Lays out GUIDs for a form tree: a root, a Form, a MainStep inside it holding three attribute
 * input controls, and a plugin component beside MainStep. Each nested class parses its ID in its
 * own static constructor on first use, so the values never depend on the outer classes having been
 * touched. The class named ErrorID occurs at five places (once inside each of the three controls,
 * once under MainStep and once at the top level), each with a different GUID, and only the
 * top-level one also carries a Name string.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorEditWizardFormConst
    {
        public static Guid ID;
        static CELErrorEditWizardFormConst()
        {
            ELMetadataDecl1.CELErrorEditWizardFormConst.ID = new Guid("{ed96593f-b90d-4fc1-998e-f1965e892fc0}");
        }
        public static class Form
        {
            public static Guid ID;
            static Form()
            {
                ELMetadataDecl1.CELErrorEditWizardFormConst.Form.ID = new Guid("{88625789-2df8-40ec-9f88-a24e270d44c7}");
            }
            /// <summary>
            /// MainStep's static constructor sets only MainStep.ID, and its four nested classes
            /// initialise themselves independently.
            /// </summary>
            public static class MainStep
            {
                public static Guid ID;
                static MainStep()
                {
                    ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ID = new Guid("{7ba688da-6ca7-430e-8c25-99d065bc8eaf}");
                }
                /// <summary>
                /// Each input control here has its own ErrorID child. The control and its ErrorID
                /// are separate types, so reading ELBodyAttributeInputControl.ErrorID.ID does not
                /// run the control's own static constructor.
                /// </summary>
                public static class ELBodyAttributeInputControl
                {
                    public static Guid ID;
                    static ELBodyAttributeInputControl()
                    {
                        ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ELBodyAttributeInputControl.ID = new Guid("{d1ec24c6-06a4-4fb0-9aeb-281a4e62d0c2}");
                    }
                    public static class ErrorID
                    {
                        public static Guid ID;
                        static ErrorID()
                        {
                            ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ELBodyAttributeInputControl.ErrorID.ID = new Guid("{d5244c14-75dd-4750-b692-152dbc2517b6}");
                        }
                    }
                }
                public static class ELMessageAttributeInputControl
                {
                    public static Guid ID;
                    static ELMessageAttributeInputControl()
                    {
                        ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ELMessageAttributeInputControl.ID = new Guid("{7796069b-0b44-4359-8a1c-48df6fd1e94b}");
                    }
                    public static class ErrorID
                    {
                        public static Guid ID;
                        static ErrorID()
                        {
                            ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ELMessageAttributeInputControl.ErrorID.ID = new Guid("{9496d05a-334c-4a3c-a829-ad3f3dbb52d1}");
                        }
                    }
                }
                public static class ELTimeAttributeInputControl
                {
                    public static Guid ID;
                    static ELTimeAttributeInputControl()
                    {
                        ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ELTimeAttributeInputControl.ID = new Guid("{53eadf2e-69b1-4e67-942c-911a5fd56ccb}");
                    }
                    public static class ErrorID
                    {
                        public static Guid ID;
                        static ErrorID()
                        {
                            ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ELTimeAttributeInputControl.ErrorID.ID = new Guid("{8b84a20a-c52b-4650-83e8-a536abbe46ee}");
                        }
                    }
                }
                /// <summary>
                /// MainStep's own ErrorID, distinct from the three per-control ErrorID classes
                /// above and from the top-level ErrorID at the end of the file.
                /// </summary>
                public static class ErrorID
                {
                    public static Guid ID;
                    static ErrorID()
                    {
                        ELMetadataDecl1.CELErrorEditWizardFormConst.Form.MainStep.ErrorID.ID = new Guid("{387ebcdf-e3c1-4a80-a5f8-9750aae63ec7}");
                    }
                }
            }
            /// <summary>
            /// Sits beside MainStep under Form, not inside it, and has no children.
            /// </summary>
            public static class ErrorParamsPluginComponent
            {
                public static Guid ID;
                static ErrorParamsPluginComponent()
                {
                    ELMetadataDecl1.CELErrorEditWizardFormConst.Form.ErrorParamsPluginComponent.ID = new Guid("{8ee1bef7-a909-4e84-9498-ba0bb84a3215}");
                }
            }
        }
        /// <summary>
        /// The only ErrorID here with a Name. It is a static field set in the static constructor
        /// rather than a const, so callers read it at run time instead of having it copied into
        /// their own assemblies.
        /// </summary>
        public static class ErrorID
        {
            public static Guid ID;
            public static string Name;
            static ErrorID()
            {
                ELMetadataDecl1.CELErrorEditWizardFormConst.ErrorID.ID = new Guid("{b153bc47-1e56-4850-840c-fc74e0e94b86}");
                ELMetadataDecl1.CELErrorEditWizardFormConst.ErrorID.Name = "ErrorID";
            }
        }
    }
}
