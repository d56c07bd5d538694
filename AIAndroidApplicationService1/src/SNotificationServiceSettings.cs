using System.Runtime.Serialization;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
    /// <summary>
    /// Класс, хранящий параметры, необходимые фоновому сервису для запуска приложения
    /// </summary>
    [DataContract(IsReference = true)]
    public class SNotificationServiceSettings
    {
        #region PUBLIC DATA MEMBERS
        /// <summary>
        /// Адрес для обращения к серверной логике приложения
        /// </summary>
        [DataMember()]
        public string ServerLogicUrl;

        /// <summary>
        /// Ссылка приложения, используемая для запуска с фонового сервиса
        /// </summary>
        [DataMember()]
        public SDynamicReference ApplicationReference;

        /// <summary>
        /// Для устройств с версией до 26: при инициализации приложения должна быть
        /// создана реализация <see cref="AIPortableService2.IUserNotificationHandler"/>.
        /// </summary>
        [DataMember()]
        public SDynamicReference HandlerReference;

        #endregion
    }
}
