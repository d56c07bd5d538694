/*
 * Android renderer that passes the touch and generic-motion events of its Xamarin.Forms element to
 * a gesture detector and listener, and ties its own teardown to the element's lifecycle.
 * OnElementChanged attaches to an element that implements IRendererClient and
 * IPointerEventsConsumer and subscribes to the native events; a null NewElement detaches it. Event
 * handling and disposal coordinate through three flags guarded by mobjLockObject, so that disposal
 * requested during an event is deferred until PointerEventHandle finishes. Most methods wrap their
 * bodies in CExceptionService Before/AfterBodyProcess calls with their name and parameters.
 * Equality and hashing use a private per-instance object.
 */
using System;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Content;
using Android.Views;
using Android.Runtime;

using SolneDex;
using GalroRio;


namespace AIAndroidGeneralService1
{
	public class CPointerHandler : VisualElementRenderer<VisualElement>, IChildObjectsDisposeMethod, IExceptionHandle, IDisposable
	{
		#region Параметры и свойства

		/// <summary>
		/// Gates both event handlers and every Dispose path. It is set only through this property,
		/// so events are ignored and base disposal is skipped until a caller sets it to true.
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


		private bool mblnIsInitialized;

		/// <summary>
		/// Created per attached element in OnElementChanged and released by InternalDispose. A
		/// non-null value means the renderer is already attached.
		/// </summary>
		private CGestureListener mclsListener;
		private CGestureDetector mclsDetector;
		private IRendererClient mclsClient;
		private Xamarin.Forms.View mclsEventConsumer;

		/// <summary>
		/// Set when disposal is requested while an event is being processed. PointerEventHandle
		/// consumes it after the event finishes.
		/// </summary>
		private bool mblnNeedDispose;
		private bool mblnEventProcess;
		/// <summary>
		/// Once true it is never cleared. Afterwards the handlers never mark an event as in
		/// progress, so no event reaches the detector after disposal.
		/// </summary>
		private bool mblnDisposeProcess;
		/// <summary>
		/// Kept only to construct the gesture detector when an element attaches.
		/// </summary>
		private Context mclsContext;


		#endregion

		#region События и обработчики

		public event OnErrorOccurredDelegate OnErrorOccurred;

		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			OnErrorOccurred(this, iException);
		}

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

		#region Методы

