using GalroRio;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Базовый компонент. Метод <see cref="ABaseComponent.SettingsApply(object)"/> 
    /// отвечает за установку настроек визуального компонента и его состояния.
    /// </summary>
    public class ABaseComponent : AIPortableService2.CContainer
    {
        /// <summary>
        /// Изменение настроек визуального компонента.
        /// </summary>
        /// <param name="iSettings">
        /// Объект с настройками.
        /// </param>
        public virtual void SettingsApply(object iSettings)
        {
        }
    }
}
