using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using PGApplicationDecl1;
using PGContentDataDecl1;
using PGContentDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using PGUserDataDecl1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PGLocalizationConstManager1;
using CALTARIOClientLibraryDecl1;

namespace PGSettingsLogic1
{
	static class CCommon
	{
		#region Public methods

		#region Public global methods

		/// <summary>
		/// Построить данные ответов пользователя
		/// </summary>
		/// <param name="iDictionaryWordMeanings">Слова полиглота</param>
		/// <param name="iDictionaryData">Полный словарь</param>
		/// <param name="iDeviceIDByAnswer">ID устройств с ответами</param>
		/// <param name="iUserAnswers">Обработанные ответы пользователя</param>
		/// <param name="iWordMeaningStatistics">Статистика значений слов пользователя</param>
		public static void UserAnswersBuild(
			Dictionary<SGuid, SDictionaryWordMeaning> iDictionaryWordMeanings,
			SDictionary iDictionaryData,
			Dictionary<SNewDictionaryUserAnswer, System.Guid> iDeviceIDByAnswer,
			Dictionary<System.Guid, SUserDictionaryAnswerData> iUserAnswers,
			Dictionary<System.Guid, SDictionaryWordMeaningStatistics> iWordMeaningStatistics
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iDictionaryWordMeanings", (object)iDictionaryWordMeanings },
					{"iDictionaryData", (object)iDictionaryData },
					{"iDeviceIDByAnswer", (object)iDeviceIDByAnswer },
					{"iUserAnswers", (object)iUserAnswers },
					{"iWordMeaningStatistics", (object)iWordMeaningStatistics },
				}))
			{
				// Отсортирую ответы так, чтобы последние были первыми
				List<SNewDictionaryUserAnswer> lstAnswers = new List<SNewDictionaryUserAnswer>(iDeviceIDByAnswer.Keys);
				// Sorts newest first by comparing BeginDate in UTC, so answers from devices in
				// different time zones order correctly. Negating CompareTo reverses the order.
				// Because later steps count "in a row" streaks only until the first error, the
				// newest answers must be processed before older ones.
				lstAnswers.Sort(delegate (SNewDictionaryUserAnswer iFirstValue, SNewDictionaryUserAnswer iSecondValue) { return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()); });
				// Проходим по каждому ответу, если его нет, то добавляем
				HashSet<System.Guid> hshWordFormIDErrors = new HashSet<System.Guid>();
				// The same error set, kept separately for the translation-to-original test, so a
				// mistake in one test type does not cut the streak of another.
				HashSet<System.Guid> hshTranslationToOriginalWordFormIDErrors = new HashSet<System.Guid>();
				// This set is for the by-letters test. Despite its name, it is keyed by
				// TestWordFormID, not by word meaning.
				HashSet<System.Guid> hshWordMeaningIDErrors = new HashSet<System.Guid>();
				foreach (SNewDictionaryUserAnswer clsNewDictionaryUserAnswer in lstAnswers)
				{
					// An answer is taken only once, by its ID, and only when its word meaning
					// exists in the full dictionary. Answers already in iUserAnswers, or about
					// meanings missing from iDictionaryData, are skipped entirely and add nothing
					// to the statistics.
					if (!iUserAnswers.ContainsKey(clsNewDictionaryUserAnswer.ID) && iDictionaryData.WordMeanings.ContainsKey(new SGuid(clsNewDictionaryUserAnswer.TestWordMeaningID)))
					{
						SUserDictionaryAnswerData clsUserAnswerData = new SUserDictionaryAnswerData();
						clsUserAnswerData.AnswerWordFormID = clsNewDictionaryUserAnswer.AnswerWordFormID;
						clsUserAnswerData.AnswerText = clsNewDictionaryUserAnswer.AnswerText;
						clsUserAnswerData.IsAnswerCorrect = clsNewDictionaryUserAnswer.IsAnswerCorrect;
						clsUserAnswerData.BeginDate = clsNewDictionaryUserAnswer.BeginDate;
						clsUserAnswerData.DeviceID = iDeviceIDByAnswer[clsNewDictionaryUserAnswer];
						clsUserAnswerData.EndDate = clsNewDictionaryUserAnswer.EndDate;
						clsUserAnswerData.ID = clsNewDictionaryUserAnswer.ID;
						// Answers merged from other devices are flagged to be written to local
						// storage.
						clsUserAnswerData.SaveToStorage = true;
						clsUserAnswerData.TestType = clsNewDictionaryUserAnswer.TestType;
						clsUserAnswerData.TestWordFormID = clsNewDictionaryUserAnswer.TestWordFormID;
						clsUserAnswerData.TestWordMeaningID = clsNewDictionaryUserAnswer.TestWordMeaningID;
						clsUserAnswerData.IsRemember = clsNewDictionaryUserAnswer.IsRemember;
						iUserAnswers.Add(clsUserAnswerData.ID, clsUserAnswerData);
						// Рассчитаем общую статистику
						SDictionaryWordMeaning clsWordMeaningFrom = iDictionaryWordMeanings[new SGuid(clsUserAnswerData.TestWordMeaningID)];
						SDictionaryWordMeaningStatistics clsWordMeaningStatistics;
						// Statistics for a meaning are created on first use, so
						// iWordMeaningStatistics ends up holding an entry for every meaning that
						// received a merged answer.
						if (!iWordMeaningStatistics.TryGetValue(clsWordMeaningFrom.ID.Value, out clsWordMeaningStatistics))
						{
							clsWordMeaningStatistics = new SDictionaryWordMeaningStatistics();
							clsWordMeaningStatistics.WordMeaningID = clsWordMeaningFrom.ID.Value;
							iWordMeaningStatistics.Add(clsWordMeaningStatistics.WordMeaningID, clsWordMeaningStatistics);
						}
						if (clsUserAnswerData.TestType == DictionaryTestTypesEnum.RememberNotRemember)
						{
							clsWordMeaningStatistics.RememberNotRememberCount++;
							// Only the newest remember/not-remember answer decides WorkMode. Once
							// it is set, older answers only raise the count.
							if (!clsWordMeaningStatistics.WorkMode.HasValue)
							{
								// IsRemember is a nullable bool. .Value throws if a
								// RememberNotRemember answer arrives without it.
								if (clsUserAnswerData.IsRemember.Value)
								{
									// Проходим по всем словоформам, если возникли ошибки, не забыл, а помнил
									bool blnHaveError = false;
									// Only word-form statistics built from answers already
									// processed, which are newer than this one, are checked here.
									// Errors in older answers do not lower the mode.
									foreach (SDictionaryWordFormStatistics clsWordFormStatistics in clsWordMeaningStatistics.WordForms.Values)
									{
										if (clsWordFormStatistics.OriginalToTranslationErrorsCount + clsWordFormStatistics.TranslationToOriginalByLettersErrorsCount + clsWordFormStatistics.TranslationToOriginalErrorsCount > 0)
										{
											blnHaveError = true;
											break;
										}
									}
									if (blnHaveError)
									{
										clsWordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.KnowPartOfWordEndings;
									}
									else
									{
										clsWordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.KnowWordEndings;
									}
								}
								else
								{
									clsWordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.KnowPartOfWordEndings;
								}
							}
						}
						if (clsUserAnswerData.TestType == DictionaryTestTypesEnum.Card)
						{
							clsWordMeaningStatistics.WordCardCount++;
						}
						// Рассчитаем статистику словоформ
						if (clsUserAnswerData.TestWordFormID.HasValue)
						{
							SDictionaryWordFormStatistics clsWordFormStatistics;
							if (!clsWordMeaningStatistics.WordForms.TryGetValue(clsUserAnswerData.TestWordFormID.Value, out clsWordFormStatistics))
							{
								clsWordFormStatistics = new SDictionaryWordFormStatistics();
								clsWordFormStatistics.WordFormID = clsUserAnswerData.TestWordFormID.Value;
								clsWordMeaningStatistics.WordForms.Add(clsWordFormStatistics.WordFormID, clsWordFormStatistics);
							}
							// Сохраним статистику, ошибки и серии правильных ответов
							if (clsUserAnswerData.TestType == DictionaryTestTypesEnum.OriginalToTranslation)
							{
								clsWordFormStatistics.OriginalToTranslationCount++;
								// Ответ правильный?
								if (clsUserAnswerData.TestWordFormID == clsUserAnswerData.AnswerWordFormID)
								{
									// Серия учитывается по количеству ошибок
									if (!hshWordFormIDErrors.Contains(clsUserAnswerData.TestWordFormID.Value))
									{
										// Example: for answers ordered newest to oldest as
										// correct, correct, wrong, correct, the streak ends at 2.
										// The wrong answer puts the form into the error set, and
										// the last evvevo is ignored.
										clsWordFormStatistics.OriginalToTranslationEvveVosInARowCount++;
									}
								}
								else
								{
									// Every error still raises ErrorsCount. The set only stops the
									// streak from growing further.
									clsWordFormStatistics.OriginalToTranslationErrorsCount++;
									// Ошибка может быть только одна, больше её не сохраняем
									if (!hshWordFormIDErrors.Contains(clsUserAnswerData.TestWordFormID.Value))
									{
										hshWordFormIDErrors.Add(clsUserAnswerData.TestWordFormID.Value);
									}
								}
							}
							if (clsUserAnswerData.TestType == DictionaryTestTypesEnum.TranslationToOriginal)
							{
								clsWordFormStatistics.TranslationToOriginalCount++;
								// Ответ правильный?
								if (clsUserAnswerData.TestWordFormID == clsUserAnswerData.AnswerWordFormID)
								{
									// Серия учитывается по количеству ошибок
									if (!hshTranslationToOriginalWordFormIDErrors.Contains(clsUserAnswerData.TestWordFormID.Value))
									{
										clsWordFormStatistics.TranslationToOriginalEvveVosInARowCount++;
									}
								}
								else
								{
									clsWordFormStatistics.TranslationToOriginalErrorsCount++;
									// Ошибка может быть только одна, больше её не сохраняем
									if (!hshTranslationToOriginalWordFormIDErrors.Contains(clsUserAnswerData.TestWordFormID.Value))
									{
										hshTranslationToOriginalWordFormIDErrors.Add(clsUserAnswerData.TestWordFormID.Value);
									}
								}
							}
							if (clsUserAnswerData.TestType == DictionaryTestTypesEnum.TranslationToOriginalByLetters)
							{
								clsWordFormStatistics.TranslationToOriginalByLettersCount++;
								// Ответ правильный?
								if (clsUserAnswerData.IsAnswerCorrect)
								{
									// Серия учитывается по количеству ошибок
									if (!hshWordMeaningIDErrors.Contains(clsUserAnswerData.TestWordFormID.Value))
									{
										clsWordFormStatistics.TranslationToOriginalByLettersEvveVosInARowCount++;
									}
								}
								else
								{
									clsWordFormStatistics.TranslationToOriginalByLettersErrorsCount++;
									// Ошибка может быть только одна, больше её не сохраняем
									if (!hshWordMeaningIDErrors.Contains(clsUserAnswerData.TestWordFormID.Value))
									{
										hshWordMeaningIDErrors.Add(clsUserAnswerData.TestWordFormID.Value);
									}
								}
							}
						}
					}
				}
				// Здесь следует пометить знания слов, которые никак в тестах не проявили себя
				foreach (SDictionaryWordMeaningStatistics clsWordMeaningStatistics in iWordMeaningStatistics.Values)
				{
					// A meaning without a remember/not-remember answer gets the weaker mode, with
					// counters forced to at least 1. This makes it look already seen instead of
					// new.
					if (!clsWordMeaningStatistics.WorkMode.HasValue)
					{
						clsWordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.KnowPartOfWordEndings;
						// RememberNotRememberCount is overwritten with 1 here, not increased. It
						// can only be 0 at this point, because any remember answer would have set
						// WorkMode.
						clsWordMeaningStatistics.RememberNotRememberCount = 1;
						if (clsWordMeaningStatistics.WordCardCount == 0)
						{
							clsWordMeaningStatistics.WordCardCount = 1;
						}
					}
					// Both indexers throw if a statistics entry refers to a meaning missing from
					// iDictionaryData or iDictionaryWordMeanings. This includes entries passed in
					// before the call.
					SDictionaryWordMeaningIns clsWordMeaning = iDictionaryData.WordMeanings[new SGuid(clsWordMeaningStatistics.WordMeaningID)];
					CPolyglotCommonLogic.WordMeaningStateRefresh(iDictionaryWordMeanings[clsWordMeaning.WordMeaningID], clsWordMeaning, clsWordMeaningStatistics);
				}
			}
		}

		/// <summary>
		/// Перевести в ответ пользователя нового словаря
		/// </summary>
		/// <param name="iAnswer">Ответ</param>
		public static SNewDictionaryUserAnswer UserNewDictionaryAnswerDataGet(SUserDictionaryAnswerData iAnswer)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iAnswer", (object)iAnswer },
				}))
			{
				SNewDictionaryUserAnswer clsResult = new SNewDictionaryUserAnswer();
				clsResult.AnswerWordFormID = iAnswer.AnswerWordFormID;
				clsResult.AnswerText = iAnswer.AnswerText;
				clsResult.IsAnswerCorrect = iAnswer.IsAnswerCorrect;
				clsResult.BeginDate = iAnswer.BeginDate;
				// EndDate is nullable in the stored answer. .Value throws for an answer that has
				// not been finished yet.
				clsResult.EndDate = iAnswer.EndDate.Value;
				clsResult.ID = iAnswer.ID;
				clsResult.TestType = iAnswer.TestType;
				clsResult.TestWordFormID = iAnswer.TestWordFormID;
				clsResult.TestWordMeaningID = iAnswer.TestWordMeaningID;
				clsResult.IsRemember = iAnswer.IsRemember;
				return clsResult;
			}
		}

		/// <summary>
		/// Получить ключ аутентификации
		/// </summary>
		public static string AuthenticationKeyGet(
			AuthenticationTypesEnum iAuthenticationType,
			string iOtherSystemUserID,
			string iPolyglotLogin
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iAuthenticationType", (object)iAuthenticationType },
					{"iOtherSystemUserID", (object)iOtherSystemUserID },
					{"iPolyglotLogin", (object)iPolyglotLogin },
				}))
			{
				// The key format is "Type_OtherID_Login", with "Null" written for missing parts.
				// For example, a null login with other ID "42" gives "<Type>_42_Null". A real
				// value of "Null" cannot be told apart from a missing one.
				return iAuthenticationType.ToString() + "_" + (iOtherSystemUserID ?? "Null") + "_" + (iPolyglotLogin ?? "Null");
			}
		}

		/// <summary>
		/// Получить информацию о запросе2
		/// </summary>
		/// <param name="iDeviceID">ID устройства</param>
		public static SClientRequestInfo2 ClientRequestInfo2Get(System.Guid iDeviceID, System.Guid iUserID)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iDeviceID", (object)iDeviceID },
					{"iUserID", (object)iUserID },
				}))
			{
				SClientRequestInfo2 clsClientRequestInfo = new SClientRequestInfo2();
				clsClientRequestInfo.ApplicationID = CPolyglotConst.APPLICATION_ID;
				clsClientRequestInfo.ApplicationVersion = CApplication.Version.ShortVersionStringViewGet();
				clsClientRequestInfo.DeviceID = iDeviceID;
				clsClientRequestInfo.UserID = iUserID;
				// Only the request-info version 2 carries the debug flag. ClientRequestInfoGet
				// never sets it.
				if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
				{
					clsClientRequestInfo.IsDebug = true;
				}
				return clsClientRequestInfo;
			}
		}

		/// <summary>
		/// Получить информацию о запросе
		/// </summary>
		/// <param name="iDeviceID">ID устройства</param>
		public static SClientRequestInfo ClientRequestInfoGet(System.Guid iDeviceID, System.Guid iUserID)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iDeviceID", (object)iDeviceID },
					{"iUserID", (object)iUserID },
				}))
			{
				SClientRequestInfo clsClientRequestInfo = new SClientRequestInfo();
				clsClientRequestInfo.ApplicationID = CPolyglotConst.APPLICATION_ID;
				clsClientRequestInfo.ApplicationVersion = CApplication.Version.ShortVersionStringViewGet();
				clsClientRequestInfo.DeviceID = iDeviceID;
				clsClientRequestInfo.UserID = iUserID;
				return clsClientRequestInfo;
			}
		}

		/// <summary>
		/// Добавить бинарные данные приложения
		/// </summary>
		public static void ContentBinariesAdd(SApplicationData iApplicationData, Dictionary<string, byte[]> iContentBinaries)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iApplicationData", (object)iApplicationData },
					{"iContentBinaries", (object)iContentBinaries },
				}))
			{
				foreach (KeyValuePair<string, byte[]> p in iContentBinaries)
				{
					// Binaries already present are kept. A newer body under the same key does not
					// replace them.
					if (!iApplicationData.ContentBinaries.ContainsKey(p.Key))
					{
						iApplicationData.ContentBinaries.Add(p.Key, p.Value);
					}
					// Поскольку данные ещё не синхронизированы, то добавим данные и в ресурсы
					if (!CApplicationInfo.Resources.ContainsKey(p.Key))
					{
						CApplicationInfo.Resources.Add(p.Key, p.Value);
					}
				}
			}
		}

		/// <summary>
		/// Выполнить уникальные запросы
		/// </summary>
		/// <param name="iRequests">Запросы</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		public static List<SUniqueResponse> UniqueRequestsExecute(
			List<SUniqueRequest> iRequests,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iRequests", (object)iRequests },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				// The exception wrapper around this call logs parameters by value, so the ref flag
				// appears with its value at entry.
				return InternalUniqueRequestsExecute(iRequests, iDisposeEvent, iServerExceptions, ref ioDisposeBeginning);
			}
		}

		/// <summary>
		/// Выполнить уникальный запрос
		/// </summary>
		/// <param name="iAssemblyName">Наименование сборки</param>
		/// <param name="iClassName">Наименование класса</param>
		/// <param name="iParams">Данные запроса</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		/// <returns>Ответ</returns>
		public static T UniqueRequestExecute<T>(
			string iAssemblyName,
			string iClassName,
			object iParams,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iAssemblyName", (object)iAssemblyName },
					{"iClassName", (object)iClassName },
					{"iParams", (object)iParams },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				return InternalUniqueRequestExecute<T>(iAssemblyName, iClassName, iParams, iDisposeEvent, iServerExceptions, ref ioDisposeBeginning);
			}
		}

		/// <summary>
		/// Выполнить уникальный запрос
		/// </summary>
		/// <param name="iRequest">Запрос</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		/// <returns>Ответ</returns>
		public static SUniqueResponse UniqueRequestExecute(
			SUniqueRequest iRequest,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iRequest", (object)iRequest },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				List<SUniqueResponse> lstResponses = InternalUniqueRequestsExecute(new List<SUniqueRequest>() { iRequest }, iDisposeEvent, iServerExceptions, ref ioDisposeBeginning);
				// Returns null both when the request failed and when the server returned a
				// different number of responses than one.
				if (lstResponses != null && lstResponses.Count == 1)
				{
					return lstResponses[0];
				}
				return null;
			}
		}

		/// <summary>
		/// Скачать контент
		/// </summary>
		/// <param name="iStatistics">Статистика</param>
		/// <param name="iLocalFiles">Локальные файлы</param>
		/// <param name="iInstalledFiles">Установленные файлы</param>
		/// <param name="iUserID">ID пользователя</param>
		/// <param name="iDeviceID">ID устройства</param>
		/// <param name="iContentMainFileLastVersions">Последние версии основных файлов контента</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		public static void ContentDownload(
			SApplicationStatistics iStatistics,
			Dictionary<string, SFileInfo> iLocalFiles,
			Dictionary<string, SFileInfo> iInstalledFiles,
			System.Guid iUserID,
			System.Guid iDeviceID,
			Dictionary<string, SFileInfo> iContentMainFileLastVersions,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iStatistics", (object)iStatistics },
					{"iLocalFiles", (object)iLocalFiles },
					{"iInstalledFiles", (object)iInstalledFiles },
					{"iUserID", (object)iUserID },
					{"iDeviceID", (object)iDeviceID },
					{"iContentMainFileLastVersions", (object)iContentMainFileLastVersions },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				// По всем основным файлам контента создадим список файлов, которые нам нужно скачать
				Dictionary<string, Dictionary<string, SFileData>> dicContents = new Dictionary<string, Dictionary<string, SFileData>>();
				foreach (KeyValuePair<string, SFileInfo> p in iContentMainFileLastVersions)
				{
					SFilesGroupData clsFilesGroup;
					// The parsed files group is cached on the SFileInfo, so later calls reuse it
					// without loading the file again.
					if (p.Value.FileData == null)
					{
						// Only external storage is looked up through iLocalFiles. Other storage
						// types are loaded without the local file index.
						if (p.Value.StorageType == StorageTypesEnum.External)
						{
							clsFilesGroup = CFileLogic.FileLoad<SFilesGroupData>(iStatistics, p.Value.StorageType, p.Value.Name, null, p.Value.SerializationMode, iLocalFiles, true);
						}
						else
						{
							clsFilesGroup = CFileLogic.FileLoad<SFilesGroupData>(iStatistics, p.Value.StorageType, p.Value.Name, null, p.Value.SerializationMode, null, true);
						}
						p.Value.FileData = clsFilesGroup;
					}
					else
					{
						clsFilesGroup = (SFilesGroupData)p.Value.FileData;
					}
					Dictionary<string, SFileData> clsLocalFiles = new Dictionary<string, SFileData>();
					foreach (SFileData clsFileData in clsFilesGroup.Files.Values)
					{
						// Для каждого файла проверим наличие, если файла нет, то его нужно скачать
						if (!iInstalledFiles.ContainsKey(clsFileData.Name) && !iLocalFiles.ContainsKey(clsFileData.Name))
						{
							clsLocalFiles.Add(clsFileData.Name, clsFileData);
						}
					}
					if (clsLocalFiles.Count > 0)
					{
						dicContents.Add(p.Key, clsLocalFiles);
					}
				}
				// Сгруппируем потребности в скачивании в зависимости от размера файлов
				while (dicContents.Count > 0)
				{
					// Делаем запрос па скачивание данных
					SContentFileDownload1Params clsParams = new SContentFileDownload1Params();
					clsParams.RequestInfo = ClientRequestInfoGet(iDeviceID, iUserID);
					long lngCurrentFilesSize = 0;
					// Each pass rebuilds one request from all content still pending. Successfully
					// saved files are removed from dicContents, so the next pass asks only for
					// what is left.
					foreach (KeyValuePair<string, Dictionary<string, SFileData>> p in dicContents)
					{
						SContentFileDownload1ParamsContentFiles clsContentFiles = new SContentFileDownload1ParamsContentFiles();
						clsParams.Contents.Add(clsContentFiles);
						clsContentFiles.ContentShortID = p.Key;
						clsContentFiles.ContentVersion = iContentMainFileLastVersions[p.Key].Version;
						foreach (SFileData clsFileData in p.Value.Values)
						{
							clsContentFiles.Files.Add(clsFileData.Name);
							lngCurrentFilesSize += clsFileData.Size;
							// This break leaves only the inner loop. The size total is not reset
							// between contents, so once it reaches 100000, each remaining content
							// in this pass still adds its first file. A pass can therefore exceed
							// the limit by roughly one file per content.
							if (lngCurrentFilesSize >= 100000)
							{
								break;
							}
						}
					}
					SContentFileDownload1Result clsResult = InternalUniqueRequestExecute<SContentFileDownload1Result>(
						"PGContentManager1",
						"PGContentManager1.CContentFilesDownload1UniqueRequest",
						clsParams,
						iDisposeEvent,
						iServerExceptions,
						ref ioDisposeBeginning);
					if (ioDisposeBeginning)
					{
						break;
					}
					// Если результата нет, то ничего дальше не делаем
					if (clsResult == null || clsResult.Files.Count == 0)
					{
						break;
					}
					// Сохраняем каждый файл, если сохранение прошло успешно, то убираем его из обрабатываемых
					if (clsResult != null)
					{
						bool blnSaveError = false;
						foreach (SContentFileDownload1ResultFileData clsFileData in clsResult.Files)
						{
							if (CFileLogic.FileSave(
								iStatistics,
								StorageTypesEnum.External,
								clsFileData.Name,
								null,
								clsFileData.Body,
								null,
								iLocalFiles
								))
							{
								// The indexer assumes the server returns only content IDs that
								// were requested. An unknown ContentShortID throws
								// KeyNotFoundException.
								dicContents[clsFileData.ContentShortID].Remove(clsFileData.Name);
								if (dicContents[clsFileData.ContentShortID].Count == 0)
								{
									dicContents.Remove(clsFileData.ContentShortID);
								}
							}
							else
							{
								// Как только ошибка вышла из сохранения файла, то закончим все сохранения
								blnSaveError = true;
								break;
							}
						}
						if (blnSaveError)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Сохранить основные файлы контента
		/// </summary>
		/// <param name="iStatistics">Статистика</param>
		/// <param name="iLocalFiles">Локальные файлы</param>
		/// <param name="iContentMainFiles">Основные файлы контента</param>
		/// <param name="iContentMainFileLastVersions">Основные файлы контента последней версии</param>
		public static void ContentMainFilesSave(
			SApplicationStatistics iStatistics,
			Dictionary<string, SFileInfo> iLocalFiles,
			List<PGContentDecl1.SContentSync1MainFileData> iContentMainFiles,
			Dictionary<string, SFileInfo> iContentMainFileLastVersions
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iStatistics", (object)iStatistics },
					{"iLocalFiles", (object)iLocalFiles },
					{"iContentMainFiles", (object)iContentMainFiles },
					{"iContentMainFileLastVersions", (object)iContentMainFileLastVersions },
				}))
			{
				foreach (PGContentDecl1.SContentSync1MainFileData clsContent in iContentMainFiles)
				{
					// The first failed save stops the loop. Main files after it are neither saved
					// nor recorded as latest versions.
					if (!CFileLogic.FileSave(iStatistics, StorageTypesEnum.External, clsContent.FileName, null, clsContent.FileBody, null, iLocalFiles))
					{
						break;
					}
					else
					{
						if (iContentMainFileLastVersions != null)
						{
							// After a successful save, FileSave is expected to have added the name
							// to iLocalFiles. Otherwise this indexer throws.
							SFileInfo clsFileInfo = iLocalFiles[clsContent.FileName];
							iContentMainFileLastVersions[clsContent.ContentShortID] = clsFileInfo;
							// The parsed group is stored with the file info, so ContentDownload
							// can use it without reading the file from disk again.
							clsFileInfo.FileData = CSerializer.SerializedObjectGet<SFilesGroupData>(clsContent.FileBody, clsFileInfo.SerializationMode, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Отправить файлы на сервер для сохранения
		/// </summary>
		/// <param name="iStatistics">Статистика</param>
		/// <param name="iLocalFiles">Локальные файлы</param>
		/// <param name="iUserID">ID пользователя</param>
		/// <param name="iDeviceID">ID устройства</param>
		/// <param name="iDefaultContentShortID">Короткий ID содержимого по умолчанию</param>
		/// <param name="iUploadFiles">Файлы для отправки на сервер</param>
		/// <param name="iAllLocalFileInfosByID">Все локальные файлы по ID</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		public static void FilesUpload(
			SApplicationStatistics iStatistics,
			Dictionary<string, SFileInfo> iLocalFiles,
			Dictionary<string, System.Guid> iServerFiles,
			System.Guid iUserID,
			System.Guid iDeviceID,
			string iDefaultContentShortID,
			List<PGFileDecl1.SFilesSync2FileData> iUploadFiles,
			Dictionary<System.Guid, SFileInfo> iAllLocalFileInfosByID,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iStatistics", (object)iStatistics },
					{"iLocalFiles", (object)iLocalFiles },
					{"iServerFiles", (object)iServerFiles },
					{"iUserID", (object)iUserID },
					{"iDeviceID", (object)iDeviceID },
					{"iDefaultContentShortID", (object)iDefaultContentShortID },
					{"iUploadFiles", (object)iUploadFiles },
					{"iAllLocalFileInfosByID", (object)iAllLocalFileInfosByID },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				HashSet<string> hshLocalUploadFiles = new HashSet<string>();
				// Заполним список имён всех локальных файлов
				foreach (PGFileDecl1.SFilesSync2FileData clsNames in iUploadFiles)
				{
					string strName;
					// Files the server already knows are sent with only an ID. Their names come
					// from iAllLocalFileInfosByID, as filled by AllLocalFileInfosGet. A missing ID
					// throws here.
					if (clsNames.Name == null)
					{
						strName = iAllLocalFileInfosByID[clsNames.ID.Value].Name;
					}
					else
					{
						strName = clsNames.Name;
					}
					SFileInfo clsFileInfo = CFileNameLogic.FileInfoGet(strName, iDefaultContentShortID);
					if (clsFileInfo != null)
					{
						// Пользовательские файлы могут наличествовать только на своём устройстве и пользователе
						if (clsFileInfo.UserID.HasValue && (clsFileInfo.DeviceID != iDeviceID))
						{
							continue;
						}
						hshLocalUploadFiles.Add(strName);
					}
				}
				// Поделим на порции
				while (hshLocalUploadFiles.Count > 0)
				{
					PGFileDecl1.SFilesTransfer2Params clsParams = new PGFileDecl1.SFilesTransfer2Params();
					clsParams.UserID = iUserID;
					clsParams.DeviceID = iDeviceID;
					long lngCurrentFilesSize = 0;
					List<string> lstNotLocalUploadFiles = new List<string>();
					// Проход по всем файлам
					foreach (string strLocalUploadFile in hshLocalUploadFiles)
					{
						PGFileDecl1.SFilesTransfer2FileData clsSendFile = new PGFileDecl1.SFilesTransfer2FileData();
						clsSendFile.Name = strLocalUploadFile;
						clsSendFile.Body = CFileLogic.FileLoad(iStatistics, StorageTypesEnum.External, strLocalUploadFile, iDefaultContentShortID, iLocalFiles, false);
						// Проверим файл, локально файла может не быть
						if (clsSendFile.Body == null)
						{
							// Names whose bodies cannot be loaded are collected and removed after
							// the loop, because the set cannot change while it is being
							// enumerated.
							lstNotLocalUploadFiles.Add(strLocalUploadFile);
							continue;
						}
						// Добавим файл
						clsParams.SendFiles.Add(clsSendFile);
						// Посчитаем размер файлов
						lngCurrentFilesSize += clsSendFile.Body.Length;
						// Надо делать это сразу после подсчёта размера, иначе файлы будут накапливаться в одной порции без ограничения
						if (lngCurrentFilesSize >= 100000)
						{
							// Следующая и последующие итерации будут обрабатываться в следующих порциях
							break;
						}
					}
					// Устраним не существующие файлы
					foreach (string strNotLocalTransferFile in lstNotLocalUploadFiles)
					{
						hshLocalUploadFiles.Remove(strNotLocalTransferFile);
					}
					// Удалим из локальных файлов файлы, переданные на сервер
					foreach (PGFileDecl1.SFilesTransfer2FileData clsSendFile in clsParams.SendFiles)
					{
						// Sent files are removed before the request is made, so a failed portion
						// is not retried in this call.
						hshLocalUploadFiles.Remove(clsSendFile.Name);
					}
					// Запрос
					PGFileDecl1.SFilesTransfer2Result clsResult = InternalUniqueRequestExecute<PGFileDecl1.SFilesTransfer2Result>(
						"PGFileManager1",
						"PGFileManager1.CFilesTransfer2UniqueRequest",
						clsParams,
						iDisposeEvent,
						iServerExceptions,
						ref ioDisposeBeginning);
					// Если результата нет или событие освобождения, то выходим
					if (clsResult == null || ioDisposeBeginning)
					{
						break;
					}
					// Пробежимся по загруженным файлам
					foreach (PGFileDecl1.SFilesTransfer2FileData clsUploadedFile in clsResult.UploadedFiles)
					{
						// Сохранение серверного ID файла
						if (iServerFiles.ContainsKey(clsUploadedFile.Name))
						{
							iServerFiles[clsUploadedFile.Name] = clsUploadedFile.ID.Value;
						}
						else
						{
							iServerFiles.Add(clsUploadedFile.Name, clsUploadedFile.ID.Value);
						}
					}
				}
			}
		}

		/// <summary>
		/// Скачать файлы с сервера
		/// </summary>
		/// <param name="iStatistics">Статистика</param>
		/// <param name="iLocalFiles">Локальные файлы</param>
		/// <param name="iDownloadFiles">Файлы для скачивания</param>
		/// <param name="iDefaultContentShortID">Короткий ID содержимого по умолчанию</param>
		/// <param name="iUserID">ID пользователя</param>
		/// <param name="iDeviceID">ID устройства</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		/// <param name="ioSettingsUpdate">Обновление настроек</param>
		public static void FilesDownload(
			SApplicationStatistics iStatistics,
			Dictionary<string, SFileInfo> iLocalFiles,
			List<PGFileDecl1.SFilesSync2FileData> iDownloadFiles,
			string iDefaultContentShortID,
			System.Guid iUserID,
			System.Guid iDeviceID,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning,
			ref bool ioSettingsUpdate)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iStatistics", (object)iStatistics },
					{"iLocalFiles", (object)iLocalFiles },
					{"iDownloadFiles", (object)iDownloadFiles },
					{"iDefaultContentShortID", (object)iDefaultContentShortID },
					{"iUserID", (object)iUserID },
					{"iDeviceID", (object)iDeviceID },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
					{"ioSettingsUpdate", (object)ioSettingsUpdate },
				}))
			{
				// Загружаемые файлы
				Dictionary<System.Guid, PGFileDecl1.SFilesSync2FileData> dicLocalDownloadFiles = new Dictionary<System.Guid, PGFileDecl1.SFilesSync2FileData>();
				foreach (PGFileDecl1.SFilesSync2FileData clsFile in iDownloadFiles)
				{
					// Add throws on duplicate IDs and .Value throws on a null ID. Download entries
					// must carry unique, non-null IDs.
					dicLocalDownloadFiles.Add(clsFile.ID.Value, clsFile);
				}
				// Поделим на порции, которые можно отправить на сервер
				while (dicLocalDownloadFiles.Count > 0)
				{
					PGFileDecl1.SFilesTransfer2Params clsParams = new PGFileDecl1.SFilesTransfer2Params();
					clsParams.DeviceID = iDeviceID;
					clsParams.UserID = iUserID;
					long lngCurrentFilesSize = 0;
					foreach (PGFileDecl1.SFilesSync2FileData clsFile in dicLocalDownloadFiles.Values)
					{
						// Добавим ID в параметры на отправку
						clsParams.DownloadFileIDs.Add(clsFile.ID.Value);
						// Посчитаем размер файлов
						lngCurrentFilesSize += clsFile.Size.Value;
						// Надо делать это сразу после подсчёта размера, иначе может быть так, что будет нулевой размер и будут групироваться все файлы и не произойдёт сохранение
						if (lngCurrentFilesSize >= 100000)
						{
							// Следующая и последующие итерации будут обрабатываться в следующих порциях
							break;
						}
					}
					// Убираем из ожидания порцию запрошенных файлов
					foreach (System.Guid clsDownloadFileID in clsParams.DownloadFileIDs)
					{
						dicLocalDownloadFiles.Remove(clsDownloadFileID);
					}
					PGFileDecl1.SFilesTransfer2Result clsResult = InternalUniqueRequestExecute<PGFileDecl1.SFilesTransfer2Result>(
						"PGFileManager1",
						"PGFileManager1.CFilesTransfer2UniqueRequest",
						clsParams,
						iDisposeEvent,
						iServerExceptions,
						ref ioDisposeBeginning);
					// Если результата нет или событие освобождения, то выходим
					if (clsResult == null || ioDisposeBeginning)
					{
						break;
					}
					// Если результат есть, то сохраняем их
					if (clsResult != null)
					{
						foreach (PGFileDecl1.SFilesTransfer2FileData clsDownloadFile in clsResult.DownloadFiles)
						{
							// A name already present locally is skipped. Because names include the
							// version, only new versions get saved.
							if (!iLocalFiles.ContainsKey(clsDownloadFile.Name))
							{
								InternalFileSave(
									iStatistics,
									iLocalFiles,
									clsDownloadFile,
									iDefaultContentShortID
									);
								// Set after any new file is saved, even if InternalFileSave did
								// not manage to write it, so the caller reloads settings.
								ioSettingsUpdate = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Сохранить ID серверных файлов
		/// </summary>
		/// <param name="iServerFiles">Серверные файлы</param>
		/// <param name="iDownloadFiles">Синхронизированные файлы</param>
		/// <param name="iUploadFiles">Загруженные файлы</param>
		/// <param name="iFileWithoutIDs">Файлы без ID, которые нужно добавить</param>
		/// <param name="iDefaultContentShortID">Стандартный короткий ID контента</param>
		public static void ServerFileIDsSave(
			Dictionary<string, System.Guid> iServerFiles,
			List<PGFileDecl1.SFilesSync2FileData> iDownloadFiles,
			List<PGFileDecl1.SFilesSync2FileData> iUploadFiles,
			List<PGFileDecl1.SFilesSync2FileData> iFileWithoutIDs,
			string iDefaultContentShortID
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iServerFiles", (object)iServerFiles },
					{"iDownloadFiles", (object)iDownloadFiles },
					{"iUploadFiles", (object)iUploadFiles },
					{"iFileWithoutIDs", (object)iFileWithoutIDs },
					{"iDefaultContentShortID", (object)iDefaultContentShortID },
				}))
			{
				// Добавление ID серверных файлов, пришедших без ID тому, что было ранее
				foreach (PGFileDecl1.SFilesSync2FileData clsFile in iFileWithoutIDs)
				{
					SFileInfo clsFileInfo = CFileNameLogic.FileInfoGet(clsFile.Name, iDefaultContentShortID);
					if (clsFileInfo != null)
					{
						if (iServerFiles.ContainsKey(clsFileInfo.NameWithoutVersionAndExtension))
						{
							iServerFiles[clsFileInfo.NameWithoutVersionAndExtension] = clsFile.ID.Value;
						}
						else
						{
							iServerFiles.Add(clsFileInfo.NameWithoutVersionAndExtension, clsFile.ID.Value);
						}
					}
				}
				// И после полученных с сервера
				foreach (PGFileDecl1.SFilesSync2FileData clsFile in iDownloadFiles)
				{
					SFileInfo clsFileInfo = CFileNameLogic.FileInfoGet(clsFile.Name, iDefaultContentShortID);
					if (clsFileInfo != null)
					{
						if (iServerFiles.ContainsKey(clsFileInfo.NameWithoutVersionAndExtension))
						{
							iServerFiles[clsFileInfo.NameWithoutVersionAndExtension] = clsFile.ID.Value;
						}
						else
						{
							iServerFiles.Add(clsFileInfo.NameWithoutVersionAndExtension, clsFile.ID.Value);
						}
					}
				}
				// И, наконец, отправленных на сервер
				foreach (PGFileDecl1.SFilesSync2FileData clsFile in iUploadFiles)
				{
					// Upload entries sent by ID have no name and cannot be mapped by name, so they
					// are skipped.
					if ((clsFile.Name != null) && clsFile.ID.HasValue)
					{
						SFileInfo clsFileInfo = CFileNameLogic.FileInfoGet(clsFile.Name, iDefaultContentShortID);
						if (clsFileInfo != null)
						{
							if (iServerFiles.ContainsKey(clsFileInfo.NameWithoutVersionAndExtension))
							{
								iServerFiles[clsFileInfo.NameWithoutVersionAndExtension] = clsFile.ID.Value;
							}
							else
							{
								iServerFiles.Add(clsFileInfo.NameWithoutVersionAndExtension, clsFile.ID.Value);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Получить словоформы нового словаря
		/// </summary>
		/// <param name="iDictionary">Словарь</param>
		/// <returns>Словоформы</returns>
		public static HashSet<SGuid> NewDictionaryWordFormsGet(SDictionary iDictionary)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iDictionary", (object)iDictionary },
				}))
			{
				HashSet<SGuid> hshWordFormIDs = new HashSet<SGuid>();
				// Пройдем по всем словам
				foreach (SDictionaryWordMeaningIns clsWordMeaning in iDictionary.WordMeanings.Values)
				{
					foreach (SDictionaryWordFormIns clsWordForm in clsWordMeaning.WordForms)
					{
						if (clsWordForm.IsTrain)
						{
							hshWordFormIDs.Add(clsWordForm.WordFormID);
						}
					}
				}
				return hshWordFormIDs;
			}
		}

		/// <summary>
		/// Получить словоформы старого словаря
		/// </summary>
		/// <param name="iLesson">Урок</param>
		/// <returns>Словоформы</returns>
		public static HashSet<SGuid> OldDictionaryWordFormsGet(SLesson iLesson)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iLesson", (object)iLesson },
				}))
			{
				HashSet<SGuid> hshWordFormIDs = new HashSet<SGuid>();
				if (iLesson.DictionaryTasks != null)
				{
					// Пройдё по всем словарным заданиям
					foreach (STask clsTask in iLesson.DictionaryTasks.Values)
					{
						// Словоформы элемента задания
						List<SGuid> lstTaskElementWordFormIDs = new List<SGuid>();
						// Пополним словоформы элемента задания - элемент может привязываться либо к словоформе, либо к набору слов
						if (clsTask.TaskElements[0].WordFormID != null)
						{
							lstTaskElementWordFormIDs.Add(clsTask.TaskElements[0].WordFormID);
						}
						else
						{
							// The indexer throws if the task points to a word set the lesson does
							// not contain.
							SWordSet clsWordSet = iLesson.WordSets[clsTask.TaskElements[0].WordSetID];
							lstTaskElementWordFormIDs.AddRange(clsWordSet.Items.Keys);
						}
						// Добавим новые словоформы в общий список
						foreach (SGuid clsGuid in lstTaskElementWordFormIDs)
						{
							if (!hshWordFormIDs.Contains(clsGuid))
							{
								hshWordFormIDs.Add(clsGuid);
							}
						}
					}
				}
				return hshWordFormIDs;
			}
		}

		/// <summary>
		/// Получить ID словарной словоформы пользовательского ответа
		/// </summary>
		/// <param name="iUserAnswerData">Данные о пользовательском ответе</param>
		/// <returns>ID словоформы</returns>
		public static Guid? DictionaryAnswerWordFormIDGet(SUserAnswerData iUserAnswerData)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iUserAnswerData", (object)iUserAnswerData },
				}))
			{
				System.Guid? clsWordFormID = null;
				// Пройдём по всем элементам задания, чтобы получить, в общем, первый - на данный момент у нас в заданиях всегда один элемент содержит словоформу, как только, так сразу ошибусь
				foreach (SUserAnswerTaskElementData clsUserAnswerTaskElementData in iUserAnswerData.TaskElements.Values)
				{
					clsWordFormID = clsUserAnswerTaskElementData.WordFormID;
					break;
				}
				// Не было словоформы, пользователь ошибочно указал слово или грамматику, но всё равно запоминает пользовательский ввод. Сначала прогоним по элементам ответа, которые и содержат такую информацию
				if (!clsWordFormID.HasValue && !iUserAnswerData.WordError && !iUserAnswerData.GrammaticError)
				{
					if (iUserAnswerData.AnswerElements.Count > 0)
					{
						clsWordFormID = iUserAnswerData.AnswerElements[0].WordFormID;
					}
				}
				return clsWordFormID;
			}
		}

		/// <summary>
		/// Выполнить синхронизацию пользователя
		/// </summary>
		/// <param name="iMainUserContentLessonsData">Данные пользователя и контента по основному устройству</param>
		/// <param name="iAdditionalUser">Пользователь с дополнительными устройствами</param>
		public static void UserSync(
			SAppUserContentLessonsData iMainUserContentLessonsData,
			SUser iAdditionalUser
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iMainUserContentLessonsData", (object)iMainUserContentLessonsData },
					{"iAdditionalUser", (object)iAdditionalUser },
				}))
			{
				// Dictionaries, then lessons, then exams. Each merge only adds or advances state,
				// so the same additional user can be merged again.
				UserDictionariesSync(
					iMainUserContentLessonsData,
					iAdditionalUser
					);
				UserLessonsSync(
					iMainUserContentLessonsData,
					iAdditionalUser
					);
				UserExamsSync(
					iMainUserContentLessonsData,
					iAdditionalUser
					);
			}
		}

		/// <summary>
		/// Синхронизировать данные экзамена пользователя
		/// </summary>
		/// <param name="iMainUserContentLessonsData">Данные пользователя и контента</param>
		/// <param name="iAdditionalUserExam">Пользователь экзамен</param>
		public static void UserExamSync(
			SAppUserContentLessonsData iMainUserContentLessonsData,
			SUserExam iAdditionalUserExam
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iMainUserContentLessonsData", (object)iMainUserContentLessonsData },
					{"iAdditionalUserExam", (object)iAdditionalUserExam },
				}))
			{
				// Срее всего, данные экзамена вообще не были синхронизированы
				SUserExamData clsUserExamData;
				// An exam already present on the main device is kept as it is. Only missing exams
				// are copied.
				if (!iMainUserContentLessonsData.Exams.TryGetValue(new SGuid(iAdditionalUserExam.ID), out clsUserExamData))
				{
					clsUserExamData = new SUserExamData();
					clsUserExamData.BeginDate = iAdditionalUserExam.BeginDate;
					clsUserExamData.EndDate = iAdditionalUserExam.EndDate;
					clsUserExamData.ExamState = iAdditionalUserExam.ExamState;
					clsUserExamData.ID = iAdditionalUserExam.ID;
					iMainUserContentLessonsData.Exams.Add(new SGuid(clsUserExamData.ID), clsUserExamData);
				}
			}
		}
		#endregion

		#region Public internal methods
		/// <summary>
		/// Отправить исключения файловой системы
		/// </summary>
		/// <param name="iOwner">Владелец потока</param>
		/// <param name="iCurrentStatistics">Статистика</param>
		/// <param name="iFileSystemExceptions">Исключения файловой системы</param>
		/// <param name="iDisposeEvent">Событие останова</param>
		/// <param name="ioDisposeBeginning">Началось завершение потоков</param>
		public static void FileSystemExceptionsSend(
			object iOwner,
			SApplicationStatistics iCurrentStatistics,
			List<SFileSystemException> iFileSystemExceptions,
			System.Threading.ManualResetEvent iDisposeEvent,
			ref bool ioDisposeBeginning)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iOwner", (object)iOwner },
					{"iCurrentStatistics", (object)iCurrentStatistics },
					{"iFileSystemExceptions", (object)iFileSystemExceptions },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				// Works on a local copy of the flag, because a ref parameter cannot be captured in
				// the delegate. Whatever the request does to the flag never reaches the caller.
				bool blnDisposeBeginning = ioDisposeBeginning;
				// Параметры запроса
				CThreadingManager.WorkThreadCodeExecute(iOwner, false, true, delegate ()
				{
					// При первых запросах не получить информации о лицензии в виде строки
					CApplicationService.Current.Store.LicenseInfoGet();
					// Параметры
					SFileSystemExceptionsSendParams clsParams = new SFileSystemExceptionsSendParams();
					// Copies the list, so changes the caller makes to it later do not affect the
					// exceptions already captured.
					clsParams.FileSystemExceptions = new List<SFileSystemException>(iFileSystemExceptions);
					foreach (SFileSystemException clsException in clsParams.FileSystemExceptions)
					{
						clsException.FileException = CExceptionService.ExceptionInfoGet(clsException.FileExceptionObject);
					}
					// Зафиксируем статистику в каждой итерации - она может быть скоротечной
					lock (iCurrentStatistics)
					{
						clsParams.ApplicationStatistics = CSerializer.ObjectClone<SApplicationStatistics>(iCurrentStatistics, null);
					}
					// Доп. данные
					StatisticsPrepare(clsParams.ApplicationStatistics, true);
					clsParams.DeviceID = clsParams.ApplicationStatistics.CurrentDeviceID;
					// Исключения сервера здесь не собираются, чтобы не порождать новые исключения при отправке исключений
					InternalUniqueRequestExecute<object>(
						"GarviViaServerLogic1",
						"GarviViaServerLogic1.CFileSystemExceptionsSendUniqueRequest",
						clsParams,
						iDisposeEvent,
						null,
						ref blnDisposeBeginning
						);
				});
			}
		}

		/// <summary>
		/// Подготовить необходимую информацию для последующего отправления статистики
		/// </summary>
		/// <param name="iStatistics">Статистика</param>
		/// <param name="iCacheRefresh">Обновить кеш статистики</param>
		public static void StatisticsPrepare(SApplicationStatistics iStatistics, bool iCacheRefresh)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iStatistics", (object)iStatistics },
					{"iCacheRefresh", (object)iCacheRefresh },
				}))
			{
				// Memory info is fetched again when the caller forces it, on the first call, or
				// when the cache is older than 10 seconds. This is done outside the lock, so the
				// slow call does not block others. The static cache fields are not synchronized.
				if (iCacheRefresh || !mdtmStatisticsCacheRefreshTime.HasValue || DateTime.Now.Subtract(mdtmStatisticsCacheRefreshTime.Value) > STATISTICS_CACHE_LIFETIME)
				{
					mobjMemoryInfoCache = CApplicationService.Current.Application.MemoryUsageInfoGet();
					mdtmStatisticsCacheRefreshTime = DateTime.Now;
				}
				lock (iStatistics)
				{
					iStatistics.Language = CConstManager.Language;
					// CurrentDate is set in UTC, while the cache age uses local time. The two are
					// not compared with each other.
					iStatistics.CurrentDate = DateTime.UtcNow;
					iStatistics.DeviceInformation = CDeviceInformation.DeviceInformation;
					iStatistics.LicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
					// Информация о количестве памяти существует всегда, а получение занимает очень много времени, расположив здесь, объединяем такие запросы в один, хотя в действительности, объединятся либо в локальном потоке, либо в самом потоке синхронизации
					iStatistics.MemoryInfo = mobjMemoryInfoCache;
					iStatistics.Version = CApplication.Version;
					iStatistics.RuntimeType = CExceptionService.RuntimeType;
					iStatistics.ActivityTrackingData = CActivityTrackingManager.TrackingDataGet();
					iStatistics.AdManagerStatistics = CAdManager.StateGet();
				}
			}
		}
		#endregion
		#endregion

		#region Private methods

		/// <summary>
		/// Сохранить файл по внутренней системе
		/// </summary>
		/// <param name="iStatistics">Статистика</param>
		/// <param name="iLocalFiles">Локальные файлы</param>
		/// <param name="iSaveFile">Файл для сохранения</param>
		/// <param name="iDefaultContentShortID">Стандартный сокращённый ID контента</param>
		private static void InternalFileSave(
			SApplicationStatistics iStatistics,
			Dictionary<string, SFileInfo> iLocalFiles,
			PGFileDecl1.SFilesTransfer2FileData iSaveFile,
			string iDefaultContentShortID)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationInternalAction,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iStatistics", (object)iStatistics },
					{"iLocalFiles", (object)iLocalFiles },
					{"iSaveFile", (object)iSaveFile },
					{"iDefaultContentShortID", (object)iDefaultContentShortID },
				}))
			{
				SFileInfo clsSaveFileInfo = CFileNameLogic.FileInfoGet(iSaveFile.Name, iDefaultContentShortID);
				// Здесь важен порядок сохранения и удаления, если те закончатся неудачей, то стоит записать новый файл, а удалить старый, потому что он возможно не нужен, а если наоборот, то это может привести к многочисленным ошибкам, что нам точно не надо
				if (clsSaveFileInfo != null)
				{
					// The file is saved first and older versions are deleted only after a
					// successful save. If the save fails, the old copy stays usable.
					// DeviceID.Value throws when the file name has no device.
					if (CFileLogic.FileSave(iStatistics, StorageTypesEnum.External, iSaveFile.Name, iDefaultContentShortID, iSaveFile.Body, clsSaveFileInfo.DeviceID.Value, iLocalFiles))
					{
						// Если файл всё же удалось сохранить, то можно пользователю и других файлов удалить, больше такого файла не будет
						foreach (SFileInfo clsFileInfo in new List<SFileInfo>(iLocalFiles.Values))
						{
							// Deletes every other version with the same base name, keeping only
							// the file just saved.
							if (clsFileInfo.NameWithoutVersionAndExtension == clsSaveFileInfo.NameWithoutVersionAndExtension && clsFileInfo.Name != iSaveFile.Name)
							{
								CFileLogic.FileDelete(StorageTypesEnum.External, clsFileInfo.Name, iLocalFiles);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Получить все локальные файлы
		/// </summary>
		/// <param name="iServerFiles">Серверные файлы</param>
		/// <param name="iLocalFiles">Локальные файлы</param>
		/// <param name="iUser">Пользователь</param>
		/// <param name="iLinkedUsers">Данные пользователей, связанные с пользователем</param>
		/// <param name="iAllLocalFileInfosByID">Все локальные файлы по ID</param>
		/// <returns>Локальные файлы</returns>
		public static List<PGFileDecl1.SFilesSync2FileData> AllLocalFileInfosGet(
			Dictionary<string, System.Guid> iServerFiles,
			Dictionary<string, SFileInfo> iLocalFiles,
			SUserData iUser,
			List<SUserData> iLinkedUsers,
			Dictionary<System.Guid, SFileInfo> iAllLocalFileInfosByID)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iServerFiles", (object)iServerFiles },
					{"iLocalFiles", (object)iLocalFiles },
					{"iUser", (object)iUser },
					{"iLinkedUsers", (object)iLinkedUsers },
					{"iAllLocalFileInfosByID", (object)iAllLocalFileInfosByID },
				}))
			{
				// Собираем информацию о всех ID пользователей
				HashSet<System.Guid> hshUserIDs = new HashSet<System.Guid>(
					from 
						clsLinkedUser in iLinkedUsers
					select
						clsLinkedUser.ID
					);
				hshUserIDs.Add(iUser.ID);
				// Собираем информацию о всех ID устройств
				HashSet<System.Guid> hshDeviceIDs = new HashSet<System.Guid>(
					from 
						clsLinkedUser in iLinkedUsers
					from 
						clsLinkedDeviceID in clsLinkedUser.Polyglot1DeviceIDs
					select
						clsLinkedDeviceID
					);
				hshDeviceIDs.UnionWith(iUser.Polyglot1DeviceIDs);
				// Собираем информацию о всех подходящих файлах, по одному файлу - последней версии
				Dictionary<string, SFileInfo> dicUploadFiles = new Dictionary<string, SFileInfo>();
				foreach (SFileInfo clsFileInfo in iLocalFiles.Values)
				{
					// Пользовательские файлы могут наличествовать только на своём устройстве и пользователе, а стало быть, фильтруем только такие
					if (clsFileInfo.DeviceID != null)
					{
						if ((clsFileInfo.UserID != null && hshUserIDs.Contains(clsFileInfo.UserID.Value)) || hshDeviceIDs.Contains(clsFileInfo.DeviceID.Value))
						{
							SFileInfo clsFileInfo2 = null;
							dicUploadFiles.TryGetValue(clsFileInfo.NameWithoutVersionAndExtension, out clsFileInfo2);
							// Keeps the highest version for each base name. With versions 3, 5 and
							// 4, the result is 5.
							if (clsFileInfo2 == null || clsFileInfo2.Version < clsFileInfo.Version)
							{
								// Получение последней версии
								if (clsFileInfo2 == null)
								{
									dicUploadFiles.Add(clsFileInfo.NameWithoutVersionAndExtension, clsFileInfo);
								}
								else
								{
									dicUploadFiles[clsFileInfo.NameWithoutVersionAndExtension] = clsFileInfo;
								}
							}
						}
					}
				}
				// Создаём массив для отправки
				List<PGFileDecl1.SFilesSync2FileData> lstLocalFiles = new List<PGFileDecl1.SFilesSync2FileData>();
				foreach (SFileInfo clsFileInfo in dicUploadFiles.Values)
				{
					PGFileDecl1.SFilesSync2FileData clsFileData = new PGFileDecl1.SFilesSync2FileData();
					// Пробуем извлечь ID для имени файла
					if (iServerFiles != null && iServerFiles.ContainsKey(clsFileInfo.NameWithoutVersionAndExtension))
					{
						// Если серверный ID всё же есть, то отправим его и будем идентифицироваться в будущем по такому ID
						clsFileData.ID = iServerFiles[clsFileInfo.NameWithoutVersionAndExtension];
						// Add throws if two base names map to the same server ID, or if the
						// dictionary already holds that ID from an earlier call.
						iAllLocalFileInfosByID.Add(clsFileData.ID.Value, clsFileInfo);
					}
					if (!clsFileData.ID.HasValue)
					{
						// Если ID нет, то нужно идентифицироваться по имени
						clsFileData.Name = clsFileInfo.Name;
					}
					clsFileData.Version = clsFileInfo.Version;
					lstLocalFiles.Add(clsFileData);
				}
				return lstLocalFiles;
			}
		}

		/// <summary>
		/// Выполнить уникальные запросы
		/// </summary>
		/// <param name="iRequests">Запросы</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		private static List<SUniqueResponse> InternalUniqueRequestsExecute(
			List<SUniqueRequest> iRequests,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationInternalAction,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iRequests", (object)iRequests },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				if (iDisposeEvent != null)
				{
					// The event is set while a request is in progress and reset afterwards. The
					// dispose logic can wait on it to know a request is running.
					iDisposeEvent.Set();
				}
				List<SUniqueResponse> lstResult = null;
				// Once disposal has begun, no request is sent and null is returned.
				if (!ioDisposeBeginning)
				{
					try
					{
						// На всякий случай запишем в буфер памяти сериализованные объекты, чтобы если потребуется перепосылка пакетов, то сериализация не потребовалась повторно
						lstResult = CRequestManager.UniqueRequestExecute(
							CPolyglotConst.ServerLogicURL, 
							CPolyglotConst.ServerRequestTimeout, 
							SerializationModesEnum.SerializationBufferMemory,
							true,
							iRequests);
					}
					catch (Exception clsException)
					{
						// A network failure is recorded instead of thrown, and the method returns
						// null. When iServerExceptions is null, the error is silently dropped.
						if (iServerExceptions != null)
						{
							CException clsCustomException = CExceptionService.SystemExceptionCreate("Ошибка отправки запроса на сервер, попробуйте повторить попытку позже.");
							clsCustomException.ParameterAdd("iRequests", (object)iRequests);
							clsCustomException.ChildExceptionAdd(clsException);
							iServerExceptions.Add(clsCustomException);
						}
					}
				}
				// When disposal began, the event stays set, so anything waiting for disposal is
				// not blocked.
				if (!ioDisposeBeginning)
				{
					if (iDisposeEvent != null)
					{
						iDisposeEvent.Reset();
					}
				}
				return lstResult;
			}
		}

		/// <summary>
		/// Выполнить уникальный запрос
		/// </summary>
		/// <param name="iAssemblyName">Наименование сборки</param>
		/// <param name="iClassName">Наименование класса</param>
		/// <param name="iParams">Данные запроса</param>
		/// <param name="iDisposeEvent">Событие освобождения ресурсов</param>
		/// <param name="iServerExceptions">Исключения сервера</param>
		/// <param name="ioDisposeBeginning">Началось освобождение ресурсов</param>
		/// <returns>Результат</returns>
		private static T InternalUniqueRequestExecute<T>(
			string iAssemblyName,
			string iClassName,
			object iParams,
			System.Threading.ManualResetEvent iDisposeEvent,
			List<CException> iServerExceptions,
			ref bool ioDisposeBeginning) 
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationInternalAction,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iAssemblyName", (object)iAssemblyName },
					{"iClassName", (object)iClassName },
					{"iParams", (object)iParams },
					{"iDisposeEvent", (object)iDisposeEvent },
					{"iServerExceptions", (object)iServerExceptions },
					{"ioDisposeBeginning", (object)ioDisposeBeginning },
				}))
			{
				// Параметры запроса
				List<SUniqueRequest> lstRequests = new List<SUniqueRequest>();
				SUniqueRequest clsRequest = new SUniqueRequest();
				clsRequest.Params = iParams;
				clsRequest.RequestID = System.Guid.NewGuid();
				clsRequest.RequestName = default(string);
				clsRequest.ServerUniqueLogicAssemblyName = iAssemblyName;
				clsRequest.ServerUniqueLogicClassName = iClassName;
				lstRequests.Add(clsRequest);
				// Выполнение запроса
				List<SUniqueResponse> lstResults = InternalUniqueRequestsExecute(lstRequests, iDisposeEvent, iServerExceptions, ref ioDisposeBeginning);
				if (lstResults != null && lstResults.Count == 1)
				{
					// The cast throws InvalidCastException if the server's result type does not
					// match T. An unboxed null result becomes default(T) only when T is a
					// reference type.
					return (T)(object)lstResults[0].Result;
				}
				else
				{
					return default(T);
				}
			}
		}

		/// <summary>
		/// Синхронизировать данные о словарях
		/// </summary>
		/// <param name="iMainUserContentLessonsData">Данные пользователя и контента по основному устройству</param>
		/// <param name="iAdditionalUser">Пользователь с дополнительными устройствами</param>
		private static void UserDictionariesSync(
			SAppUserContentLessonsData iMainUserContentLessonsData,
			SUser iAdditionalUser
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationInternalAction,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iMainUserContentLessonsData", (object)iMainUserContentLessonsData },
					{"iAdditionalUser", (object)iAdditionalUser },
				}))
			{
				if (iAdditionalUser.Dictionaries != null)
				{
					foreach (SUserNewDictionary clsUserDictionary in iAdditionalUser.Dictionaries.Values)
					{
						UserDictionarySync(iMainUserContentLessonsData, clsUserDictionary);
					}
				}
			}
		}

		/// <summary>
		/// Синхронизировать данные о экзаменах
		/// </summary>
		/// <param name="iMainUserContentLessonsData">Данные пользователя и контента по основному устройству</param>
		/// <param name="iAdditionalUser">Пользователь с дополнительными устройствами</param>
		private static void UserExamsSync(
			SAppUserContentLessonsData iMainUserContentLessonsData,
			SUser iAdditionalUser
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationInternalAction,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iMainUserContentLessonsData", (object)iMainUserContentLessonsData },
					{"iAdditionalUser", (object)iAdditionalUser },
				}))
			{
				// В случае синхронизации прибавим информацию об экзаменах
				if (iAdditionalUser.Exams != null)
				{
					foreach (SUserExam clsUserExam in iAdditionalUser.Exams.Values)
					{
						UserExamSync(iMainUserContentLessonsData, clsUserExam);
					}
				}
				// То же самое для Protobuf-данных
				if (iAdditionalUser.ExamsProtobuf != null)
				{
					// Exams can arrive in both the regular and the Protobuf collections.
					// UserExamSync skips duplicates by ID.
					foreach (SUserExam clsUserExam in iAdditionalUser.ExamsProtobuf.Values)
					{
						UserExamSync(iMainUserContentLessonsData, clsUserExam);
					}
				}
			}
		}

		/// <summary>
		/// Синхронизировать данные урока пользователя
		/// </summary>
		/// <param name="iMainUserContentLessonsData">Данные пользователя и контента по основному устройству</param>
		/// <param name="iAdditionalUser">Пользователь с дополнительными устройствами</param>
		private static void UserLessonsSync(
			SAppUserContentLessonsData iMainUserContentLessonsData,
			SUser iAdditionalUser
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationInternalAction,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iMainUserContentLessonsData", (object)iMainUserContentLessonsData },
					{"iAdditionalUser", (object)iAdditionalUser },
				}))
			{
				// В случае синхронизации прибавим информацию данных о уроках
				if (iAdditionalUser.Lessons != null)
				{
					foreach (SUserLesson clsUserLesson in iAdditionalUser.Lessons.Values)
					{
						UserLessonSync(iMainUserContentLessonsData, clsUserLesson);
					}
				}
				// То же самое для Protobuf-данных
				if (iAdditionalUser.LessonsProtobuf != null)
				{
					foreach (SUserLesson clsUserLesson in iAdditionalUser.LessonsProtobuf.Values)
					{
						UserLessonSync(iMainUserContentLessonsData, clsUserLesson);
					}
				}
			}
		}

		/// <summary>
		/// Синхронизировать данные урока пользователя
		/// </summary>
		/// <param name="iMainUserContentLessonsData">Данные пользователя и контента по основному устройству</param>
		/// <param name="iAdditionalUserLesson">Пользователь с урока с доп. устройств</param>
		public static void UserLessonSync(
			SAppUserContentLessonsData iMainUserContentLessonsData,
			SUserLesson iAdditionalUserLesson
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iMainUserContentLessonsData", (object)iMainUserContentLessonsData },
					{"iAdditionalUserLesson", (object)iAdditionalUserLesson },
				}))
			{
				SUserLessonData clsUserLesson;
				// Срее всего, данные урока вообще не были синхронизированы
				if (iMainUserContentLessonsData.Lessons.TryGetValue(new SGuid(iAdditionalUserLesson.LessonID), out clsUserLesson))
				{
					// ConspectRead can only change from false to true.
					if (iAdditionalUserLesson.ConspectRead)
					{
						clsUserLesson.ConspectRead = true;
					}
					// Правильно обработаем видимость - LessonStatesEnum.FinishedWithError не пермешается - он может появиться только при ошибке
					if (iAdditionalUserLesson.LessonState == LessonStatesEnum.FinishedWithoutError)
					{
						clsUserLesson.LessonState = LessonStatesEnum.FinishedWithoutError;
					}
					else
					{
						// Видимость может быть только в одно направление, видимость может стать ошибочной или пройденной, но не наоборот
						if (iAdditionalUserLesson.LessonState == LessonStatesEnum.FinishedWithError && clsUserLesson.LessonState == LessonStatesEnum.Show)
						{
							clsUserLesson.LessonState = LessonStatesEnum.FinishedWithError;
						}
					}
				}
				else
				{
					clsUserLesson = new SUserLessonData();
					clsUserLesson.ConspectRead = iAdditionalUserLesson.ConspectRead;
					clsUserLesson.LessonID = iAdditionalUserLesson.LessonID;
					clsUserLesson.LessonState = iAdditionalUserLesson.LessonState;
					clsUserLesson.DictionaryFinish = iAdditionalUserLesson.DictionaryFinish;
					iMainUserContentLessonsData.Lessons.Add(new SGuid(clsUserLesson.LessonID), clsUserLesson);
				}
				// Statistics are added, not replaced. Merging the same additional lesson twice
				// counts its statistics twice.
				if (iAdditionalUserLesson.Statistics != null)
				{
					if (clsUserLesson.AggregatedStatistics == null)
					{
						clsUserLesson.AggregatedStatistics = new SRTUserLessonStatisticsAggregation();
						clsUserLesson.AggregatedStatistics.LessonID = new SGuid(clsUserLesson.LessonID);
					}
					CStatisticsLogic.StatisticsAppend(iAdditionalUserLesson.Statistics, clsUserLesson.AggregatedStatistics);
				}
				// Keeps the latest cancel date, compared in UTC. When the main date is empty, the
				// incoming value is taken even if it is null, and the word form ID is taken with
				// it.
				if (!clsUserLesson.LastDictionaryFinishCancelByDictionaryErrorDate.HasValue || ((iAdditionalUserLesson.LastDictionaryFinishCancelByDictionaryErrorDate != null) && clsUserLesson.LastDictionaryFinishCancelByDictionaryErrorDate.Value.ToUniversalTime() < iAdditionalUserLesson.LastDictionaryFinishCancelByDictionaryErrorDate.Value.ToUniversalTime()))
				{
					clsUserLesson.LastDictionaryFinishCancelByDictionaryErrorDate = iAdditionalUserLesson.LastDictionaryFinishCancelByDictionaryErrorDate;
					clsUserLesson.LastDictionaryFinishCancelByDictionaryErrorWordFormID = iAdditionalUserLesson.LastDictionaryFinishCancelByDictionaryErrorWordFormID;
				}
			}
		}

		/// <summary>
		/// Синхронизировать данные словаря пользователя
		/// </summary>
		/// <param name="iMainUserContentLessonsData">Данные пользователя и контента по основному устройству</param>
		/// <param name="iAdditionalUserDictionary">Пользователь со словаря с доп. устройства</param>
		public static void UserDictionarySync(
			SAppUserContentLessonsData iMainUserContentLessonsData,
			SUserNewDictionary iAdditionalUserDictionary
			)
		{
			using (CMethodHandle clsMethodHandle = CExceptionService.BeginBodyProcess(
				null,
				MethodErrorHandleTypesEnum.SynchronizationForeignKey,
				MethodInfo.GetCurrentMethod(),
				new object[,]
				{
					{"iMainUserContentLessonsData", (object)iMainUserContentLessonsData },
					{"iAdditionalUserDictionary", (object)iAdditionalUserDictionary },
				}))
			{
				SUserDictionaryData clsUserDictionary;
				if (iMainUserContentLessonsData.Dictionaries.TryGetValue(iAdditionalUserDictionary.DictionaryID, out clsUserDictionary))
				{
					// Same rule as for lessons: the learn state only moves from Show toward
					// finished.
					if (iAdditionalUserDictionary.LearnState == LessonStatesEnum.FinishedWithoutError)
					{
						clsUserDictionary.LearnState = LessonStatesEnum.FinishedWithoutError;
					}
					else
					{
						// Видимость может быть только в одно направление, видимость может стать ошибочной или пройденной, но не наоборот
						if (iAdditionalUserDictionary.LearnState == LessonStatesEnum.FinishedWithError && clsUserDictionary.LearnState == LessonStatesEnum.Show)
						{
							clsUserDictionary.LearnState = LessonStatesEnum.FinishedWithError;
						}
					}
				}
				else
				{
					clsUserDictionary = new SUserDictionaryData();
					clsUserDictionary.DictionaryID = iAdditionalUserDictionary.DictionaryID;
					clsUserDictionary.LearnState = iAdditionalUserDictionary.LearnState;
					clsUserDictionary.DetailsData = new SUserDictionaryDetailsData();
					iMainUserContentLessonsData.Dictionaries.Add(clsUserDictionary.DictionaryID, clsUserDictionary);
				}
				// Добавим данные об уроках в словаре, если этих данных еще не было
				foreach (SUserNewDictionaryLearnRound clsUserLearnRound in iAdditionalUserDictionary.LearnRounds.Values)
				{
					if (!clsUserDictionary.DetailsData.LearnRounds.ContainsKey(clsUserLearnRound.ID))
					{
						SUserDictionaryLearnRoundData clsUserDictionaryLearnRound = new SUserDictionaryLearnRoundData();
						clsUserDictionaryLearnRound.BeginDate = clsUserLearnRound.BeginDate;
						clsUserDictionaryLearnRound.EndDate = clsUserLearnRound.EndDate;
						clsUserDictionaryLearnRound.LearnRoundID = clsUserLearnRound.ID;
						clsUserDictionary.DetailsData.LearnRounds.Add(clsUserLearnRound.ID, clsUserDictionaryLearnRound);
					}
				}
				// То же самое с данными об экзаменах
				foreach (SUserNewDictionaryExam clsUserExam in iAdditionalUserDictionary.Exams.Values)
				{
					if (!clsUserDictionary.DetailsData.Exams.ContainsKey(clsUserExam.ID))
					{
						SUserDictionaryExamData clsUserDictionaryExam = new SUserDictionaryExamData();
						clsUserDictionaryExam.BeginDate = clsUserExam.BeginDate;
						clsUserDictionaryExam.EndDate = clsUserExam.EndDate;
						clsUserDictionaryExam.ExamID = clsUserExam.ID;
						clsUserDictionary.DetailsData.Exams.Add(clsUserExam.ID, clsUserDictionaryExam);
					}
				}
			}
		}

		#endregion

		#region Private fields
		/// <summary>
		/// Время жизни кещированных данных статистики
		/// </summary>
		private static TimeSpan STATISTICS_CACHE_LIFETIME = TimeSpan.FromSeconds(10);
		/// <summary>
		/// Время последнего обновления кеша
		/// </summary>
		private static DateTime? mdtmStatisticsCacheRefreshTime;
		/// <summary>
		/// Кеш информации о памяти
		/// </summary>
		private static object mobjMemoryInfoCache;
		#endregion
	}
}
