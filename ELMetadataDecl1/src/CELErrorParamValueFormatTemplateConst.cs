/*
 * Names an object template ELErrorParamValueFormatTemplate and its Params collection, giving each
 * a GUID and giving the collection two attribute templates, ParamType and ErrorID. The values are
 * set in static constructors on first access to each class.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorParamValueFormatTemplateConst
    {
        public const string oName = "ELErrorParamValueFormatTemplate";
        public static Guid oID;
        static CELErrorParamValueFormatTemplateConst()
        {
            ELMetadataDecl1.CELErrorParamValueFormatTemplateConst.oID = new Guid("{4b1918a1-7a48-42f8-805e-18207b4dafeb}");
        }
        public static class Params
        {
            public const string cName = "Params";
            public static Guid cID;
            public static CAttributeTemplateConst aParamType;
            public static CAttributeTemplateConst aErrorID;
            static Params()
            {
                ELMetadataDecl1.CELErrorParamValueFormatTemplateConst.Params.cID = new Guid("{c5cc9826-9ee1-4e88-a49f-6d29f8ab76fc}");
                // Each attribute takes a braced GUID string plus a name equal to the field name
                // without its a prefix.
                ELMetadataDecl1.CELErrorParamValueFormatTemplateConst.Params.aParamType = new CAttributeTemplateConst("{5c4acc21-3970-4446-8778-4da6797cba59}", "ParamType");
                ELMetadataDecl1.CELErrorParamValueFormatTemplateConst.Params.aErrorID = new CAttributeTemplateConst("{e8f49422-dc53-400f-b9de-816069fe24a0}", "ErrorID");
            }
        }
    }
}
