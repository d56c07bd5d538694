/*
 * Declares SLinkUserToEn16MessageBoxInfo, a public class with no members at all.
 */
namespace GarviViaCommonLogic1
{
    public class SLinkUserToEn16MessageBoxInfo
    {
    }
}
