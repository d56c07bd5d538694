using Android.Gms.Ads;
using Android.Runtime;
using System;
using System.Collections.Generic;
using GalroRio;

using Object = Java.Lang.Object;

namespace AIAndroidGeneralService1
{
/// <summary>
/// Bridges Google Mobile Ads callbacks to .NET events; each rewarded-video callback first registers
/// with CExceptionService, then raises its event only when it has subscribers, inside a composite
/// error scope so a throwing handler does not escape into the Java callback.
/// </summary>
public class CAndroidAdListener : AdListener, Android.Gms.Ads.Reward.IRewardedVideoAdListener, IExceptionHandle, IExceptionParametersProvider
{
/// <summary>
/// Identity token for equality and hashing; two listeners compare equal only when they share this
/// instance, which separate constructions never do.
/// </summary>
private object mclsObject = new object();
/// <summary>
/// Gates every Dispose path and the finalizer; while false, Dispose and the finalizer skip base
/// disposal entirely.
/// </summary>
public bool IsInitialized
{   get
    { return mblnIsInitialized; }
    set
    { mblnIsInitialized = value; }
}
/// <summary>
/// Hash comes from the private token so it stays consistent with the Equals overloads below.
/// </summary>
public override int GetHashCode()
{   ////Function GetHashCode()
    ////Параметры:
    ////Нет

    ////В данной функции описанно действие по переопределению стандартного метода GetHashCode()
    ////как у основной библиотеки, так и у данной библиотеки - библиотеки .NET - в которой этот класс описан.

    ////Возвращение хеш-кода внутреннего объекта.
    return mclsObject.GetHashCode() ;
}
/// <summary>
/// Java.Lang.Object overload, needed because the base type declares its own Equals; it applies the
/// same token rule as the System.Object overload.
/// </summary>
public override bool Equals(Object iObject)
{   ////Функция Equals(object)
    ////Параметры:
    ////iObject - Любой объект.

    ////В данной функции описанно действие по переопределению стандартного метода Equals
    ////как у основной библиотеки, так и у данной библиотеки - библиотеки .NET - в которой этот класс описан.

    ////Проверка на отсутствие сравниваемого объекта.
    if (iObject == null) return false ;

    ////Проверка на не равность типов сравниваемого объекта и объекта класса.
    CAndroidAdListener clsObject = iObject as CAndroidAdListener ;
    // Cast to object forces a reference null check instead of calling the overloaded == operator.
    if ((object)clsObject == null) return false ;

    ////Проверка равности внутренних объектов сравниваемых объектов.
    return mclsObject.Equals(clsObject.mclsObject) ;
}
/// <summary>
/// System.Object overload; a non-listener or null argument returns false.
/// </summary>
public override bool Equals(object iObject)
{   ////Функция Equals(object)
    ////Параметры:
    ////iObject - Любой объект.

    ////В данной функции описанно действие по переопределению стандартного метода Equals
    ////как у основной библиотеки, так и у данной библиотеки - библиотеки .NET - в которой этот класс описан.

    ////Проверка на отсутствие сравниваемого объекта.
    if (iObject == null) return false ;

    ////Проверка на не равность типов сравниваемого объекта и объекта класса.
    CAndroidAdListener clsObject = iObject as CAndroidAdListener ;
    // Reference null check via object cast avoids recursing into the overloaded == operator.
    if ((object)clsObject == null) return false ;

    ////Проверка равности внутренних объектов сравниваемых объектов.
    return mclsObject.Equals(clsObject.mclsObject) ;
}
/// <summary>
/// Typed overload; null returns false without touching the token.
/// </summary>
public bool Equals(CAndroidAdListener iObject)
{   ////Function Equals(CAndroidAdListener)
    ////Параметры:
    ////iObject - Объект класса CAndroidAdListener.

    ////В данной функции описанно действие по переопределению стандартного метода Equals
    ////как у основной библиотеки, так и у данной библиотеки - библиотеки .NET - в которой этот класс описан.

    ////Проверка на отсутствие сравниваемого объекта.
    if ((object)iObject == null) return false ;

    ////Проверка равности внутренних объектов сравниваемых объектов.
    return mclsObject.Equals(iObject.mclsObject) ;
}
/// <summary>
/// Same reference or both null gives true; exactly one null gives false; otherwise the tokens are
/// compared by reference.
/// </summary>
public static bool operator == (CAndroidAdListener iObject1, CAndroidAdListener iObject2)
{   ////Function Operators ==(iObject1, iObject2)
    ////Параметры:
    ////iObject1 - Объект класса CAndroidAdListener.
    ////iObject2 - Объект класса CAndroidAdListener.

    ////В данной функции описанно действие по переопределению стандартного метода Operator ==(iObject1, iObject2)
    ////как у основной библиотеки, так и у данной библиотеки - библиотеки .NET - в которой этот класс описан.

    ////Проверка на равность ссылок сравниваемых объектов.
    if ((object)iObject1 == (object)iObject2) return true ;

    ////Проверка на отсутствие сравниваемых объектов.
    if (((object)iObject1 == null) ||
        ((object)iObject2 == null)) return false ;

    ////Проверка равности внутренних объектов сравниваемых объектов.
    return (iObject1.mclsObject == iObject2.mclsObject) ;
}
/// <summary>
/// Defined as the negation of == so the two operators can never disagree.
/// </summary>
public static bool operator != (CAndroidAdListener iObject1, CAndroidAdListener iObject2)
{   ////Function Operators !=(iObject1, iObject2)
    ////Параметры:
    ////iObject1 - первый объект для сравнения, тип CAndroidAdListener.
    ////iObject2 - второй объект для сравнения, тип CAndroidAdListener.

    ////В данной функции описанно действие по переопределению стандартного метода Operator !=(iObject1, iObject2)
    ////как у основной библиотеки, так и у данной библиотеки - библиотеки .NET - в которой этот класс описан.

    return (!(iObject1 == iObject2)) ;
}
/// <summary>
/// Returns the fixed qualified type name rather than any Java-side representation.
/// </summary>
public override string ToString()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: ToString() переопределение стандартной функции .NET класса Object..

