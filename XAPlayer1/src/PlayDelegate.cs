/*
 * Handler signature for the play notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnPlayDelegate(object iSender);
}
