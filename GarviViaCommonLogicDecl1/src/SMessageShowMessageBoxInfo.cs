/*
 * Wraps the user message data to be shown in a message box.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SMessageShowMessageBoxInfo
    {
        public SUserMessageData MessageData;
    }
}
