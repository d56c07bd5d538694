/*
 * Defines a Xamarin.Forms placeholder view that holds ad settings and forwards them, plus pause
 * and resume commands, to a platform renderer that is handed to it later through RendererAttached.
 * Settings can be applied before or after a renderer exists: they are always stored, and pushed at
 * once only if a renderer is already attached. Pause and Resume likewise reach the renderer only
 * while one is attached. Every method runs its body between CExceptionService.BeforeBodyProcess
 * and AfterBodyProcess. Exceptions are caught locally and passed to AfterBodyProcess, never
 * rethrown directly. Errors raised by the renderer are subscribed to on attach and routed through
 * Handler_OnErrorOccurred.
 */
using System;
using System.Runtime.CompilerServices;

namespace XAAdView1
{
    //------------------------------------------------------------
    // Структура данных для выписки компоненты 
    //------------------------------------------------------------
    public class SAdViewSettings
    {
        //Идентификатор юнита
        public string AdUnitID;
    }

    //-------------------------------
    // Интерфейс для компонент
    //-------------------------------
    public interface IAdViewRenderer
    {
        // Смена настроек компоненты
        void SettingsChanged(SAdViewSettings iSettings);

        // Пауза компоненты
        void Pause();

        // Возобновление
        void Resume();
    }

