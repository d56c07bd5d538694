/*
 * Gathers the identifiers for PGUserRating: an outer name and GUID, a nested UserRating type with
 * seven CAttributeTemplateConst fields, and a nested UserRatingItem type with three. The oName and
 * cName values are consts compiled into callers, while the GUIDs are static fields set when each
 * class is first touched, so a changed GUID string reaches callers once this assembly is replaced
 * but a changed name needs callers rebuilt.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGUserRatingConst
   {
     public const string oName = "PGUserRating";
     public static Guid oID = new Guid("{491E8065-6254-4D9C-9529-C8ACFECFE026}");
     public static class UserRating
     {
       public const string cName = "UserRating";
       public static Guid cID = new Guid("{FE028961-E420-477F-92F4-DED6B3493C64}");
       public static CAttributeTemplateConst aCurrentValue = new CAttributeTemplateConst("{cbf8538a-5de3-48da-b555-13acad02280f}", "CurrentValue");
       public static CAttributeTemplateConst aContentItemID = new CAttributeTemplateConst("{37b48191-c49b-439e-bddb-17d81efdc1f8}", "ContentItemID");
       public static CAttributeTemplateConst aRatingID = new CAttributeTemplateConst("{f2bb718d-aece-4c0f-bdc7-2f63556a55e7}", "RatingID");
       public static CAttributeTemplateConst aContentItemIDStringValue = new CAttributeTemplateConst("{8395f65f-ba22-49af-98d8-5f9dcb9a4976}", "ContentItemIDStringValue");
       /// <summary>
       /// UserID also appears in CPGAdPartnerRequestConst.Request and
       /// CPGFileTransferLogicParamsConst.Params, each time with a different GUID string.
       /// </summary>
       public static CAttributeTemplateConst aUserID = new CAttributeTemplateConst("{895d638d-dac1-4e61-997c-7bf07b81c2e0}", "UserID");
       public static CAttributeTemplateConst aServerLastUpdateDate = new CAttributeTemplateConst("{23a981b2-e678-48ca-b2a6-8ba69a72798d}", "ServerLastUpdateDate");
       public static CAttributeTemplateConst aApplicationID = new CAttributeTemplateConst("{bd958343-1256-4aaa-b48f-b210393e19ce}", "ApplicationID");
       }
     public static class UserRatingItem
     {
       /// <summary>
       /// UserRatingItem's cName equals its class name, as with every cName in these files.
       /// </summary>
       public const string cName = "UserRatingItem";
       public static Guid cID = new Guid("{F0D1566E-2D6B-4A6F-BB64-A271104C841E}");
       public static CAttributeTemplateConst aBeginDate = new CAttributeTemplateConst("{2bf49edb-eb4b-4d5f-822a-8aa4e9b2307e}", "BeginDate");
       public static CAttributeTemplateConst aValue = new CAttributeTemplateConst("{9f3aca59-9531-4782-b357-d040ba2848ff}", "Value");
       public static CAttributeTemplateConst aEndDate = new CAttributeTemplateConst("{5a05a2b9-991e-4619-a97e-fc566997bda4}", "EndDate");
       }
   }
}
