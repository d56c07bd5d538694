/*
 * Gives the identifiers for PGApplicationVersion: an outer name and GUID plus two nested types,
 * ApplicationVersion and Content, each with its own name, GUID and set of CAttributeTemplateConst
 * fields. Every field is set by a static initializer when its declaring type is first used, so a
 * malformed GUID string would make that initialization throw.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGApplicationVersionConst
   {
     public const string oName = "PGApplicationVersion";
     public static Guid oID = new Guid("{424A5210-AB9C-4B8B-ABC9-98FDAF7A4046}");
     public static class ApplicationVersion
     {
       public const string cName = "ApplicationVersion";
       public static Guid cID = new Guid("{2FA8E441-FD55-48A6-88DB-91686CFDC259}");
       public static CAttributeTemplateConst aVersion = new CAttributeTemplateConst("{eb6cfff3-e96b-4919-ad9c-022f46a5b6ed}", "Version");
       public static CAttributeTemplateConst aApplicationID = new CAttributeTemplateConst("{3dc00c91-e1cf-493a-bf4f-4ade9ac7c85a}", "ApplicationID");
       public static CAttributeTemplateConst aRemark = new CAttributeTemplateConst("{ad65536b-5ad4-403e-b08d-608877390ce6}", "Remark");
       public static CAttributeTemplateConst aPlatformType = new CAttributeTemplateConst("{bae4102a-4ea8-43ed-8c3d-ab9b4963c437}", "PlatformType");
       public static CAttributeTemplateConst aNavigationTreeID = new CAttributeTemplateConst("{6bda7ae1-174b-4a78-bd23-d31f296b2412}", "NavigationTreeID");
       public static CAttributeTemplateConst aIsActive = new CAttributeTemplateConst("{7142d52a-abd9-4b8e-bf33-f4dddb40767b}", "IsActive");
       }
     /// <summary>
     /// Shares the name Content with the nested type in CPGContentConst but carries a different
     /// GUID, so the two are told apart by cID, not by cName.
     /// </summary>
     public static class Content
     {
       public const string cName = "Content";
       public static Guid cID = new Guid("{6273A1D1-5275-450C-ACFA-205E774B59D2}");
       public static CAttributeTemplateConst aContentID = new CAttributeTemplateConst("{d6402791-c7f5-4c16-89e2-112301fdfa26}", "ContentID");
       public static CAttributeTemplateConst aMinContentVersionID = new CAttributeTemplateConst("{744dd53d-4f5b-4e67-89b8-f4a0bd753423}", "MinContentVersionID");
       }
   }
}
