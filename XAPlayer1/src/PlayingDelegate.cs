/*
 * Handler signature for the playing notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnPlayingDelegate(object iSender);
}
