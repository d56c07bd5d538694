using AIPortableService2;

namespace PGXamarinBaseToolbarSkin2
{
    /// <summary>
    /// Диспетчер оболочек панели инструментов.
    /// </summary>
    public class CToolbarSkinManager : XAToolBar1.AToolBarSkinManager
    {
        //
        // Глобальные переменные класса.
        //

        /// <summary>
        /// Настройки оболочки.
        /// </summary>
        SToolbarSkinSettings mclsSettings;

        /// <summary>
        /// Применить настройки.
        /// </summary>
        /// <param name="iSettings">Настройки.
        /// Должны быть задействованы все настройки, исключая оболочку.</param>
        public override void SettingsApply(object iSettings)
        {
            // The cast fails on any other type; a null passes here and is only detected when
            // ButtonSkinManagerGet reads from it.
            mclsSettings = (SToolbarSkinSettings)iSettings;
        }

        /// <summary>
        /// Получить оболочку панели инструментов.
        /// </summary>
        /// <returns>Оболочка панели инструментов.</returns>
        public override XAToolBar1.AToolBarSkin ToolBarSkinGet()
        {
            XAToolBar1.AToolBarSkin result;

            result = new UCBaseToolbarSkin();
            return result;
        }

        /// <summary>
        /// Получить диспетчер оболочек командной кнопки по умолчанию.
        /// </summary>
        /// <param name="iPosition">Позиция кнопки.</param>
        /// <returns>Диспетчер оболочек командной кнопки по умолчанию.</returns>
        public override SDynamicReference ButtonSkinManagerGet(long iPosition)
        {
            SDynamicReference result;

            // The position indexes ButtonSkinSettings directly, so settings must hold one entry
            // per button in position order; a position past the end throws
            // ArgumentOutOfRangeException. The entry travels as the settings of the
            // CButtonSkinManager that is created.
            result = new SDynamicReference("PGXamarinBaseToolbarSkin2", "PGXamarinBaseToolbarSkin2.CButtonSkinManager", mclsSettings.ButtonSkinSettings[(int)iPosition]);
            return result;
        }
    }
}
