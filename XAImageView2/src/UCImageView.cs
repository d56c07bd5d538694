using GalroRio;
using AIPortableService2;
using SolneDex;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace XAImageView2
{
    /// <summary>
    /// Объект реализации настроек управления
    /// </summary>
    public class SImageViewSettings
    {
        /// <summary>
        /// Элементы отображения
        /// </summary>
        public List<SIconElementSettings> Elements;
        /// <summary>
        /// Режим размещения изображения относительно контейнера
        /// </summary>
        public Aspect Aspect;
        /// <summary>
        /// Горизонтального подчинение
        /// </summary>
        public TextAlignment XAlign;
        /// <summary>
        /// Вертикальное подчинение
        /// </summary>
        public TextAlignment YAlign;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SImageViewSettings()
        {
            // Starts with an empty list, never null, so code that goes through Elements does not
            // need a null check.
            Elements = new List<SIconElementSettings>();
            // The image is centred on both axes and scaled to fit without cropping unless the
            // settings are changed.
            XAlign = TextAlignment.Center;
            YAlign = TextAlignment.Center;
            Aspect = Aspect.AspectFit;
            return;
        }
    }

    /// <summary>
    /// Реализация объекта управления
    /// </summary>
    public class UCImageView : View, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Признак того, что класс проинициализирован
        /// </summary>
        bool mblnIsInitialized;
        /// <summary>
        /// Текущие настройки
        /// </summary>
        SImageViewSettings mclsSettings;
        /// <summary>
        /// Подключенный рендерер
        /// </summary>
        IImageViewRenderer mclsRenderer;
        /// <summary>
        /// Признак того, что класс проинициализирован
        /// </summary>
        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        //Реализация интерфейса IExceptionHandle
        /// <summary>
        /// Событие при возникновениии исключения в объекте класса
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// Метод вызывает событие OnErrorOccurred
        /// </summary>
        /// <param name="iException">Объект исключения</param>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // Invokes the event directly. With no subscribers OnErrorOccurred is null and this
            // call throws NullReferenceException instead of reporting the error.
            OnErrorOccurred(this, iException);
            return;
        }
        /// <summary>
        /// Метод возвращает делегата, который использует событие OnErrorOccurred
        /// </summary>
        /// <returns>Делегат события OnErrorOccurred</returns>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }
        /// <summary>
        /// Фозможность подписаться на событие
        /// </summary>
        /// <param name="iOnErrorOccurredHandler">Подписчик</param>
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
            return;
        }
        /// <summary>
        /// Возможность отменить подписку на событие
        /// </summary>
        /// <param name="iOnErrorOccurredHandler">Подписчик</param>
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
            return;
        }
        //Реализация интерфейса IDisposable
        /// <summary>
        /// Правильный сценарий уничтожения класса когда время жизни класса известно
        /// </summary>
        public void Dispose()
        {
            // Cleanup goes through the shared service only when IsInitialized has been set to
            // true. The constructor never sets it, so until some caller does, Dispose does
            // nothing.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
            return;
        }
        /// <summary>
        /// Деструктор класса. Если в него попали, то объект был уничтожен сборщиком мусора не корректно
        /// </summary>
        ~UCImageView()
        {
            // Reached only when the garbage collector finalizes an object that was not disposed in
            // the normal way. The service decides how that is reported.
            CExceptionService.DestructorProcess(this);
            return;
        }


        
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public UCImageView()
            : base()
        {
            //Первый шаг обработки
            //Объявление параметров методов и задачи:

            //Параметры для обработки:
            IExceptionHandle lclsCurrentObject = this;
            Object[,] lobjParams = null;

            //Имя метода (перегруженные имена - различные имена)
            Type lclsCurrentObjectType = typeof(UCImageView);
            // Method names are written by hand as strings and passed to the error service.
            // Overloads must get different strings, and a renamed method needs its string updated
            // by hand.
            string lstrMethodName = "UCImageView()";

            //Переменные для результата, исключения и композитного исключения (при наличии):
            Exception lclsException = null;
            CException lclsCException = null;
            CException lclsCompositEception = null;

            // Every method follows the same wrapper. BeforeBodyProcess first, then the body, then
            // any caught exception is handed to AfterBodyProcess instead of being thrown here.
            // Whether the exception is rethrown or logged depends on the handling type passed in.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotParametersMethod, lclsCurrentObject, lclsCurrentObjectType, lstrMethodName, ref lclsCompositEception);
                //ТЕЛО
                InputTransparent = true;
                BackgroundColor = Color.Transparent;
            }
            catch (Exception lclsCatchException)
            {
                lclsException = lclsCatchException;
            }
            // AfterBodyProcess runs outside the try, so it runs whether the body succeeded or
            // failed. lclsCException is always null in these methods.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotParametersMethod, lclsCurrentObject, lclsException, lclsCompositEception, lobjParams, lclsCException);

            return;
        }
        /// <summary>
        /// Применяет настройки и передаёт их подключенному рендереру
        /// </summary>
        /// <param name="iSettings">Настройки объекта</param>
        public void SettingsApply(SImageViewSettings iSettings)
        {
            //Первый шаг обработки
            //Объявление параметров методов и задачи:

            //Параметры для обработки:
            IExceptionHandle lclsCurrentObject = this;
            // The parameter names and values are collected so AfterBodyProcess can attach them to
            // any error report.
            Object[,] lobjParams = new Object[,] { { "iSettings", iSettings } };

            //Имя метода (перегруженные имена - различные имена)
            Type lclsCurrentObjectType = typeof(UCImageView);
            string lstrMethodName = "SettingsApply(XAImageView2.SImageViewSettings)";

            //Переменные для результата, исключения и композитного исключения (при наличии):
            Exception lclsException = null;
            CException lclsCException = null;
            CException lclsCompositEception = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotisolationMethod, lclsCurrentObject, lclsCurrentObjectType, lstrMethodName, ref lclsCompositEception);
                //ТЕЛО
                mclsSettings = iSettings;
                // Settings may arrive before a renderer is attached. They are kept in mclsSettings
                // and pushed only on this call. Attaching a renderer later does not resend them,
                // so SettingsApply must run again after attachment.
                if (mclsRenderer != null)
                {
                    // The renderer receives the same instance the caller passed, not a copy. Later
                    // edits to that object or its Elements list are visible to both sides without
                    // a new SettingsChanged call.
                    mclsRenderer.SettingsChanged(mclsSettings);
                }
            }
            catch (Exception lclsCatchException)
            {
                lclsException = lclsCatchException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotisolationMethod, lclsCurrentObject, lclsException, lclsCompositEception, lobjParams, lclsCException);

            return ;
        }
        /// <summary>
        /// Возвращает настройки
        /// </summary>
        /// <returns>Настройки объекта</returns>
        public SImageViewSettings SettingsGet()
        {
            //Первый шаг обработки
            //Объявление параметров методов и задачи:

            //Параметры для обработки:
            IExceptionHandle lclsCurrentObject = this;
            Object[,] lobjParams = null;

            //Имя метода (перегруженные имена - различные имена)
            Type lclsCurrentObjectType = typeof(UCImageView);
            string lstrMethodName = "SettingsGet()";

            //Переменные для результата, исключения и композитного исключения (при наличии):
            SImageViewSettings lstrProcedureResult = null;
            Exception lclsException = null;
            CException lclsCException = null;
            CException lclsCompositEception = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotisolationMethod, lclsCurrentObject, lclsCurrentObjectType, lstrMethodName, ref lclsCompositEception);
                //ТЕЛО
                lstrProcedureResult = mclsSettings;
            }
            catch (Exception lclsCatchException)
            {
                lclsException = lclsCatchException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotisolationMethod, lclsCurrentObject, lclsException, lclsCompositEception, lobjParams, lclsCException);

            return lstrProcedureResult;
        }
        /// <summary>
        /// Обработчик подключения/отключения рендерера. Запоминает рендерер и подписывается
        /// на его ошибки (или отписывается при отключении)
        /// </summary>
        /// <param name="iRenderer">Объект рендерера (null при отключении)</param>
        void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
        {
            //Первый шаг обработки
            //Объявление параметров методов и задачи:

            //Параметры для обработки:
            IExceptionHandle lclsCurrentObject = this;
            Object[,] lobjParams = new Object[,] { { "iRenderer", iRenderer } };

            //Имя метода (перегруженные имена - различные имена)
            Type lclsCurrentObjectType = typeof(UCImageView);
            string lstrMethodName = "IRendererClient.RendererAttached(GalroRio.IExceptionHandle)";

            //Переменные для результата, исключения и композитного исключения (при наличии):
            Exception lclsException = null;
            CException lclsCException = null;
            CException lclsCompositEception = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotisolationMethod, lclsCurrentObject, lclsCurrentObjectType, lstrMethodName, ref lclsCompositEception);
                //ТЕЛО
                if (iRenderer != null)
                {
                    iRenderer.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
                }
                else
                {
                    ((IExceptionHandle)mclsRenderer).OnErrorOccurredUnSubscribe(Handler_OnErrorOccurred);
                }
                // Stored only after the subscribe or unsubscribe step. If that step throws, the
                // previous renderer reference stays. On attach the cast throws for an object that
                // handles errors but does not implement IImageViewRenderer; by then
                // Handler_OnErrorOccurred is already subscribed to it.
                mclsRenderer = (IImageViewRenderer)iRenderer;
            }
            catch (Exception lclsCatchException)
            {
                lclsException = lclsCatchException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotisolationMethod, lclsCurrentObject, lclsException, lclsCompositEception, lobjParams, lclsCException);

            return;
        }

        /// <summary>
        /// Обработчик ошибки в рендерере
        /// </summary>
        /// <param name="iSender">Компонент-отправитель ошибки</param>
        /// <param name="iException">Объект исключения</param>
        void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            //Первый шаг обработки
            //Объявление параметров методов и задачи:

            //Параметры для обработки:
            IExceptionHandle lclsCurrentObject = this;
            // The sender is recorded only for the error report. The forwarded error does not use
            // it.
            Object[,] lobjParams = new Object[,] { { "iSender", iSender }, { "iException", iException } };

            //Имя метода (перегруженные имена - различные имена)
            Type lclsCurrentObjectType = typeof(UCImageView);
            string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            //Переменные для результата, исключения и композитного исключения (при наличии):
            Exception lclsException = null;
            CException lclsCException = null;
            CException lclsCompositEception = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithParameters, lclsCurrentObject, lclsCurrentObjectType, lstrMethodName, ref lclsCompositEception);
                //ТЕЛО
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lclsCatchException)
            {
                lclsException = lclsCatchException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithParameters, lclsCurrentObject, lclsException, lclsCompositEception, lobjParams, lclsCException);

            return;
        }


        /// <summary>
        /// Метод уничтожает не нужные дочение объекты
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            //Первый шаг обработки
            //Объявление параметров методов и задачи:

            //Параметры для обработки:
            IExceptionHandle lclsCurrentObject = this;
            Object[,] lobjParams = null;

            //Имя метода (перегруженные имена - различные имена)
            Type lclsCurrentObjectType = typeof(UCImageView);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            //Переменные для результата, исключения и композитного исключения (при наличии):
            Exception lclsException = null;
            CException lclsCException = null;
            CException lclsCompositEception = null;

            try
            {
                // Uses the destructor handling type because this runs as part of the dispose
                // sequence.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DestructorMethod, lclsCurrentObject, lclsCurrentObjectType, lstrMethodName, ref lclsCompositEception);
                //ТЕЛО
                try
                {
                    // A failure to detach from the parent is added to the composite exception
                    // instead of ending the method. Any further cleanup steps added here would
                    // still run.
                    CXamarinUserControlLogic.FromParentRemove(this);
                }
                catch (Exception lclsCatchException)
                {
                    // The composite is the one created through the ref argument of
                    // BeforeBodyProcess, and AfterBodyProcess receives it.
                    CExceptionService.CompositeExceptionElementAdd(lclsCompositEception, lclsCatchException);
                }
            }
            catch (Exception lclsCatchException)
            {
                lclsException = lclsCatchException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DestructorMethod, lclsCurrentObject, lclsException, lclsCompositEception, lobjParams, lclsCException);

            return;
        }

    }
}
