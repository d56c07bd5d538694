/*
 * Handler signature for the metadata-loaded notification, receiving only the raising sender.
 */
namespace XAPlayer1 {
    public delegate void OnMetadataLoadedDelegate(object iSender);
}
