using AIPortableService2;
using System;
using XAMessageBox2;

namespace PGXamarinMessageBoxSkin4
{
    /// <summary>
    /// Skin manager of the rich message box (XAMessageBox2, which asks CSkinService for DialogBox), in
    /// the look of PGXamarinMessageBoxSkin2: a background over the whole page, a box of the message box
    /// width and height in its middle with the caption on top, the message (a web view on the rich
    /// content) between two separators, and a row of equal buttons (PGXamarinMessageBoxSkin2's button
    /// skins) at the bottom. Sizes, colours and fonts are those PGXamarinMessageBoxSkin2 takes.
    /// </summary>
    public class CSkinManager : XAMessageBox2.ASkinManager
    {
        private SSkinManagerSettings mclsSettings;
        private UCBackgroundSkin mclsBackgroundSkin;
        private UCContainerSkin mclsContainerSkin;
        private UCCaptionSkin mclsCaptionSkin;
        // Names the button skin managers of PGXamarinMessageBoxSkin2 (their settings type is its own).
        private PGXamarinMessageBoxSkin2.CMessageBoxSkinManager mclsButtonSkinManagerSource;

        #region Реализация методов базового класса
        /// <summary>
        /// Keeps the box type and buttons; the skins made before take the colours of the new type.
        /// </summary>
        public override void SettingsApply(SSkinManagerSettings iSettings)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = new object[,] { { "iSettings", iSettings } };
            Type vloObject_Type = typeof(CSkinManager);
            string vloMethod_Name = "SettingsApply(XAMessageBox2.SSkinManagerSettings)";
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Сохранить настройки
                mclsSettings = iSettings;

                // The box reuses its skins: they are coloured again for this box's type.
                mclsBackgroundSkin?.ColorsApply(TypeColorsGet());
                mclsContainerSkin?.ColorsApply(TypeColorsGet());
                mclsCaptionSkin?.ColorsApply(TypeColorsGet());
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
        }

        public override ABackgroundSkin BackgroundSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(CSkinManager);
            string vloMethod_Name = "BackgroundSkinGet()";
            ABackgroundSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин фона
                mclsBackgroundSkin = new UCBackgroundSkin();
                mclsBackgroundSkin.ColorsApply(TypeColorsGet());
                vloResult = mclsBackgroundSkin;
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

        public override AContainerSkin ContainerSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(CSkinManager);
            string vloMethod_Name = "ContainerSkinGet()";
            AContainerSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин контейнера (он спрашивает у менеджера число и ширину кнопок)
                mclsContainerSkin = new UCContainerSkin(this);
                mclsContainerSkin.ColorsApply(TypeColorsGet());
                vloResult = mclsContainerSkin;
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

        public override ACaptionSkin CaptionSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(CSkinManager);
            string vloMethod_Name = "CaptionSkinGet()";
            ACaptionSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин заголовка
                mclsCaptionSkin = new UCCaptionSkin();
                mclsCaptionSkin.ColorsApply(TypeColorsGet());
                vloResult = mclsCaptionSkin;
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
        /// The spelling MesageSkinGet must match the base class member it overrides.
        /// </summary>
        public override AMessageSkin MesageSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(CSkinManager);
            string vloMethod_Name = "MesageSkinGet()";
            AMessageSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин сообщения
                vloResult = new UCMessageSkin();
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
        /// The box keeps a button skin for each place in its row; the button's type and roles reach it
        /// later through its SettingsApply.
        /// </summary>
        public override AButtonSkin ButtonSkinGet(SSkinButtonSettings iButtonSettings)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = new object[,] { { "iButtonSettings", iButtonSettings } };
            Type vloObject_Type = typeof(CSkinManager);
            string vloMethod_Name = "ButtonSkinGet(XAMessageBox2.SSkinButtonSettings)";
            AButtonSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин кнопки
                vloResult = new UCButtonSkin(this);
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
        /// Places the parts as PGXamarinMessageBoxSkin2 does: the box (the container) is the message
        /// box width, centred on the page; the caption fills its top; the message is inset by the text
        /// margins under the caption's separator and over the buttons' one; the buttons are at the
        /// bottom, the first at the left, the last at the right, one between them in the middle.
        /// </summary>
        public override SOffsets OffsetsGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(CSkinManager);
            string vloMethod_Name = "OffsetsGet()";
            SOffsets vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                PGPortableUISettingsProvider2.SMessageBoxSkinSizes vloSizes = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet();
                // The page in the units the box is laid out in (as the application service sizes pages).
                double vloPageWidth = CUnitConverter.LogToPhysicalPixelsConvert(CDeviceInformation.DeviceInformation.PageRectLogicalPixels).Width;
                double vloBoxWidth = BoxWidthGet();
                double vloBoxLeft = Math.Floor((vloPageWidth - vloBoxWidth) / 2);