		/// <summary>
		/// Base disposal runs through CExceptionService.DisposeProcess, and only for an initialized
		/// handler. An uninitialized instance skips base.Dispose entirely.
		/// </summary>
		public void Dispose()
		{
			if (mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this, BaseDispose);
			}
		}

		private void BaseDispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// The base gets Dispose(false) because this runs on the finalizer thread.
		/// DestructorProcess runs whether or not the handler was initialized.
		/// </summary>
		~CPointerHandler()
		{
			if (mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this,

					delegate ()
					{
						base.Dispose(false);
					}

				);
			}

			CExceptionService.DestructorProcess(this);
		}

		protected override void Dispose(bool iDisposing)
		{
			if (mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this,

					delegate ()
					{
						base.Dispose(iDisposing);
					}

				);
			}
		}

		/// <summary>
		/// mclsObject gives each handler its own identity for Equals and GetHashCode.
		/// mobjLockObject guards the three event and dispose flags.
		/// </summary>
		private Object mclsObject = new Object();
		private Object mobjLockObject = new Object();

		#endregion

		public CPointerHandler(Context iContext)
			: base(iContext)
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = new object[,] { {"iContext", iContext} };
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "CPointerHandler(Android.Content.Context)";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsHandle, clsType, strMethodName, ref clsCompositeException);

				mclsContext = iContext;
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		/// <summary>
		/// Chains to the context constructor first, so the context is stored there. The JNI
		/// reference and ownership values are only recorded as parameters for error reporting; they
		/// are not passed to the base.
		/// </summary>
		public CPointerHandler(IntPtr iJavaReference, JniHandleOwnership iTransfer, Context iContext)
				: this(iContext)
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = new object[,] { {"iJavaReference", iJavaReference},
														{"iTransfer", iTransfer},
														{"iContext", iContext} };
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "CPointerHandler(System.IntPtr, Android.Runtime.JniHandleOwnership, Android.Content.Context)";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsHandle, clsType, strMethodName, ref clsCompositeException);
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		protected override void OnElementChanged(ElementChangedEventArgs<VisualElement> iArgs)
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = new object[,] { {"iArgs", iArgs} };
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.VisualElement>)";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsType, strMethodName, ref clsCompositeException);

				base.OnElementChanged(iArgs);

				// Если рендерер отключается от объекта...
				if (iArgs.NewElement == null)
				{
					// Отключаем обработчики событий от рендерера.
					GenericMotion -= CPointerHandler_GenericMotion;
					Touch -= CPointerHandler_Touch;
					InternalDisposeInitiate();
				}
				else
				{
					// Ждём подключения к объекту...
					if (iArgs.NewElement is IRendererClient)
					{
						mclsClient = (IRendererClient)iArgs.NewElement;
						mclsClient.RendererAttached(this);
					}
					else
					{
						CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.", "iArgs.NewElement", iArgs.NewElement);
					}

					// Ждём подключения к объекту...
					if (iArgs.NewElement is IPointerEventsConsumer)
					{
						// The cast requires the consumer to also be a Xamarin.Forms View; any
						// other type throws InvalidCastException here.
						mclsEventConsumer = (Xamarin.Forms.View)iArgs.NewElement;

						// Подключаем обработчики событий к renderer
						GenericMotion += CPointerHandler_GenericMotion;
						Touch += CPointerHandler_Touch;

						if (mclsListener != null)
						{
							CExceptionService.SystemExceptionThrow("Рендерер уже подключен к какому-то объекту.", "mclsListener", mclsListener);
						}

						mclsListener = new CGestureListener(mclsEventConsumer, this);
						mclsListener.OnErrorOccurred += Handler_OnErrorOccurred;

						mclsDetector = new CGestureDetector(mclsContext, mclsListener);
						// Long-press detection is turned off, so the listener never receives
						// long-press callbacks from the detector.
						mclsDetector.IsLongpressEnabled = false;
					}
					else
					{
						CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IPointerEventsConsumer.", "iArgs.NewElement", iArgs.NewElement);
					}
				}
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		protected override void OnElementPropertyChanged(object iSender, System.ComponentModel.PropertyChangedEventArgs iArgs)
		{
			base.OnElementPropertyChanged(iSender, iArgs);

			// Изменилось состояние свойства IsEnabled ...
			if (iArgs.PropertyName == "IsEnabled" && Element != null && Enabled != Element.IsEnabled)
			{
				// Просто в точности повторяем состояние свойства Enabled.
				Enabled = Element.IsEnabled;
			}
		}

		#region Работа с сенсорами

		private void CPointerHandler_Touch(object iSender, TouchEventArgs iArgs)
		{
			// Touch and GenericMotion share this gate logic and both end in PointerEventHandle, so
			// the two event kinds follow identical dispose-deferral rules.
			if (mblnIsInitialized)
			{
				// Контроль сигнала "Вызвана процедура инициации освобождения ресурсов".
				if (mobjLockObject != null)
				{
					lock (mobjLockObject)
					{
						if (!mblnDisposeProcess)
						{
							// Marks an event as in progress unless disposal has already begun; the
							// flag is cleared when PointerEventHandle finishes.
							mblnEventProcess = true;
						}
					}
				}

				// Проверяем сигнал "Вызвана процедура инициации освобождения ресурсов"
				// ещё раз...
				if (mblnEventProcess)
				{
					// Reads the flag outside the lock, so this is not a strict gate.
					InternalPointerHandlerTouch(iSender, iArgs);
				}
			}
		}

		/// <summary>
		/// Adds the EventHandler wrapper for error reporting around PointerEventHandle, which has
		/// its own Method-level wrapper.
		/// </summary>
		private void InternalPointerHandlerTouch(object iSender, TouchEventArgs iArgs)
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = new object[,] { {"iSender", iSender},
														{"iArgs", iArgs} };
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "InternalPointerHandlerTouch(System.Object, Android.Views.View.TouchEventArgs)";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsType, strMethodName, ref clsCompositeException);

				PointerEventHandle(iArgs.Event);
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		private void CPointerHandler_GenericMotion(object iSender, GenericMotionEventArgs iArgs)
		{
			if (mblnIsInitialized)
			{
				// Контроль сигнала "Вызвана процедура инициации освобождения ресурсов".
				if (mobjLockObject != null)
				{
					lock (mobjLockObject)
					{
						if (!mblnDisposeProcess)
						{
							mblnEventProcess = true;
						}
					}
				}

				// Проверяем сигнал "Вызвана процедура инициации освобождения ресурсов"
				// ещё раз...
				if (mblnEventProcess)
				{
					InternalPointerHandlerGenericMotion(iSender, iArgs);
				}
			}
		}

		private void InternalPointerHandlerGenericMotion(object iSender, GenericMotionEventArgs iArgs)
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = new object[,] { {"iSender", iSender},
														{"iArgs", iArgs} };
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "InternalPointerHandlerGenericMotion(System.Object, Android.Views.View.GenericMotionEventArgs)";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsType, strMethodName, ref clsCompositeException);

				PointerEventHandle(iArgs.Event);
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		/// <summary>
		/// The detector sees the event first, and the listener is then told about Up or Cancel
		/// directly. The finally block always clears the in-progress flag and completes any
		/// disposal that was deferred while this event ran.
		/// </summary>
		private void PointerEventHandle(MotionEvent iEvent)
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = new object[,] { {"iEvent", iEvent} };
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "PointerEventHandle(Android.Views.MotionEvent)";
			Exception clsFinalizerException = null;
			CException clsMethodException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsType, strMethodName, ref clsCompositeException);

				CExceptionService.CodeInCompositeErrorExecute(

					delegate ()
					{
						mclsDetector.OnTouchEvent(iEvent);
					});


				// Некоторые устройства сообщают события только об ACTION_DOWN - ACTION_MOVE.
				// Необходимо самостоятельно контролировать события об ACTION_UP - ACTION_CANCELED для вызова
				// событий Released и TapGestureRecognizer.
				//
				if (iEvent.Action == MotionEventActions.Up || iEvent.Action == MotionEventActions.Cancel)
				{
					// Called for each Up or Cancel, whatever the detector itself reported.
					mclsListener.OnTouchUp(iEvent);
				}
			}
			catch (Exception clsException)
			{
				clsMethodException = CExceptionService.MethodExceptionCreate(clsHandle, clsException);
			}
			finally
			{
				try
				{
					clsCompositeException = CExceptionService.CompositeExceptionOpen();
					try
					{
						bool blnDispose = false;
						if (mobjLockObject != null)
						{
							// Trace: Touch sets EventProcess to true, and the element detaches
							// mid-event, so InternalDisposeInitiate only sets NeedDispose. This
							// block then clears EventProcess, sees NeedDispose, switches to
							// DisposeProcess, and disposes below, outside the lock.
							lock (mobjLockObject)
							{
								mblnEventProcess = false;
								if (mblnNeedDispose)
								{
									mblnNeedDispose = false;
									mblnDisposeProcess = true;
									blnDispose = true;
								}
							}
						}

						if (blnDispose)
						{
							// Runs outside the lock so that dispose callbacks into the client do
							// not hold mobjLockObject.
							InternalDispose();
						}
					}
					catch (Exception clsInnerException)
					{
						CExceptionService.CompositeExceptionElementAdd(clsCompositeException, clsInnerException);
					}
				}
				catch (Exception clsOuterException)
				{
					clsFinalizerException = clsOuterException;
				}

				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsMethodException, clsCompositeException, clsFinalizerException, objParameters);
			}
		}

		#endregion

		#region Сравнение объектов

		/// <summary>
		/// Each instance owns its own mclsObject, so hashing and equality amount to reference
		/// identity, which keeps the two consistent.
		/// </summary>
		public override int GetHashCode()
		{
			return mclsObject.GetHashCode();
        }

		public override bool Equals(Java.Lang.Object iObject)
		{
			if (iObject == null)
			{
				return false;
			}

			CPointerHandler clsObject = iObject as CPointerHandler;
			if (clsObject == null)
			{
				return false;
			}

			return mclsObject.Equals(clsObject.mclsObject);
		}

		public override bool Equals(System.Object iObject)
		{
			if (iObject == null)
			{
				return false;
			}

			CPointerHandler clsObject = iObject as CPointerHandler;
			if ((System.Object)clsObject == null)
			{
				return false;
			}

			return mclsObject.Equals(clsObject.mclsObject);
		}

		public bool Equals(CPointerHandler iObject)
		{
			if (iObject == null)
			{
				return false;
			}

			return mclsObject.Equals(iObject.mclsObject);
		}

		public static bool operator ==(CPointerHandler iObject1, CPointerHandler iObject2)
		{
			if ((object)iObject1 == (object)iObject2)
			{
				return true;
			}

			if ((object)iObject1 == null || (object)iObject2 == null)
			{
				return false;
			}

			// Compares the mclsObject references. Because each instance creates its own, this is
			// true only when both operands are the same handler.
			return (iObject1.mclsObject == iObject2.mclsObject);
		}

		public static bool operator !=(CPointerHandler iObject1, CPointerHandler iObject2)
		{
			return (!(iObject1 == iObject2));
		}

		/// <summary>
		/// Returns a fixed type name; no state is included.
		/// </summary>
		public override String ToString()
		{
			return "AIAndroidGeneralService1.CPointerHandler";
		}

		#endregion

		#region Обработчики событий и переопределяемых виртуальных методов

		/// <summary>
		/// Subscribed to the listener's OnErrorOccurred in OnElementChanged. It passes the
		/// listener's error on with this handler as the source.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = new object[,] { {"iSender", iSender},
														{"iException", iException} };
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsType, strMethodName, ref clsCompositeException);

				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		#endregion

		#region Dispose-методы, ссылающиеся на объекты приложения

		/// <summary>
		/// A second way into InternalDisposeInitiate, alongside element detachment. It follows the
		/// same deferral rule when an event is in progress.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = null;
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, clsHandle, clsType, strMethodName, ref clsCompositeException);

				InternalDisposeInitiate();
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		/// <summary>
		/// With no event in progress, disposal starts immediately. Otherwise only NeedDispose is
		/// set, and PointerEventHandle finishes the teardown. Errors are collected into a composite
		/// exception rather than stopping the method.
		/// </summary>
		private void InternalDisposeInitiate()
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = null;
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "InternalDisposeInitiate()";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsType, strMethodName, ref clsCompositeException);

				clsCompositeException = CExceptionService.CompositeExceptionOpen();
				try
				{
					try
					{
						// Контроль сигнала "Вызвана процедура инициации освобождения ресурсов".
						if (mobjLockObject != null)
						{
							lock (mobjLockObject)
							{
								if (mblnEventProcess)
								{
									mblnNeedDispose = true;
								}
								else
								{
									mblnDisposeProcess = true;
								}
							}
						}

						// Read outside the lock. It is true when disposal was marked just above or
						// on an earlier call.
						if (mblnDisposeProcess)
						{
							InternalDispose();
						}
					}
					catch (Exception clsInnerException)
					{
						CExceptionService.CompositeExceptionElementAdd(clsCompositeException, clsInnerException);
					}
				}
				catch (Exception clsHandleException)
				{
					CExceptionService.CompositeExceptionElementAdd(clsCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(clsHandleException));
				}

				CExceptionService.CompositeExceptionClose(ref clsCompositeException);
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		/// <summary>
		/// Releases the detector, then the listener, then detaches the client. An error while
		/// detaching is recorded, but the client and consumer references are still cleared
		/// afterwards.
		/// </summary>
		private void InternalDispose()
		{
			IExceptionHandle clsHandle = this;
			object[,] objParameters = null;
			Type clsType = typeof(CPointerHandler);
			string strMethodName = "InternalDispose()";
			Exception clsBodyException = null;
			CException clsResultException = null;
			CException clsCompositeException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsType, strMethodName, ref clsCompositeException);

				clsCompositeException = CExceptionService.CompositeExceptionOpen();
				try
				{
					CExceptionService.ObjectDispose(mclsDetector, true);
					mclsDetector = null;

					CExceptionService.ObjectDispose(mclsListener, true);
					mclsListener = null;

					try
					{
						// Освобождаем связанный с обработчиком объект и отцепляем его...
						if ((mclsClient != null) && (mclsClient.IsInitialized))
						{
							// Undoes the RendererAttached(this) registration from
							// OnElementChanged. It is skipped for a client that is already
							// uninitialized.
							mclsClient.RendererAttached(null);
						}
					}
					catch (Exception clsInnerException)
					{
						CExceptionService.CompositeExceptionElementAdd(clsCompositeException, clsInnerException);
					}

					mclsClient = null;
					mclsEventConsumer = null;
				}
				catch (Exception clsHandleException)
				{
					CExceptionService.CompositeExceptionElementAdd(clsCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(clsHandleException));
				}

				CExceptionService.CompositeExceptionClose(ref clsCompositeException);
			}
			catch (Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, clsHandle, clsBodyException, clsCompositeException, objParameters, clsResultException);
		}

		#endregion
	}
}
