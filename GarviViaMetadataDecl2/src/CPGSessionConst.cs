/*
 * Defines the PGSession entry's name and GUID and a single nested Session group holding eighteen
 * attribute entries. Inside Session's static constructor, cID is parsed by the Guid constructor,
 * and each attribute entry is built from a braced GUID string and a name. That constructor runs
 * once, before the first access to any of Session's static fields.
 */
namespace GarviViaMetadataDecl2
{
    using CALTARIOClientLibraryDecl1;

    public static class CPGSessionConst
    {
        public const string oName = "PGSession";
        public static System.Guid oID;

        static CPGSessionConst()
        {
            oID = new System.Guid("{34464d61-020e-4945-a345-20e16319f192}");
        }

        public static class Session
        {
            public const string cName = "Session";
            /// <summary>
            /// Only this Guid and the a-prefixed fields depend on the static constructor; cName is
            /// a compile-time constant.
            /// </summary>
            public static System.Guid cID;
            public static CAttributeTemplateConst aNavigationCount;
            public static CAttributeTemplateConst aMaxFileSize;
            public static CAttributeTemplateConst aActiveDuration;
            public static CAttributeTemplateConst aClientLastUpdateDate;
            public static CAttributeTemplateConst aAnswerInternalCurrency;
            public static CAttributeTemplateConst aMaxNavigationDuration;
            public static CAttributeTemplateConst aInternalCurrencyVersion;
            public static CAttributeTemplateConst aInternalCurrencyReward;
            public static CAttributeTemplateConst aUserID;
            public static CAttributeTemplateConst aMaxFileSaveDuration;
            public static CAttributeTemplateConst aMaxFileLoadDuration;
            public static CAttributeTemplateConst aSessionDuration;
            public static CAttributeTemplateConst aIPAddress;
            public static CAttributeTemplateConst aRewardVideoInternalCurrency;
            public static CAttributeTemplateConst aBeginDate;
            public static CAttributeTemplateConst aDeviceID;
            public static CAttributeTemplateConst aApplicationVersion;
            public static CAttributeTemplateConst aServerLastUpdateDate;

            /// <summary>
            /// Assigns all eighteen fields. The statements are independent of each other, so their
            /// order matters only in that the first one to throw stops the rest and leaves the
            /// class unusable from then on.
            /// </summary>
            static Session()
            {
                cID = new System.Guid("{c1be91eb-6d31-4233-afa1-30178e0252e4}");
                aNavigationCount = new CAttributeTemplateConst("{378ae190-8016-44ad-91e4-03a9bca96f40}", "NavigationCount");
                aMaxFileSize = new CAttributeTemplateConst("{922467d7-e7be-435c-993c-04e264faed26}", "MaxFileSize");
                aActiveDuration = new CAttributeTemplateConst("{9fe7299e-c4fd-4539-ac41-1874942c4c86}", "ActiveDuration");
                aClientLastUpdateDate = new CAttributeTemplateConst("{4f00c263-2a44-4a8a-8079-1d9e33ab57f0}", "ClientLastUpdateDate");
                aAnswerInternalCurrency = new CAttributeTemplateConst("{0f59a374-fcb7-4615-910e-4efe124833c8}", "AnswerInternalCurrency");
                aMaxNavigationDuration = new CAttributeTemplateConst("{6bf09268-83f5-4ede-922d-501605c1d692}", "MaxNavigationDuration");
                aInternalCurrencyVersion = new CAttributeTemplateConst("{774c3643-1475-4d41-b5b9-6fd3ac86370a}", "InternalCurrencyVersion");
                aInternalCurrencyReward = new CAttributeTemplateConst("{3d41bf94-a22f-4092-8318-768851da7482}", "InternalCurrencyReward");
                // UserID appears again in File, in both transfer Params groups and in LinkedUser,
                // each time with its own GUID.
                aUserID = new CAttributeTemplateConst("{01ef7d08-c821-447b-8fb2-8344dd4e427a}", "UserID");
                aMaxFileSaveDuration = new CAttributeTemplateConst("{404fd2eb-c7ba-4b2b-a4be-87828260175d}", "MaxFileSaveDuration");
                aMaxFileLoadDuration = new CAttributeTemplateConst("{f277f481-9016-4ca9-ad5a-a199112f543d}", "MaxFileLoadDuration");
                aSessionDuration = new CAttributeTemplateConst("{31fdfc8c-22ef-405e-9ca9-c602ffc3b9ea}", "SessionDuration");
                aIPAddress = new CAttributeTemplateConst("{e87a096d-0e87-417a-a650-c82d6ef090f6}", "IPAddress");
                aRewardVideoInternalCurrency = new CAttributeTemplateConst("{70231714-5c92-4b27-b8eb-d718ab0fa2c2}", "RewardVideoInternalCurrency");
                aBeginDate = new CAttributeTemplateConst("{66ea52ee-7b61-45a0-b61e-db4c0bd9107f}", "BeginDate");
                aDeviceID = new CAttributeTemplateConst("{52165419-c299-485d-b350-e319e7014675}", "DeviceID");
                aApplicationVersion = new CAttributeTemplateConst("{da69ed9b-faf3-44fb-bbe5-ffa1d37da2f3}", "ApplicationVersion");
                // ServerLastUpdateDate is also defined in the device and user groups under the
                // same name but with different GUIDs.
                aServerLastUpdateDate = new CAttributeTemplateConst("{68c82ee6-b2f1-4b5d-9fd7-fd7c046385fd}", "ServerLastUpdateDate");
            }
        }
    }
}
