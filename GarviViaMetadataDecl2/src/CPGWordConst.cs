/*
 * Defines the identifiers for PGWord and its four nested types, AdditionalTranslation, SpeechPart,
 * Word and WordForm, each with a cName, a cID and CAttributeTemplateConst fields built from a GUID
 * string and a name. The outer oName and oID are reached directly on CPGWordConst, while every
 * nested value is reached through its nested class, for example
 * CPGWordConst.WordForm.aTranscription.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGWordConst
   {
     public const string oName = "PGWord";
     public static Guid oID = new Guid("{63F14CF0-AFCE-4125-A19E-101CE8C6BBA4}");
     public static class AdditionalTranslation
     {
       public const string cName = "AdditionalTranslation";
       public static Guid cID = new Guid("{272366BB-468C-4FDA-BB11-A73D1DC2C025}");
       /// <summary>
       /// Translation appears in three nested types of this class, AdditionalTranslation,
       /// SpeechPart and WordForm, each with a separate GUID.
       /// </summary>
       public static CAttributeTemplateConst aTranslation = new CAttributeTemplateConst("{4ec62ae8-e4ab-4b44-a6d0-09153932ca79}", "Translation");
       public static CAttributeTemplateConst aPosition = new CAttributeTemplateConst("{c0f19aac-0032-4349-b2b6-70d148795a57}", "Position");
       }
     public static class SpeechPart
     {
       public const string cName = "SpeechPart";
       public static Guid cID = new Guid("{03B2E798-6A5E-42F0-942F-1FC3EC37D59C}");
       public static CAttributeTemplateConst aTranslation = new CAttributeTemplateConst("{d9650563-3dab-44d1-9e76-1d4682e8b8dd}", "Translation");
       public static CAttributeTemplateConst aType = new CAttributeTemplateConst("{3a6268bb-4538-433d-b723-35ae107fd046}", "Type");
       }
     public static class Word
     {
       public const string cName = "Word";
       public static Guid cID = new Guid("{7C836733-4F35-447C-A087-C57B4DA88584}");
       /// <summary>
       /// OriginalValue is declared in both Word and WordForm with different GUIDs.
       /// </summary>
       public static CAttributeTemplateConst aOriginalValue = new CAttributeTemplateConst("{0e883405-1ee4-485b-894f-6558b0ca63cc}", "OriginalValue");
       public static CAttributeTemplateConst aApplicationID = new CAttributeTemplateConst("{3e013fcc-8ed2-4a53-a18d-c6148a69a3b5}", "ApplicationID");
       }
     /// <summary>
     /// WordForm and the other nested type names also occur in CPGDictionaryConst with different
     /// cIDs, so a using static directive or an unqualified reference must pick the intended outer
     /// class.
     /// </summary>
     public static class WordForm
     {
       public const string cName = "WordForm";
       public static Guid cID = new Guid("{BE71B770-32D8-4CE0-BC3C-8C9735FC612D}");
       public static CAttributeTemplateConst aTranscription = new CAttributeTemplateConst("{ddec08da-e8ca-4d87-8bd7-5a068ad40ce0}", "Transcription");
       public static CAttributeTemplateConst aType = new CAttributeTemplateConst("{509851e7-3973-4080-8ffd-60d7511da6eb}", "Type");
       public static CAttributeTemplateConst aTranslation = new CAttributeTemplateConst("{4dab372d-0182-4d4d-a876-901b6dee6417}", "Translation");
       public static CAttributeTemplateConst aOriginalValue = new CAttributeTemplateConst("{b0dacad1-2e12-4090-b484-cfedc513790b}", "OriginalValue");
       }
   }
}
