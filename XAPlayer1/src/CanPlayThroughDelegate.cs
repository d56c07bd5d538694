/*
 * Handler signature for the can-play-through notification, receiving only the sender object.
 */
namespace XAPlayer1 {
    public delegate void OnCanPlayThroughDelegate(object iSender);
}
