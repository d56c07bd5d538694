/*
 * Handler signature for the emptied notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnEmptiedDelegate(object iSender);
}
