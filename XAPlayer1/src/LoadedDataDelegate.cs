/*
 * Handler signature for the loaded-data notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnLoadedDataDelegate(object iSender);
}
