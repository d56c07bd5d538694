/*
 * Subtitle handler signature, passing cues as lists of SCue grouped by LanguageTypesEnum language
 * key.
 */
using System.Collections.Generic;
using AIPortableTextToSpeech1;

namespace XAPlayer1 {
    public delegate void OnSubtitleShowDelegate(object iSender, Dictionary<LanguageTypesEnum, List<SCue>> iCues);
}
