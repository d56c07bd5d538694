/*
 * Abstract base for skin managers: a subclass takes its settings through SettingsApply and then
 * hands out the skin through GraphSkinGet. This class holds the error event and hands
 * construction, disposal and finalization to the exception service.
 */
using System;
using AIPortableService2;
using GalroRio;

namespace XAGraph1
{
	///<summary>
	///Менеджер видов.
	///</summary>
	public abstract class AGraphSkinManager: IExceptionHandle, IDisposable
	{
		/* Methods */
		public abstract void SettingsApply(Object iSettings);

		public abstract AGraphSkin GraphSkinGet();

		/* Events */
		public event OnErrorOccurredDelegate OnErrorOccurred;

		/// <summary>
		/// Raises OnErrorOccurred with this manager as the sender; UCGraph adds its handler to this
		/// event right after it creates the manager.
		/// </summary>
		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			OnErrorOccurred(this, iException);
		}

		/// <summary>
		/// Returns the current delegate, which is null while no handler is subscribed.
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

		/* Fields */
		/// <summary>
		/// Обработчик инициализирован.
		/// </summary>
		private Boolean mblnIsInitialized;

		/* Properties */
		public Boolean IsInitialized
		{
			get
			{
				return mblnIsInitialized;
			} //~get
			
			set
			{
				mblnIsInitialized = value;
			} //~set
		}

		public void Dispose()
		{
			// Disposal reaches the exception service only while IsInitialized is true, and that
			// flag changes only through the public property.
			if (mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this, null);
			}
		}

		~AGraphSkinManager()
		{
			// The finalizer passes this object to the exception service in every case, whatever
			// the IsInitialized flag holds.
			CExceptionService.DestructorProcess(this);
		}

		/* Constructors */
		public AGraphSkinManager()
		{
			// There are no parameters, so the parameter table stays null; the body only runs the
			// before and after hooks with the constructor kind.
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				null;
			Type _objType = typeof(AGraphSkinManager);
			String _strMethodName = @"AGraphSkinManager()";
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.CONSTRUCTOR,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);

			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.CONSTRUCTOR,
				_clsExceptionHandle,
				_objException, _clsExceptionStack,
				_arrMethodParameters, _clsException);
		} //~ AGraphSkinManager
	} //~class AGraphSkinManager
} //~namespace XAGraph1
