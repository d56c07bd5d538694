using System;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Интерфейс обратных вызовов менеджера содержимого.
    /// </summary>
    public interface IContentManagerCallbacks
    {
        /// <summary>
        /// Выполнить навигацию.
        /// </summary>
        /// <param name="iNavigationInfo">Информация о навигации.</param>
        /// <param name="iIncludeIntoNavigationHistory">Сохранить в истории.</param>
        void Navigate(SDynamicReference iNavigationInfo, Boolean iIncludeIntoNavigationHistory);

        /// <summary>
        /// Выполнить навигацию.
        /// </summary>
        /// <param name="iNavigationInfo">Информация о навигации.</param>
        /// <param name="iNavigationHistoryID">Идентификатор фрейма.</param>
        void Navigate(SDynamicReference iNavigationInfo, Object iNavigationHistoryID);

        /// <summary>
        /// Выполнить условную навигацию.
        /// </summary>
        /// <param name="iNavigationInfo">Информация о навигации.</param>
        void FictitiousNavigate(SDynamicReference iNavigationInfo);

        /// <summary>
        /// Проверить возможность возвращения на предыдущую страницу.
        /// </summary>
        /// <returns>Признак возможности возврата.</returns>
        Boolean CanGoBack();

        /// <summary>
        /// Вернуться на предыдущую страницу.
        /// </summary>
        /// <param name="iUserData">Данные от пользователя.</param>
        void Back(Object iUserData);

        /// <summary>
        /// Вывод окна сообщений.
        /// </summary>
        /// <param name="iSettings">Настройки.</param>
        /// <param name="iUserData">Пользовательские данные.</param>
        void MessageBoxShow(SMessageBoxSettings iSettings, Object iUserData);

        /// <summary>
        /// Сохранение настроек.
        /// </summary>
        void SettingsSave();
    }
}
