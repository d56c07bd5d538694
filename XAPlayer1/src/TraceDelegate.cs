/*
 * Trace handler signature, passing the sender and a free-form message string.
 */
namespace XAPlayer1 {
    public delegate void OnTraceDelegate(object iSender, string iMessage);
}
