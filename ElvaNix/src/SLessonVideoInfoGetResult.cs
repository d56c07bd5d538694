/*
 * Carries lesson video info keyed by a long id as a serializable data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarviViaCommonLogicDecl1;

namespace ElvaNix
{
    [DataContract(IsReference = false)]
    public class SLessonVideoInfoGetResult
    {
        [DataMember]
        public Dictionary<long, SLessonVideoInfo> Lessons;

        public SLessonVideoInfoGetResult()
        {
            // Starts empty, not null, when built with new.
            Lessons = new Dictionary<long, SLessonVideoInfo>();
        }
    }
}
