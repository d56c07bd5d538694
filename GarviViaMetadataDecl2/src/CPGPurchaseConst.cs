/*
 * Defines the identifiers for PGPurchase: a const object name with its Guid, and one nested class,
 * Purchase, with twenty-three attribute templates. Each template pairs a braced GUID string with a
 * name. The outer and nested classes assign their static fields in separate static constructors,
 * so reading Purchase members does not by itself set oID. Reading the const oName or cName sets
 * nothing at all.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace GarviViaMetadataDecl2{
public static class CPGPurchaseConst{
public const string oName = "PGPurchase";
public static Guid oID;
static CPGPurchaseConst(){
oID = new Guid( "{cb0675c8-872b-4ecf-9af6-ba47b67371b1}");
}
/// <summary>
/// Several names here, such as "StoreProductID", "Sum", "GameTime", "ContentID", "EndDate" and
/// "IsActive", also appear in CPGApplicationConst.StoreProduct. The GUID strings differ, so the two
/// sets of templates are not interchangeable.
/// </summary>
public static class Purchase{
public const string cName = "Purchase";
public static Guid cID;
public static CAttributeTemplateConst aUserID;
public static CAttributeTemplateConst aIsActive;
public static CAttributeTemplateConst aStoreProductID;
/// <summary>
/// This and aStorePurchaseIDConfirmDate are attributes separate from aStorePurchaseID. Each has its
/// own GUID, so they are read and written through separate templates.
/// </summary>
public static CAttributeTemplateConst aStorePurchaseIDLastCheckDate;
/// <summary>
/// aServerLastUpdateDate and aClientLastUpdateDate are two distinct templates with different GUID
/// strings, not one shared attribute.
/// </summary>
public static CAttributeTemplateConst aServerLastUpdateDate;
public static CAttributeTemplateConst aPurchaseDate;
public static CAttributeTemplateConst aInternalCurrencyVersion;
public static CAttributeTemplateConst aDeviceID;
public static CAttributeTemplateConst aApplicationID;
public static CAttributeTemplateConst aGameTime;
public static CAttributeTemplateConst aIsConsumed;
public static CAttributeTemplateConst aInternalCurrencySum;
public static CAttributeTemplateConst aContentID;
public static CAttributeTemplateConst aSourceType;
public static CAttributeTemplateConst aSum;
public static CAttributeTemplateConst aPromoCodeID;
public static CAttributeTemplateConst aStorePurchaseID;
public static CAttributeTemplateConst aClientLastUpdateDate;
public static CAttributeTemplateConst aFunctionalityType;
public static CAttributeTemplateConst aRemark;
public static CAttributeTemplateConst aEndDate;
public static CAttributeTemplateConst aStorePurchaseIDConfirmDate;
public static CAttributeTemplateConst aContentItemID;
/// <summary>
/// Assigns cID and all twenty-three templates in one pass. Until it runs, every template field is
/// null, and the runtime runs it before the first read of any of them returns.
/// </summary>
static Purchase(){
cID = new Guid( "{78b4d711-65df-4bdf-98d4-0376ec343fc3}");
aUserID = new CAttributeTemplateConst ("{1d424510-32bb-47c2-9b7a-059e0a2dc87d}", "UserID" );
aIsActive = new CAttributeTemplateConst ("{9a2e5b71-f4c8-4677-9f95-06f19a9348b5}", "IsActive" );
aStoreProductID = new CAttributeTemplateConst ("{ee5419a0-5d5a-4542-a37b-1054cc81cb79}", "StoreProductID" );
aStorePurchaseIDLastCheckDate = new CAttributeTemplateConst ("{3f018313-2f0a-41e7-9700-1445d08c1ec6}", "StorePurchaseIDLastCheckDate" );
aServerLastUpdateDate = new CAttributeTemplateConst ("{4c4f813a-68e8-4ce8-85fe-225b2bc25b3e}", "ServerLastUpdateDate" );
aPurchaseDate = new CAttributeTemplateConst ("{fd58eba2-6a3d-47ed-adf3-2a6904cb10dd}", "PurchaseDate" );
// "InternalCurrencyVersion" and "InternalCurrencySum" are separate attributes with their own GUID
// strings, assigned here alongside the others.
aInternalCurrencyVersion = new CAttributeTemplateConst ("{9b3ab8c8-de3f-4f94-80f9-2c0e83aec928}", "InternalCurrencyVersion" );
aDeviceID = new CAttributeTemplateConst ("{5e39f472-5cf3-4f4b-8e98-2c9ff628cb71}", "DeviceID" );
aApplicationID = new CAttributeTemplateConst ("{191c7e07-33a3-4042-8466-40d580b391f9}", "ApplicationID" );
aGameTime = new CAttributeTemplateConst ("{17e36b2f-8df2-43a6-9eb9-49293da37abf}", "GameTime" );
aIsConsumed = new CAttributeTemplateConst ("{a0595afd-e85e-4723-943d-5d4db25d2887}", "IsConsumed" );
aInternalCurrencySum = new CAttributeTemplateConst ("{3bcd6d79-a7fd-4f10-831c-6af4dc05f114}", "InternalCurrencySum" );
aContentID = new CAttributeTemplateConst ("{f7869840-e7bc-4580-b746-6de56c21114d}", "ContentID" );
aSourceType = new CAttributeTemplateConst ("{7cbfbafe-4557-41c7-a217-816c4d4d0b86}", "SourceType" );
aSum = new CAttributeTemplateConst ("{425f71b0-3f5e-4c9f-b6ca-df11b01678da}", "Sum" );
aPromoCodeID = new CAttributeTemplateConst ("{331060fe-ec5e-4fe8-844b-f6eb941a2af3}", "PromoCodeID" );
aStorePurchaseID = new CAttributeTemplateConst ("{d6578e15-2fc2-443b-a01b-a92e16fcd117}", "StorePurchaseID" );
aClientLastUpdateDate = new CAttributeTemplateConst ("{0cd8c205-6ed7-49b6-83e5-dd11eca20d52}", "ClientLastUpdateDate" );
// The name here is "FunctionalityType", while the matching StoreProduct attribute is named
// "ApplicationFunctionalityType". The two names differ, and so do their GUIDs.
aFunctionalityType = new CAttributeTemplateConst ("{c5acd4a9-5c2a-464e-9fdd-ffd0996172d9}", "FunctionalityType" );
aRemark = new CAttributeTemplateConst ("{310d0c6b-b0cf-474c-ace3-e7bfddb68e75}", "Remark" );
aEndDate = new CAttributeTemplateConst ("{faf2735d-3a9a-440f-bd5c-8c50422a8297}", "EndDate" );
aStorePurchaseIDConfirmDate = new CAttributeTemplateConst ("{c9edec9e-8ede-4d8d-9c0d-e7fa314c625c}", "StorePurchaseIDConfirmDate" );
aContentItemID = new CAttributeTemplateConst ("{845c24ed-8f16-434a-a0c8-c3ed1111af15}", "ContentItemID" );
}
}
}
}
