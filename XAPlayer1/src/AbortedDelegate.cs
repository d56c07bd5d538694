/*
 * Handler signature for the aborted notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnAbortedDelegate(object iSender);
}
