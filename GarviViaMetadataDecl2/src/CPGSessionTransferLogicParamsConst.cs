/*
 * Defines the PGSessionTransferLogicParams entry's name and GUID and a nested Params group with
 * five attribute entries. They are the four names in the device transfer Params group plus
 * DeviceID, each under its own GUID.
 */
namespace GarviViaMetadataDecl2
{
    using CALTARIOClientLibraryDecl1;

    public static class CPGSessionTransferLogicParamsConst
    {
        public const string oName = "PGSessionTransferLogicParams";
        public static System.Guid oID;

        static CPGSessionTransferLogicParamsConst()
        {
            oID = new System.Guid("{7cc3a61e-ea8a-4e45-9a2e-29591675c717}");
        }

        /// <summary>
        /// Params is also the name of the nested group in CPGDevicesTransferLogicParamsConst, which
        /// has a different cID, so only the outer class tells the two apart.
        /// </summary>
        public static class Params
        {
            public const string cName = "Params";
            public static System.Guid cID;
            public static CAttributeTemplateConst aDateFrom;
            public static CAttributeTemplateConst aApplicationID;
            public static CAttributeTemplateConst aUserID;
            public static CAttributeTemplateConst aDateTo;
            public static CAttributeTemplateConst aDeviceID;

            static Params()
            {
                cID = new System.Guid("{3f6afd24-f2dc-4214-a344-ad322b0d05fc}");
                aDateFrom = new CAttributeTemplateConst("{4339b0a7-c6fe-473f-aa95-4b85a032125e}", "DateFrom");
                aApplicationID = new CAttributeTemplateConst("{662f713b-b203-4308-9d05-5db0ace671cb}", "ApplicationID");
                aUserID = new CAttributeTemplateConst("{c752e696-bd65-457c-a37f-a37a1878ccab}", "UserID");
                aDateTo = new CAttributeTemplateConst("{c2ea5979-f6a5-480f-90e2-b75b6ef7ae6b}", "DateTo");
                // DeviceID is the one entry this group has beyond the device transfer group; its
                // GUID differs from every other DeviceID entry in these classes.
                aDeviceID = new CAttributeTemplateConst("{d5b19d53-1127-49fb-83a8-d2cb8cf992ec}", "DeviceID");
            }
        }
    }
}