    ////Описание:
    ////Функция определены для модификации отображения класса.

    ////В данной функции описанно действие по переопределению стандартного метода ToString().
    ////как у основной библиотеки, так и у данной библиотеки - библиотеки .NET - в которой этот класс описан.
    
    return "AIAndroidGeneralService1.CAndroidAdListener" ;
}
            // Объявление переменной для отслеживания инициализации.
bool mblnIsInitialized ;
            // Объявление события.
public event OnErrorOccurredDelegate OnErrorOccurred ;
            // Реализация функции вызова события.
void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
{   // Вызов события.
    // Raises the error event without a null check, so it throws when nothing has subscribed.
    OnErrorOccurred(this,iException) ;
}
            // Реализация функции получения события.
OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
{   // Возвращение функции.
    // Returns the current delegate chain, which is null when there are no subscribers.
    return(OnErrorOccurred) ;
}
            // Реализация функции обработки события.
void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
{   // Обработка события.
    // Adding the same handler twice makes it run twice per error.
    OnErrorOccurred+=iOnErrorOccurredHandler ;
}
            // Реализация функции прекращения обработки события.
void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
{   // Прекращение обработки события.
    // Removes one occurrence of the handler; removing an absent handler changes nothing.
    OnErrorOccurred-=iOnErrorOccurredHandler ;
}
            // Реализация функции получения параметров для исключения.
List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
{   // Возвращение пустого списка параметров.
    // A new empty list on each call, so this listener adds no context parameters to exceptions.
    return new List<SExceptionParameter>() ;
}

/// <summary>
/// The ad events below each pass the listener itself as sender so one handler can serve several
/// listeners.
/// </summary>
public delegate void OnAdClosedDelegate(CAndroidAdListener iSender) ;
public event OnAdClosedDelegate OnAdClosedEvent ;
public delegate void OnAdLoadedDelegate(CAndroidAdListener iSender) ;
public event OnAdLoadedDelegate OnAdLoadedEvent ;
public delegate void OnAdOpenedDelegate(CAndroidAdListener iSender) ;
public event OnAdOpenedDelegate OnAdOpenedEvent ;
/// <summary>
/// The error code is forwarded exactly as received from the ad callback.
/// </summary>
public delegate void OnAdFailedToLoadDelegate(CAndroidAdListener iSender, int iErrorCode) ;
public event OnAdFailedToLoadDelegate OnAdFailedToLoadEvent ;
public delegate void OnAdLeftApplicationDelegate(CAndroidAdListener iSender) ;
public event OnAdLeftApplicationDelegate OnAdLeftApplicationEvent ;
public delegate void OnAdVideoStartedDelegate(CAndroidAdListener iSender) ;
public event OnAdVideoStartedDelegate OnAdVideoStartedEvent ;
/// <summary>
/// Amount and type are read from the reward item at callback time.
/// </summary>
public delegate void OnAdVideoRewardedDelegate(CAndroidAdListener iSender, int iAmount, string iType) ;
public event OnAdVideoRewardedDelegate OnAdVideoRewardedEvent ;

/// <summary>
/// Public Dispose does nothing until the listener is marked initialized.
/// </summary>
public void Dispose()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: Dispose() переопределение стандратной функции .NET Dispose() для объекта класса.

