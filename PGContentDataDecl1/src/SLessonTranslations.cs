/*
 * Translation data for one lesson, identified by SGuid. A string key maps to an STranslation
 * holding task text, a transcription, a contracted transcription and a list of translation texts.
 * What the string key denotes is set by whoever fills the map, not by this code.
 */
using System;

using AIPortableService2;

using System.Collections.Generic;

using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class STranslation
    {
        [DataMember]
        public String TaskText;
        [DataMember]
        public String Transcription;
        [DataMember]
        public String ContractedTranscription;
        [DataMember]
        public List<String> TranslationTexts;


        /// <summary>
        /// Starts TranslationTexts empty, so a new translation has no texts.
        /// </summary>
        public STranslation()
        {
            TranslationTexts = new List<string>();
        }
    }

    [DataContract(IsReference = true)]
    public class SLessonTranslations
    {
        [DataMember]
        public SGuid LessonID;
        [DataMember]
        public Dictionary<String, STranslation> TaskTranslations;

        /// <summary>
        /// Starts TaskTranslations empty, while LessonID keeps its default.
        /// </summary>
        public SLessonTranslations()
        {
            TaskTranslations = new Dictionary<String, STranslation>();
        }
    }
}
