/*
 * Defines a WebView skin. Its constructor, SettingsApply and Resize each call BeforeBodyProcess
 * and then AfterBodyProcess with nothing in between, passing the error-handling kind and, where
 * there are arguments, a name-to-value dictionary of them.
 */
using System.Collections.Generic;

using GalroRio;

using XAWebView1;

namespace PGXamarinWebViewSkin1
{
    /// <summary>Обшивка для WebView на базе AWebViewSkin</summary>
    internal class CSkin : AWebViewSkin
    {
        #region Constructors, destructor

        public CSkin() : base()
        {
            // Uses the Constructor kind, and with no arguments no dictionary is passed.
            this.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor);
            this.AfterBodyProcess();
        }

        #endregion

        #region Methods

        /// <summary>Применить параметры</summary>
        /// <param name="iSettings">Объект с параметрами</param>
        internal void SettingsApply(SWebViewSkinSettings iSettings)
        {
            // Keys match the parameter names. iSettings is recorded even when null, which is what
            // CSkinManager passes.
            var mdicParameters = new Dictionary<string, object>() { { "iSettings", iSettings } };
            this.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard, mdicParameters);
            this.AfterBodyProcess();
        }

        /// <summary>Изменить размер образа</summary>
        /// <param name="iWidth">Ширина</param>
        /// <param name="iHeight">Высота</param>
        public override void Resize(double iWidth, double iHeight)
        {
            var mdicParameters = new Dictionary<string, object>() {
                { "iWidth", iWidth },
                { "iHeight", iHeight } };
            // Width and height go only into this call; no size is stored or checked.
            this.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard, mdicParameters);
            this.AfterBodyProcess();
        }

        #endregion
    }
}
