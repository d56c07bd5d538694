/*
 * Holds fixed identifiers for the PGDevice entry: a name and GUID for the outer class, then two
 * nested groups, InstallInfoParam with three attribute entries and Device with sixteen. Each group
 * pairs a const cName with a cID GUID, and each a-prefixed field is a CAttributeTemplateConst
 * built from a braced GUID string and a name. All of the values are set inside static
 * constructors.
 */
namespace GarviViaMetadataDecl2
{
    using CALTARIOClientLibraryDecl1;

    public static class CPGDeviceConst
    {
        /// <summary>
        /// A const, so its value is copied into every assembly that compiles against it, and
        /// reading it does not run the static constructor below; changing it means rebuilding those
        /// callers.
        /// </summary>
        public const string oName = "PGDevice";
        /// <summary>
        /// A static field rather than a const, because a Guid cannot be a C# constant; it gets its
        /// value when the static constructor runs, before the first access to it.
        /// </summary>
        public static System.Guid oID;

        static CPGDeviceConst()
        {
            // The Guid string constructor accepts this braced form. A malformed string would throw
            // here, and an exception in a static constructor comes back as
            // TypeInitializationException on every later use of the class.
            oID = new System.Guid("{4e79e2ee-4589-46dc-8dde-0bad1a750328}");
        }

        /// <summary>
        /// Has its own static constructor, so using CPGDeviceConst does not initialise
        /// InstallInfoParam, and reading InstallInfoParam.cID does not initialise the outer class.
        /// </summary>
        public static class InstallInfoParam
        {
            public const string cName = "InstallInfoParam";
            public static System.Guid cID;
            public static CAttributeTemplateConst aParamLargeValue;
            public static CAttributeTemplateConst aParamName;
            public static CAttributeTemplateConst aParamValue;

            static InstallInfoParam()
            {
                cID = new System.Guid("{edfbaf89-eab8-469f-9609-75f5e191d8bb}");
                // Each entry takes the GUID string first and the name second; here the name is the
                // field name without its a prefix.
                aParamLargeValue = new CAttributeTemplateConst("{4e89cc77-2ee6-4c5c-809c-0af2c097a159}", "ParamLargeValue");
                aParamName = new CAttributeTemplateConst("{10d6194c-6d3d-4958-8502-840a953d965e}", "ParamName");
                aParamValue = new CAttributeTemplateConst("{ee6cb202-0ba8-441e-ba5a-a585003ccb81}", "ParamValue");
            }
        }

        public static class Device
        {
            public const string cName = "Device";
            public static System.Guid cID;
            public static CAttributeTemplateConst aSystemLanguage;
            public static CAttributeTemplateConst aLastIPAddress;
            public static CAttributeTemplateConst aApplicationID;
            public static CAttributeTemplateConst aInstallInfoLimitAdvertisingIDUsage;
            public static CAttributeTemplateConst aScreenDiagonal;
            public static CAttributeTemplateConst aDeviceType;
            public static CAttributeTemplateConst aInstallInfoAdvertisingID;
            public static CAttributeTemplateConst aInstallInfoCreationTimestamp;
            public static CAttributeTemplateConst aInstallInfoFirstAppVersion;
            public static CAttributeTemplateConst aLastApplicationVersion;
            public static CAttributeTemplateConst aDeviceInfoXML;
            public static CAttributeTemplateConst aInstallDate;
            public static CAttributeTemplateConst aLicenseInfoXML;
            public static CAttributeTemplateConst aServerLastUpdateDate;
            public static CAttributeTemplateConst aDeviceID;
            public static CAttributeTemplateConst aOSVersion;

            /// <summary>
            /// Assigns all sixteen fields above, in the order they are declared; a field added to
            /// the list without a line here stays null.
            /// </summary>
            static Device()
            {
                cID = new System.Guid("{40c815ee-e764-434e-aec7-e1eee83a059e}");
                aSystemLanguage = new CAttributeTemplateConst("{821d8926-96af-4c0b-995a-0b8b8155379b}", "SystemLanguage");
                aLastIPAddress = new CAttributeTemplateConst("{b768df14-81dc-44d0-9230-0d6fdf679354}", "LastIPAddress");
                aApplicationID = new CAttributeTemplateConst("{e713d817-d4a9-44c1-91e5-32a00b1057eb}", "ApplicationID");
                aInstallInfoLimitAdvertisingIDUsage = new CAttributeTemplateConst("{890660d2-d749-4fa5-b1fc-3cbc34bf0f84}", "InstallInfoLimitAdvertisingIDUsage");
                aScreenDiagonal = new CAttributeTemplateConst("{732bba41-3709-41d7-aed8-3d5909ebb8e9}", "ScreenDiagonal");
                aDeviceType = new CAttributeTemplateConst("{9a80a816-f8d0-4785-9eb7-5438887205c4}", "DeviceType");
                aInstallInfoAdvertisingID = new CAttributeTemplateConst("{d187ed05-06e9-46c3-a5a4-72acbb436aae}", "InstallInfoAdvertisingID");
                aInstallInfoCreationTimestamp = new CAttributeTemplateConst("{f456df35-0bdd-4df3-b064-7be6d87b5b42}", "InstallInfoCreationTimestamp");
                aInstallInfoFirstAppVersion = new CAttributeTemplateConst("{22877da5-c162-4570-9be8-8522083ebd58}", "InstallInfoFirstAppVersion");
                aLastApplicationVersion = new CAttributeTemplateConst("{defae289-51ad-427b-9df2-b8cfd3ef886b}", "LastApplicationVersion");
                aDeviceInfoXML = new CAttributeTemplateConst("{e18c01a6-6920-48b5-a321-be1a71977c2e}", "DeviceInfoXML");
                aInstallDate = new CAttributeTemplateConst("{bd84242e-5241-425a-8dc2-dfe0e52e2719}", "InstallDate");
                aLicenseInfoXML = new CAttributeTemplateConst("{4f1cba20-38ca-4a44-b066-e36191c1995e}", "LicenseInfoXML");
                aServerLastUpdateDate = new CAttributeTemplateConst("{678b332d-4db0-4b65-a2bd-f05151187a0c}", "ServerLastUpdateDate");
                // DeviceID is also an attribute name in the File, Session, session transfer Params
                // and user Device groups, each time with a different GUID, so the name alone does
                // not pick out this entry.
                aDeviceID = new CAttributeTemplateConst("{2d1fe4f0-39cf-4bd4-95cf-e573ffdbe9a2}", "DeviceID");
                aOSVersion = new CAttributeTemplateConst("{bf0662a0-2486-4fac-9289-f12ba664e0dc}", "OSVersion");
            }
        }
    }
}
