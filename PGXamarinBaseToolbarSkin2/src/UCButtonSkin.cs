using GalroRio;
using AIPortableService2;
using SolneDex;
using System;
using XAImageView2;

namespace PGXamarinBaseToolbarSkin2
{
    /// <summary>
    /// Оболочка кнопки панели инструментов.
    /// </summary>
    internal class UCButtonSkin : XAButton1.AButtonSkin, IChildObjectsDisposeMethod
    {
        //
        // Глобальные переменные класса.
        //

        /// <summary>
        /// Графический элемент.
        /// </summary>
        UCImageView mclsImage;

        /// <summary>
        /// настройки содержимого.
        /// </summary>
        SToolbarButtonSkinContentSettings mclsContentSettings;

        /// <summary>
        /// Настройки.
        /// </summary>
        SToolbarButtonSkinSettings mclsSettings;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="iSkinSettings">Настройки оболочки кнопки панели инструментов.</param>
        public UCButtonSkin(SToolbarButtonSkinSettings iSkinSettings)
        {
            SImageViewSettings clsImageSettings;

            mclsSettings = iSkinSettings;

            clsImageSettings = new SImageViewSettings();

            // The image uses the same list instance as the content settings; the list is not
            // copied.
            clsImageSettings.Elements = iSkinSettings.ContentSettings.IconElements;

            mclsImage = new UCImageView();
            // Subscribe before applying settings so that errors raised during SettingsApply are
            // reported.
            mclsImage.OnErrorOccurred += Handler_OnErrorOccurred;
            mclsImage.SettingsApply(clsImageSettings);

            mclsContentSettings = iSkinSettings.ContentSettings;

            // The image is created once and kept for the skin's lifetime; ContentRefresh only
            // swaps its elements.
            ChildAppend(mclsImage);
        }

        /// <summary>
        /// Определить минимальную ширину области содержимого кнопки.
        /// </summary>
        /// <returns>Минимальная ширина области содержимого.</returns>
        public override double MinWidthGet()
        {
            double result;

            // Zero lets the toolbar's equal split decide the width; the icon may be clipped if the
            // button is narrower than IconSize.
            result = 0;
            return result;
        }

        /// <summary>
        /// Определить фиксированную высоту кнопки.
        /// </summary>
        /// <returns>Фиксированная высота кнопки.
        /// 0 - не фиксировано.</returns>
        public override double FixedHeightGet()
        {
            double result;

            result = 0;
            return result;
        }

        /// <summary>
        /// Вычислить размещение элементов оболочки.
        /// </summary>
        /// <param name="iWidth">Ширина области содержимого в точках для текущего состояния.</param>
        /// <param name="iHeight">Высота области содержимого в точках для текущего состояния.</param>
        public override void Resize(double iWidth, double iHeight)
        {
            // Centres the icon and rounds the offset up. For example, a 45-wide area with a
            // 24-wide icon gives ceil(10.5) = 11. If the area is smaller than the icon, the offset
            // is negative and the icon overflows on both sides.
            mclsImage.SizeAndPositionSet(Math.Ceiling((iWidth - mclsContentSettings.IconSize.Width) / 2), Math.Ceiling((iHeight - mclsContentSettings.IconSize.Height) / 2),
                mclsContentSettings.IconSize.Width, mclsContentSettings.IconSize.Height);
        }

        /// <summary>
        /// Обновить содержимое оболочки.
        /// </summary>
        /// <param name="iContent">Содержимое оболочки.</param>
        public override void ContentRefresh(object iContent)
        {
            SImageViewSettings clsImageSettings;

            // The content must be a SToolbarButtonSkinContentSettings, or the cast throws. It
            // replaces the settings that Resize uses for the icon size, but no resize is triggered
            // here.
            mclsContentSettings = (SToolbarButtonSkinContentSettings)iContent;

            // The current image settings are reused so that only Elements changes and every other
            // image option is kept.
            clsImageSettings = mclsImage.SettingsGet();
            clsImageSettings.Elements = mclsContentSettings.IconElements;
            mclsImage.SettingsApply(clsImageSettings);
        }

        /// <summary>
        /// Уведомить об изменении состояния.
        /// </summary>
        /// <param name="iState">Новое состояние.</param>
        public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
        {
            SColorSettings clsSettings;

            // It stays null only on the default branch, which throws before reaching the
            // assignment below.
            clsSettings = null;

            switch (iState)
            {
                case ButtonStatesEnum.Disabled:
                    {
                        clsSettings = mclsSettings.Colors.Disabled;
                        break;
                    }
                case ButtonStatesEnum.Pressed:
                    {
                        clsSettings = mclsSettings.Colors.Pressed;
                        break;
                    }
                case ButtonStatesEnum.HotPressed:
                    {
                        clsSettings = mclsSettings.Colors.HotPressed;
                        break;
                    }
                case ButtonStatesEnum.Normal:
                    {
                        clsSettings = mclsSettings.Colors.Normal;
                        break;
                    }
                case ButtonStatesEnum.Hot:
                    {
                        clsSettings = mclsSettings.Colors.Hot;
                        break;
                    }
                default:
                    {
                        CExceptionService.SystemExceptionThrow(
                            "Указано нераспознанное значение нумератора ButtonStatesEnum.",
                            "iState", iState);
                        break;
                    }
            }

            // The iIsToggled argument does not affect the colour; only the state selects it. A
            // missing colour entry for that state throws NullReferenceException.
            Background = clsSettings.Background;
        }

        /// <summary>
        /// Процедура обработки события "Вызвано исключение".
        /// </summary>
        /// <param name="iSender">Отправитель события.</param>
        /// <param name="iException">Информация об исключении.</param>
        void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // Image errors are passed on with this skin as the sender.
            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }

        /// <summary>
        /// Определить процедуру уничтожения дочерних объектов.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CExceptionService.ObjectDispose(mclsImage);
            // Set to null so the disposed image is not reached again; Resize or ContentRefresh
            // called after this would throw.
            mclsImage = null;
        }
    }
}
