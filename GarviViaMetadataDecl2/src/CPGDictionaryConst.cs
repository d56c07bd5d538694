/*
 * Lists the identifiers for PGDictionary and its four nested types, WordForm, Dictionary, Word and
 * AdditionalTranslation, each giving a cName, a cID and CAttributeTemplateConst fields. Each
 * nested class is a separate type, so reading one of its fields runs only that class's static
 * initializers, in the order the fields are written.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl2
{
   public static class CPGDictionaryConst
   {
     public const string oName = "PGDictionary";
     public static Guid oID = new Guid("{63664ED7-8554-453B-A138-B1ECA450D1B0}");
     /// <summary>
     /// WordForm, Word and AdditionalTranslation here reuse nested type names found in
     /// CPGWordConst, with different GUIDs, so references must be qualified by the outer class to
     /// reach the intended one.
     /// </summary>
     public static class WordForm
     {
       public const string cName = "WordForm";
       public static Guid cID = new Guid("{47D8F505-D456-477B-B3CC-C299C8F81A04}");
       /// <summary>
       /// Position is declared in three nested types of this class, WordForm, Word and
       /// AdditionalTranslation, each with its own GUID, so the name alone does not identify which
       /// one is meant.
       /// </summary>
       public static CAttributeTemplateConst aPosition = new CAttributeTemplateConst("{ce6cd823-c82b-4dcb-82e0-02ddd07c1f12}", "Position");
       public static CAttributeTemplateConst aWordFormID = new CAttributeTemplateConst("{b7554806-09b0-4c8e-bda4-288c4ba1f03a}", "WordFormID");
       public static CAttributeTemplateConst aIsTrain = new CAttributeTemplateConst("{d7cb1ae1-c592-40b3-a73d-635b583dde6f}", "IsTrain");
       }
     public static class Dictionary
     {
       public const string cName = "Dictionary";
       public static Guid cID = new Guid("{60BC7642-1DBC-416A-8717-4A053868A3AA}");
       public static CAttributeTemplateConst aLastUpdateDate = new CAttributeTemplateConst("{471a4643-4bc3-44b0-8a51-0875d99f4f08}", "LastUpdateDate");
       public static CAttributeTemplateConst aApplicationID = new CAttributeTemplateConst("{b3a0e857-29aa-4956-9882-6f252c0a881a}", "ApplicationID");
       public static CAttributeTemplateConst aSerializedBody = new CAttributeTemplateConst("{6babf8ca-0f0a-455f-9b65-edbe8510d861}", "SerializedBody");
       public static CAttributeTemplateConst aName = new CAttributeTemplateConst("{95d943af-82c1-42f7-92b5-f38288b3c4fb}", "Name");
       }
     public static class Word
     {
       public const string cName = "Word";
       public static Guid cID = new Guid("{3AF0BE4F-D0C8-44A0-A645-2948D4D4FA75}");
       public static CAttributeTemplateConst aPosition = new CAttributeTemplateConst("{da4a7677-cc7b-4551-bc30-51bfe0651d16}", "Position");
       public static CAttributeTemplateConst aWordID = new CAttributeTemplateConst("{19dbf25f-f5fe-486e-bebb-a81f4a3d1d9c}", "WordID");
       }
     public static class AdditionalTranslation
     {
       public const string cName = "AdditionalTranslation";
       public static Guid cID = new Guid("{C300ABC6-6334-4AB6-86CD-D5E427C625AD}");
       public static CAttributeTemplateConst aTranslationID = new CAttributeTemplateConst("{2e0fbbcc-2b56-4004-8120-6034227a4fb9}", "TranslationID");
       public static CAttributeTemplateConst aPosition = new CAttributeTemplateConst("{9674bc06-e73d-4115-8c19-f6cfec078e9b}", "Position");
       }
   }
}
