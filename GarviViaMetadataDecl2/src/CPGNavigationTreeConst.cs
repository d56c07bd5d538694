/*
 * Supplies identifiers for PGNavigationTree: the outer name and GUID, and two nested types,
 * NavigationTree and Node, with their own cName, cID and CAttributeTemplateConst fields. The GUID
 * strings are fixed text, so renaming a field or its name string leaves every GUID unchanged,
 * while editing a GUID string changes the value every caller reads.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGNavigationTreeConst
   {
     public const string oName = "PGNavigationTree";
     public static Guid oID = new Guid("{FBC8C3EC-6818-4DE4-8175-B28F8DA3F05E}");
     public static class NavigationTree
     {
       public const string cName = "NavigationTree";
       public static Guid cID = new Guid("{0060C1E1-735B-491B-9182-63F207C587D2}");
       public static CAttributeTemplateConst aPlatformType = new CAttributeTemplateConst("{2e828d81-17ad-48e1-b656-3da3571fdc57}", "PlatformType");
       public static CAttributeTemplateConst aApplicationID = new CAttributeTemplateConst("{91371cd4-b804-4457-bce2-b09d5fbdb5fb}", "ApplicationID");
       public static CAttributeTemplateConst aName = new CAttributeTemplateConst("{d5cc9f1d-1e7e-4984-b9d7-c44eaed5e3cf}", "Name");
       public static CAttributeTemplateConst aRemark = new CAttributeTemplateConst("{86969060-561a-4c54-97c7-ece50f038ac6}", "Remark");
       }
     public static class Node
     {
       public const string cName = "Node";
       public static Guid cID = new Guid("{A2CE8FD6-6099-48A7-AD9F-59FC09A5EDA0}");
       /// <summary>
       /// ContentID, Position and Type here have GUIDs distinct from same-named fields elsewhere,
       /// such as ContentID in CPGApplicationVersionConst.Content.
       /// </summary>
       public static CAttributeTemplateConst aContentID = new CAttributeTemplateConst("{046db669-6e29-494f-9835-b31c97485ab1}", "ContentID");
       public static CAttributeTemplateConst aStoreProductListID = new CAttributeTemplateConst("{8ea24d2b-a6b5-42d5-8b1f-bed8028f08ae}", "StoreProductListID");
       public static CAttributeTemplateConst aPosition = new CAttributeTemplateConst("{1bbff093-9e28-43f4-9012-c34eb294de5d}", "Position");
       public static CAttributeTemplateConst aType = new CAttributeTemplateConst("{0022c1d4-5cb9-4433-8ce1-de97cb6d5e0f}", "Type");
       public static CAttributeTemplateConst aCaption = new CAttributeTemplateConst("{2c544b5a-308c-4f3e-8eac-edc2567a9a2d}", "Caption");
       }
   }
}
