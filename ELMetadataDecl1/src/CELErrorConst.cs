/*
 * Holds fixed identifiers for an error object template named ELError and its two collections,
 * Param and Error, each with a GUID and a set of attribute templates. Every GUID is parsed from a
 * braced string in a static constructor, which runs the first time code touches a member of that
 * particular class, so reading Error.aMessage runs only Error's constructor and not the outer one.
 * A malformed GUID string would make the Guid constructor throw, and that class would then fail
 * with TypeInitializationException on later access.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorConst
    {
        /// <summary>
        /// A const, so its text is copied into every assembly that reads it, and changing it means
        /// rebuilding those assemblies.
        /// </summary>
        public const string oName = "ELError";
        public static Guid oID;
        static CELErrorConst()
        {
            ELMetadataDecl1.CELErrorConst.oID = new Guid("{109f7888-7b02-4aab-9395-a3ab5ea6cc5a}");
        }
        public static class Param
        {
            public const string cName = "Param";
            public static Guid cID;
            public static CAttributeTemplateConst aType;
            public static CAttributeTemplateConst aValue;
            static Param()
            {
                ELMetadataDecl1.CELErrorConst.Param.cID = new Guid("{477cd587-873f-4c11-9891-b07280ad3612}");
                // Each attribute pairs a GUID string with a name equal to the field name minus its
                // a prefix, so aType goes with "Type".
                ELMetadataDecl1.CELErrorConst.Param.aType = new CAttributeTemplateConst("{ead7a529-ad5a-4e78-8fb3-091aaba359ed}", "Type");
                ELMetadataDecl1.CELErrorConst.Param.aValue = new CAttributeTemplateConst("{2e9fef87-adff-4dd4-97e8-6e3b20537a1f}", "Value");
            }
        }
        public static class Error
        {
            public const string cName = "Error";
            public static Guid cID;
            public static CAttributeTemplateConst aMessage;
            public static CAttributeTemplateConst aBody;
            public static CAttributeTemplateConst aTime;
            public static CAttributeTemplateConst aFileName;
            public static CAttributeTemplateConst aScalarTag;
            static Error()
            {
                ELMetadataDecl1.CELErrorConst.Error.cID = new Guid("{9a5eb142-0d26-4a4c-a183-b45207ec24a5}");
                ELMetadataDecl1.CELErrorConst.Error.aMessage = new CAttributeTemplateConst("{f1fabdae-8753-46d5-8cfe-1a6aad0ff69e}", "Message");
                ELMetadataDecl1.CELErrorConst.Error.aBody = new CAttributeTemplateConst("{04771ff3-a314-44bc-b672-ab9d32a16d39}", "Body");
                ELMetadataDecl1.CELErrorConst.Error.aTime = new CAttributeTemplateConst("{e83a5377-7d0b-4cfd-9908-953b1a2e136e}", "Time");
                ELMetadataDecl1.CELErrorConst.Error.aFileName = new CAttributeTemplateConst("{049d81d9-99c9-465e-a5db-a10301314018}", "FileName");
                ELMetadataDecl1.CELErrorConst.Error.aScalarTag = new CAttributeTemplateConst("{d77b4b9b-1683-40ba-8e2a-f32b4554de34}", "ScalarTag");
            }
        }
    }
}
