/*
 * Defines the identifiers for PGMessageRecipient: a const object name with its Guid, and three
 * nested classes, Device, Recipient and Show. Each holds a const class name, a Guid cID and
 * attribute templates from a GUID string and a name. Each class sets its static fields in its own
 * static constructor on first use.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace GarviViaMetadataDecl2{
public static class CPGMessageRecipientConst{
public const string oName = "PGMessageRecipient";
public static Guid oID;
static CPGMessageRecipientConst(){
oID = new Guid( "{c2f5a6a0-d960-4414-a138-7f581a6a4fc4}");
}
public static class Device{
public const string cName = "Device";
public static Guid cID;
public static CAttributeTemplateConst aServerReceiveDate;
public static CAttributeTemplateConst aDeviceID;
static Device(){
cID = new Guid( "{b04098d3-45cf-4641-aa41-0fc3ef3fd24e}");
aServerReceiveDate = new CAttributeTemplateConst ("{b318d256-72c3-4342-9156-c88a4ea5c470}", "ServerReceiveDate" );
aDeviceID = new CAttributeTemplateConst ("{c9cf7cf4-fc29-4376-bf0e-e200a197c3b6}", "DeviceID" );
}
}
/// <summary>
/// Not the same class as CPGMessageConst.Recipient: the cID and attribute set differ. Code must
/// name the outer class to pick the right one.
/// </summary>
public static class Recipient{
public const string cName = "Recipient";
public static Guid cID;
public static CAttributeTemplateConst aRecipientID;
public static CAttributeTemplateConst aShowsCount;
public static CAttributeTemplateConst aLastShowDate;
public static CAttributeTemplateConst aMessageID;
static Recipient(){
cID = new Guid( "{cfdc70ef-aee3-463e-ba07-2e22b99135c2}");
aRecipientID = new CAttributeTemplateConst ("{a3265f36-e3e0-4b4e-87f7-201415a385f3}", "RecipientID" );
aShowsCount = new CAttributeTemplateConst ("{4d6f8fef-e814-4828-8534-318cb76d3315}", "ShowsCount" );
aLastShowDate = new CAttributeTemplateConst ("{f66273af-c727-4d9c-8ed0-827306fd6cce}", "LastShowDate" );
aMessageID = new CAttributeTemplateConst ("{14f7b9f3-9a8c-4db5-b44f-b8f0d081cd91}", "MessageID" );
}
}
/// <summary>
/// Show holds a single template, "Date", set together with cID on first use of a non-const member.
/// </summary>
public static class Show{
public const string cName = "Show";
public static Guid cID;
public static CAttributeTemplateConst aDate;
static Show(){
cID = new Guid( "{adbf67f9-1e6c-464d-a09a-20586e8bb3bc}");
aDate = new CAttributeTemplateConst ("{959b606a-cf97-4d99-820e-8ecb479b8a0e}", "Date" );
}
}
}
}
