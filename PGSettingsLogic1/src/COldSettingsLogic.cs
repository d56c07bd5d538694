/*
 * Reads a user's roaming and local settings from their serialized files and rebuilds their content
 * as PGUserDataDecl1 objects: general user and lesson data, exam answers and per-lesson answers.
 * The constructor loads each file only when its name is in the given file set, and records the
 * loaded settings version in the statistics. Later calls read only the two fields it filled.
 * Answers live in the local data's AnswerStatistics, keyed by byte arrays that CompositeIDGet
 * builds by joining Guid bytes. Every method runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, and any caught exception is handed to
 * AfterBodyProcess.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using GarviViaLogic1;
using GarviViaLogicDecl1;
using PGUserDataDecl1;

namespace PGSettingsLogic1
{
	class COldSettingsLogic : IExceptionHandle, IDisposable
	{
		#region Private fields
		/// <summary>
		///  <para xml:lang="en">Flag IsInitialized value</para>
		///  <para xml:lang="ru">Флаг, что объект инициализирован</para>
		/// </summary>
		private
			bool mblnIsInitialized;

		/// <summary>
		///  <para xml:lang="en">Contains settings for statistics</para>
		///  <para xml:lang="ru">Содержит настройки для статистики</para>
		/// </summary>
		private
		SApplicationStatistics
			mclsStatistics;

		/// <summary>
		///  <para xml:lang="en">Contains local user settings</para>
		///  <para xml:lang="ru">Содержит локальные настройки пользователя</para>
		/// </summary>
		private
		SLocalUserSettings
			mclsLocalData;

		/// <summary>
		///  <para xml:lang="en">Contains roaming user settings</para>
		///  <para xml:lang="ru">Содержит роуминговые настройки пользователя</para>
		/// </summary>
		private
		SRoamingUserSettings
			mclsRoamingData;
		#endregion
		#region Public properties
		/// <summary>
		/// Exposes the flag that Dispose checks; callers may set it directly.
		/// </summary>
		public bool IsInitialized
		{
			get
			{
				return mblnIsInitialized;
			}
			set
			{
				mblnIsInitialized = value;
			}
		}
		#endregion
		#region Interface implementations
		#region IExceptionHandle
		public event OnErrorOccurredDelegate OnErrorOccurred;

		/// <summary>
		/// Raises OnErrorOccurred with this object as sender, so every subscribed handler receives
		/// the exception.
		/// </summary>
		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			OnErrorOccurred.Invoke(this, iException);
		}

		/// <summary>
		/// Returns the current multicast delegate, which is null while no handler is subscribed.
		/// </summary>
		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return OnErrorOccurred;
		}

		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred -= iOnErrorOccurredHandler;
		}
		#endregion
		#region IDisposable
		/// <summary>
		/// Runs the dispose process only while IsInitialized is true, so an object whose flag was
		/// never set does nothing here.
		/// </summary>
		public
			void
		Dispose()
		{
			if (mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this, null);
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Hands finalization to CExceptionService, whether or not Dispose ran before.
		/// </summary>
		~COldSettingsLogic()
		{
			CExceptionService.DestructorProcess(this);
		}

		/// <summary>
		/// Loads the roaming settings from isolated storage and the local settings from specific
		/// storage, both with ProtoBuf, and skips each file whose name is absent from its set. A
		/// skipped or failed load leaves its field null, which later turns the getters into null
		/// results.
		/// </summary>
		public COldSettingsLogic(SApplicationStatistics iStatistics, HashSet<string> iLocalFiles, HashSet<string> iRoamingFiles, Dictionary<string, SFileInfo> iLocalFileInfos, string iDefaultContentShortID)
		{
			// Parameter names paired with their values, which are passed to AfterBodyProcess
			// together with any caught exception.
			object[,] lobjInputParameters = new object[,] { { "iStatistics", (object)iStatistics }, { "iLocalFiles", (object)iLocalFiles }, { "iRoamingFiles", (object)iRoamingFiles }, { "iLocalFileInfos", (object)iLocalFileInfos }, { "iDefaultContentShortID", (object)iDefaultContentShortID } };

			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorErrorHandle, this, typeof(COldSettingsLogic), "COldSettingsLogic(GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.HashSet<System.String>, System.Collections.Generic.HashSet<System.String>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.String)", ref lobjOldException);

				// The statistics object is stored before loading, because FileLoad receives it and
				// the version entries are written into it.
				mclsStatistics = iStatistics;

				if (iRoamingFiles.Contains("RoamingUserSettings.xml"))
				{
					// The roaming load gets null for the file-info dictionary, while the local
					// load below gets iLocalFileInfos.
					mclsRoamingData = CFileLogic.FileLoad<SRoamingUserSettings>(mclsStatistics, StorageTypesEnum.Isolated, "RoamingUserSettings.xml", iDefaultContentShortID, SerializationModesEnum.ProtoBuf, null, true);
					if (mclsRoamingData != null)
					{
						// Records the version read from the file in the statistics entry for this
						// file name.
						mclsStatistics.RoamingFiles["RoamingUserSettings.xml"].Version = mclsRoamingData.SettingsVersion;
					}
				}

				if (iLocalFiles.Contains("LocalUserSettings.xml"))
				{
					mclsLocalData = CFileLogic.FileLoad<SLocalUserSettings>(mclsStatistics, StorageTypesEnum.Specific, "LocalUserSettings.xml", iDefaultContentShortID, SerializationModesEnum.ProtoBuf, iLocalFileInfos, true);
					if (mclsLocalData != null)
					{
						mclsStatistics.LocalFiles["LocalUserSettings.xml"].Version = mclsLocalData.SettingsVersion;
						// Both answer dictionaries are rebuilt with CByteArrayComparer, because
						// byte[] keys under the default comparer match only the same array
						// instance, and the lookups later use new arrays from CompositeIDGet. A
						// null dictionary is left null.
						if (mclsLocalData.AnswerStatistics != null)
						{
							mclsLocalData.AnswerStatistics = new Dictionary<byte[], List<SUserAnswer>>(mclsLocalData.AnswerStatistics, new CByteArrayComparer());
						}
						if (mclsLocalData.WordStatistics != null)
						{
							mclsLocalData.WordStatistics = new Dictionary<byte[], Dictionary<Guid, GarviViaLogicDecl1.SWordStatistics>>(mclsLocalData.WordStatistics, new CByteArrayComparer());
						}
					}
				}
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
		}

		/// <summary>
		/// Reports whether the local settings are loaded: true while the local field is non-null,
		/// false after a skipped or failed load or after LocalSettingsDelete.
		/// </summary>
		public
			bool
		LocalSettingsExist()
		{
			object[,] lobjInputParameters = null;

			bool lblnReturnValue = false;
			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, typeof(COldSettingsLogic), "LocalSettingsExist()", ref lobjOldException);
				if (mclsLocalData == null)
				{
					lblnReturnValue = false;
				}
				else
				{
					lblnReturnValue = true;
				}
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
			return lblnReturnValue;
		}
		public
			void
		LocalSettingsDelete()
		{
			object[,] lobjInputParameters = null;

			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, typeof(COldSettingsLogic), "LocalSettingsDelete()", ref lobjOldException);
				// The file is deleted first; if deletion throws, the next line is skipped and the
				// loaded data stays in memory.
				CFileSystem.FileDelete(StorageTypesEnum.Specific, "LocalUserSettings.xml");
				// Clearing the field makes LocalSettingsExist return false, and
				// RoamingExamsDataGet and RoamingLessonDataGet return null from then on.
				mclsLocalData = null;
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
		}

		/// <summary>
		/// Converts the roaming settings into one SRoamingApplicationData holding every user with
		/// their lessons and a derived lesson state. Returns null when no roaming settings are
		/// loaded.
		/// </summary>
		public
			PGUserDataDecl1.SRoamingApplicationData
		RoamingApplicationDataGet()
		{
			object[,] lobjInputParameters = null;

			PGUserDataDecl1.SRoamingApplicationData lreturnValue = null;
			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, typeof(COldSettingsLogic), "RoamingApplicationDataGet()", ref lobjOldException);
				if (mclsRoamingData != null)
				{
					lreturnValue = new PGUserDataDecl1.SRoamingApplicationData();

					// The current user's ID is used as the device ID as well, and LastEditDate
					// gets DateTime.MinValue.
					lreturnValue.DeviceID = mclsRoamingData.CurrentUser.ID;
					lreturnValue.LastEditDate = DateTime.MinValue;
					lreturnValue.Version = mclsRoamingData.SettingsVersion;

					lreturnValue.CurrentUserID = mclsRoamingData.CurrentUser.ID;
					foreach (GarviViaLogicDecl1.SUser lclsUser in mclsRoamingData.Users.Values)
					{
						PGUserDataDecl1.SUser lclsReturnUser = new PGUserDataDecl1.SUser();
						lclsReturnUser.ID = lclsUser.ID;
						// Each user is keyed by an SGuid of its ID, and its remaining fields are
						// copied after it has been added.
						lreturnValue.UsersProtobuf.Add(new SGuid(lclsReturnUser.ID), lclsReturnUser);

						lclsReturnUser.AutoGoToNextTask = lclsUser.AutoGoToNextTask;
						lclsReturnUser.Name = lclsUser.Name;
						lclsReturnUser.SayAnswer = lclsUser.SayAnswer;

						foreach (GarviViaLogicDecl1.SUserLesson lclsUserLesson in lclsUser.Lessons.Values)
						{
							PGUserDataDecl1.SUserLesson lclsReturnUserLesson = new PGUserDataDecl1.SUserLesson();
							lclsReturnUserLesson.ConspectRead = lclsUserLesson.ConspectRead;
							lclsReturnUserLesson.LessonID = lclsUserLesson.LessonID;
							lclsReturnUser.LessonsProtobuf.Add(new SGuid(lclsReturnUserLesson.LessonID), lclsReturnUserLesson);

							// The state comes from the round count. No rounds gives Untouched and
							// two or more give Learned. With exactly one round the result is
							// Learned if that round has an EndDate and InProgress if not; for
							// example, one round with no EndDate gives InProgress.
							if (lclsUserLesson.LessonRounds.Count == 0)
							{
								lclsReturnUserLesson.LessonState = LessonStatesEnum.Untouched;
							}
							else if (lclsUserLesson.LessonRounds.Count > 1)
							{
								lclsReturnUserLesson.LessonState = LessonStatesEnum.Learned;
							}
							else
							{
								// The rounds are copied into a list only so the single round can
								// be reached by index, since dictionary values cannot be indexed.
								List<SUserLessonRound> lclsLessonRounds = new List<SUserLessonRound>(lclsUserLesson.LessonRounds.Values);
								if (lclsLessonRounds[0].EndDate != null)
								{
									lclsReturnUserLesson.LessonState = LessonStatesEnum.Learned;
								}
								else
								{
									lclsReturnUserLesson.LessonState = LessonStatesEnum.InProgress;
								}
							}
						}
					}
				}
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
			return lreturnValue;
		}

		/// <summary>
		/// Gathers the current user's exam answers as SExamUserAnswer items. Returns null unless
		/// both the roaming and the local settings are loaded.
		/// </summary>
		public
			SExamRoamingUserData
		RoamingExamsDataGet()
		{
			object[,] lobjInputParameters = null;

			SExamRoamingUserData lreturnValue = null;
			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, typeof(COldSettingsLogic), "RoamingExamsDataGet()", ref lobjOldException);
				if (mclsRoamingData != null && mclsLocalData != null)
				{
					lreturnValue = new SExamRoamingUserData();

					// DeviceID and UserID both take the current user's ID.
					lreturnValue.DeviceID = mclsRoamingData.CurrentUser.ID;
					lreturnValue.UserID = mclsRoamingData.CurrentUser.ID;

					foreach (GarviViaLogicDecl1.SUserExam lclsSUserExam in mclsRoamingData.CurrentUser.Exams.Values)
					{
						// Keys grow by 16 bytes per Guid: user plus exam gives 32 bytes, plus
						// lesson gives 48 and plus lesson part gives 64. Only the full 64-byte key
						// is looked up.
						byte[] lbytPrefix1ID = CompositeIDGet(mclsRoamingData.CurrentUser.ID.ToByteArray(), lclsSUserExam.ID.ToByteArray());
						foreach (SUserExamLesson lclsLesson in lclsSUserExam.ExamLessons.Values)
						{
							byte[] lbytPrefix2ID = CompositeIDGet(lbytPrefix1ID, lclsLesson.LessonID.ToByteArray());
							foreach (SUserExamLessonPart lclsLessonPart in lclsLesson.LessonParts.Values)
							{
								byte[] lbytIDKey = CompositeIDGet(lbytPrefix2ID, lclsLessonPart.LessonPartID.ToByteArray());

								List<SUserAnswer> lclsUserAnswers = null;
								// A part with no recorded answers adds nothing; each answer found
								// becomes one SExamUserAnswer tagged with the exam ID.
								if (mclsLocalData.AnswerStatistics.TryGetValue(lbytIDKey, out lclsUserAnswers))
								{
									foreach (SUserAnswer lclsUserAnswer in lclsUserAnswers)
									{
										SExamUserAnswer lclsAnswer = new SExamUserAnswer();
										lclsAnswer.ExamID = lclsSUserExam.ID;
										UserAnswerFill(lclsAnswer, lclsUserAnswer);

										lreturnValue.Answers.Add(lclsAnswer);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
			return lreturnValue;
		}

		/// <summary>
		/// Builds the answer data for one lesson of the current roaming user. Returns null unless
		/// both settings are loaded and the current user has the lesson. Lessons and keys come from
		/// the current user, while iUserID is only written into the output.
		/// </summary>
		public
			SRoamingLessonData
		RoamingLessonDataGet(Guid iUserID, Guid iLessonID)
		{
			object[,] lobjInputParameters = new object[,] { { "iUserID", (object)iUserID }, { "iLessonID", (object)iLessonID } };

			SRoamingLessonData lreturnValue = null;
			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, typeof(COldSettingsLogic), "RoamingLessonDataGet(System.Guid, System.Guid)", ref lobjOldException);
				if (mclsRoamingData != null && mclsLocalData != null)
				{
					GarviViaLogicDecl1.SUserLesson lclsUserLesson = null;
					if (mclsRoamingData.CurrentUser.Lessons.TryGetValue(iLessonID, out lclsUserLesson))
					{
						// lreturnValue is still null at this point, so the result is created and
						// stamped with device, user and lesson IDs.
						if (lreturnValue == null)
						{
							lreturnValue = new SRoamingLessonData();

							lreturnValue.DeviceID = mclsRoamingData.CurrentUser.ID;
							lreturnValue.UserID = iUserID;
							lreturnValue.LessonID = iLessonID;
						}

						// The 32-byte key of user and lesson bytes holds the dictionary answers;
						// it is also the prefix for the task-answer keys below.
						byte[] lbytPrefix1ID = CompositeIDGet(mclsRoamingData.CurrentUser.ID.ToByteArray(), iLessonID.ToByteArray());
						List<SUserAnswer> lclsUserAnswers = null;
						if (mclsLocalData.AnswerStatistics.TryGetValue(lbytPrefix1ID, out lclsUserAnswers))
						{
							// DictionaryRoamingUserData is created only when answers exist under
							// the 32-byte key, so it stays null otherwise.
							lreturnValue.DictionaryRoamingUserData = new PGUserDataDecl1.SDictionaryRoamingUserData();
							lreturnValue.DictionaryRoamingUserData.DeviceID = mclsRoamingData.CurrentUser.ID;
							lreturnValue.DictionaryRoamingUserData.UserID = iUserID;
							lreturnValue.DictionaryRoamingUserData.LessonID = iLessonID;

							foreach (SUserAnswer lclsUserAnswer in lclsUserAnswers)
							{
								SDictionaryUserAnswer lclsAnswer = new SDictionaryUserAnswer();
								UserAnswerFill(lclsAnswer, lclsUserAnswer);

								lreturnValue.DictionaryRoamingUserData.Answers.Add(lclsAnswer);
							}
						}

						// Unlike the dictionary part, the task part is always created, even with
						// no rounds or answers, so its Answers list may be empty.
						lreturnValue.LessonTaskRoamingUserData = new PGUserDataDecl1.SLessonTaskRoamingUserData();
						lreturnValue.LessonTaskRoamingUserData.DeviceID = mclsRoamingData.CurrentUser.ID;
						lreturnValue.LessonTaskRoamingUserData.UserID = iUserID;
						lreturnValue.LessonTaskRoamingUserData.LessonID = iLessonID;

						foreach (SUserLessonRound lclsLessonRound in lclsUserLesson.LessonRounds.Values)
						{
							foreach (SUserLessonPart lclsLessonPart in lclsLessonRound.LessonParts.Values)
							{
								// The task key is 64 bytes: user, lesson, round and lesson part.
								// For example, round R and part P are looked up under
								// user+lesson+R+P.
								byte[] lbytPrefix2ID = CompositeIDGet(lbytPrefix1ID, lclsLessonRound.RoundID.ToByteArray());
								byte[] lbytIDKey = CompositeIDGet(lbytPrefix2ID, lclsLessonPart.LessonPartID.ToByteArray());
								List<SUserAnswer> lclsUserAnswers2 = null;
								if (mclsLocalData.AnswerStatistics.TryGetValue(lbytIDKey, out lclsUserAnswers2))
								{
									foreach (SUserAnswer lclsUserAnswer in lclsUserAnswers2)
									{
										SLessonTaskUserAnswer lclsAnswer = new SLessonTaskUserAnswer();
										// Each answer keeps the round it belongs to; the remaining
										// fields come from UserAnswerFill.
										lclsAnswer.RoundID = lclsLessonRound.RoundID;
										UserAnswerFill(lclsAnswer, lclsUserAnswer);

										lreturnValue.LessonTaskRoamingUserData.Answers.Add(lclsAnswer);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BussinesLogicErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
			return lreturnValue;
		}

		/// <summary>
		/// Copies the fields shared by all answer kinds from a stored answer into a new
		/// PGUserDataDecl1 answer, including its answer elements and task elements. The caller sets
		/// the fields specific to its answer kind.
		/// </summary>
		private
			void
		UserAnswerFill(AUserAnswer iUserAnswer, SUserAnswer iUserAnswerData)
		{
			object[,] lobjInputParameters = new object[,] { { "iUserAnswer", iUserAnswer }, { "iUserAnswerData", (object)iUserAnswerData } };

			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LocalMethodeErrorHandle, this, typeof(COldSettingsLogic), "UserAnswerFill(PGUserDataDecl1.AUserAnswer, GarviViaLogicDecl1.SUserAnswer)", ref lobjOldException);

				iUserAnswer.BeginDate = iUserAnswerData.BeginDate;
				// An unfinished answer has no EndDate, so its end date keeps the default value.
				if (iUserAnswerData.EndDate != null)
				{
					iUserAnswer.EndDate = (DateTime)iUserAnswerData.EndDate;
				}
				iUserAnswer.GrammaticError = iUserAnswerData.GrammaticError;
				// Reward and currency version are always written as zero, since the stored answer
				// carries no such values.
				iUserAnswer.InternalCurrencyReward = 0;
				iUserAnswer.InternalCurrencyVersion = 0;
				// A new Guid is drawn on every call, so converting the same stored answer twice
				// yields two different IDs.
				iUserAnswer.ID = Guid.NewGuid();
				iUserAnswer.TaskID = iUserAnswerData.TaskID;
				iUserAnswer.WordError = iUserAnswerData.WordError;
				// Answer elements are copied in their stored order with position and word-form ID.
				foreach (GarviViaLogicDecl1.SUserAnswerElement lclsUserAnswerElement in iUserAnswerData.AnswerElements)
				{
					PGUserDataDecl1.SUserAnswerElement lclsAnswerElement = new PGUserDataDecl1.SUserAnswerElement();
					lclsAnswerElement.Position = lclsUserAnswerElement.Position;
					lclsAnswerElement.WordFormID = lclsUserAnswerElement.WordFormID;

					iUserAnswer.AnswerElements.Add(lclsAnswerElement);
				}
				foreach (GarviViaLogicDecl1.SUserAnswerTaskElement lclsUserAnswerTaskElement in iUserAnswerData.TaskElements.Values)
				{
					PGUserDataDecl1.SUserAnswerTaskElement lclsTaskElement = new PGUserDataDecl1.SUserAnswerTaskElement();
					lclsTaskElement.TaskElementID = lclsUserAnswerTaskElement.TaskElementID;
					lclsTaskElement.WordFormID = lclsUserAnswerTaskElement.WordFormID;

					// Task elements are keyed by an SGuid of their TaskElementID.
					iUserAnswer.TaskElementsProtoBuf.Add(new SGuid(lclsTaskElement.TaskElementID), lclsTaskElement);
				}
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LocalMethodeErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
		}

		/// <summary>
		/// Returns a new array with the prefix bytes followed by the suffix bytes. For two 16-byte
		/// Guid arrays the result has 32 bytes, with the suffix starting at offset 16. Empty inputs
		/// just add no bytes. A null input throws inside the try, and if AfterBodyProcess returns,
		/// the result is null.
		/// </summary>
		private
			byte[]
		CompositeIDGet(byte[] iIDPrefix, byte[] iIDSuffix)
		{
			object[,] lobjInputParameters = new object[,] { { "iIDPrefix", (object)iIDPrefix }, { "iIDSuffix", (object)iIDSuffix } };

			byte[] lreturnValue = null;
			Exception objParentException = null;
			CException lobjNewException = null;
			CException lobjOldException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LocalMethodeErrorHandle, this, typeof(COldSettingsLogic), "CompositeIDGet(System.Byte[], System.Byte[])", ref lobjOldException);

				lreturnValue = new byte[iIDPrefix.Length + iIDSuffix.Length];

				Buffer.BlockCopy(iIDPrefix, 0, lreturnValue, 0, iIDPrefix.Length);
				// The suffix is written at offset iIDPrefix.Length, right after the prefix, so the
				// order of the two arguments decides the key.
				Buffer.BlockCopy(iIDSuffix, 0, lreturnValue, iIDPrefix.Length, iIDSuffix.Length);
			}
			catch (Exception lobjException)
			{
				objParentException = lobjException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LocalMethodeErrorHandle, this, objParentException, lobjOldException, lobjInputParameters, lobjNewException);
			return lreturnValue;
		}
	}
}
