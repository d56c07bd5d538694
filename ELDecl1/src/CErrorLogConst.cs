/*
 * Holds the shared names and one Guid key for error logging: an assembly name, a full class name,
 * three request names and an operation name.
 */
using System;

namespace ELDecl1
{
    public static class CErrorLogConst
    {
        public const string UNIQUELOGIC_ASSEMBLY = "ELManager1";
        public const string UNIQUELOGIC_CLASS = "ELManager1.CUniqueLogic";
        public const string REQUESTNAME_ERRORADD = "ErrorAdd";
        public const string REQUESTNAME_ERRORSDELETE = "ErrorsDelete";
        public const string REQUESTNAME_ERRORINFOGET = "ErrorInfoGet";
        /// <summary>
        /// A Guid cannot be const, so this key is a static field that is set once when the class is
        /// first used.
        /// </summary>
        public static Guid OPERATION_CACHE_KEY = new Guid("{361EE4B7-CABF-48A3-AE98-A3D5DCE7A9C1}");
        public const string ERROREDIT_OPERATIONNAME = "ErrorParamsRefresh";
    }
}