    //------------------------------------------------------------
    // Класс для доступа к компоненте из Xamarin Forms
    //------------------------------------------------------------
    public class UCAdView : Xamarin.Forms.View, SolneDex.IRendererClient
                            ,GalroRio.IExceptionHandle, IDisposable, GalroRio.IChildObjectsDisposeMethod
    {
        #region "Атрибуты и свойства"

        //-------------------------------
        // Признак инициализации 
        //-------------------------------
        private bool mblnIsInitialized = false;
        /// <summary>
        /// Dispose reads this flag and does its disposal work only when it is true; the public
        /// setter lets outside code switch that behaviour on.
        /// </summary>
        public bool IsInitialized
        {
            // Returns the backing field as is, so it stays false until something assigns the
            // property.
            get { return mblnIsInitialized; }
            // No validation: any assignment, including setting false after true, takes effect
            // immediately for the next Dispose call.
            set { mblnIsInitialized = value; }
        }

        //-------------------------------
        // Настройки компоненты
        //-------------------------------
        private SAdViewSettings mclsSettings;

        //-------------------------------
        // Данные созданной компоненты
        //-------------------------------
        private IAdViewRenderer mclsRenderer;


        #endregion

        #region "GalroRio.IExceptionHandle сервис обработки ошибках"

        //-------------------------------------------------
        // Событие ошибки 
        //-------------------------------------------------
        public event GalroRio.OnErrorOccurredDelegate OnErrorOccurred;

        /// <summary>
        /// Explicit implementation, so it is reachable only through an IExceptionHandle reference,
        /// as CExceptionService uses it.
        /// </summary>
        void GalroRio.IExceptionHandle.OnErrorOccuredInvoke(GalroRio.CException iException)
        {
            // Raises the event with this view as sender and passes the received exception object
            // through unchanged.
            OnErrorOccurred(this, iException);
        }
        /// <summary>
        /// Gives the current invocation list to the caller; it is null while nobody is subscribed.
        /// </summary>
        GalroRio.OnErrorOccurredDelegate GalroRio.IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            // Returns the delegate as it is at this moment; later subscriptions do not change the
            // returned value.
            return this.OnErrorOccurred;
        }
        /// <summary>
        /// Standard multicast add: subscribing the same handler twice makes it run twice per error.
        /// </summary>
        void GalroRio.IExceptionHandle.OnErrorOccurredSubscribe(GalroRio.OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // RendererAttached uses this path on the renderer side to register
            // Handler_OnErrorOccurred.
            OnErrorOccurred += iOnErrorOccurredHandler;
        }
        /// <summary>
        /// Standard multicast remove: removing a handler that is not subscribed leaves the list
        /// unchanged.
        /// </summary>
        void GalroRio.IExceptionHandle.OnErrorOccurredUnSubscribe(GalroRio.OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // Called on the old renderer when RendererAttached receives null, so that renderer's
            // errors stop reaching this view.
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        #endregion

        #region  "Освобождение разделяемых ресурсов"

        //-------------------------------------------------
        // Освобождение
        //-------------------------------------------------
        public void Dispose()
        {
            // Skips all disposal work unless IsInitialized is true; the null argument is passed
            // straight to DisposeProcess.
            if (mblnIsInitialized == true) GalroRio.CExceptionService.DisposeProcess(this, null);
        }

        //-------------------------------------------------
        // Деструктор
        //-------------------------------------------------
        ~UCAdView()
        {
            // Runs on the finalizer thread during garbage collection, whether or not Dispose was
            // called earlier.
            GalroRio.CExceptionService.DestructorProcess(this);
        }

        #endregion  

        #region "Публичные методы"

        //-------------------------------------------------
        // Конструктор
        //-------------------------------------------------
        public UCAdView()
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // Null because the constructor has no parameters to report to the error handler.
            Object[,] lcolSenderMemberInvokeParams = null;

            // Type and method name identify this member in whatever CExceptionService reports; the
            // name is plain text, so it must be edited by hand if the signature changes.
            Type lclsSenderType = typeof(UCAdView);
            String lstrSenderMethodName = "UCAdView()";
            // Holds an exception caught in the body, so that AfterBodyProcess, which runs outside
            // the try block, decides what happens to it.
            Exception lexExceptionForThrow = null;
            // lobjCurrentException is filled by BeforeBodyProcess through ref and handed on;
            // lobjExceptionComResult stays null in this method.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.ConstructorNotIsolatedForComponent,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Настройка компоненты
                InputTransparent = true;
                // Together with InputTransparent, the view paints no background of its own and
                // takes no touches; touches pass to the elements beneath it.
                BackgroundColor = Xamarin.Forms.Color.Transparent;
            }
            catch (Exception lexExceptionForHandler)
            {
                //Необработанная ошибка
                lexExceptionForThrow = lexExceptionForHandler;
            }

            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.ConstructorNotIsolatedForComponent, lclsExceptionSender,
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);
        }

        //------------------------------------------------------------
        // Смена настроек
        //------------------------------------------------------------
        public void SettingsApply(SAdViewSettings iSettings)
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // Records the argument as a name and value pair so the error handler can show what the
            // method was called with.
            Object[,] lcolSenderMemberInvokeParams = { { "iSettings", iSettings } };
            // The body stores the reference itself, not a copy, because SAdViewSettings is a
            // class: later changes the caller makes to that object are seen by SettingsGet.
            Type lclsSenderType = typeof(UCAdView);
            // Text name of the method for error reports; it is not checked against the real
            // signature.
            String lstrSenderMethodName = "SettingsApply(XAAdView1.SAdViewSettings)";
            // If the renderer's SettingsChanged throws, the new settings are already stored,
            // because the assignment comes first.
            Exception lexExceptionForThrow = null;
            // Null is accepted and stored like any other value; it is forwarded to an attached
            // renderer as is.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Запомнить настройки 
                mclsSettings = iSettings;

                //Проверить создана ли уже компонента
                if (mclsRenderer != null)
                {
                    //Обновить настройки в компоненте
                    mclsRenderer.SettingsChanged(mclsSettings);
                }
            }
            catch (Exception lexExceptionForHandler)
            {
                //Необработанная ошибка
                lexExceptionForThrow = lexExceptionForHandler;
            }

            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut, lclsExceptionSender,
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);
        }

        //------------------------------------------------------------
        // Получить настройки
        //------------------------------------------------------------
        public SAdViewSettings SettingsGet()
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // No parameters, so no name and value pairs are reported.
            Object[,] lcolSenderMemberInvokeParams = null;
            Type lclsSenderType = typeof(UCAdView);
            // Name used only for error reports.
            String lstrSenderMethodName = "SettingsGet()";
            // Starts as null, so the method returns null both before any SettingsApply and when
            // the body fails before the assignment, provided AfterBodyProcess does not throw.
            SAdViewSettings lValue = null;
            // A failure is kept here and handed to AfterBodyProcess; the return statement runs
            // only if that call returns normally.
            Exception lexExceptionForThrow = null;
            // Same pair as elsewhere: filled by BeforeBodyProcess, passed through to
            // AfterBodyProcess.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Выполнение тела функции
                lValue = mclsSettings;
            }
            catch (Exception lexExceptionForHandler)
            {
                //Необработанная ошибка
                lexExceptionForThrow = lexExceptionForHandler;
            }

            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut, lclsExceptionSender,
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);

            //Результат функции
            return lValue;
        }

        //-----------------------------------
        // Процедура пауза в компоненте
        //-----------------------------------
        public void Pause()
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // Nothing to report, because Pause takes no arguments.
            Object[,] lcolSenderMemberInvokeParams = null;
            Type lclsSenderType = typeof(UCAdView);
            // Name used only for error reports.
            String lstrSenderMethodName = "Pause()";
            // Catches a failure from the renderer's Pause, so it goes to AfterBodyProcess instead
            // of straight to the caller.
            Exception lexExceptionForThrow = null;
            // Filled by BeforeBodyProcess and passed on unchanged.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Передать команду в компоненту
                if (mclsRenderer != null) mclsRenderer.Pause();
            }
            catch (Exception lexExceptionForHandler)
            {
                //Необработанная ошибка
                lexExceptionForThrow = lexExceptionForHandler;
            }

            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut, lclsExceptionSender,
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);
        }

        //-----------------------------------
        // Процедура возобновления
        //-----------------------------------
        public void Resume()
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // Nothing to report, because Resume takes no arguments.
            Object[,] lcolSenderMemberInvokeParams = null;
            Type lclsSenderType = typeof(UCAdView);
            // Name used only for error reports.
            String lstrSenderMethodName = "Resume()";
            // Catches a failure from the renderer's Resume, so it goes to AfterBodyProcess.
            Exception lexExceptionForThrow = null;
            // Calls made before a renderer attaches are dropped, not queued: a Resume before
            // attach is never replayed later.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Передать команду в компоненту
                if (mclsRenderer != null) mclsRenderer.Resume();
            }
            catch (Exception lexExceptionForHandler)
            {
                //Необработанная ошибка
                lexExceptionForThrow = lexExceptionForHandler;
            }
            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut, lclsExceptionSender,
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);
        }

        #endregion 

        #region "Приватные процедуры" 

        //------------------------------------------------------------
        // Компонент добавлен в родительский, вызывается из рендерера
        //------------------------------------------------------------
        void SolneDex.IRendererClient.RendererAttached(GalroRio.IExceptionHandle iRenderer)
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // The renderer reference is logged as the argument; null here means detach, not
            // attach.
            Object[,] lcolSenderMemberInvokeParams = { { "iRenderer", iRenderer } };
            // On attach, the body subscribes to the renderer's errors and then casts it to
            // IAdViewRenderer, so an attached renderer must implement both interfaces.
            Type lclsSenderType = typeof(UCAdView);
            // Name used only for error reports.
            String lstrSenderMethodName = "IRendererClient.RendererAttached(GalroRio.IExceptionHandle)";
            // If the cast fails after subscribing, the subscription stays in place and the failure
            // is kept here for AfterBodyProcess.
            Exception lexExceptionForThrow = null;
            // On detach with null, the previously stored renderer is unsubscribed and the field is
            // set to null. Attaching does not push stored settings to the new renderer.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Проверить присоединяется или затгивается
                if (iRenderer != null)
                {
                    //Подписаться на ошибки компоненты
                    iRenderer.OnErrorOccurredSubscribe(this.Handler_OnErrorOccurred);
                }
                else
                {
                    //Отписаться от ошибок компоненты
                    ((GalroRio.IExceptionHandle)mclsRenderer).OnErrorOccurredUnSubscribe(this.Handler_OnErrorOccurred);
                }

                //Запомнить компоненту
                mclsRenderer = (IAdViewRenderer)iRenderer;
           }
            catch (Exception lexExceptionForHandler)
            {
                //Необработанная ошибка
                lexExceptionForThrow = lexExceptionForHandler;
            }

            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrContinueAndExceptionCloneOut, lclsExceptionSender,
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);
        }

        //-----------------------------------------
        // Обработчик события ошибки от клиента
        //-----------------------------------------
        private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender,
            GalroRio.CException iException)
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // Both the source object and its exception are reported as arguments if forwarding
            // itself fails.
            Object[,] lcolSenderMemberInvokeParams = { { "iSender", iSender }, { "iException", iException } };
            // Runs each time the attached renderer raises OnErrorOccurred.
            Type lclsSenderType = typeof(UCAdView);
            // Name used only for error reports.
            String lstrSenderMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            // Uses a different handling mode from the public methods, passed identically to both
            // Before and After calls.
            Exception lexExceptionForThrow = null;
            // The renderer's exception is handed on through OnErrorOccurredNotIsolationHandle with
            // this view as the new source.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrClrContinueWithoutExceptionCloneOut,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Создать исключение и направить дальше
                GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lexExceptionForHandler)
            {
                // Keeps a failure from the forwarding call so AfterBodyProcess can deal with it
                // outside the try block.
                lexExceptionForThrow = lexExceptionForHandler;
            }
            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.MethodIsolationClrClrContinueWithoutExceptionCloneOut, lclsExceptionSender,
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);
        }

        //-----------------------------------------------------
        // Освобождение дочерних объектов, только для пользователей компоненты
        //-----------------------------------------------------
        void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            //Данные для обработчика ошибок
            GalroRio.IExceptionHandle lclsExceptionSender = this;
            // No arguments, so nothing is reported.
            Object[,] lcolSenderMemberInvokeParams = null;
            Type lclsSenderType = typeof(UCAdView);
            // Name used only for error reports.
            String lstrSenderMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            // Gets only failures from BeforeBodyProcess, because the removal below has its own
            // catch.
            Exception lexExceptionForThrow = null;
            // lobjCurrentException doubles as the composite list to which removal errors are
            // appended.
            GalroRio.CException lobjCurrentException = null, lobjExceptionComResult = null;

            //Обработчик ошибок
            try
            {
                //Действия перед обработкой
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.ChildObjectsDispose,
                    lclsExceptionSender, lclsSenderType, lstrSenderMethodName, ref lobjCurrentException);

                //Отсоединить объекты даже если они еще не созданы 
                try
                {
                    // Runs even if the view was never added to a parent; a failure here is
                    // appended to the composite exception instead of leaving the method early.
                    SolneDex.CXamarinUserControlLogic.FromParentRemove(this);
                }
                catch (Exception lexExceptionPrevious)
                {
                    //Добавить ошибку в список
                    GalroRio.CExceptionService.CompositeExceptionElementAdd(
 lobjCurrentException,
 lexExceptionPrevious
 );
                }
            }
            catch (Exception lexExceptionForHandler)
            {
                //Необработанная ошибка
                lexExceptionForThrow = lexExceptionForHandler;
            }

            //Действия после обработки
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.ChildObjectsDispose, lclsExceptionSender, 
                lexExceptionForThrow, lobjCurrentException, lcolSenderMemberInvokeParams, lobjExceptionComResult);
        }

        #endregion
    }
}
