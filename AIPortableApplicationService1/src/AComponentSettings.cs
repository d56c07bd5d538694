using System;
using System.Runtime.Serialization;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Класс, определяющий настройки компонента.
    /// </summary>
    [DataContract(IsReference = true)]
    public class AComponentSettings
    {
        /// <summary>
        /// Настройки для для менеджера скинов данного компонента.
        /// </summary>
        [DataMember]
        public Object SkinManagerSettings;

        /// <summary>
        /// Промаркированный компонент для указания, что настройки относятся именно к нему.
        /// </summary>
        [DataMember]
        public ComponentSkinEnum ForComponent = ComponentSkinEnum.None;

        /// <summary>
        /// Нестандартный менеджер скинов для компонента.
        /// </summary>
        [DataMember]
        public SDynamicReference NonStandardSkinManager = null;

    }
}
