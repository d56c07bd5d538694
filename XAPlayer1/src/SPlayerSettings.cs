/*
 * Player configuration holding the player and video URLs, subtitle tracks keyed by language with
 * one selected, and playback flags; the constructor sets Subtitles to an empty dictionary.
 */
using System.Collections.Generic;
using AIPortableTextToSpeech1;

namespace XAPlayer1
{
    public class SPlayerSettings
    {
        public string PlayerURL;
        public string VideoURL;
        public Dictionary<LanguageTypesEnum, SSubtitlesInfo> Subtitles;
        public SSubtitlesInfo SelectedSubtitles;
        public bool ShowNativeControls;
        public bool Mute;
        public double Volume;
        public bool ShowSubtitles;
        public bool Autostart;

        public SPlayerSettings()
        {
            Subtitles = new Dictionary<LanguageTypesEnum, SSubtitlesInfo>();
        }
    }
}
