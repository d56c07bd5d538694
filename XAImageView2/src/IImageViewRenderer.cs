using System.Runtime.CompilerServices;

namespace XAImageView2
{
    /// <summary>
    /// Интерфейс рендерера
    /// </summary>
    public interface IImageViewRenderer
    {
        /// <summary>
        /// Обработчик события изменения настроек
        /// </summary>
        /// <param name="iSettings">Новые настройки</param>
        void SettingsChanged(SImageViewSettings iSettings);
    }
}
