/*
 * Defines the PGUser entry's name and GUID and five nested groups: User with thirteen attribute
 * entries, Authentication with ten, and Polyglot1Device, Device and LinkedUser with one each.
 * Every group follows the same pattern: a const cName, a cID GUID, and CAttributeTemplateConst
 * fields built in its own static constructor from a braced GUID string and a name. The groups
 * initialise independently, and none of the constructors reads another group's fields.
 */
namespace GarviViaMetadataDecl2
{
    using CALTARIOClientLibraryDecl1;

    public static class CPGUserConst
    {
        public const string oName = "PGUser";
        public static System.Guid oID;

        static CPGUserConst()
        {
            oID = new System.Guid("{6104c574-aeef-4ba8-b38a-2079db2eba27}");
        }

        public static class User
        {
            public const string cName = "User";
            public static System.Guid cID;
            public static CAttributeTemplateConst aPolyglot1OwnerID;
            public static CAttributeTemplateConst aCreateDate;
            public static CAttributeTemplateConst aLastPurchaseChangeDate;
            public static CAttributeTemplateConst aDevicesCount;
            public static CAttributeTemplateConst aPolyglot1ApplicationWorkMode;
            public static CAttributeTemplateConst aAuthenticationsString;
            public static CAttributeTemplateConst aPolyglot1PurchaseDate;
            /// <summary>
            /// LastApplicationVersion and LastIPAddress also exist in CPGDeviceConst.Device with
            /// the same names but other GUIDs.
            /// </summary>
            public static CAttributeTemplateConst aLastApplicationVersion;
            public static CAttributeTemplateConst aApplicationID;
            public static CAttributeTemplateConst aIsActive;
            public static CAttributeTemplateConst aServerLastUpdateDate;
            public static CAttributeTemplateConst aLastIPAddress;
            public static CAttributeTemplateConst aPurchasesString;

            static User()
            {
                // All thirteen User fields are assigned here, in the order they are declared; a
                // field left out would stay null.
                cID = new System.Guid("{0ce021ec-8027-4f3f-89e2-fd3102e2e0d8}");
                aPolyglot1OwnerID = new CAttributeTemplateConst("{601529f7-73b3-4914-943f-1ff6318771f9}", "Polyglot1OwnerID");
                aCreateDate = new CAttributeTemplateConst("{115f08d1-68b3-4379-a8f8-2d16aebf93f8}", "CreateDate");
                aLastPurchaseChangeDate = new CAttributeTemplateConst("{217a5b95-4af2-44dc-b900-397184055e85}", "LastPurchaseChangeDate");
                aDevicesCount = new CAttributeTemplateConst("{93683fe3-32fa-4d06-842e-595eedaa97f0}", "DevicesCount");
                aPolyglot1ApplicationWorkMode = new CAttributeTemplateConst("{8ad4ee7a-9c96-42e2-893a-64587452ebba}", "Polyglot1ApplicationWorkMode");
                aAuthenticationsString = new CAttributeTemplateConst("{2eb518f2-dedb-4270-be06-68905bc859da}", "AuthenticationsString");
                aPolyglot1PurchaseDate = new CAttributeTemplateConst("{5a24a993-0775-4c6a-ab19-718157339d8a}", "Polyglot1PurchaseDate");
                aLastApplicationVersion = new CAttributeTemplateConst("{b4e217f0-f23a-4727-ad61-85f148e5d977}", "LastApplicationVersion");
                aApplicationID = new CAttributeTemplateConst("{eb40f83f-2bff-4452-85b2-d113c461e45e}", "ApplicationID");
                aIsActive = new CAttributeTemplateConst("{73e97e66-0f41-4222-aeae-9cf30f14c794}", "IsActive");
                aServerLastUpdateDate = new CAttributeTemplateConst("{8f0deb31-2bc0-469c-841e-e6ec7aab1ec4}", "ServerLastUpdateDate");
                aLastIPAddress = new CAttributeTemplateConst("{bf7e590c-8806-4fc4-a128-e49ec4b5e71b}", "LastIPAddress");
                aPurchasesString = new CAttributeTemplateConst("{dbc89a2b-6348-4f79-bf54-8ca21eb34ede}", "PurchasesString");
            }
        }

