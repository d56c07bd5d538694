using System;
using GalroRio;
using AIPortableService2;
using XAButton1;

namespace XAToolBar1
{
    /// <summary>
    /// Менеджер скинов панели инструментов.
    /// </summary>
    public abstract partial class AToolBarSkinManager
    {
        /// <summary>
        /// Применить настройки.
        /// </summary>
        /// <param name="iSettings">Настройки скина.</param>
        public abstract void SettingsApply(Object iSettings);
        /// <summary>
        /// Получить скин.
        /// </summary>
        public abstract AToolBarSkin ToolBarSkinGet();
        /// <summary>
        /// Called once per tool position, so a skin manager can give each position its own button
        /// skin.
        /// </summary>
        public abstract SDynamicReference ButtonSkinManagerGet(Int64 iPosition);
    }
}
