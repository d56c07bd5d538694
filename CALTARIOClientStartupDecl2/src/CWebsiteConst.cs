/*
 * Gives folder names and a script resource name; RESOURCE_NAME_SCRIPT_MAIN plus .js equals
 * MAIN2_SCRIPT_URL.
 */
namespace CALTARIOClientStartupDecl2
{
    public class CWebsiteConst
        {
        public const string FOLDER_SCRIPT = "script";
        public const string FOLDER_XAP = "ClientBin";

        public const string RESOURCE_NAME_SCRIPT_MAIN = "main2";
        }
}
