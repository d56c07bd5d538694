/*
 * Data-contract record linking a lesson number to its full and short video URL strings.
 */
using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    #region Common type definition

    /// <summary>
    /// IsReference false writes each instance by value, without tracking reference identity.
    /// </summary>
    [DataContract(IsReference = false)]
    public class SLessonVideoInfo
    {
        #region Variables section

        [DataMember]
        public long LessonNumber;

        [DataMember]
        public string FullVideoURL;

        [DataMember]
        public string ShortVideoURL;

        #endregion Variables section
    }

    #endregion Common type definition
}
