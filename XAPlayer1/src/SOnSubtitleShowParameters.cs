/*
 * Data contract for one shown subtitle: its language, text, and start and end in seconds,
 * serialized under the lowercase field names.
 */
using System.Runtime.Serialization;
using AIPortableTextToSpeech1;

namespace XAPlayer1
{
    [DataContract]
    internal class SOnSubtitleShowParameters
    {
        [DataMember] public string language;
        [DataMember] public string text;
        [DataMember] public double startSeconds;
        [DataMember] public double endSeconds;
    }
}
