using System;
using GalroRio;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Базовый класс для менеджеров скинов. Служит для главной функции этого класса <see cref="CSkinService.SkinManagerGet{T}(ComponentSkinEnum)"/>.
    /// </summary>
    public class ABaseSkinManager : IExceptionHandle, IDisposable
    {
        #region Поля

        /// <summary>
        /// Хранит признак, был ли инициализирован менеджер скинов.
        /// </summary>
        private bool mblnIsInitialized = false;

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает или устанавливает значение, выражающее 
        /// признак, был ли инициализирован менеджер скинов.
        /// </summary>
        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        #endregion

        #region Собыйтия

        /// <summary>
        /// Событие возникающее при ошибке в методе.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;

        #endregion

        #region Методы IExceptionHandle



        /// <summary>
        /// Обрабатывает событие возникновения ошибки. 
        /// </summary>
        /// <param name="iException">Объект ошибки.</param>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Выдает делегат вызова обработчика события возникновения ошибки. 
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            // Returns the current handler chain, or null when nothing is subscribed.
            return OnErrorOccurred;
        }

        /// <summary>
        /// Подключает обработчик события возникновения ошибки объекта.
        /// </summary>
        /// <param name="iOnErrorOccurredHandler">Обработчик события возникновения ошибки объекта.</param>
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // Subscribing the same handler twice means it is invoked twice; each unsubscribe
            // removes one occurrence.
            OnErrorOccurred += iOnErrorOccurredHandler;
        }
        /// <summary>
        /// Отключает обработчик события возникновения ошибки объекта.
        /// </summary>
        /// <param name="iOnErrorOccurredHandler">Обработчик события возникновения ошибки объекта.</param>
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }
        #endregion
        #region Методы IDisposable

        /// <summary>
        /// метод элемента данных, освобождает ресурсы, связанные с объектом.
        /// </summary>
        public void Dispose()
        {
            // Only an initialized manager is passed to DisposeProcess, so Dispose on a manager
            // whose IsInitialized was never set does nothing.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(
                    this,
                    null);
            }
        }

        #endregion

        #region Деструктор

        /// <summary>
        /// The finalizer always hands the object to DestructorProcess, whether or not Dispose ran
        /// or IsInitialized was set, because GC.SuppressFinalize is never called here.
        /// </summary>
        ~ABaseSkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }

        #endregion

        #region Конструкторы

        public ABaseSkinManager()
        {
        }

        #endregion

        #region Методы

        /// <summary>
        /// Изменение настроек менеджера скинов.
        /// </summary>
        /// <param name="iSettings">
        /// Объект с настройками.
        /// </param>
        public virtual void SettingsApply(Object iSettings)
        {
        }

        #endregion

    }
}