        /// <summary>
        /// Its CreateDate has a different GUID from User's and PromoCode's, and its Type has a
        /// different GUID from PromoCode's.
        /// </summary>
        public static class Authentication
        {
            public const string cName = "Authentication";
            public static System.Guid cID;
            public static CAttributeTemplateConst aDomain;
            public static CAttributeTemplateConst aOtherSystemUserID;
            public static CAttributeTemplateConst aLastAuthenticationDate;
            public static CAttributeTemplateConst aPolyglotPassword;
            public static CAttributeTemplateConst aLastName;
            public static CAttributeTemplateConst aEmail;
            public static CAttributeTemplateConst aFirstName;
            public static CAttributeTemplateConst aPolyglotLogin;
            public static CAttributeTemplateConst aType;
            public static CAttributeTemplateConst aCreateDate;

            static Authentication()
            {
                // cID is assigned first, then the ten attribute entries. None depends on another,
                // so reordering these lines changes only which statement throws first if a string
                // is malformed.
                cID = new System.Guid("{8dc84ab8-a9e1-4423-9a4e-9d8672395b17}");
                aDomain = new CAttributeTemplateConst("{57ef2c44-6aa6-4b11-939c-2701b1a5aa4a}", "Domain");
                aOtherSystemUserID = new CAttributeTemplateConst("{c10715d5-e980-4031-9980-2da2d71a2a6f}", "OtherSystemUserID");
                aLastAuthenticationDate = new CAttributeTemplateConst("{183e6b77-a673-438c-83cd-3ebd47779cbc}", "LastAuthenticationDate");
                aPolyglotPassword = new CAttributeTemplateConst("{0204c95f-ff1d-42e7-88e6-4f19dfaf9d83}", "PolyglotPassword");
                aLastName = new CAttributeTemplateConst("{42300c5d-9197-4110-a589-6dd671f81d04}", "LastName");
                aEmail = new CAttributeTemplateConst("{e3b2df68-deb3-488a-8547-7ceb5fbd95ed}", "Email");
                aFirstName = new CAttributeTemplateConst("{86b3426d-e648-46a2-9f39-8a78c763677c}", "FirstName");
                aPolyglotLogin = new CAttributeTemplateConst("{95e49ab5-01a1-4da2-88e2-de65e9fd4163}", "PolyglotLogin");
                aType = new CAttributeTemplateConst("{3e38d82a-51ac-4698-a499-c0390edc28cf}", "Type");
                aCreateDate = new CAttributeTemplateConst("{dc94f889-f814-4534-9730-fb475111ab47}", "CreateDate");
            }
        }

        /// <summary>
        /// A group with one attribute entry; as with the others, C# runs its static constructor on
        /// first access, so aPolyglot1DeviceID is already set when it is read.
        /// </summary>
        public static class Polyglot1Device
        {
            public const string cName = "Polyglot1Device";
            public static System.Guid cID;
            public static CAttributeTemplateConst aPolyglot1DeviceID;

            static Polyglot1Device()
            {
                cID = new System.Guid("{3a4d8537-e53a-42bb-862b-9b2b1399fd41}");
                aPolyglot1DeviceID = new CAttributeTemplateConst("{acb97237-3a8e-4c82-bcd9-7290a50332a3}", "Polyglot1DeviceID");
            }
        }

        /// <summary>
        /// This nested Device shares its name with CPGDeviceConst.Device but has a different cID
        /// and a single DeviceID entry, so the two are reached through their outer classes.
        /// </summary>
        public static class Device
        {
            public const string cName = "Device";
            public static System.Guid cID;
            public static CAttributeTemplateConst aDeviceID;

            static Device()
            {
                cID = new System.Guid("{ab037534-e787-4a24-8966-9e4578dfa378}");
                // This DeviceID GUID also differs from the one in CPGDeviceConst.Device.aDeviceID,
                // even though both entries carry the name DeviceID.
                aDeviceID = new CAttributeTemplateConst("{81da8b51-0025-4aa1-a899-c394308abc0e}", "DeviceID");
            }
        }

        /// <summary>
        /// LinkedUser's single entry is named UserID, the same name used by attributes in Session,
        /// File and both transfer groups, but it has its own GUID.
        /// </summary>
        public static class LinkedUser
        {
            public const string cName = "LinkedUser";
            public static System.Guid cID;
            public static CAttributeTemplateConst aUserID;

            static LinkedUser()
            {
                cID = new System.Guid("{9dc8a82c-3e3d-4685-aecf-f2406ecc76a9}");
                aUserID = new CAttributeTemplateConst("{5fbc3b70-51d0-46e5-b8fa-a3d8d62ee316}", "UserID");
            }
        }
    }
}
