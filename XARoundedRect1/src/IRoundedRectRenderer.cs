using GalroRio;

namespace XARoundedRect1
{
  /// <summary>
  /// Implemented by the platform renderer that draws the control.
  /// </summary>
  public interface IRoundedRectRenderer
    {
        /// <summary>
        /// Уведомляет рендерер о том, что настройки изменились.
        /// </summary>
        void SettingsChanged(SRoundedRectSettings iSettings);
    }
}
