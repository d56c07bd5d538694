/*
 * Abstract base for providers that return translation and transcription strings for tasks, exam
 * tasks, dictionary tasks and word forms, with derived classes supplying Init and each getter. The
 * base class plugs into the shared exception service: the constructor runs inside
 * BeforeBodyProcess/AfterBodyProcess, errors are raised through OnErrorOccurred via the explicit
 * IExceptionHandle members, and Dispose and the finalizer hand the instance back to that service.
 */
using System;
using GalroRio;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;


namespace GarviViaCommonLogic1
{
	public abstract class ATranslationLogic : IExceptionHandle, IDisposable
	{
		/// <summary>
		/// Backs IsInitialized; nothing in this class sets it to true, so Dispose does nothing
		/// until a derived class or caller does.
		/// </summary>
		private bool mblnIsInitialized;


		public abstract void Init(STranslationLogicSettings iSettings);
		public abstract string TaskTranslationGet(STask iTask, Guid iLessonID, SUserAnswerData iUserAnswer);
		public abstract string ExamTaskTranslationGet(STask iTask, SUserAnswerData iUserAnswer);
		public abstract string DictionaryTaskTranslationGet(STask iTask, WordFormTypesEnum? iWordFormType, Guid iLessonID, SUserAnswerData iUserAnswer);
		public abstract string WordFormTranslationGet(Guid iLessonID, SWordForm iWordForm);
		public abstract string TaskTranscriptionGet(STask iTask, Guid iLessonID, SUserAnswerData iUserAnswer);
		public abstract string ExamTaskTranscriptionGet(STask iTask, SUserAnswerData iUserAnswer);
		public abstract string DictionaryTaskTranscriptionGet(STask iTask, WordFormTypesEnum? iWordFormType, Guid iLessonID, SUserAnswerData iUserAnswer);
		public abstract string WordFormTranscriptionGet(Guid iLessonID, SWordForm iWordForm);

		public bool IsInitialized
		{
			get
			{
				return (mblnIsInitialized);
			}
			set
			{
				mblnIsInitialized = value;
			}
		}

		//public events
		public event OnErrorOccurredDelegate OnErrorOccurred;

		/// <summary>
		/// These explicit members let code holding only an IExceptionHandle raise, read, add to and
		/// remove from OnErrorOccurred, with this instance as the sender.
		/// </summary>
		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			OnErrorOccurred(this, iException);
		}

		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return (OnErrorOccurred);
		}

		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred -= iOnErrorOccurredHandler;
		}


		/// <summary>
		/// DisposeProcess runs only when IsInitialized is true; otherwise only the finalizer
		/// involves the exception service.
		/// </summary>
		public void Dispose()
		{
			if (mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this, null);
			}
		}


		~ATranslationLogic()
		{
			CExceptionService.DestructorProcess(this);
		}
		public ATranslationLogic()
		{
			// The instance passes itself as the handle so the exception service can report
			// constructor failures through its event; arrParameters is null because the
			// constructor takes no arguments.
			IExceptionHandle clsRefToExceptionHandle = this;

			object[,] arrParameters = null;
			Exception clsErrorTemp = null;
			CException clsErrorTemp2 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsRefToExceptionHandle, typeof(ATranslationLogic), "ATranslationLogic()", ref clsErrorTemp2);
			}
			catch (Exception exp)
			{
				clsErrorTemp = exp;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsRefToExceptionHandle, clsErrorTemp, clsErrorTemp2, arrParameters, null);
		}
	} //ATranslationLogic
} //GarviViaCommonLogic1-ns
