using System.Runtime.Serialization;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
    /// <summary>
    /// Параметры, передаваемые в фоновый сервис Android для отправки нотификации
    /// </summary>
    [DataContract(IsReference = true)]
    internal class SNotificationParameters
    {
        /// <summary>
        /// Настройки для отображения очередного уведомления
        /// </summary>
        [DataMember()]
        public SNotificationSettings NotificationSettings;

        /// <summary>
        /// Параметры для запуска фонового сервиса
        /// </summary>
        [DataMember()]
        public SNotificationServiceSettings ServiceSettings;

        /// <summary>
        /// Заголовок нотификации
        /// </summary>
        [DataMember()]
        public string Title;

        /// <summary>
        /// Идентификатор иконки нотификации
        /// </summary>
        [DataMember()]
        public int NotificationIconId;

        /// <summary>
        /// Цвет иконки нотификации
        /// </summary>
        [DataMember()]
        public uint IconColor;

        /// <summary>
        /// Идентификатор иконки проблемы
        /// </summary>
        [DataMember()]
        public int ApplicationIconId;

        /// <summary>
        /// Активити, которая будет показана при переходе в приложение после показа нотификации и интересующаяся этой нотификацией
        /// </summary>
        [DataMember()]
        public SDynamicReference ActivityReference;
    }
}
