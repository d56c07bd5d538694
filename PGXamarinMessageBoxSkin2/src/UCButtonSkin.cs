/*
 * A message box button skin drawn as a single centered, word-wrapped label. SettingsApply has to
 * run first: it stores the SButtonSkinSettings and creates the label on first use, and both Resize
 * and StateChange read those fields. Resize reapplies the button font and stretches the label over
 * the whole skin, while StateChange picks a color set from the default flag, the message box type
 * and the button state. Label errors are forwarded through Handler_OnErrorOccurred, and
 * ChildObjectsDispose releases the label and clears the field so a later SettingsApply builds a
 * new one.
 */
using System;
using Xamarin.Forms;

namespace PGXamarinMessageBoxSkin2
{
    /// <summary>
    /// Besides the button skin base, implements IChildObjectsDisposeMethod through an explicit
    /// member further down; this is passed as an IExceptionHandle, so the base chain must implement
    /// that interface.
    /// </summary>
    internal class UCButtonSkin : XAButton1.AButtonSkin, GalroRio.IChildObjectsDisposeMethod
    {
        /// <summary>
        /// The only visual child; null until the first SettingsApply and null again after
        /// ChildObjectsDispose.
        /// </summary>
        private XALabel1.UCLabel mclsText;
        /// <summary>
        /// Last settings applied; StateChange reads IsDefault and MessageBoxType from it, so it
        /// must be set before StateChange runs.
        /// </summary>
        private SButtonSkinSettings mclsSettings;

        #region Реализация методов базового класса AButtonSkin
        /// <summary>
        /// Accepts only an SButtonSkinSettings: another type fails the cast, and null passes the
        /// cast but fails when Caption is read, after the label may already have been created; both
        /// errors land in vloException. A repeated call keeps the same label and only replaces the
        /// stored settings and the caption text.
        /// </summary>
        public override void SettingsApply(object iSkinSettings)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            // The settings object is recorded as a call parameter for the closing call.
            object[,] vloCallParams = new object[,] { { "iSkinSettings", iSkinSettings } };
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "SettingsApply(System.Object)";
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Сохранить настройки
                mclsSettings = (SButtonSkinSettings)iSkinSettings;

                // Если соответствующий объект не создан
                if (mclsText == null)
                {
                    // Создать представление надписи
                    mclsText = (XALabel1.UCLabel)SolneDex.CUserInterface.TextBlockCreate();

                    // Подписаться на событие принудительной сборки
                    mclsText.OnErrorOccurred += Handler_OnErrorOccurred;

                    // Настроить представление
                    mclsText.LineBreakMode = LineBreakMode.WordWrap;
                    // Centered on both axes, so with Resize filling the whole skin the caption
                    // sits in the middle of the button; word wrap lets a long caption break onto
                    // further lines instead of running past the width.
                    mclsText.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                    mclsText.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;

                    // Добавить представление в дочерние
                    ChildAppend(mclsText);
                }

                // Установить надпись
                mclsText.Text = mclsSettings.Caption;
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                // Any failure, the cast included, is passed to AfterBodyProcess rather than thrown
                // here.
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
        }

