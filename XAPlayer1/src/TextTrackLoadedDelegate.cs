/*
 * Text-track-loaded handler signature, passing the sender, the track's language and a boolean
 * result.
 */
namespace XAPlayer1 {
    public delegate void OnTextTrackLoadedDelegate(object iSender, AIPortableTextToSpeech1.LanguageTypesEnum iLanguage, bool iResult);
}
