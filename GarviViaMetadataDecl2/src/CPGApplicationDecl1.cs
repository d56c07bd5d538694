/*
 * Defines fixed identifiers as static fields. Twenty-one classes each hold a single Guid ID, and
 * CPGApplicationConst pairs the const name "PGApplication" with a Guid. CPGApplicationConst also
 * nests five classes: StoreProduct, StoreProductsListItem, StoreProductsList, Application and
 * Store. Each nested class carries a const cName, a Guid cID and one CAttributeTemplateConst per
 * attribute, built from a braced GUID string and a name. Every non-const value is assigned in a
 * static constructor, so it is set on the first use of its own class, and no call order is needed.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace GarviViaMetadataDecl2{
/// <summary>
/// ID is assigned in a static constructor, not an initializer. The runtime runs that constructor
/// once, on first access to ID, and other threads wait until it finishes. Each class below repeats
/// this pattern with its own GUID string.
/// </summary>
public static class CPGRatingTypeEnumConst{
public static Guid ID;
static CPGRatingTypeEnumConst(){
// new Guid(string) accepts this braced 32-hex-digit form. A malformed string would throw
// FormatException, which surfaces as a TypeInitializationException on first access and leaves the
// class unusable for the rest of the application domain's life.
ID = new Guid( "{d2c597cc-7662-4ff2-a962-e4ab9a9cb89b}");
}
}
public static class CPGRatingPeriodItemTypeEnumConst{
public static Guid ID;
static CPGRatingPeriodItemTypeEnumConst(){
ID = new Guid( "{839e32d6-7f12-4223-9360-3639342ea58a}");
}
}
public static class CPGDeviceTypeEnumConst{
public static Guid ID;
static CPGDeviceTypeEnumConst(){
ID = new Guid( "{79305818-6b0b-48da-b9d0-c5a8611f744f}");
}
}
public static class CPGAdPartnerTypeEnumConst{
public static Guid ID;
static CPGAdPartnerTypeEnumConst(){
ID = new Guid( "{5e706f80-1c77-4402-96f3-7fb9010bd452}");
}
}
public static class CPGStoreProductsListTypeEnumConst{
public static Guid ID;
static CPGStoreProductsListTypeEnumConst(){
ID = new Guid( "{47b9f12c-a5a3-47ee-980e-df2fb4b9b45a}");
}
}
public static class CPGSpeechPartTypeEnumConst{
public static Guid ID;
static CPGSpeechPartTypeEnumConst(){
ID = new Guid( "{c62d7de6-a058-4500-8e7b-0490d143834f}");
}
}
public static class CPGNavigationTreeNodeParamTypeEnumConst{
public static Guid ID;
static CPGNavigationTreeNodeParamTypeEnumConst(){
ID = new Guid( "{2e6eb151-bc6f-4d92-a3f9-37ede492977f}");
}
}
public static class CPGAuthenticationTypeEnumConst{
public static Guid ID;
static CPGAuthenticationTypeEnumConst(){
ID = new Guid( "{9e20969d-97f5-4482-8ace-db10501ddd02}");
}
}
public static class CPGWordFormTypeEnumConst{
public static Guid ID;
static CPGWordFormTypeEnumConst(){
ID = new Guid( "{c1ca3891-8945-4eb8-b639-3cc169bc0f7a}");
}
}
public static class CPGNavigationTreeNodeTypeEnumConst{
public static Guid ID;
static CPGNavigationTreeNodeTypeEnumConst(){
ID = new Guid( "{eed1117c-307c-4d35-9d7f-9294765e66c3}");
}
}
public static class CPGPurchaseSourceTypeEnumConst{
public static Guid ID;
static CPGPurchaseSourceTypeEnumConst(){
ID = new Guid( "{1f2e574f-0143-4545-8abb-b33a6f22f712}");
}
}
public static class CPGFileTypeEnumConst{
public static Guid ID;
static CPGFileTypeEnumConst(){
ID = new Guid( "{9b9b58ff-2e29-4cf5-920c-9b2bbf1a8222}");
}
}
public static class CPGSerializationTypeEnumConst{
public static Guid ID;
static CPGSerializationTypeEnumConst(){
ID = new Guid( "{185f419e-1b56-44af-94db-c43e365be218}");
}
}
public static class CPGMessageRecipientTypeEnumConst{
public static Guid ID;
static CPGMessageRecipientTypeEnumConst(){
ID = new Guid( "{f5f72cdf-8b38-4208-b375-6874f3605276}");
}
}
public static class CPGStoreTypeEnumConst{
public static Guid ID;
static CPGStoreTypeEnumConst(){
ID = new Guid( "{33fb4601-332f-4acd-98c9-fe9c34ba7837}");
}
}
public static class CPGApplicationFunctionalityTypeEnumConst{
public static Guid ID;
static CPGApplicationFunctionalityTypeEnumConst(){
ID = new Guid( "{88143493-374d-40e2-b95d-4b1aa8814189}");
}
}
public static class CPGSubscriptionDurationTypeEnumConst{
public static Guid ID;
static CPGSubscriptionDurationTypeEnumConst(){
ID = new Guid( "{bb97f39e-69c6-4c20-a6ca-6a29ac78a1a7}");
}
}
public static class CPGContentTypeEnumConst{
public static Guid ID;
static CPGContentTypeEnumConst(){
ID = new Guid( "{3a6633a8-f6b3-4e8f-a709-f30e553dcd54}");
}
}
public static class CPGAdPartnerRequestTypeEnumConst{
public static Guid ID;
static CPGAdPartnerRequestTypeEnumConst(){
ID = new Guid( "{d2f93cda-6592-40a1-8af9-6a07d3b16f8f}");
}
}
public static class CPGPromoCodeTypeEnumConst{
public static Guid ID;
static CPGPromoCodeTypeEnumConst(){
ID = new Guid( "{a6c5770a-87c8-4a6d-80aa-6c9c72829cd4}");
}
}
public static class CPGMessageRepeatTypeEnumConst{
public static Guid ID;
static CPGMessageRepeatTypeEnumConst(){
ID = new Guid( "{81e064d0-fb24-4eab-a417-e74aed30392e}");
}
}
/// <summary>
/// oName is a const, so the compiler copies its value into callers, and reading it never runs this
/// static constructor. oID is set only when a non-const static member of this class is first
/// touched.
/// </summary>
public static class CPGApplicationConst{
public const string oName = "PGApplication";
public static Guid oID;
static CPGApplicationConst(){
oID = new Guid( "{f5fc0c94-ad61-4b2b-b301-d78079fd8a6e}");
}
/// <summary>
/// Nested static classes initialize independently of their outer class. Reading StoreProduct.aSum
/// runs this constructor but not CPGApplicationConst's, so oID and cID are set on separate first
/// uses.
/// </summary>
public static class StoreProduct{
public const string cName = "StoreProduct";
public static Guid cID;
/// <summary>
/// These seventeen template fields are null until the static constructor below runs. It assigns all
/// of them in one pass before any read of a static field of this class returns.
/// </summary>
public static CAttributeTemplateConst aPriceSuffix;
public static CAttributeTemplateConst aIsActive;
public static CAttributeTemplateConst aApplicationFunctionalityType;
public static CAttributeTemplateConst aStoreProductTitle;
public static CAttributeTemplateConst aContentID;
public static CAttributeTemplateConst aSum;
public static CAttributeTemplateConst aIsSubscription;
public static CAttributeTemplateConst aEndDate;
public static CAttributeTemplateConst aCaption;
public static CAttributeTemplateConst aRemark;
public static CAttributeTemplateConst aIsConsumable;
public static CAttributeTemplateConst aGameTime;
public static CAttributeTemplateConst aStoreProductID;
public static CAttributeTemplateConst aBeginDate;
public static CAttributeTemplateConst aSubscriptionDuration;
public static CAttributeTemplateConst aStoreProductDescription;
public static CAttributeTemplateConst aPricePrefix;
static StoreProduct(){
cID = new Guid( "{5605754d-4972-427b-82d6-b2d7c9cb5015}");
// Each template takes the attribute's GUID string first and its name second. In this class the
// name is always the field name without its leading "a", for example aPriceSuffix gets
// "PriceSuffix".
aPriceSuffix = new CAttributeTemplateConst ("{ade6ef17-0491-4ab1-81d5-00f54fecb2a9}", "PriceSuffix" );
aIsActive = new CAttributeTemplateConst ("{473d3cee-c603-4f2c-8c73-0e934532e008}", "IsActive" );
aApplicationFunctionalityType = new CAttributeTemplateConst ("{23bf1ce2-b305-4707-a8b5-10f7eca2a314}", "ApplicationFunctionalityType" );
aStoreProductTitle = new CAttributeTemplateConst ("{f711b73f-3007-46ed-9279-11ff0e667ca4}", "StoreProductTitle" );
aContentID = new CAttributeTemplateConst ("{06186739-454c-4c3f-b7bd-205993ab7676}", "ContentID" );
aSum = new CAttributeTemplateConst ("{49187339-0d83-4fd4-9267-24d2286dcea6}", "Sum" );
aIsSubscription = new CAttributeTemplateConst ("{f82a2e6f-3307-419f-8b65-25de31d6c09d}", "IsSubscription" );
aEndDate = new CAttributeTemplateConst ("{0e4c93fd-69ca-404f-8b8f-3c0f85c524fc}", "EndDate" );
aCaption = new CAttributeTemplateConst ("{0b91baf3-aaa9-4e2c-948c-40ffeaf2334d}", "Caption" );
// The name "Remark" is also used in StoreProductsList and Application with different GUID strings,
// so the name alone does not tell these attributes apart; the GUID does.
aRemark = new CAttributeTemplateConst ("{7b440eb9-7ce8-43d6-8360-434e74dcd9df}", "Remark" );
aIsConsumable = new CAttributeTemplateConst ("{57e2a0c4-4890-400e-b035-77074ffbee4d}", "IsConsumable" );
aGameTime = new CAttributeTemplateConst ("{39d3bb4b-b092-4ff7-bafa-fcd0e3ed0087}", "GameTime" );
aStoreProductID = new CAttributeTemplateConst ("{0b63f296-5f93-4062-8cfe-9684c1b6f67f}", "StoreProductID" );
aBeginDate = new CAttributeTemplateConst ("{2eb4c43b-16f3-4358-9f41-f50ae59dc903}", "BeginDate" );
aSubscriptionDuration = new CAttributeTemplateConst ("{b4150ce7-59a5-4bf4-8a1e-a036eb27dadb}", "SubscriptionDuration" );
aStoreProductDescription = new CAttributeTemplateConst ("{1ab7368b-7a1c-422b-a762-dc84c970bde6}", "StoreProductDescription" );
aPricePrefix = new CAttributeTemplateConst ("{4c30ce98-39c4-47b8-8b24-d2a92a114870}", "PricePrefix" );
}
}
/// <summary>
/// Same layout as StoreProduct: a const cName, a Guid cID and one template per attribute, here
/// ProductID and Position. Reading only cName leaves cID and both templates unassigned until
/// another member is touched.
/// </summary>
public static class StoreProductsListItem{
public const string cName = "StoreProductsListItem";
public static Guid cID;
public static CAttributeTemplateConst aProductID;
public static CAttributeTemplateConst aPosition;
static StoreProductsListItem(){
cID = new Guid( "{04103f8f-bfca-4161-ad7e-94b8b4e838d1}");
aProductID = new CAttributeTemplateConst ("{c79dd33c-dd2a-43b1-ad66-09e045f01702}", "ProductID" );
aPosition = new CAttributeTemplateConst ("{7b410087-653a-4592-bbc1-2d074e37c60f}", "Position" );
}
}
/// <summary>
/// Seven attributes, three of which ("Remark", "Name" and this class's own names) repeat names used
/// in sibling classes. Each one gets its own GUID string in the constructor below.
/// </summary>
public static class StoreProductsList{
public const string cName = "StoreProductsList";
public static Guid cID;
public static CAttributeTemplateConst aRemark;
public static CAttributeTemplateConst aType;
public static CAttributeTemplateConst aName;
public static CAttributeTemplateConst aPurchasePageCaption;
public static CAttributeTemplateConst aPurchasePageBuyButtonCaption;
public static CAttributeTemplateConst aPurchasePageDescription;
public static CAttributeTemplateConst aOtherPageBuyButtonCaption;
static StoreProductsList(){
// cID and the attribute GUIDs are separate values. The class GUID is never reused as an attribute
// GUID in this constructor.
cID = new Guid( "{1769cb84-0309-48a6-bae5-7ef958cbfe2d}");
aRemark = new CAttributeTemplateConst ("{8b80bb4d-3b75-42de-a7e0-0e9ebccd70a6}", "Remark" );
aType = new CAttributeTemplateConst ("{9777dfa5-7462-46c7-910c-41f328560d0a}", "Type" );
aName = new CAttributeTemplateConst ("{98170790-a9c1-4e0d-adbf-449f9b12effa}", "Name" );
aPurchasePageCaption = new CAttributeTemplateConst ("{3027d4e6-59d5-40b9-a1a5-7efefb4519ce}", "PurchasePageCaption" );
aPurchasePageBuyButtonCaption = new CAttributeTemplateConst ("{6b289e8e-b164-4d63-9f0b-89fe53432edc}", "PurchasePageBuyButtonCaption" );
aPurchasePageDescription = new CAttributeTemplateConst ("{fed356f9-c8ac-4e79-a16d-c35161433600}", "PurchasePageDescription" );
aOtherPageBuyButtonCaption = new CAttributeTemplateConst ("{3a47fb26-e7b1-4f84-af53-e725f3ffe196}", "OtherPageBuyButtonCaption" );
}
}
/// <summary>
/// Inside CPGApplicationConst the simple name Application binds to this nested class. Code outside
/// must write CPGApplicationConst.Application.
/// </summary>
public static class Application{
public const string cName = "Application";
public static Guid cID;
public static CAttributeTemplateConst aRemark;
public static CAttributeTemplateConst aName;
/// <summary>
/// Sets cID and two templates. Its "Remark" and "Name" templates carry GUID strings different from
/// StoreProductsList's attributes of the same names.
/// </summary>
static Application(){
cID = new Guid( "{ffdfdcbf-79ae-4cbf-9802-e06840b84725}");
aRemark = new CAttributeTemplateConst ("{631c87d2-099e-442f-993f-1ff0fa98721e}", "Remark" );
aName = new CAttributeTemplateConst ("{6bbf8e88-82a2-470e-ab53-89052bec5477}", "Name" );
}
}
/// <summary>
/// The smallest class here: one Guid cID and a single StoreType template, both filled on first use
/// of a non-const member.
/// </summary>
public static class Store{
public const string cName = "Store";
public static Guid cID;
public static CAttributeTemplateConst aStoreType;
static Store(){
cID = new Guid( "{65cf0a82-cac8-464f-ab40-aa905530330c}");
aStoreType = new CAttributeTemplateConst ("{49ed8b6e-633e-4506-8ad7-d56295dc8229}", "StoreType" );
}
}
}
}
