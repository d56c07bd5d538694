/*
 * Holds fixed identifiers for the metadata named PGAdPartnerRequest: a name and GUID at the outer
 * level, and for its nested Request type a name, a GUID and eight CAttributeTemplateConst values,
 * each built from a GUID string and a name. Callers reference these fields instead of repeating
 * the literals.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGAdPartnerRequestConst
   {
     /// <summary>
     /// As a const, this string is copied into each calling assembly when that assembly compiles,
     /// so a change here reaches callers only after they are rebuilt.
     /// </summary>
     public const string oName = "PGAdPartnerRequest";
     public static Guid oID = new Guid("{E9AE757F-EB41-4C12-A37D-2C8C2733940C}");
     public static class Request
     {
       public const string cName = "Request";
       public static Guid cID = new Guid("{D49C252C-D931-4EFB-B9ED-84C51E390C01}");
       public static CAttributeTemplateConst aAdPartnerType = new CAttributeTemplateConst("{ff8699c5-8bab-45d5-b93c-2cf8151e8afc}", "AdPartnerType");
       public static CAttributeTemplateConst aStorePurchaseID = new CAttributeTemplateConst("{e519fc62-ab70-4b28-b01a-2e3b0d05bfaf}", "StorePurchaseID");
       public static CAttributeTemplateConst aPurchaseID = new CAttributeTemplateConst("{21cf96e9-6a1e-4052-9d97-3c7f9337a94f}", "PurchaseID");
       public static CAttributeTemplateConst aAdPartnerRequestType = new CAttributeTemplateConst("{6251a642-8df8-4037-9b2f-51021691af43}", "AdPartnerRequestType");
       public static CAttributeTemplateConst aAdvertisingID = new CAttributeTemplateConst("{fc77b99b-d25e-49c9-bcf6-8687df969b14}", "AdvertisingID");
       public static CAttributeTemplateConst aSendDate = new CAttributeTemplateConst("{034dbeeb-979c-4c08-b644-9534a8d2be84}", "SendDate");
       public static CAttributeTemplateConst aUserID = new CAttributeTemplateConst("{cb2e6732-f1dc-4356-94e4-a0a21b7db256}", "UserID");
       public static CAttributeTemplateConst aSendURL = new CAttributeTemplateConst("{848c4c14-ffe5-4bba-9c6a-fc84ff7c9ddd}", "SendURL");
       }
   }
}
