/*
 * Handler signature for the can-play notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnCanPlayDelegate(object iSender);
}
