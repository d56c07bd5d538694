/*
 * Holds the name and GUID of PGFileTransferLogicParams and of its nested Params type, which
 * declares two CAttributeTemplateConst fields, DeviceID and UserID, each pairing a fixed GUID
 * string with that name.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGFileTransferLogicParamsConst
   {
     public const string oName = "PGFileTransferLogicParams";
     public static Guid oID = new Guid("{B49F8DDE-7B7C-4675-B786-26318671A74B}");
     public static class Params
     {
       public const string cName = "Params";
       public static Guid cID = new Guid("{5A00F338-9BAD-486B-BA06-4463BD0F04C3}");
       public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{21cc8b11-a0ea-4357-9d56-a2f9e259576f}", "DeviceID");
       public static CAttributeTemplateConst aUserID = new CAttributeTemplateConst("{d94fb048-4293-40a1-a13d-b7b3be5735c0}", "UserID");
       }
   }
}
