/*
 * Maps a nested structure of GUIDs, Form, then MainDataStep, then four input controls each holding
 * a ClusterID, onto static classes so each level is reached by its path, for example
 * CPGNavigationTreeNodeWizardFormConst.Form.MainDataStep.PGNavigationTreeNodeCaptionInputControl.ID.
 * Unlike the other files, every level exposes a field called ID and no CAttributeTemplateConst
 * values are built.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGNavigationTreeNodeWizardFormConst
   {
     public static Guid ID = new Guid("{4655D401-4D89-4A92-9A96-B6F233E7D982}");
     public static class Form
     {
       public static Guid ID = new Guid("{CAD38FDC-924F-492D-8EF7-65CC80F98C31}");
       public static class MainDataStep
       {
         public static Guid ID = new Guid("{A65F2D9C-FAC0-48FE-B73D-D5B3C80C5014}");
         /// <summary>
         /// The four input-control classes share names with the Node fields StoreProductListID,
         /// Type, Caption and ContentID in CPGNavigationTreeConst; each pairs its own ID with a
         /// ClusterID.ID.
         /// </summary>
         public static class PGNavigationTreeNodeStoreProductListIDInputControl
         {
           public static Guid ID = new Guid("{9FDBA77A-78D1-4991-AA7B-0A509218D659}");
           public static class ClusterID
           {
             public static Guid ID = new Guid("{FD198152-03B7-4EBA-BFD1-47BD6280A90F}");
           }
         }
         public static class PGNavigationTreeNodeTypeInputControl
         {
           public static Guid ID = new Guid("{20696CDC-7778-47C4-8D04-AEA8E2C4D7FD}");
           public static class ClusterID
           {
             public static Guid ID = new Guid("{A9BE8450-8D5C-426B-9E46-B2B379B3FD4C}");
           }
         }
         public static class PGNavigationTreeNodeCaptionInputControl
         {
           public static Guid ID = new Guid("{2BDB625C-43D5-467D-9A45-91980F2AAE8B}");
           public static class ClusterID
           {
             public static Guid ID = new Guid("{BD6B4B5B-3BB1-4CDE-8BFA-0591CDBE53BA}");
           }
         }
         public static class PGNavigationTreeNodeContentIDInputControl
         {
           public static Guid ID = new Guid("{62CC7004-B501-4108-A83D-DD2E7CE3132C}");
           public static class ClusterID
           {
             public static Guid ID = new Guid("{7BAEF737-4A66-4541-9D2B-389D20A79CEB}");
           }
         }
       }
     }
     public static class NodeID
     {
       public static Guid ID = new Guid("{A743513C-A138-42F4-90C6-8F3E9D2C8FC9}");
       /// <summary>
       /// Name is a static field, not a const, so callers read it at run time rather than having it
       /// copied in when they compile.
       /// </summary>
       public static string Name = "NodeID";
     }
   }
}
