/*
 * Defines the identifiers for PGContentVersion: a const object name with its Guid, and two nested
 * classes, Version and File. Each nested class holds a const class name, a Guid cID and attribute
 * templates built from a GUID string and a name. Each class fills its static fields in its own
 * static constructor on first use.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace GarviViaMetadataDecl2{
public static class CPGContentVersionConst{
public const string oName = "PGContentVersion";
public static Guid oID;
static CPGContentVersionConst(){
oID = new Guid( "{8ecada4a-fce6-4e30-badc-2636053ce576}");
}
/// <summary>
/// Inside CPGContentVersionConst the simple name Version binds to this nested class, not
/// System.Version, even with using System in scope.
/// </summary>
public static class Version{
public const string cName = "Version";
public static Guid cID;
public static CAttributeTemplateConst aVersion;
public static CAttributeTemplateConst aContentID;
public static CAttributeTemplateConst aContentSize;
public static CAttributeTemplateConst aHasBackCompatibility;
public static CAttributeTemplateConst aRemark;
public static CAttributeTemplateConst aIsActive;
public static CAttributeTemplateConst aMainFileID;
static Version(){
cID = new Guid( "{56aabdc3-71c6-40fe-a3c9-befa3f64fdaf}");
// The name passed here is cName, the const "Version". The attribute name therefore equals the
// class name and would change along with it if cName were edited.
aVersion = new CAttributeTemplateConst ("{9178f435-19cf-4bb5-b23d-277a0595a133}", cName );
aContentID = new CAttributeTemplateConst ("{2ae69ba9-c2ef-4c7d-92df-2c80b8579190}", "ContentID" );
aContentSize = new CAttributeTemplateConst ("{b4e52c08-d5b1-4d29-9787-316f1f3f9804}", "ContentSize" );
aHasBackCompatibility = new CAttributeTemplateConst ("{23a269c0-f043-478c-b8c2-bc6ec50298b1}", "HasBackCompatibility" );
aRemark = new CAttributeTemplateConst ("{a2ae1ea5-abbd-4697-b3b0-bcf09a12473c}", "Remark" );
aIsActive = new CAttributeTemplateConst ("{79c6230d-a137-4eaf-a42e-e0a54509df34}", "IsActive" );
aMainFileID = new CAttributeTemplateConst ("{ef5890a3-58a3-4810-8183-f6faade40937}", "MainFileID" );
}
}
/// <summary>
/// File holds three templates, Name, Size and Body. Its "Name" attribute uses a GUID string
/// distinct from the "Name" attributes in CPGApplicationConst.
/// </summary>
public static class File{
public const string cName = "File";
public static Guid cID;
public static CAttributeTemplateConst aName;
public static CAttributeTemplateConst aSize;
public static CAttributeTemplateConst aBody;
static File(){
cID = new Guid( "{49b27e59-62f9-4bbf-b80a-cb1fd3c5f943}");
aName = new CAttributeTemplateConst ("{426c6137-4868-46fe-819c-89868dde1482}", "Name" );
aSize = new CAttributeTemplateConst ("{1993a0cd-a398-48d6-8030-9ecdd79bd815}", "Size" );
aBody = new CAttributeTemplateConst ("{3aaede67-5e3d-4853-96b6-da7f45047e8c}", "Body" );
}
}
}
}
