/*
 * Defines the PGPromoCode entry's name and GUID with two nested groups: PromoCode, with ten
 * attribute entries, and StoreProduct, with three. Each group keeps its own cName and cID and
 * builds its CAttributeTemplateConst fields in its own static constructor. As a result, the two
 * groups initialise independently of each other and of the outer class.
 */
namespace GarviViaMetadataDecl2
{
    using CALTARIOClientLibraryDecl1;

    public static class CPGPromoCodeConst
    {
        public const string oName = "PGPromoCode";
        public static System.Guid oID;

        static CPGPromoCodeConst()
        {
            oID = new System.Guid("{ff51df7d-ff04-4f31-9226-327852feebcc}");
        }

        public static class PromoCode
        {
            public const string cName = "PromoCode";
            public static System.Guid cID;
            public static CAttributeTemplateConst aPromoCode;
            public static CAttributeTemplateConst aPauseDate;
            public static CAttributeTemplateConst aCreateDate;
            public static CAttributeTemplateConst aType;
            public static CAttributeTemplateConst aOwnerID;
            public static CAttributeTemplateConst aRemark;
            public static CAttributeTemplateConst aEndDate;
            public static CAttributeTemplateConst aApplicationID;
            public static CAttributeTemplateConst aConsumersMaxCount;
            public static CAttributeTemplateConst aBeginDate;

            static PromoCode()
            {
                cID = new System.Guid("{1df92161-91b7-4772-b80e-0d4dc601a7d6}");
                // Passes cName rather than a literal, so this attribute's name is the group's
                // name, "PromoCode", and changing cName renames the attribute too. Because cName
                // is a const, using it here does not depend on initialisation order.
                aPromoCode = new CAttributeTemplateConst("{02af8101-af00-430a-92f9-2dd0feadde36}", cName);
                aPauseDate = new CAttributeTemplateConst("{750eaac6-b464-446e-971a-3720db17c9c2}", "PauseDate");
                aCreateDate = new CAttributeTemplateConst("{3cc80c50-9baa-40d1-b969-4191ac014d33}", "CreateDate");
                // Authentication in CPGUserConst also has an aType entry named Type, with a
                // different GUID, so the name recurs across groups while the GUID does not.
                aType = new CAttributeTemplateConst("{5e14d0d0-20b9-4b73-91d5-638078f69729}", "Type");
                aOwnerID = new CAttributeTemplateConst("{9861d638-e726-4504-b2f6-7e2e7fba6e0c}", "OwnerID");
                aRemark = new CAttributeTemplateConst("{cbc47966-67f4-4c00-986a-8216ae69f852}", "Remark");
                aEndDate = new CAttributeTemplateConst("{dd68b1f7-7a1d-4124-b857-a5ce9511a1a2}", "EndDate");
                aApplicationID = new CAttributeTemplateConst("{565dd726-3eea-4883-85b7-af622c13c6e0}", "ApplicationID");
                aConsumersMaxCount = new CAttributeTemplateConst("{9b82fbf8-9608-45d0-8094-c546655e53fe}", "ConsumersMaxCount");
                aBeginDate = new CAttributeTemplateConst("{a795aa33-6550-4ad2-8969-f81de8e366f5}", "BeginDate");
            }
        }

        public static class StoreProduct
        {
            public const string cName = "StoreProduct";
            public static System.Guid cID;
            public static CAttributeTemplateConst aPosition;
            public static CAttributeTemplateConst aOldStoreProductID;
            public static CAttributeTemplateConst aNewStoreProductID;

            static StoreProduct()
            {
                // StoreProduct carries its own GUID, separate from PromoCode's; reading
                // StoreProduct.cID does not run the PromoCode constructor.
                cID = new System.Guid("{33801847-c38f-411b-8da8-a15ee419182e}");
                aPosition = new CAttributeTemplateConst("{5b584054-a66f-4ca9-99e7-d402f35e0442}", "Position");
                aOldStoreProductID = new CAttributeTemplateConst("{530e9f14-f612-48e8-97d9-ea04be2b1454}", "OldStoreProductID");
                aNewStoreProductID = new CAttributeTemplateConst("{491b01c5-d02f-4fec-b332-fab7be022d2e}", "NewStoreProductID");
            }
        }
    }
}
