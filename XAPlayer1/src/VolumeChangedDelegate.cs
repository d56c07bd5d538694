/*
 * Volume-change handler signature, passing the sender and the new volume as a double.
 */
namespace XAPlayer1 {
    public delegate void OnVolumeChangedDelegate(object iSender, double iVolume);
}
