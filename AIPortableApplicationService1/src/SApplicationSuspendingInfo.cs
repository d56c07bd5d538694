using GalroRio;
using AIPortableService2;
using System;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Информация о состоянии приложения при сохранении.
    /// </summary>
    public class SApplicationSuspendingInfo
    {
        /// <summary>
        /// Делегат вызова метода фоновой операции приложения.
        /// </summary>
        public Action<SApplicationSuspendingInfo> BackgroundSuspendingDelegate;

        /// <summary>
        /// Информация об устройстве.
        /// </summary>
        public SDeviceInformation DeviceInformation;

        /// <summary>
        /// Информация о лицензии приложения.
        /// </summary>
        public SApplicationLicenseInfo LicenseInformation;

        /// <summary>
        /// Информация о памяти.
        /// </summary>
        public Object MemoryInformation;

        /// <summary>
        /// Статистические данные.
        /// </summary>
        public Object Statistics;
    }
}
