using System.Collections.Generic;

using GalroRio;
using XAWebView1;

namespace PGXamarinWebViewSkin1
{
    /// <summary>
    /// Менеджер обшивок для WebView.
    /// Класс - центральный координатор для взаимодействия сущностей, реализующих базовое поведение обшивок для WebView.
    /// Реализует функциональность фабрики, формирующей набор базовых объектов без явного создания.
    /// </summary>
    public class CSkinManager : AWebViewSkinManager, IChildObjectsDisposeMethod
    {
        #region Fields, Properties

        /// <summary>Обобщённый объект</summary>
        private CSkin mclsSkin = null;

        #endregion

        #region Methods

        /// <summary>Получить обшивку для WebView</summary>
        /// <returns>Обшивку для WebView</returns>
        public override AWebViewSkin SkinGet()
        {
            AWebViewSkin clsResult = null;
            this.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard);

            clsResult = this.mclsSkin;

            // Until SettingsApply has run, and after ChildObjectsDispose, the result can be null.
            this.AfterBodyProcess(iResult: clsResult);
            return clsResult;
        }

        /// <summary>Создать образ для WebView</summary>
        /// <param name="iSettings">
        /// Объект с параметрами, которые не поддаются сереализации. Для них здесь можно переопределить методы хранения в файлы и чтения из них.
        /// </param>
        public override void SettingsApply(object iSettings)
        {
            var mdicParameters = new Dictionary<string, object>() { { "iSettings", iSettings } };
            this.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standard, mdicParameters);

            // Each call builds a fresh skin and overwrites the field without disposing the
            // previous one, so a skin is available from SkinGet only after this method has run.
            mclsSkin = new CSkin();
            // The handler is attached before SettingsApply runs, so errors raised while applying
            // settings already reach the manager.
            mclsSkin.OnErrorOccurred += Handler_OnErrorOccurred;
            // Null is passed rather than iSettings, because the skin expects SWebViewSkinSettings
            // and the manager receives an untyped object.
            mclsSkin.SettingsApply(null);

            this.AfterBodyProcess();
        }

        /// <summary>Обработка ошибки</summary>
        /// <param name="iSender">Объект - инициатор ошибки</param>
        /// <param name="iException">Исключение</param>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            var mdicParameters = new Dictionary<string, object>() {
                { "iSender", iSender },
                { "iException", iException } };
            this.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurred, mdicParameters);

            // The skin's error is forwarded to the manager's own handling, so subscribers of the
            // manager receive it.
            this.OnErrorOccurredNotIsolationHandle(iException: iException);

            this.AfterBodyProcess();
        }

        /// <summary>Удалить дочерние объекты</summary>
        public void ChildObjectsDispose()
        {
            this.BeforeBodyProcess(MethodErrorHandleTypesEnum.Dispose);

            // The field is passed by ref so that ObjectDispose can act on the field itself.
            this.ObjectDispose(ref this.mclsSkin);

            this.AfterBodyProcess();
        }

        #endregion
    }
}
