/*
 * Seeking handler signature that carries only the sender, with no target position passed.
 */
namespace XAPlayer1 {
    public delegate void OnSeekingDelegate(object iSender);
}
