/*
 * Handler signature for the suspended notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnSuspendedDelegate(object iSender);
}
