/*
 * Defines the name and GUID of PGContent and of its single nested type Content, whose four
 * CAttributeTemplateConst fields each pair a GUID string with a name equal to the field name minus
 * its leading a.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGContentConst
   {
     public const string oName = "PGContent";
     public static Guid oID = new Guid("{EDC27E3A-7B44-4BE3-8358-E94EEFA5A790}");
     public static class Content
     {
       public const string cName = "Content";
       public static Guid cID = new Guid("{450AF605-4957-483B-B28D-AFF3626177D0}");
       /// <summary>
       /// Remark also appears in other files with other GUIDs, so the name string alone does not
       /// pick out this entry.
       /// </summary>
       public static CAttributeTemplateConst aRemark = new CAttributeTemplateConst("{558e8d51-1f20-4bc6-b95e-2e9e6eba3aba}", "Remark");
       public static CAttributeTemplateConst aContentShortID = new CAttributeTemplateConst("{7cc8fcb7-67f3-460d-b589-7f23fab0a08c}", "ContentShortID");
       public static CAttributeTemplateConst aType = new CAttributeTemplateConst("{dbc0443b-8e88-4e06-b59e-c0e1868ee2c5}", "Type");
       public static CAttributeTemplateConst aName = new CAttributeTemplateConst("{d80236f0-b8fb-4d19-9c5c-c33ffe8446d6}", "Name");
       }
   }
}