    ////Описание:
    ////Функции освобождения ресурсов - без параметров - вызывается пользователем самостоятельно.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    if (mblnIsInitialized) CExceptionService.DisposeProcess(this,BaseDispose) ;
}
/// <summary>
/// Named method so the base Dispose can be passed as a delegate to the disposal wrapper.
/// </summary>
private void BaseDispose()
{   ////В данной функции вызывается функция Dispose базового класса.
    // Calls the parameterless base Dispose, which in turn reaches the Dispose(bool) override
    // below.
    base.Dispose() ;
}
/// <summary>
/// The finalizer disposes with false only when initialized, and reports the destructor to the
/// exception service in every case.
/// </summary>
~CAndroidAdListener()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: ~CAndroidAdListener()-Деструктор класса.

    ////Описание:
    ////Функции освобождения ресурсов - без параметров.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    if (mblnIsInitialized) CExceptionService.DisposeProcess(this,delegate{base.Dispose(false) ;}) ;

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.DestructorProcess(this) ;
}
/// <summary>
/// The initialized flag is checked here as well, so base disposal via this route is also skipped
/// while it is false.
/// </summary>
protected override void Dispose(bool iDisposing)
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: Dispose(bool) переопределение стандратной защищённой функции .NET Dispose(bool) для объекта класса.

    ////Параметры:
    ////bool iDisposing - параметр освобождения, если равен true - необходимо освободить освобождаемые объекты -
    ////только те объекты, которые могут использоваться повторно, иначе необходимо освободить все объекты.

    ////Описание:
    ////Функции освобождения ресурсов - параметр типа bool.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    if (mblnIsInitialized) CExceptionService.DisposeProcess(this,()=>{base.Dispose(iDisposing) ;}) ;
}
/// <summary>
/// The parameterless constructor only registers with the exception service; the initialized flag
/// stays false.
/// </summary>
public CAndroidAdListener()
{	////Структура запроса: [CLS].[FN]
	////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
	////[FN] - Функция, тип: CAndroidAdListener()-Конструктор класса.

    ////Описание:
    ////Описание конструктора класса без параметров.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleExceptionInConstructor,this) ;
}
/// <summary>
/// Binding constructor for an existing Java peer; the reference and ownership values are recorded
/// as error parameters.
/// </summary>
public CAndroidAdListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: CAndroidAdListener(...)-Конструктор класса.

    ////Параметры:
    ////IntPtr javaReference - сылка на объект Java.
    ////JniHandleOwnership transfer - перечисление, определяющее владельца Java Reference.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleExceptionInConstructor,this,
                                        new object[,] {{"javaReference",javaReference},{"transfer",transfer}}) ;
}
/// <summary>
/// The reward item is recorded before being read, so a failure in the handler is reported with its
/// context.
/// </summary>
void Android.Gms.Ads.Reward.IRewardedVideoAdListener.OnRewarded(Android.Gms.Ads.Reward.IRewardItem iReward)
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: -OnReward(Android.Gms.Ads.Reward.IRewardItem) переопределение защищённой функции интерфейса .NET класса IRewardedVideoAdListener .

    ////Параметры:
    ////Android.Gms.Ads.Reward.IRewardItem iReward - параметр, который содержит информацию вознаграждения.

    ////Описание:
    ////Функция, вызываемая при получении вознаграждения за просмотр видео.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException,this,
                                        new object[,] {{"iReward",iReward}}) ;
            // Вызов события получения вознаграждения.
    if (OnAdVideoRewardedEvent != null) CExceptionService.CodeInCompositeErrorExecute(()=>
        {   // Вызов события получения вознаграждения.
            // Amount and Type are read inside the error scope, so a failing read is handled like a
            // handler failure.
            OnAdVideoRewardedEvent(this,iReward.Amount,iReward.Type) ;}) ;
}
void Android.Gms.Ads.Reward.IRewardedVideoAdListener.OnRewardedVideoAdClosed()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: -OnRewardedVideoAdClosed() переопределение защищённой функции интерфейса .NET класса IRewardedVideoAdListener .

    ////Описание:
    ////Функция, вызываемая при закрытии видео.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException,this) ;
            // Вызов события закрытия рекламы.
    if (OnAdClosedEvent != null) CExceptionService.CodeInCompositeErrorExecute(()=>
        {   // Вызов события закрытия рекламы.
            // The close event takes no arguments beyond the sender.
            OnAdClosedEvent(this);}) ;
}
void Android.Gms.Ads.Reward.IRewardedVideoAdListener.OnRewardedVideoAdFailedToLoad(int iErrorCode)
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: -OnRewardedVideoAdFailedToLoad(int) переопределение защищённой функции интерфейса .NET класса IRewardedVideoAdListener .

    ////Параметры:
    ////int iErrorCode - параметр, который содержит код ошибки при неудачной загрузке рекламы Android.Gms.Ads.ErrorCode.

    ////Описание:
    ////Функция, вызываемая когда рекламный видеоролик неудачен.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException,this,
                                        new object[,] {{"errorCode",iErrorCode}}) ;
            // Вызов события ошибки загрузки рекламы.
    if (OnAdFailedToLoadEvent != null) CExceptionService.CodeInCompositeErrorExecute(()=>
        {   // Вызов события ошибки загрузки рекламы.
            // The code is passed through unchanged, so subscribers must interpret it against the
            // Google Mobile Ads error codes.
            OnAdFailedToLoadEvent(this,iErrorCode);}) ;
}
void Android.Gms.Ads.Reward.IRewardedVideoAdListener.OnRewardedVideoAdLeftApplication()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: -OnRewardedVideoAdLeftApplication() переопределение защищённой функции интерфейса .NET класса IRewardedVideoAdListener .

    ////Описание:
    ////Функция, вызываемая когда пользователь покидает приложение.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException,this) ;
            // Вызов события ухода из приложения.
    if (OnAdLeftApplicationEvent != null) CExceptionService.CodeInCompositeErrorExecute(()=>
        {   // Вызов события ухода из приложения.
            // Raised when the ad takes the user out of the app.
            OnAdLeftApplicationEvent(this);}) ;
}
void Android.Gms.Ads.Reward.IRewardedVideoAdListener.OnRewardedVideoAdLoaded()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: -OnRewardedVideoAdLoaded() переопределение защищённой функции интерфейса .NET класса IRewardedVideoAdListener .

    ////Описание:
    ////Функция, вызываемая при загрузке видеоролика.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException,this) ;
            // Вызов события загрузки рекламы.
    if (OnAdLoadedEvent != null) CExceptionService.CodeInCompositeErrorExecute(()=>
        {   // Вызов события загрузки рекламы.
            // Subscribers typically show the ad from here, since it is now ready.
            OnAdLoadedEvent(this);}) ;
}
void Android.Gms.Ads.Reward.IRewardedVideoAdListener.OnRewardedVideoAdOpened()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: -OnRewardedVideoAdOpened() переопределение защищённой функции интерфейса .NET класса IRewardedVideoAdListener .

    ////Описание:
    ////Функция, вызываемая при открытии видео.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException,this) ;
            // Вызов события открытия рекламы.
    if (OnAdOpenedEvent != null) CExceptionService.CodeInCompositeErrorExecute(()=>
        {   // Вызов события открытия рекламы.
            // Raised when the ad appears full screen.
            OnAdOpenedEvent(this);}) ;
}
void Android.Gms.Ads.Reward.IRewardedVideoAdListener.OnRewardedVideoStarted()
{   ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: CAndroidAdListener.
                        ////Объявление:
                        //// public class CAndroidAdListener
    ////[FN] - Функция, тип: -OnRewardedVideoStarted() переопределение защищённой функции интерфейса .NET класса IRewardedVideoAdListener .

    ////Описание:
    ////Функция, вызываемая при начале просмотра видео.

    ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
    ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException,this) ;
            // Вызов события начала воспроизведения видео.
    if (OnAdVideoStartedEvent != null) CExceptionService.CodeInCompositeErrorExecute(()=>
        {   // Вызов события начала воспроизведения видео.
            // Raised at video playback start, which comes before any reward.
            OnAdVideoStartedEvent(this);}) ;
}
/// <summary>
/// An interstitial reports through AdListener's callbacks: each raises the same event as its
/// rewarded-video counterpart above.
/// </summary>
public override void OnAdClosed() { ((Android.Gms.Ads.Reward.IRewardedVideoAdListener)this).OnRewardedVideoAdClosed() ; }
public override void OnAdFailedToLoad(int iErrorCode) { ((Android.Gms.Ads.Reward.IRewardedVideoAdListener)this).OnRewardedVideoAdFailedToLoad(iErrorCode) ; }
public override void OnAdLeftApplication() { ((Android.Gms.Ads.Reward.IRewardedVideoAdListener)this).OnRewardedVideoAdLeftApplication() ; }
public override void OnAdLoaded() { ((Android.Gms.Ads.Reward.IRewardedVideoAdListener)this).OnRewardedVideoAdLoaded() ; }
public override void OnAdOpened() { ((Android.Gms.Ads.Reward.IRewardedVideoAdListener)this).OnRewardedVideoAdOpened() ; }
}
}
