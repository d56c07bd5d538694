/*
 * Tracks user interactions in static state shared by the whole process. Init sets the active-work
 * timeout and drops earlier data, and InteractionRegister then counts each interaction by type. It
 * also adds elapsed and capped active time since the previous interaction and keeps the newest
 * timestamps per type. TrackingDataGet returns a detached copy, and Clear drops the data. One
 * lock, created in the static constructor, guards every read and write of the shared fields, and
 * each method runs its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess,
 * passing any caught exception to the latter.
 */
using System;
using System.Collections.Generic;
using GalroRio;


namespace AIPortableService2
{
	public static class CActivityTrackingManager
	{
		#region Class constants

		/// <summary>
		/// Upper bound on timestamps kept per interaction type; InteractionRegister drops the
		/// oldest one once a list grows past it.
		/// </summary>
		private const int LAST_INTERACTIONS_COUNT = 100;

		#endregion

		#region Class variables

		/// <summary>
		/// Guards both fields below; every public method takes it before touching them.
		/// </summary>
		private static object mobjLockObject;

		/// <summary>
		/// Null until Init runs; while it is null InteractionRegister throws instead of recording.
		/// </summary>
		private static TimeSpan? mdtmActiveWorkTimeout;

		/// <summary>
		/// Null after Init or Clear and until the next registered interaction, which creates it.
		/// </summary>
		private static SActivityTrackingData mclsTimeTrackingData;

		#endregion

		#region Class functions

		static CActivityTrackingManager()
		{
			IExceptionHandle clsExceptionHandle = null;
			object[,] arrParameters = null;
			Type clsType = typeof(CActivityTrackingManager);
			string strMethodName = "CActivityTrackingManager()";
			Exception clsBodyException = null;
			CException clsOuterException = null;
			CException clsProcessException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Safou, clsExceptionHandle, clsType, strMethodName, ref clsProcessException);

