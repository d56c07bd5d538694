/*
 * Progress handler signature that carries only the sender, with no progress amount passed.
 */
namespace XAPlayer1 {
    public delegate void OnProgressDelegate(object iSender);
}
