/*
 * Handler signature for the ended notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnEndedDelegate(object iSender);
}
