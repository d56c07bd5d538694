/*
 * Handler signature for the load-started notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnLoadStartedDelegate(object iSender);
}
