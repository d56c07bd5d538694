/*
 * Defines an object template ELErrorsContextTransferLogicParams with one collection, Param, whose
 * attribute templates are DateFrom, DateTo and ErrorType. The template GUID and the collection's
 * GUID and attributes are set in separate static constructors, each run when its own class is
 * first touched.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorsContextTransferLogicParamsConst
    {
        /// <summary>
        /// A const string, so callers embed its text at compile time, whereas oID below is only
        /// known once the static constructor runs.
        /// </summary>
        public const string oName = "ELErrorsContextTransferLogicParams";
        public static Guid oID;
        static CELErrorsContextTransferLogicParamsConst()
        {
            ELMetadataDecl1.CELErrorsContextTransferLogicParamsConst.oID = new Guid("{786dc267-9b0c-4df0-9440-aa14dea9cf33}");
        }
        public static class Param
        {
            public const string cName = "Param";
            public static Guid cID;
            public static CAttributeTemplateConst aDateFrom;
            public static CAttributeTemplateConst aDateTo;
            public static CAttributeTemplateConst aErrorType;
            static Param()
            {
                ELMetadataDecl1.CELErrorsContextTransferLogicParamsConst.Param.cID = new Guid("{346a9b1a-bf52-4423-aee2-a7676ad83004}");
                ELMetadataDecl1.CELErrorsContextTransferLogicParamsConst.Param.aDateFrom = new CAttributeTemplateConst("{b7837653-4a56-437e-80f7-7b7ed61d2235}", "DateFrom");
                ELMetadataDecl1.CELErrorsContextTransferLogicParamsConst.Param.aDateTo = new CAttributeTemplateConst("{0e707044-5471-4b1a-98cf-7dea5c2af9d9}", "DateTo");
                ELMetadataDecl1.CELErrorsContextTransferLogicParamsConst.Param.aErrorType = new CAttributeTemplateConst("{158ceaeb-d46a-46ce-8036-d84ffd6dde47}", "ErrorType");
            }
        }
    }
}
