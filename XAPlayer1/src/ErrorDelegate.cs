/*
 * Error handler signature that carries only the sender, with no error details passed.
 */
namespace XAPlayer1 {
    public delegate void OnErrorDelegate(object iSender);
}
