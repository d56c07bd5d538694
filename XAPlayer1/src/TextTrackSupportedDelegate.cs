/*
 * Text-track-supported handler signature, passing the sender and a single boolean result.
 */
namespace XAPlayer1 {
    public delegate void OnTextTrackSupportedDelegate(object iSender, bool iResult);
}
