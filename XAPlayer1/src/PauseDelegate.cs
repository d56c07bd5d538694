/*
 * Handler signature for the pause notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnPauseDelegate(object iSender);
}
