/*
 * Data contract reporting, for one language, the boolean result of loading a text track.
 */
using System.Runtime.Serialization;
using AIPortableTextToSpeech1;

namespace XAPlayer1
{
    [DataContract]
    internal class SOnTextTrackLoadedParameters
    {
        [DataMember] public string language;
        [DataMember] public bool result;
    }
}
