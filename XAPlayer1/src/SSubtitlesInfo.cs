/*
 * One subtitle track: source URL, language, caption and time shift, plus Metadata and Cues, which
 * InternalParse replaces with newly built collections.
 */
using System;
using System.Collections.Generic;
using AIPortableTextToSpeech1;

namespace XAPlayer1
{
    public class SSubtitlesInfo
    {
        public string URL;
        public LanguageTypesEnum Language;
        public string Caption;
        public TimeSpan Timeshift;

        public Dictionary<string, string> Metadata;
        public List<SCue> Cues;
    }
}
