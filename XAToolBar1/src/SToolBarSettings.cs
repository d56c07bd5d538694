using System.Collections.Generic;
using System.Runtime.Serialization;
using AIPortableService2;

namespace XAToolBar1
{
    /// <summary>
    /// Настройки панели инструментов.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SToolBarSettings
    {
        /// <summary>
        /// Менеджер скинов панели.
        /// </summary>
        [DataMember]
        public SDynamicReference SkinManager;
        /// <summary>
        /// Инструменты.
        /// </summary>
        [DataMember]
        public List<SToolSettings> Tools;

        #region COnstructors

        /// <summary>
        /// Tools starts as an empty list so SettingsApply can sort and walk it without a null
        /// check.
        /// </summary>
        public SToolBarSettings()
        {
            Tools = new List<SToolSettings>();
        }
        #endregion
    }
}
