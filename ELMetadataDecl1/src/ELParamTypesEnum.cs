/*
 * Numbers the kinds of error parameter from 0 for None through 14, using each of those numbers
 * once and declaring them out of numeric order; the later names are aliases for the same numbers.
 */
namespace ELMetadataDecl1
{
    public enum ELParamTypesEnum
    {
        None = 0,
        RootClassName = 1,
        XAPURL = 7,
        ComputerName = 13,
        HTMLDocumentReferrer = 8,
        ErrorType = 4,
        RequestURL = 5,
        IPAddress = 10,
        ClientTime = 11,
        ExeFile = 12,
        ErrorClassName = 2,
        UserAgent = 9,
        LeafErrorsCount = 3,
        HTMLDocumentURL = 6,
        Custom1 = 14,
        // Names the error reports use for the parameters above (each report adds a key once).
        ErrorSource = RootClassName,
        ExceptionOrigin = RootClassName,
        ErrorMessageSource = ErrorClassName,
        ErrorOrigin = ErrorClassName,
        ExceptionNumber = LeafErrorsCount,
        NumberOfExceptions = LeafErrorsCount,
        /// <summary>
        /// ErrorDateTime and ClientTime are both 11, so a switch cannot list them as separate
        /// cases, and Enum.ToString on 11 may give either name.
        /// </summary>
        ErrorDateTime = ClientTime,
        ExceptionTypeFullName = ExeFile,
        ClientPackage = UserAgent,
        OsDescription = UserAgent
    }
}
