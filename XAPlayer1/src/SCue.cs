/*
 * One cue as InternalParse builds it, with id, start and end in seconds, payload text and
 * settings; Settings lacks DataMember and so stays out of data-contract serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace XAPlayer1
{
    // https://w3c.github.io/webvtt/#webvtt-cue-block

    [DataContract]
    public class SCue
    {
        [DataMember] public string ID;
        [DataMember] public double StartSeconds;
        [DataMember] public double EndSeconds;
        [DataMember] public string Text;

        // IGNORED FIELDS
        public Dictionary<string, string> Settings;

        public SCue()
        {
            // Settings starts empty so the parser can add entries without a null check.
            Settings = new Dictionary<string, string>();
        }
    }
}
