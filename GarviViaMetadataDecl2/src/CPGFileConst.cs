/*
 * Defines the PGFile entry's name and GUID and a nested File group of ten attribute entries, each
 * pairing a GUID string with a name. The outer and nested static classes initialise separately,
 * each before the first access to one of its static fields.
 */
namespace GarviViaMetadataDecl2
{
    using CALTARIOClientLibraryDecl1;

    public static class CPGFileConst
    {
        public const string oName = "PGFile";
        public static System.Guid oID;

        static CPGFileConst()
        {
            oID = new System.Guid("{46947b2c-220a-4b21-907a-d186e50b08de}");
        }

        /// <summary>
        /// Inside CPGFileConst the simple name File refers to this nested class, so any use of
        /// System.IO.File in this class has to be written fully qualified.
        /// </summary>
        public static class File
        {
            public const string cName = "File";
            public static System.Guid cID;
            public static CAttributeTemplateConst aName;
            public static CAttributeTemplateConst aCreationDate;
            public static CAttributeTemplateConst aZIPBody;
            public static CAttributeTemplateConst aUserID;
            public static CAttributeTemplateConst aDeviceID;
            public static CAttributeTemplateConst aSize;
            public static CAttributeTemplateConst aNameWithoutVersionAndExtension;
            public static CAttributeTemplateConst aVersion;
            public static CAttributeTemplateConst aLastModificationDate;
            public static CAttributeTemplateConst aSerializationType;

            static File()
            {
                // cID is set before the attribute entries, and all ten fields are assigned here in
                // the order they are declared.
                cID = new System.Guid("{eb15c01c-bb86-4bb5-a526-6f01af0012ed}");
                aName = new CAttributeTemplateConst("{0c41eda6-44dc-48f6-9736-22adf7377011}", "Name");
                aCreationDate = new CAttributeTemplateConst("{277ed85d-edee-420a-84bb-3a5c4d9d88f6}", "CreationDate");
                aZIPBody = new CAttributeTemplateConst("{10189c36-648a-49bb-9049-3c73e80f3fbc}", "ZIPBody");
                aUserID = new CAttributeTemplateConst("{64271c07-2698-4411-ad41-6aaa1eb715d9}", "UserID");
                aDeviceID = new CAttributeTemplateConst("{8bac2d0a-62a5-4e59-9a90-a7aa485f6934}", "DeviceID");
                aSize = new CAttributeTemplateConst("{9a0e20b4-01b1-43b4-98f5-b36b160f767a}", "Size");
                // The name string is passed as written and is independent of the field name;
                // renaming the field leaves the entry's name unchanged.
                aNameWithoutVersionAndExtension = new CAttributeTemplateConst("{3038c31f-9b59-45c5-ad46-b541227a2671}", "NameWithoutVersionAndExtension");
                aVersion = new CAttributeTemplateConst("{095c5f5e-afa4-471f-a180-c0f1bf4096e1}", "Version");
                aLastModificationDate = new CAttributeTemplateConst("{1c6662c5-cd33-4dd4-a819-dd77df855b29}", "LastModificationDate");
                aSerializationType = new CAttributeTemplateConst("{50432df4-0b18-4cb2-97c6-f3382be177c8}", "SerializationType");
            }
        }
    }
}