				// Created in the static constructor so the lock exists before any other member of
				// the class can run.
				mobjLockObject = new object();

			}
			catch
				(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Safou, clsExceptionHandle, clsBodyException, clsProcessException, arrParameters, clsOuterException);
		}

		/// <summary>
		/// Setting the timeout also discards accumulated data, so calling Init again starts
		/// tracking over with the new timeout.
		/// </summary>
		public static void Init(System.TimeSpan iActiveWorkTimeout)
		{
			IExceptionHandle clsExceptionHandle = null;
			object[,] arrParameters = new object[,] { { "iActiveWorkTimeout", iActiveWorkTimeout } };
			Type clsType = typeof(CActivityTrackingManager);
			string strMethodName = "Init(System.TimeSpan)";
			Exception clsBodyException = null;
			CException clsOuterException = null;
			CException clsProcessException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsType, strMethodName, ref clsProcessException);

				lock (mobjLockObject)
				{
					mdtmActiveWorkTimeout = iActiveWorkTimeout;
					mclsTimeTrackingData  = null;
				}

			}
			catch
				(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsBodyException, clsProcessException, arrParameters, clsOuterException);
		}


		public static void Clear()
		{
			IExceptionHandle clsExceptionHandle = null;
			object[,] arrParameters = null;
			Type clsType = typeof(CActivityTrackingManager);
			string strMethodName = "Clear()";
			Exception clsBodyException = null;
			CException clsOuterException = null;
			CException clsProcessException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsType, strMethodName, ref clsProcessException);

				lock (mobjLockObject)
				{
					mclsTimeTrackingData = null;
				}

			}
			catch
				(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsBodyException, clsProcessException, arrParameters, clsOuterException);
		}


		/// <summary>
		/// With no data since Init or Clear, the result has empty dictionaries, a null
		/// LastInteractionDate and zero durations.
		/// </summary>
		public static SActivityTrackingData TrackingDataGet()
		{
			IExceptionHandle clsExceptionHandle = null;
			object[,] arrParameters = null;
			Type clsType = typeof(CActivityTrackingManager);
			string strMethodName = "TrackingDataGet()";

			SActivityTrackingData clsResult = null;

			Exception clsBodyException = null;
			CException clsOuterException = null;
			CException clsProcessException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsType, strMethodName, ref clsProcessException);

				lock (mobjLockObject)
				{
					clsResult = new SActivityTrackingData();

					if (mclsTimeTrackingData != null)
					{
						clsResult.LastInteractionDate   = mclsTimeTrackingData.LastInteractionDate;
						clsResult.TotalActiveDuration   = mclsTimeTrackingData.TotalActiveDuration;
						clsResult.TotalDuration         = mclsTimeTrackingData.TotalDuration;
						// Copied rather than shared, so counts incremented later by
						// InteractionRegister do not change the returned object.
						clsResult.InteractionCounts     = new Dictionary<InteractionTypesEnum, long>(mclsTimeTrackingData.InteractionCounts);
						// This copies the dictionary and each List<DateTime>, so the caller never
						// holds the lists that InteractionRegister goes on changing after the lock is
						// released.
						clsResult.LastInteractionDates  = new Dictionary<InteractionTypesEnum, List<DateTime>>();
						foreach (KeyValuePair<InteractionTypesEnum, List<DateTime>> kvpDates in mclsTimeTrackingData.LastInteractionDates)
						{
							clsResult.LastInteractionDates.Add(kvpDates.Key, new List<DateTime>(kvpDates.Value));
						}
					}
				}

			}
			catch
				(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsBodyException, clsProcessException, arrParameters, clsOuterException);

			return clsResult;
		}


		/// <summary>
		/// The method must run after Init, and each call raises one count, may add to the two
		/// durations and appends one timestamp.
		/// </summary>
		public static void InteractionRegister(InteractionTypesEnum iInteractionType)
		{
			IExceptionHandle clsExceptionHandle = null;
			object[,] arrParameters = new object[,] { { "iInteractionType", iInteractionType } };
			Type clsType = typeof(CActivityTrackingManager);
			string strMethodName = "InteractionRegister(AIPortableService2.InteractionTypesEnum)";
			Exception clsBodyException = null;
			CException clsOuterException = null;
			CException clsProcessException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsType, strMethodName, ref clsProcessException);

				lock (mobjLockObject)
				{
					// Thrown inside the try, so it reaches AfterBodyProcess like any other body
					// exception.
					if (!mdtmActiveWorkTimeout.HasValue)
					{
						CExceptionService.SystemExceptionThrow("Трекинг не проинициализирован.", new SExceptionParameter[0]);
					}

					if (mclsTimeTrackingData == null)
					{
						mclsTimeTrackingData = new SActivityTrackingData();
					}

					if (mclsTimeTrackingData.InteractionCounts.ContainsKey(iInteractionType))
					{
						mclsTimeTrackingData.InteractionCounts[iInteractionType]++;
					}
					else 
					{
						mclsTimeTrackingData.InteractionCounts.Add(iInteractionType, 1);
					}

					// UTC keeps the subtraction below free of local time-zone and daylight-saving
					// shifts.
					DateTime dtmDateTimeNow = DateTime.UtcNow;

					// Without a previous timestamp nothing is added; the first interaction only
					// sets both durations to zero and stores its time.
					if (mclsTimeTrackingData.LastInteractionDate.HasValue)
					{
						TimeSpan tsDuration = dtmDateTimeNow.Subtract(mclsTimeTrackingData.LastInteractionDate.Value);

						// время могло идти назад
						if (tsDuration > TimeSpan.Zero)
						{
							mclsTimeTrackingData.TotalDuration = mclsTimeTrackingData.TotalDuration.Add(tsDuration);

							// With a 5-minute timeout, a 3-minute gap adds 3 minutes to both
							// totals, while a 20-minute gap adds 20 to TotalDuration but only 5 to
							// TotalActiveDuration.
							if (tsDuration <= mdtmActiveWorkTimeout.Value)
							{
								mclsTimeTrackingData.TotalActiveDuration = mclsTimeTrackingData.TotalActiveDuration.Add(tsDuration);
							}
							else
							{
								mclsTimeTrackingData.TotalActiveDuration = mclsTimeTrackingData.TotalActiveDuration.Add(mdtmActiveWorkTimeout.Value);
							}
						}
					}
					else
					{
						mclsTimeTrackingData.TotalActiveDuration = TimeSpan.Zero;
						mclsTimeTrackingData.TotalDuration       = TimeSpan.Zero;
					}

					mclsTimeTrackingData.LastInteractionDate = dtmDateTimeNow;

					List<DateTime> ilstInteractionDates;

					if (!mclsTimeTrackingData.LastInteractionDates.TryGetValue(iInteractionType, out ilstInteractionDates))
					{
						ilstInteractionDates = new List<DateTime>();
						mclsTimeTrackingData.LastInteractionDates.Add(iInteractionType, ilstInteractionDates);
					}

					ilstInteractionDates.Add(dtmDateTimeNow);

					// Entries are added one at a time, so a list exceeds the limit by at most one
					// and a single RemoveAt(0) keeps the 100 newest in registration order.
					if (ilstInteractionDates.Count > LAST_INTERACTIONS_COUNT)
					{
						ilstInteractionDates.RemoveAt(0);
					}
				}

			}
			catch
				(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standard, clsExceptionHandle, clsBodyException, clsProcessException, arrParameters, clsOuterException);
		}
		#endregion
	}
}
