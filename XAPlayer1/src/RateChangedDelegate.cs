/*
 * Rate-change handler signature, passing the sender and the new playback rate as a double.
 */
namespace XAPlayer1 {
    public delegate void OnRateChangedDelegate(object iSender, double iPlaybackRate);
}
