/*
 * Declares no members, so an instance carries nothing beyond its type.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SUpdateMessageShowMessageBoxInfo
    {
    }
}
