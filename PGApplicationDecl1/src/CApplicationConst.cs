/*
 * Holds string constants naming one assembly and several fully qualified class names. Each class
 * name starts with that assembly name and a dot, so the two together identify one type inside that
 * assembly.
 */
namespace PGApplicationDecl1
{
    public static class CApplicationConst
    {
        /// <summary>
        /// The compiler checks none of these strings against real types. Renaming the assembly or a
        /// class therefore means editing this value, the matching prefixes below and the class
        /// names by hand.
        /// </summary>
        public const string SERVERLOGIC_ASSEMBLYNAME = "PGApplicationManager1";
        public const string STOREPRODUCTSGET1_CLASSNAME = "PGApplicationManager1.CStoreProductsGet1UniqueRequest";
        public const string APPLICATIONVERSIONDATAGET1_CLASSNAME = "PGApplicationManager1.CApplicationVersionDataGet1UniqueRequest";
        public const string APPLICATIONVERSIONDATAGET2_CLASSNAME = "PGApplicationManager1.CApplicationVersionDataGet2UniqueRequest";
        public const string APPLICATIONVERSIONDATAGET3_CLASSNAME = "PGApplicationManager1.CApplicationVersionDataGet3UniqueRequest";
        public const string APPLICATIONVERSIONDATAGET4_CLASSNAME = "PGApplicationManager1.CApplicationVersionDataGet4UniqueRequest";
        public const string APPLICATIONVERSIONDATAGET5_CLASSNAME = "PGApplicationManager1.CApplicationVersionDataGet5UniqueRequest";
        public const string APPLICATIONVERSIONDATAGET6_CLASSNAME = "PGApplicationManager1.CApplicationVersionDataGet6UniqueRequest";
        public const string APPLICATIONVERSIONDATAGET7_CLASSNAME = "PGApplicationManager1.CApplicationVersionDataGet7UniqueRequest";
        public const string LASTAPPLICATIONVERSIONGET1_CLASSNAME = "PGApplicationManager1.CLastApplicationVersionGet1UniqueRequest";
        public const string APPLICATIONVERSIONFILEGET1_CLASSNAME = "PGApplicationManager1.CApplicationVersionFileGetUniqueRequest";
    }
}
