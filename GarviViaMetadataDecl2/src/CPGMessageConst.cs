/*
 * Defines the identifiers for PGMessage: a const object name with its Guid, and two nested
 * classes, Message and Recipient. Each holds a const class name, a Guid cID and attribute
 * templates pairing a braced GUID string with a name. Static fields are assigned in per-class
 * static constructors, so each nested class is filled independently the first time one of its
 * non-const members is read.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace GarviViaMetadataDecl2{
public static class CPGMessageConst{
public const string oName = "PGMessage";
public static Guid oID;
static CPGMessageConst(){
oID = new Guid( "{175f8180-b4b5-4897-b5e0-6f62204b674b}");
}
/// <summary>
/// Ten attributes, filled all at once by the static constructor below. Names such as "BeginDate",
/// "EndDate" and "Caption" also occur in CPGApplicationConst.StoreProduct, but they carry different
/// GUID strings.
/// </summary>
public static class Message{
public const string cName = "Message";
public static Guid cID;
public static CAttributeTemplateConst aRepeatType;
public static CAttributeTemplateConst aLastUpdateDate;
public static CAttributeTemplateConst aEnforcedShow;
public static CAttributeTemplateConst aBeginDate;
public static CAttributeTemplateConst aEndDate;
public static CAttributeTemplateConst aRepeatFrequency;
public static CAttributeTemplateConst aRecipientType;
public static CAttributeTemplateConst aCaption;
public static CAttributeTemplateConst aApplicationID;
public static CAttributeTemplateConst aText;
static Message(){
cID = new Guid( "{a1f3d2d6-7124-4643-8ac5-b1515686af96}");
aRepeatType = new CAttributeTemplateConst ("{55a5b90f-f767-40c5-a1c5-07368b847adb}", "RepeatType" );
aLastUpdateDate = new CAttributeTemplateConst ("{e609f1b3-b63b-4aa3-8f57-116bdf7f2c2e}", "LastUpdateDate" );
aEnforcedShow = new CAttributeTemplateConst ("{2cc9b463-f63c-4bd3-9ad7-2f7cf67d74a3}", "EnforcedShow" );
aBeginDate = new CAttributeTemplateConst ("{c5188576-efc3-4ed7-bcf9-386571b0a012}", "BeginDate" );
aEndDate = new CAttributeTemplateConst ("{23193e3f-423f-43ac-a645-3967bea742a1}", "EndDate" );
aRepeatFrequency = new CAttributeTemplateConst ("{09196012-c1a9-497a-b212-7688f9f5a088}", "RepeatFrequency" );
aRecipientType = new CAttributeTemplateConst ("{9b343cf5-16ec-4860-b656-8c329e2516a4}", "RecipientType" );
aCaption = new CAttributeTemplateConst ("{23f487d5-b3c5-4ca5-bcf9-958bb11e308e}", "Caption" );
aApplicationID = new CAttributeTemplateConst ("{fff51c97-1186-4efb-ac68-a9bd99776db9}", "ApplicationID" );
aText = new CAttributeTemplateConst ("{24edf790-470a-48aa-883a-e6d5b3c86f7c}", "Text" );
}
}
/// <summary>
/// This Recipient has its own cID and a single UserID attribute. CPGMessageRecipientConst declares
/// a different Recipient class with other GUIDs, so code outside either outer class must qualify
/// the name.
/// </summary>
public static class Recipient{
public const string cName = "Recipient";
public static Guid cID;
public static CAttributeTemplateConst aUserID;
static Recipient(){
cID = new Guid( "{c8de38fe-0575-4ff9-9afa-56fb67840739}");
aUserID = new CAttributeTemplateConst ("{0ebad780-b88f-45a1-bc33-1c50aeddc089}", "UserID" );
}
}
}
}
