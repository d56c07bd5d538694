/*
 * Abstract base for question-selection logic, set up through Init, that records user answers,
 * hands out the next task with a fresh answer record, and is consulted before moving to the next
 * question with the last answer and ad-related counters passed by reference. Errors are reported
 * through the IExceptionHandle event. Cleanup goes through CExceptionService: from Dispose only
 * once the object is marked initialized, and from the finalizer in every case.
 */
using System;
using GalroRio;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;

namespace PGQuestionPage1
{
    internal abstract class AQuestionsLogic : IExceptionHandle, IDisposable
    {


        #region fields

        /// <summary>
        /// Gates Dispose: while false, Dispose does nothing.
        /// </summary>
        private bool mblnIsInitialized;

        #endregion fields



        #region properties

        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        #endregion properties



        #region event declarations

        public event OnErrorOccurredDelegate OnErrorOccurred;

        #endregion event declarations



        #region methods

        void IExceptionHandle.OnErrorOccuredInvoke(GalroRio.CException iException)
        {
            // Raises OnErrorOccurred with this object as sender; there is no null check, so at
            // least one handler must be subscribed before an error is reported.
            this.OnErrorOccurred(this, iException);
        }

        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(
            OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(
            OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        public void Dispose()
        {
            if (mblnIsInitialized)
                CExceptionService.DisposeProcess(this, null);
        }

        /// <summary>
        /// The finalizer passes the object to CExceptionService whether or not IsInitialized is
        /// set.
        /// </summary>
        ~AQuestionsLogic()
        {
            CExceptionService.DestructorProcess(this);
        }

        public AQuestionsLogic()
        {
        }

        public abstract void Init(object iSettings);

        /// <summary>
        /// The two counters and the last ad date are read and updated in place, so the caller's
        /// values carry over from one question to the next.
        /// </summary>
        public abstract bool CheckBeforeGoToNextQuestion(
            SUserAnswerData iLastUserAnswer, bool iCheckRewardVideoNMinus1Case,
            ref long ioFullScreenAdShowCount, ref long ioFromLastAdTasksCount, ref DateTime? ioLastAdShowDate);

        public abstract void UserAnswerAdd(SUserAnswerData iUserAnswer);

        public abstract void NewTaskGet(out STask oTaskData, out SUserAnswerData oAnswerData);

        #endregion methods
    }
}
