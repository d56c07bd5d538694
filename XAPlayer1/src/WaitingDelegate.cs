/*
 * Handler signature for the waiting notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnWaitingDelegate(object iSender);
}
