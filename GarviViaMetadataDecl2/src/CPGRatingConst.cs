/*
 * Declares the identifiers for PGRating, split into two nested types: ContentItemRating, with five
 * CAttributeTemplateConst fields, and Rating, with ten. Each nested type carries a cName matching
 * its class name and a cID parsed from a braced GUID string, and each attribute field pairs a GUID
 * string with a name that matches the field name without its leading a.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGRatingConst
   {
     public const string oName = "PGRating";
     public static Guid oID = new Guid("{84292A44-9357-4D72-9A83-3555FEB74B93}");
     public static class ContentItemRating
     {
       public const string cName = "ContentItemRating";
       public static Guid cID = new Guid("{5ACFDB14-C3F7-461D-BDDC-D4BF00E8979D}");
       /// <summary>
       /// Name occurs in both nested types here with different GUIDs, so the name string alone does
       /// not tell the two apart.
       /// </summary>
       public static CAttributeTemplateConst aName = new CAttributeTemplateConst("{16300751-6ed2-404e-9403-01e7d4494abd}", "Name");
       public static CAttributeTemplateConst aMinCurrentValue = new CAttributeTemplateConst("{1947784f-9828-4272-bdb4-08508dff6916}", "MinCurrentValue");
       public static CAttributeTemplateConst aMaxCurrentValue = new CAttributeTemplateConst("{5858c0a8-ee06-48af-bf79-4938309554c7}", "MaxCurrentValue");
       public static CAttributeTemplateConst aContentItemID = new CAttributeTemplateConst("{e0d9819c-d2f3-4ac6-a73b-4bd18bd7685f}", "ContentItemID");
       /// <summary>
       /// ContentItemID and ContentItemIDStringValue are two separate entries with their own GUIDs;
       /// the same pair recurs in CPGUserRatingConst.UserRating, again with different GUIDs.
       /// </summary>
       public static CAttributeTemplateConst aContentItemIDStringValue = new CAttributeTemplateConst("{f376ac4f-b99f-4e97-8acf-d0e6e1c9791c}", "ContentItemIDStringValue");
       }
     public static class Rating
     {
       public const string cName = "Rating";
       public static Guid cID = new Guid("{91F58179-15E0-47CD-BD3F-7C24D4655E81}");
       /// <summary>
       /// BeginDate and EndDate are distinct fields here and in CPGUserRatingConst.UserRatingItem,
       /// each with its own GUID.
       /// </summary>
       public static CAttributeTemplateConst aBeginDate = new CAttributeTemplateConst("{d48a6ad3-8866-487f-8f38-0fa198db637a}", "BeginDate");
       public static CAttributeTemplateConst aApplicationID = new CAttributeTemplateConst("{16fb6ca8-254e-4084-a353-3078e3951295}", "ApplicationID");
       public static CAttributeTemplateConst aPeriodItemType = new CAttributeTemplateConst("{46787cd0-edea-45b0-b4fb-334b3fcf76d8}", "PeriodItemType");
       public static CAttributeTemplateConst aEndDate = new CAttributeTemplateConst("{bb0f8702-66a2-4e71-979e-474a7c48590c}", "EndDate");
       public static CAttributeTemplateConst aName = new CAttributeTemplateConst("{ba6d8a42-05d4-4191-9f45-480a74a08022}", "Name");
       public static CAttributeTemplateConst aRemark = new CAttributeTemplateConst("{7017f3d7-5a25-4f6f-b422-4ced88385268}", "Remark");
       public static CAttributeTemplateConst aContentID = new CAttributeTemplateConst("{4ce0813b-8c4c-47a3-8fbb-6f0cff507c5b}", "ContentID");
       public static CAttributeTemplateConst aType = new CAttributeTemplateConst("{175d7049-79e1-40db-8489-8139e470ce4a}", "Type");
       public static CAttributeTemplateConst aHistoryPeriodsCount = new CAttributeTemplateConst("{8c92cb60-ec3a-4a2f-9caf-bd411988ae25}", "HistoryPeriodsCount");
       public static CAttributeTemplateConst aPeriodItemsCount = new CAttributeTemplateConst("{5619d111-1e18-4e99-9211-cdb558a62baa}", "PeriodItemsCount");
       }
   }
}
