/*
 * Defines the name and GUID for the PGDevicesTransferLogicParams entry and one nested Params group
 * with four attribute entries, ApplicationID, DateTo, UserID and DateFrom, all built in the
 * group's static constructor.
 */
namespace GarviViaMetadataDecl2
{
    using CALTARIOClientLibraryDecl1;

    public static class CPGDevicesTransferLogicParamsConst
    {
        public const string oName = "PGDevicesTransferLogicParams";
        public static System.Guid oID;

        static CPGDevicesTransferLogicParamsConst()
        {
            oID = new System.Guid("{bdf9f87e-b7ac-448b-87fa-822ca93aa29e}");
        }

        public static class Params
        {
            public const string cName = "Params";
            public static System.Guid cID;
            public static CAttributeTemplateConst aApplicationID;
            public static CAttributeTemplateConst aDateTo;
            public static CAttributeTemplateConst aUserID;
            public static CAttributeTemplateConst aDateFrom;

            static Params()
            {
                cID = new System.Guid("{3aa10b50-bfbb-4b60-a217-cce750ebe0ae}");
                // This ApplicationID has a GUID distinct from the ApplicationID entries in the
                // device, promo code, session transfer and user groups, so the GUID is what
                // separates them.
                aApplicationID = new CAttributeTemplateConst("{93ceb58d-89be-4247-8955-08c68cc6afaf}", "ApplicationID");
                aDateTo = new CAttributeTemplateConst("{0add6f4b-2b98-49ec-9947-91f70baf8d3a}", "DateTo");
                aUserID = new CAttributeTemplateConst("{71e3bbac-003b-4082-95e7-a6ed8f392fd5}", "UserID");
                aDateFrom = new CAttributeTemplateConst("{b818cb6f-0d3f-4637-ad7e-e72eee43a56f}", "DateFrom");
            }
        }
    }
}