        public override object SettingsGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "SettingsGet()";
            object vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
            return vloResult;
        }
        #endregion

        #region Реализация абстрактных методов интерфейса IButtonSkin
        /// <summary>
        /// Height comes from the shared message box size settings at each call, not cached, so a
        /// change there shows on the next call.
        /// </summary>
        public override double FixedHeightGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "FixedHeightGet()";
            double vloResult = 0;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                // If the size provider throws, vloResult keeps its start value of 0.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                //Получить минимальную высоту кнопки
                vloResult = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet().ButtonHeight;
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);

            // Вернуть результат
            return vloResult;
        }

        public override double MinWidthGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "MinWidthGet()";
            double vloResult = 0;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);

            // Вернуть результат
            return vloResult;
        }

        /// <summary>
        /// Precondition: SettingsApply has created mclsText, since both font and bounds are applied
        /// to it. The font is reapplied on every resize from ButtonFonts.Default, whatever the
        /// button's default or cancel flag. Example: Resize(120, 40) places the label at (0, 0)
        /// with size 120 by 40, covering the skin.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            // Both sizes are recorded as call parameters for the closing call.
            object[,] vloCallParams = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "Resize(System.Double, System.Double)";
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                //Получить настройки шрифтов
                PGPortableUISettingsProvider2.SMessageBoxFonts vloFontSettings = PGPortableUISettingsProvider2.CFontProvider.MessageBoxFontsGet();

                //Применить шрифт
                SolneDex.CFontManager.FontSettingsApply(mclsText, vloFontSettings.ButtonFonts.Default);

                //Установить размещение и размеры надписи
                SolneDex.CExtensions.SizeAndPositionSet(mclsText, 0, 0, iWidth, iHeight);
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
        }

        /// <summary>
        /// Chooses colors in two steps: the settings' IsDefault and MessageBoxType select a state
        /// color set, then iState selects one entry of it, which is applied to the label. Example:
        /// IsDefault false, Warning and Hot gives WarningColors.ButtonColors.Hot; IsDefault true,
        /// Error and Pressed gives ErrorColors.DefaultButtonColors.Pressed. iIsToggled is recorded
        /// in vloCallParams but plays no part in the choice.
        /// </summary>
        public override void StateChange(AIPortableService2.ButtonStatesEnum iState, bool iIsToggled)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = new object[,] { { "iState", iState }, { "iIsToggled", iIsToggled } };
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                // Entry call in ArgumentsCheckRequired mode, matching the closing call.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Получить цвета формы
                PGPortableUISettingsProvider2.SMessageBoxColors vloMessageBoxColors = PGPortableUISettingsProvider2.CColorProvider.MessageBoxColorsGet();

                // Определить коллекцию цветов кнопки
                AIPortableService2.SStateColors vloButtonColors = null;
                // Default buttons take the DefaultButtonColors of the box type's group; all
                // others, cancel buttons included, take ButtonColors.
                if (mclsSettings.IsDefault)
                {
                    switch (mclsSettings.MessageBoxType)
                    {
                        case AIPortableService2.MessageBoxTypesEnum.Info:
                            vloButtonColors = vloMessageBoxColors.InfoColors.DefaultButtonColors;
                            break;
                        case AIPortableService2.MessageBoxTypesEnum.Warning:
                            vloButtonColors = vloMessageBoxColors.WarningColors.DefaultButtonColors;
                            break;
                        case AIPortableService2.MessageBoxTypesEnum.Error:
                            vloButtonColors = vloMessageBoxColors.ErrorColors.DefaultButtonColors;
                            break;
                        default:
                            // A MessageBoxType other than Info, Warning or Error is reported
                            // through SystemExceptionThrow with the field name and its value.
                            GalroRio.CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора MessageBoxTypesEnum", "mclsSettings.MessageBoxType", mclsSettings.MessageBoxType);
                            break;
                    }
                }
                else
                {
                    switch (mclsSettings.MessageBoxType)
                    {
                        case AIPortableService2.MessageBoxTypesEnum.Info:
                            vloButtonColors = vloMessageBoxColors.InfoColors.ButtonColors;
                            break;
                        case AIPortableService2.MessageBoxTypesEnum.Warning:
                            vloButtonColors = vloMessageBoxColors.WarningColors.ButtonColors;
                            break;
                        case AIPortableService2.MessageBoxTypesEnum.Error:
                            vloButtonColors = vloMessageBoxColors.ErrorColors.ButtonColors;
                            break;
                        default:
                            // Same report for an unrecognised box type in the non-default branch.
                            GalroRio.CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора MessageBoxTypesEnum", "mclsSettings.MessageBoxType", mclsSettings.MessageBoxType);
                            break;
                    }
                }

                // Определить цвета
                AIPortableService2.SColorSettings vloColorSettings = null;
                // The five button states map one to one onto the properties of the same name in
                // the chosen SStateColors.
                switch (iState)
                {
                    case AIPortableService2.ButtonStatesEnum.Disabled:
                        vloColorSettings = vloButtonColors.Disabled;
                        break;
                    case AIPortableService2.ButtonStatesEnum.Pressed:
                        vloColorSettings = vloButtonColors.Pressed;
                        break;
                    case AIPortableService2.ButtonStatesEnum.HotPressed:
                        vloColorSettings = vloButtonColors.HotPressed;
                        break;
                    case AIPortableService2.ButtonStatesEnum.Normal:
                        vloColorSettings = vloButtonColors.Normal;
                        break;
                    case AIPortableService2.ButtonStatesEnum.Hot:
                        vloColorSettings = vloButtonColors.Hot;
                        break;
                    default:
                        // An unrecognised state is reported with the parameter name iState and its
                        // value.
                        GalroRio.CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState);
                        break;
                }

                // Применить цвета
                SolneDex.CColorManager.ColorSettingsApply(mclsText, vloColorSettings);
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                // A failure before ColorSettingsApply leaves the label's colors as they were.
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
        }
        #endregion

        #region Обработчики событий
        /// <summary>
        /// Forwards errors raised by the label, subscribed in SettingsApply, to
        /// OnErrorOccurredNotIsolationHandle with this skin rather than the label as the sender;
        /// iSender is only recorded in vloCallParams.
        /// </summary>
        private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = new object[,] { { "iSender", iSender }, { "iException", iException } };
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                // Runs in SystemMethodWithEvents mode, unlike the ArgumentsCheckRequired mode of
                // the skin methods, and the closing call is given the same mode.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.SystemMethodWithEvents, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                //Вызвать внешний обработчик события принудительной сборки
                GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                vloException = excException;
            }
            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.SystemMethodWithEvents, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
        }
        #endregion

        #region Реализация методов интерфейса IChildObjectsDisposeMethod
        /// <summary>
        /// Explicit interface member, reachable only through an IChildObjectsDisposeMethod
        /// reference. Disposes the label and clears the field, so a later SettingsApply sees null
        /// and creates and appends a new label; mclsSettings is left as it was.
        /// </summary>
        void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(UCButtonSkin);
            string vloMethod_Name = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;

            try
            {
                // Uses SystemOtherMethod mode for both the entry and the closing call.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.SystemOtherMethod, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                //Выгрузить надпись
                GalroRio.CExceptionService.ObjectDispose(mclsText, true);
                // Clearing the field lets SettingsApply rebuild the label instead of reusing the
                // disposed one; if ObjectDispose throws, this line is skipped and the field keeps
                // the label.
                mclsText = null;
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                // Captured for the closing call rather than thrown from the disposal path.
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.SystemOtherMethod, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
        }
        #endregion
    }
}
