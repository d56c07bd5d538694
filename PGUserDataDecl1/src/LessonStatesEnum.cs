using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// None is zero, which is also the default for an unset state.
    /// </summary>
    [DataContract]
    public enum LessonStatesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        NotBegin,
        [EnumMember]
        InProcess,
        [EnumMember]
        Finish,

        // Names the parts use for lesson, exam, dictionary and word states.
        New = NotBegin,
        NotBegins = NotBegin,
        NotStarted = NotBegin,
        NotExecute = NotBegin,
        NotOpened = NotBegin,
        NotLearned = NotBegin,
        NotSet = NotBegin,
        Untouched = NotBegin,
        LESSON_STATE_UNLEARN = NotBegin,
        InProgress = InProcess,
        Current = InProcess,
        Execute = InProcess,
        Started = InProcess,
        Learning = InProcess,
        Read = InProcess,
        PARTIAL = InProcess,
        Completed = Finish,
        Finished = Finish,
        FULL = Finish,
        Learned = Finish,
        Remembered = Finish,
        LESSON_STATE_LEARNED = Finish,

        // The merge of two devices' states (CCommon) moves only forward: Show, then
        // FinishedWithError, then FinishedWithoutError.
        Show = NotBegin,
        FinishedWithError = InProcess,
        FinishedWithoutError = Finish,
    }
}
