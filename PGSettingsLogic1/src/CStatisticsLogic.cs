/*
 * Converts lesson statistics both ways between SUserLessonStatisticsAggregation, which keeps
 * rounds in SortedRounds, and SRTUserLessonStatisticsAggregation, which keeps them in Rounds. It
 * also merges stored rounds into an RT aggregation. Each public method walks the source round
 * collection in order and hands each round to one of two private LessonRoundStatisticsConvert
 * overloads, which copy the same eight fields. A null aggregation gives null rather than an empty
 * object. StatisticsAppend uses round IDs to skip rounds the target already holds.
 */
using GalroRio;
using GarviViaCommonLogicDecl1;
using PGUserDataDecl1;

namespace PGSettingsLogic1
{
	public static class CStatisticsLogic
	{
		/// <summary>
		/// Copies LessonID and converts every round into an RT aggregation; a null input returns
		/// null.
		/// </summary>
		public static SRTUserLessonStatisticsAggregation StatisticsConvert(SUserLessonStatisticsAggregation iLessonStatistics)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iLessonStatistics), iLessonStatistics } }; System.Type _callerType = typeof(CStatisticsLogic); string _callerMember = "StatisticsConvert(PGUserDataDecl1.SUserLessonStatisticsAggregation)"; SRTUserLessonStatisticsAggregation result = null; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, _callerType, _callerMember, out exception); 
			if (iLessonStatistics != null)
			{
				result = new SRTUserLessonStatisticsAggregation();
				result.LessonID = iLessonStatistics.LessonID;

				// Rounds are added in SortedRounds enumeration order; a null round converts to
				// null and is still added.
				foreach (SUserLessonRoundStatistics roundStatistics in iLessonStatistics.SortedRounds)
				{
					SRTUserLessonRoundStatistics rtRoundStatistics = LessonRoundStatisticsConvert(roundStatistics);
					result.Rounds.Add(rtRoundStatistics);
				}
			}
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, innerException, exception, _localizedCallStack, localizedException); return result;
		}

		/// <summary>
		/// Reverse of the overload above: copies LessonID and converts every RT round into
		/// SortedRounds; a null input returns null.
		/// </summary>
		public static SUserLessonStatisticsAggregation StatisticsConvert(SRTUserLessonStatisticsAggregation iRTLessonStatistics)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iRTLessonStatistics), iRTLessonStatistics } }; System.Type _callerType = typeof(CStatisticsLogic); string _callerMember = "StatisticsConvert(GarviViaCommonLogicDecl1.SRTUserLessonStatisticsAggregation)"; SUserLessonStatisticsAggregation result = null; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, _callerType, _callerMember, out exception); 
			if (iRTLessonStatistics != null)
			{
				result = new SUserLessonStatisticsAggregation();
				result.LessonID = iRTLessonStatistics.LessonID;

				foreach (SRTUserLessonRoundStatistics rtRoundStatistics in iRTLessonStatistics.Rounds)
				{
					// A null RT round converts to null and is still added.
					SUserLessonRoundStatistics roundStatistics = LessonRoundStatisticsConvert(rtRoundStatistics);
					result.SortedRounds.Add(roundStatistics);
				}
			}
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, innerException, exception, _localizedCallStack, localizedException); return result;
		}

		/// <summary>
		/// Adds to iTarget each round of iSource whose ID is not already in iTarget.Rounds, without
		/// changing any existing target round. A null iSource does nothing; iTarget must be
		/// non-null otherwise. For example, target rounds A and B with source rounds B, C and D
		/// leave the target with A, B, C and D.
		/// </summary>
		public static void StatisticsAppend(SUserLessonStatisticsAggregation iSource, SRTUserLessonStatisticsAggregation iTarget)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iSource), iSource }, { nameof(iTarget), iTarget } }; System.Type _callerType = typeof(CStatisticsLogic); string _callerMember = "StatisticsAppend(PGUserDataDecl1.SUserLessonStatisticsAggregation, GarviViaCommonLogicDecl1.SRTUserLessonStatisticsAggregation)"; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, _callerType, _callerMember, out localizedException); 
			if (iSource != null)
			{
				// Target IDs are collected once before the loop. IDs of rounds appended during the
				// loop are not added to the set, so two source rounds sharing a new ID are both
				// appended.
				System.Collections.Generic.HashSet<AIPortableService2.SGuid> existsRoundIDs = new System.Collections.Generic.HashSet<AIPortableService2.SGuid>();
				foreach (SRTUserLessonRoundStatistics rtRoundStatistics in iTarget.Rounds)
				{
					existsRoundIDs.Add(rtRoundStatistics.ID);
				}

				foreach (SUserLessonRoundStatistics roundStatistics in iSource.SortedRounds)
				{
					// Source rounds are checked in SortedRounds order, so the new rounds are
					// appended in that order after the existing ones.
					if (!existsRoundIDs.Contains(roundStatistics.ID))
					{
						SRTUserLessonRoundStatistics rtRoundStatistics = LessonRoundStatisticsConvert(roundStatistics);
						iTarget.Rounds.Add(rtRoundStatistics);
					}
				}
			}
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, innerException, localizedException, _localizedCallStack, exception); 
		}

		/// <summary>
		/// Copies ID, dates, duration, error and task counts and CurrentRate into a new stored
		/// round; a null input returns null.
		/// </summary>
		private static SUserLessonRoundStatistics LessonRoundStatisticsConvert(SRTUserLessonRoundStatistics iRTRoundStatistics)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iRTRoundStatistics), iRTRoundStatistics } }; System.Type _callerType = typeof(CStatisticsLogic); string _callerMember = "LessonRoundStatisticsConvert(GarviViaCommonLogicDecl1.SRTUserLessonRoundStatistics)"; SUserLessonRoundStatistics result = null; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, _callerType, _callerMember, out exception); 
			if (iRTRoundStatistics != null)
			{
				result = new SUserLessonRoundStatistics();
				result.ID = iRTRoundStatistics.ID;
				result.BeginDate = iRTRoundStatistics.BeginDate;
				result.Duration = iRTRoundStatistics.Duration;
				result.EndDate = iRTRoundStatistics.EndDate;
				result.GrammaticErrorsCount = iRTRoundStatistics.GrammaticErrorsCount;
				result.TasksCount = iRTRoundStatistics.TasksCount;
				result.WordErrorsCount = iRTRoundStatistics.WordErrorsCount;
				result.CurrentRate = iRTRoundStatistics.CurrentRate;
			}
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, innerException, exception, _localizedCallStack, localizedException); return result;
		}

		/// <summary>
		/// Mirror of the overload above in the other direction, copying the same eight fields; a
		/// null input returns null.
		/// </summary>
		private static SRTUserLessonRoundStatistics LessonRoundStatisticsConvert(SUserLessonRoundStatistics iRoundStatistics)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iRoundStatistics), iRoundStatistics } }; System.Type _callerType = typeof(CStatisticsLogic); string _callerMember = "LessonRoundStatisticsConvert(PGUserDataDecl1.SUserLessonRoundStatistics)"; SRTUserLessonRoundStatistics result = null; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, _callerType, _callerMember, out exception); 
			if (iRoundStatistics != null)
			{
				result = new SRTUserLessonRoundStatistics();
				result.ID = iRoundStatistics.ID;
				result.BeginDate = iRoundStatistics.BeginDate;
				result.Duration = iRoundStatistics.Duration;
				result.EndDate = iRoundStatistics.EndDate;
				result.GrammaticErrorsCount = iRoundStatistics.GrammaticErrorsCount;
				result.TasksCount = iRoundStatistics.TasksCount;
				result.WordErrorsCount = iRoundStatistics.WordErrorsCount;
				result.CurrentRate = iRoundStatistics.CurrentRate;
			}
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, innerException, exception, _localizedCallStack, localizedException); return result;
		}
	}
}
