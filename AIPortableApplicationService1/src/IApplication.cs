using System;
using GalroRio;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Интерфейс для класса, описывающий  приложение.
    /// </summary>
    public interface IApplication
    {
        /// <summary>
        /// Создать менеджер контента.
        /// </summary>
        /// <returns>Менеджер контента.</returns>
        AFrameContentManager ContentManagerCreate();

        /// <summary>
        /// Перезагрузить приложение.
        /// </summary>
        void Restart();

        /// <summary>
        /// Создать хранилище.
        /// </summary>
        /// <returns>Хранилище.</returns>
        APlatformSpecificStore StoreCreate();

        /// <summary>
        /// Информация об использованной памяти.
        /// </summary>
        /// <returns>Информация об использованной памяти.</returns>
        Object MemoryUsageInfoGet();

        /// <summary>
        /// Получить временную отметку проведения запуска приложения.
        /// </summary>
        /// <returns>Временная отметка проведения запуска приложения.</returns>
        DateTime LaunchTimestamp { get; }

        /// <summary>
        /// Получить идентификатор приложения в Магазине.
        /// </summary>
        /// <returns>Идентификатор приложения в Магазине.</returns>
        String StoreAppIDGet();

        /// <summary>
        /// Конец приостановки работы процесса.
        /// </summary>
        /// <param name="iReason">Причина.</param>
        /// <param name="iDuration">Продолжительность приостановки.</param>
        void SuspendingComplete(BackgroudTaskCompletedReasonsEnum iReason, TimeSpan iDuration);
    }
}
