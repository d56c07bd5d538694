/*
 * Android broadcast receiver that turns each broadcast it receives into a parameterless
 * OnConnectionStatusChanged event, without reading the intent. Each constructor and handler runs
 * its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess, and errors can be
 * delivered to OnErrorOccurred subscribers through IExceptionHandle. Disposal only happens once
 * IsInitialized is set. Equality compares a private per-instance object, so each receiver equals
 * only itself.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Net;

using GalroRio;

namespace AIAndroidGeneralService1
  {
  // Приемник широковещательных сообщений об изменении состояния подключения
  internal class CNetworkStatusBroadcastReceiver : BroadcastReceiver, IExceptionHandle, IDisposable, IExceptionParametersProvider
    {
    #region Поля и свойства

    /// <summary>
    /// Starts false; while it is false, both Dispose overloads skip all cleanup.
    /// </summary>
    private bool mblnIsInitialized;
    // Признак инициализации приемника (освобождение выполняется только для инициализированного приемника)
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

    #region События, которые могут возникнуть

    // Делегат обработки OnConnectionStatusChanged
    public delegate void OnConnectionStatusChangedDelegate ();

    // Событие OnConnectionStatusChanged. Сообщает об изменении состояния подключения
    public event OnConnectionStatusChangedDelegate OnConnectionStatusChanged;

    // Событие OnErrorOccurred. Cообщает о перехваченном исключении
    public event OnErrorOccurredDelegate OnErrorOccurred;

    // Вызов всех подписчиков события OnErrorOccurred
    void IExceptionHandle.OnErrorOccuredInvoke (CException iException)
      {
      // The event is invoked without a null check, so at least one handler must be subscribed
      // before errors are reported through this method.
      OnErrorOccurred (this, iException);
      }

    // Получить обработчик события OnErrorOccurred
    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet ()
      {
      // Returns the current delegate, which is null when nothing has subscribed.
      return OnErrorOccurred;
      }

    // Подключить указанную функцию, как подписчика на событие OnErrorOccurred
    void IExceptionHandle.OnErrorOccurredSubscribe (OnErrorOccurredDelegate iOnErrorOccurredHandler)
      {
      OnErrorOccurred += iOnErrorOccurredHandler;
      }

    // Отключить указанную функцию от событий OnErrorOccurred
    void IExceptionHandle.OnErrorOccurredUnSubscribe (OnErrorOccurredDelegate iOnErrorOccurredHandler)
      {
      OnErrorOccurred -= iOnErrorOccurredHandler;
      }

    #endregion

    #region Освобождение, виртуальная часть

    // Освободить
    public new void Dispose ()
      {
      // Declared with new, so it replaces Dispose only when called through this type; a call
      // through a base-typed reference reaches the base method instead.
      if (mblnIsInitialized)
        {
        // BaseDispose is passed so that the base cleanup runs inside DisposeProcess.
        CExceptionService.DisposeProcess (this, BaseDispose);
        }
      }

    // Освободить - базовый класс
    private void BaseDispose ()
      {
      base.Dispose ();
      }

    // Деструктор
    ~CNetworkStatusBroadcastReceiver ()
      {
      // The finalizer does no cleanup of its own and only hands the object to DestructorProcess.
      CExceptionService.DestructorProcess (this);
      }

    // Освободить, если это управляемый объект или освободить все ресурсы переопределенного объекта
    protected override void Dispose (bool iDisposing)
      {
      if (mblnIsInitialized)
        {
        // The base overload is wrapped in a lambda so it runs under DisposeProcess with the
        // original disposing flag.
        CExceptionService.DisposeProcess (this, () => base.Dispose (iDisposing));
        }
      }

    #endregion

    #region Конструкторы

    // Конструктор
    public CNetworkStatusBroadcastReceiver () : base ()
      {
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        // The constructor does nothing beyond the diagnostics calls, which receive no parameters.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Constructor, this, typeof (CNetworkStatusBroadcastReceiver), "CNetworkStatusBroadcastReceiver()", ref lMethodException);
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.Constructor, this, lException, lMethodException, null, null);
      }

    // Конструктор
    public CNetworkStatusBroadcastReceiver (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
      {
      // This JNI-handle constructor is the one the Xamarin runtime uses to wrap an existing Java
      // instance; both arguments are recorded for diagnostics.
      var lParameters = new object[,] { { "javaReference", javaReference }, { "transfer", transfer } };
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Constructor, this, typeof (CNetworkStatusBroadcastReceiver), "CNetworkStatusBroadcastReceiver(System.IntPtr, Android.Runtime.JniHandleOwnership)", ref lMethodException);
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.Constructor, this, lException, lMethodException, lParameters, null);
      }

    #endregion

    #region Перекрытие событий

    // Событие принятия передачи
    public override void OnReceive (Context iContext, Intent iIntent)
      {
      var lParameters = new object[,] { { "iContext", iContext }, { "iIntent", iIntent } };
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CNetworkStatusBroadcastReceiver), "OnReceive(Android.Content.Context, Android.Content.Intent)", ref lMethodException);
        // The intent is not examined, so any broadcast this receiver is registered for raises the
        // event.
        OnConnectionStatusChangedInvoke ();
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lException, lMethodException, lParameters, null);
      }

    // Вызов всех подписчиков события изменения состояния подключения
    private void OnConnectionStatusChangedInvoke ()
      {
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PrivateMethod, this, typeof (CNetworkStatusBroadcastReceiver), "OnConnectionStatusChangedInvoke()", ref lMethodException);
        // With no subscribers this does nothing; an exception from a handler lands in the catch
        // below.
        OnConnectionStatusChanged?.Invoke ();
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PrivateMethod, this, lException, lMethodException, null, null);
      }

    #endregion

    #region Перекрытие функции тестирования на равенство

    /// <summary>
    /// A fresh object for each receiver; the hash code and every equality check use it, so two
    /// receivers are equal only when they are the same instance.
    /// </summary>
    private object mclsObject = new object ();

    // Вычислить хэш
    public override int GetHashCode ()
      {
      // Matches Equals: only the same receiver shares this object, and so its hash.
      return mclsObject.GetHashCode ();
      }

    // Проверить на равенство
    public override bool Equals (Java.Lang.Object iObject)
      {
      if (ReferenceEquals (iObject, null))
        {
        return false;
        }
      var lObject = iObject as CNetworkStatusBroadcastReceiver;
      if (ReferenceEquals (lObject, null))
        {
        return false;
        }
      return mclsObject.Equals (lObject.mclsObject);
      }

    // Проверить на равенство
    public override bool Equals (object iObject)
      {
      if (iObject == null)
        {
        return false;
        }
      var lObject = iObject as CNetworkStatusBroadcastReceiver;
      if (ReferenceEquals (lObject, null))
        {
        return false;
        }
      return mclsObject.Equals (lObject.mclsObject);
      }

    // Проверить на равенство
    public bool Equals (CNetworkStatusBroadcastReceiver iObject)
      {
      if (ReferenceEquals (iObject, null))
        {
        return false;
        }
      return mclsObject.Equals (iObject.mclsObject);
      }

    // Оператор сравнения
    public static bool operator == (CNetworkStatusBroadcastReceiver iObject1, CNetworkStatusBroadcastReceiver iObject2)
      {
      if (ReferenceEquals (iObject1, iObject2))
        {
        return true;
        }
      if (ReferenceEquals (iObject1, null) || ReferenceEquals (iObject2, null))
        {
        return false;
        }
      // Compares the two objects by reference, giving the same answer as the Equals overloads.
      return iObject1.mclsObject == iObject2.mclsObject;
      }

    // Оператор сравнения
    public static bool operator != (CNetworkStatusBroadcastReceiver iObject1, CNetworkStatusBroadcastReceiver iObject2)
      {
      return !(iObject1 == iObject2);
      }

    // Вывести строковое представление объекта
    public override string ToString ()
      {
      // A fixed string that carries no per-instance state.
      return "AIAndroidGeneralService1.CNetworkStatusBroadcastReceiver";
      }

    #endregion

    #region Сведенья для системы диагностики

    // Список контролируемых параметров объекта (требуется для механизма обработки ошибок)
    List<SExceptionParameter> IExceptionParametersProvider.ParametersGet ()
      {
      // An empty list, so the receiver reports no state of its own to the diagnostics.
      return new List<SExceptionParameter> ();
      }

    #endregion
    }
  }
