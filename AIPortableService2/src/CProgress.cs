/*
 * Holds progress state for a piece of background work and pushes updates to callbacks registered
 * through Subscribe. A worker calls ProgressUpdate, which stores the new values in mclsData and
 * schedules ProgressUpdateInvoke through CTask, so the caller gets a Task back instead of waiting
 * for the callbacks. Subscribers receive the CProgress itself and can read state back with
 * DataGet. An id and a Cancel flag are kept only for callers to read and write. Every member runs
 * its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess, catching any
 * exception and handing it to AfterBodyProcess instead of letting it leave the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalroRio;

namespace AIPortableService2 {
	// Simple class to allow communication with a "background task" about its progress
	public class CProgress : IExceptionHandleMethod {
		/// <summary>
		/// Registered callbacks, each wrapped in a CWeakDelegate; the list object is also the lock
		/// taken by Subscribe, Unsubscribe and ProgressUpdateInvoke for every read or change of it.
		/// </summary>
		private List<CWeakDelegate> mlstSubscribers;
		/// <summary>
		/// Current progress; ProgressUpdate(SProgress) replaces this reference outright, so code
		/// that runs later, such as the scheduled ProgressUpdateInvoke, reads whatever object the
		/// field holds at that moment.
		/// </summary>
		private SProgress mclsData;
		private object mclsID;        // "Any" object format
		/// <summary>
		/// Null until Cancel is set; nothing in this class reads it apart from the getter, so
		/// acting on it is left to the code that holds this object.
		/// </summary>
		private bool? mblnCancel;

		public bool? Cancel {
			get {
				IExceptionHandleMethod lclsInstance = this;
				Object[,] lmddimParameters = null;

				bool? lblnResult = default(bool?);
				Exception lclsThrownException = null;
				CException lclsHandledException = null;
				CException lclsCompositeException = null;

				try {
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "get_Cancel()", ref lclsCompositeException);
					lblnResult = mblnCancel;
				}
				catch (Exception lclsThrown) {
					lclsThrownException = lclsThrown;
				}

				// Runs whether or not the body threw; lclsThrownException is null on success, and
				// lmddimParameters carries name/value pairs of the arguments, which is none for a
				// getter.
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

				return lblnResult;
			}
			set {
				IExceptionHandleMethod lclsInstance = this;
				Object[,] lmddimParameters = new Object[1, 2] { { "value", value } };
				Exception lclsThrownException = null;
				CException lclsHandledException = null;
				CException lclsCompositeException = null;

				try {
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "set_Cancel(System.Nullable<System.Boolean>)", ref lclsCompositeException);
					mblnCancel = value;
				}
				catch (Exception lclsThrown) {
					lclsThrownException = lclsThrown;
				}

				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
			}
		}

		/// <summary>
		/// Returns the stored id cast to T. For value types the cast is an unboxing, so the type
		/// must match exactly: after IDSet(5), IDGet&lt;int&gt;() yields 5 but IDGet&lt;long&gt;()
		/// throws InvalidCastException, which is caught and leaves the default 0. With no id set
		/// and a non-nullable value type T, unboxing null throws as well.
		/// </summary>
		public T IDGet<T>() {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = null;

			T lobjResult = default(T);
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "IDGet()", ref lclsCompositeException);
				lobjResult = (T)mclsID;
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

			return lobjResult;
		}

		/// <summary>
		/// Stores any object, including null, as the id; no type is recorded, so callers of
		/// IDGet&lt;T&gt; must know which type was stored.
		/// </summary>
		public void IDSet(object iID) {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = new Object[1, 2] { { "iID", iID } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "IDSet(System.Object)", ref lclsCompositeException);
				mclsID = iID;
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		public CProgress() {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = null;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassConstructor, lclsInstance, typeof(CProgress), "CProgress()", ref lclsCompositeException);

				// Both fields start non-null here, which the Finished check in Subscribe and the
				// locks in the other members depend on.
				mlstSubscribers = new List<CWeakDelegate>();
				mclsData = new SProgress();
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassConstructor, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		// "Subscribe()" and "Unsubscribe()" add a callback to and remove it from the subscriber list (subscribing to or unsubscribing from ongoing "progress announcements" of this class)
		public void Subscribe(Action<CProgress> iCallback) {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = new Object[1, 2] { { "iCallback", iCallback } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "Subscribe(System.Action<AIPortableService2.CProgress>)", ref lclsCompositeException);

				// if already finished, no need to subscribe to the progress object
				if (!mclsData.Finished) {
					lock (mlstSubscribers) {
						// Each call adds a new entry even if the same callback is already present,
						// so a callback subscribed twice is invoked twice per update.
						CWeakDelegate lclsSubscriberDelegate = new CWeakDelegate(iCallback);

						mlstSubscribers.Add(lclsSubscriberDelegate);
					}
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Removes the first entry equal to a freshly built CWeakDelegate for iCallback, so
		/// matching relies on the equality of CWeakDelegate; returns false when nothing matched. A
		/// callback subscribed twice needs two calls.
		/// </summary>
		public bool Unsubscribe(Action<CProgress> iCallback) {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = new Object[1, 2] { { "iCallback", iCallback } };

			bool lblnResult = false;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "Unsubscribe(System.Action<AIPortableService2.CProgress>)", ref lclsCompositeException);

				lock (mlstSubscribers) {
					CWeakDelegate lclsSubscriberDelegate = new CWeakDelegate(iCallback);

					lblnResult = mlstSubscribers.Remove(lclsSubscriberDelegate);
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

			return lblnResult;
		}

		/// <summary>
		/// Hands out mclsData.Clone() rather than the field itself; if that call throws, the result
		/// stays null once AfterBodyProcess returns.
		/// </summary>
		public SProgress DataGet() {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = null;

			SProgress lclsResult = null;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "DataGet()", ref lclsCompositeException);
				lclsResult = mclsData.Clone();
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

			return lclsResult;
		}

		// Call this method from a background task to announce the current progress (in a fire and forget fashion)
		public Task ProgressUpdate(long? iTotal, long iValue) {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = new Object[2, 2] { { "iTotal", iTotal }, { "iValue", iValue } };

			Task lobjResult = null;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "ProgressUpdate(System.Nullable<System.Int64>, System.Int64)", ref lclsCompositeException);

				lock (mclsData) {
					mclsData.Total = iTotal;
					mclsData.Value = iValue;
				}

				// The delegate reads mclsData when the task runs, not now, so if two updates come
				// in quickly both scheduled runs may see the later values.
				lobjResult = CTask.NewTaskSchedule(delegate() {
					ProgressUpdateInvoke(mlstSubscribers, mclsData);
				});
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

			return lobjResult;
		}

		// Call this method from a background task to announce the current progress
		public Task ProgressUpdate(SProgress iData) {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = new Object[1, 2] { { "iData", iData } };

			Task lobjResult = null;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, typeof(CProgress), "ProgressUpdate(AIPortableService2.SProgress)", ref lclsCompositeException);

				lock (mclsData) {
					mclsData = iData;
				}

				lobjResult = CTask.NewTaskSchedule(delegate() {
					ProgressUpdateInvoke(mlstSubscribers, mclsData);
				});
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

			return lobjResult;
		}

		// Update each subscriber (in a fire and forget fashion)
		private void ProgressUpdateInvoke(List<CWeakDelegate> iSubscribers, SProgress iData) {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = new Object[2, 2] { { "iSubscribers", iSubscribers }, { "iData", iData } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassEventInvokeMethod, lclsInstance, typeof(CProgress), "ProgressUpdateInvoke(System.Collections.Generic.List<AIPortableService2.CWeakDelegate>, AIPortableService2.SProgress)", ref lclsCompositeException);

				// Clone the list of subscribers to avoid invalid access and program crashes during "after exception handling" processing
				List<CWeakDelegate> lclsClone = null;

				lock (iSubscribers) {
					lclsClone = new List<CWeakDelegate>(iSubscribers);
				}

				// Replaces whatever BeforeBodyProcess put in lclsCompositeException, so the
				// composite passed on at the end is the one this loop fills.
				lclsCompositeException = CExceptionService.CompositeExceptionOpen();

				try {
					foreach (CWeakDelegate lclsStruct in lclsClone) {
						try {
							Delegate lclsSubscriberDelegate = lclsStruct.Delegate;
							// CWeakDelegate can yield no delegate; such entries are skipped rather
							// than invoked, and they stay in the list.
							if (lclsSubscriberDelegate == null) {
								continue;
							}

							bool lclsContains;

							lock (iSubscribers) {
								// Checked again under the lock because a subscriber may have been
								// removed after the snapshot, for instance by an earlier callback
								// in this same loop calling Unsubscribe; removed entries are not
								// called.
								lclsContains = iSubscribers.Contains(lclsStruct);
							}

							if (!lclsContains) {
								continue;
							}

							var lclsCloneOfData = iData.Clone();

							// Subscriber is allowed to call "Unsubscribe()" in its delegate "iCallback"
							CExceptionService.CodeInCompositeErrorExecute(delegate {
								// DynamicInvoke passes this as the single argument, matching the
								// Action<CProgress> accepted by Subscribe.
								lclsSubscriberDelegate.DynamicInvoke(this);
							});
						}
						catch (Exception lclsThrown) {
							// Catch and handle the exception to allow the rest of the subscibers to receive the notification
							CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsThrown);
						}
					}
				}
				catch (Exception lclsThrown) {
					// Reached when the loop fails outside the per-subscriber try, such as while
					// enumerating the snapshot; that failure is wrapped before it joins the
					// composite.
					CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(lclsThrown));
				}

				// Called after the loop so the composite is closed only once every subscriber has
				// been tried.
				CExceptionService.CompositeExceptionClose(ref lclsCompositeException);
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassEventInvokeMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Throws iException only so that the catch captures it as lclsThrownException, sending it
		/// through AfterBodyProcess the same way as any failure raised inside a member body.
		/// </summary>
		void IExceptionHandleMethod.ExceptionHandle(CException iException) {
			IExceptionHandleMethod lclsInstance = this;
			Object[,] lmddimParameters = new Object[1, 2] { { "iException", iException } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceInterfaceMethod, lclsInstance, typeof(CProgress), "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)", ref lclsCompositeException);
				throw iException;
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceInterfaceMethod, lclsInstance, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}
	}
}
