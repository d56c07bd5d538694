/*
 * Handler signature for the stalled notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnStalledDelegate(object iSender);
}