                vloResult = new SOffsets();
                vloResult.BackgroundOffsets = OffsetsCreate(HorizontalAlignmentTypesEnum.Left, VerticalAlignmentTypesEnum.Top, new SOffset(0, 0, 0, 0));
                vloResult.ContainerOffsets = OffsetsCreate(HorizontalAlignmentTypesEnum.Left, VerticalAlignmentTypesEnum.Top, new SOffset(vloBoxLeft, 0, vloPageWidth - vloBoxLeft - vloBoxWidth, 0));
                vloResult.CaptionOffsets = OffsetsCreate(HorizontalAlignmentTypesEnum.Left, VerticalAlignmentTypesEnum.Top, new SOffset(0, 0, 0, 0));
                vloResult.MessageOffsets = OffsetsCreate(HorizontalAlignmentTypesEnum.Left, VerticalAlignmentTypesEnum.Top,
                    new SOffset(vloSizes.TextMarginWidth, vloSizes.TopSeparatorHeight + vloSizes.MessageFromCaptionOffset, vloSizes.TextMarginWidth, vloSizes.BottomSeparatorHeight));
                for (int vloIndex = 0; vloIndex < mclsSettings.Buttons.Count; vloIndex++)
                {
                    HorizontalAlignmentTypesEnum vloAlignment = HorizontalAlignmentTypesEnum.Center;
                    if (vloIndex == 0)
                    {
                        vloAlignment = HorizontalAlignmentTypesEnum.Left;
                    }
                    else if (vloIndex == mclsSettings.Buttons.Count - 1)
                    {
                        vloAlignment = HorizontalAlignmentTypesEnum.Right;
                    }
                    vloResult.ButtonOffsets.Add(mclsSettings.Buttons[vloIndex], OffsetsCreate(vloAlignment, VerticalAlignmentTypesEnum.Bottom, new SOffset(0, 0, 0, 0)));
                }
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
        #endregion

        #region Методы для скинов
        /// <summary>
        /// The colours of the box's type (Info, Warning or Error; the other names are aliases of these).
        /// </summary>
        internal PGPortableUISettingsProvider2.SMessageBoxTypeColors TypeColorsGet()
        {
            PGPortableUISettingsProvider2.SMessageBoxColors vloColors = PGPortableUISettingsProvider2.CColorProvider.MessageBoxColorsGet();
            PGPortableUISettingsProvider2.SMessageBoxTypeColors vloResult = null;
            switch (mclsSettings.MessageBoxType)
            {
                case MessageBoxTypesEnum.Info:
                    vloResult = vloColors.InfoColors;
                    break;
                case MessageBoxTypesEnum.Warning:
                    vloResult = vloColors.WarningColors;
                    break;
                case MessageBoxTypesEnum.Error:
                    vloResult = vloColors.ErrorColors;
                    break;
                default:
                    GalroRio.CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора MessageBoxTypesEnum", "mclsSettings.MessageBoxType", mclsSettings.MessageBoxType);
                    break;
            }
            return vloResult;
        }

        /// <summary>
        /// The box type, for the button skins' colours.
        /// </summary>
        internal MessageBoxTypesEnum MessageBoxTypeGet()
        {
            return mclsSettings.MessageBoxType;
        }

        /// <summary>
        /// The button skin manager of PGXamarinMessageBoxSkin2 for a button of the box.
        /// </summary>
        internal SDynamicReference ButtonSkinManagerGet(string iCaption, bool iIsDefault, bool iIsCancel)
        {
            if (mclsButtonSkinManagerSource == null)
            {
                mclsButtonSkinManagerSource = new PGXamarinMessageBoxSkin2.CMessageBoxSkinManager();
            }
            return mclsButtonSkinManagerSource.ButtonSkinManagerGet(mclsSettings.MessageBoxType, iCaption, iIsDefault, iIsCancel);
        }

        /// <summary>
        /// The number of buttons in the row.
        /// </summary>
        internal int ButtonCountGet()
        {
            return mclsSettings.Buttons.Count;
        }

        /// <summary>
        /// The box is as wide as PGXamarinMessageBoxSkin2's (the page, without a maximum width).
        /// </summary>
        internal double BoxWidthGet()
        {
            double? vloMaxWidth = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet().MaxWidth;
            double vloPageWidth = CUnitConverter.LogToPhysicalPixelsConvert(CDeviceInformation.DeviceInformation.PageRectLogicalPixels).Width;
            return Math.Min(vloMaxWidth ?? vloPageWidth, vloPageWidth);
        }

        /// <summary>
        /// The buttons share the box width less the separators between them; for example, a 640 box
        /// with two buttons and a separator of 1 gives buttons of 319.
        /// </summary>
        internal double ButtonWidthGet()
        {
            double vloSeparatorWidth = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet().ButtonSeparatorWidth;
            return Math.Floor((BoxWidthGet() - ((ButtonCountGet() - 1) * vloSeparatorWidth)) / ButtonCountGet());
        }

        private static SControlOffsets OffsetsCreate(HorizontalAlignmentTypesEnum iHorizontalAlignment, VerticalAlignmentTypesEnum iVerticalAlignment, SOffset iOffsets)
        {
            SControlOffsets vloResult = new SControlOffsets();
            vloResult.HorizontalAlignment = iHorizontalAlignment;
            vloResult.VerticalAlignment = iVerticalAlignment;
            vloResult.Offsets = iOffsets;
            return vloResult;
        }
        #endregion

        #region Конструкторы
        public CSkinManager()
        {
        }
        #endregion
    }
}
