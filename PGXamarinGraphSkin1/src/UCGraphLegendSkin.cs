/*
 * Builds one legend entry from two children held by the container: a filled BoxView swatch and a
 * Label caption. SettingsApply sets the swatch colour, the caption colours and the caption text.
 * Resize and FixedHeightGet then apply the legend font and measure that text, so the text should
 * be set before either is used for layout. Sizes, fonts and colours are read from the shared
 * providers on every call rather than cached. Every method wraps its body in the same
 * CExceptionService before/after pattern, and ChildObjectsDispose releases both children and nulls
 * the fields, after which the entry must not be configured or laid out again.
 */
using System;
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGPortableUISettingsProvider2;
using Xamarin.Forms;

namespace PGXamarinGraphSkin1
{
    // Элемент легенды
    internal class UCGraphLegendSkin : CContainer, IChildObjectsDisposeMethod
    {
        // Закрашенный прямоугольник
        private BoxView mclsBox;

        // Надпись с названием графика
        private Label mclsCaption;

        // Конструктор
        public UCGraphLegendSkin() : base()
            // Выполнение базового кода
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            // These locals are what BeforeBodyProcess and AfterBodyProcess receive: the handling
            // kind, the argument table (null because the constructor takes no parameters), the
            // declaring type and the signature string used as the method name.
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Constructor;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphLegendSkin);
            string lstrMethodName = "UCGraphLegendSkin()";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Swatch first, then caption: both are created once here and reused by every later
                // SettingsApply, Resize and FixedHeightGet, which dereference these fields
                // directly.
                mclsBox = new BoxView();
                ChildAppend(mclsBox);
                mclsCaption = new Label();
                ChildAppend(mclsCaption);
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // The exception is kept rather than rethrown so that AfterBodyProcess below still
                // runs and receives it.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }

        // Применить настройки
        public void SettingsApply(uint iColor, string iLegend)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            // Name/value pairs of the parameters, handed to AfterBodyProcess together with any
            // caught exception.
            object[,] lobjArguments = { { "iColor", iColor }, { "iLegend", iLegend } };
            Type lclsBodyType = typeof(UCGraphLegendSkin);
            string lstrMethodName = "SettingsApply(System.UInt32, System.String)";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Графики
                SGraphColors lstrSettings = CColorProvider.GraphColorsGet();

                // Закрашенный прямоугольник
                mclsBox.BackgroundColor = Xamarin.Forms.Color.FromUint(iColor);

                // Подпись элемента легенды
                CColorManager.ColorSettingsApply(mclsCaption, lstrSettings.LegendTextColors);
                // The swatch colour was set above through Color.FromUint, which reads iColor as a
                // packed ARGB value. Start/Center alignment keeps the caption against the swatch
                // side and centred vertically within the frame Resize gives it.
                mclsCaption.HorizontalTextAlignment = TextAlignment.Start;
                mclsCaption.VerticalTextAlignment = TextAlignment.Center;
                // This text is what FixedHeightGet and Resize later measure with TextHeightGet, so
                // SettingsApply should run before them for the measured height to match the shown
                // caption.
                mclsCaption.Text = iLegend;
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess, as in the constructor.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }

        // Изменить размеры и положение
        public override void Resize(double iWidth, double iHeight)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            // Both sizes are recorded for AfterBodyProcess. Only iWidth shapes the layout below;
            // the heights come from the bar size and the measured text.
            object[,] lobjArguments = { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Type lclsBodyType = typeof(UCGraphLegendSkin);
            string lstrMethodName = "Resize(System.Double, System.Double)";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Размеры
                SGraphSizes lstrSizes = CSizeProvider.GraphSizesGet();

                // Шрифты
                SGraphFonts lstrFonts = CFontProvider.GraphFontsGet();

                // Координаты
                double ldblLeft = lstrSizes.LegendMargins.Left.Value;

                // Закрашенный прямоугольник
                mclsBox.SizeAndPositionSet(
                    lstrSizes.LegendMargins.Left.Value,
                    lstrSizes.LegendMargins.Top.Value,
                    lstrSizes.LegendBar.Width,
                    lstrSizes.LegendBar.Height);

                // Подпись элемента легенды
                CFontManager.FontSettingsApply(mclsCaption, lstrFonts.LegendFontSettings);

                // Ширина для текста
                double ldblTextWidth =
                    iWidth
                    - lstrSizes.LegendMargins.Left.Value
                    - lstrSizes.LegendBar.Width
                    - lstrSizes.LegendMargins.Left.Value
                    - lstrSizes.LegendMargins.Right.Value;

                // Высота текста
                double ldblTextHeight = mclsCaption.TextHeightGet(ldblTextWidth);

                // The caption starts after the left margin, the swatch and a second left margin
                // used as the gap, at the top margin. For example, Left 4, bar width 16, Right 4
                // and iWidth 200 give x = 24 and width 200-4-16-4-4 = 172, ending at 196 and
                // leaving the right margin free. Its height is the measured text height.
                mclsCaption.SizeAndPositionSet(
                    lstrSizes.LegendMargins.Left.Value + lstrSizes.LegendBar.Width +
                    lstrSizes.LegendMargins.Left.Value,
                    lstrSizes.LegendMargins.Top.Value,
                    ldblTextWidth,
                    ldblTextHeight);
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }

        // Получить минимальную ширину
        public double MinWidthGet()
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphLegendSkin);
            string lstrMethodName = "MinWidthGet()";
            // Starts at 0 and is returned after AfterBodyProcess, so a failure before the sum
            // leaves 0. The minimum counts only the left margin, the swatch and the right margin,
            // with no room reserved for text: Left 4, bar 16 and Right 4 give 24.
            Double ldblResult = default(Double);
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Размеры
                SGraphSizes lstrSizes = CSizeProvider.GraphSizesGet();

                // Результат
                ldblResult =
                    lstrSizes.LegendMargins.Left.Value
                    + lstrSizes.LegendBar.Width
                    + lstrSizes.LegendMargins.Right.Value;
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess; the result keeps its default of 0.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);

            // Результат
            return ldblResult;
        }

        // Получить фиксированную высоту
        public double FixedHeightGet(double iWidth)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            object[,] lobjArguments = { { "iWidth", iWidth } };
            Type lclsBodyType = typeof(UCGraphLegendSkin);
            string lstrMethodName = "FixedHeightGet(System.Double)";
            // The legend font is applied to the caption before measuring, so calling this changes
            // the Label's font just as Resize does. The text width uses the same formula as
            // Resize. The result is top margin + max(swatch height, wrapped text height) + bottom
            // margin. For example, Top 2, bar 12, text 30 and Bottom 2 give 34, while a 10 px
            // caption still gets 2 + 12 + 2 = 16.
            Double ldblResult = default(Double);
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Размеры
                SGraphSizes lstrSizes = CSizeProvider.GraphSizesGet();

                // Шрифты
                SGraphFonts lstrFonts = CFontProvider.GraphFontsGet();

                // Устанавливаем шрифт для подписи элемента легенды
                CFontManager.FontSettingsApply(mclsCaption, lstrFonts.LegendFontSettings);

                // Ширина для текста
                double ldblTextWidth =
                    iWidth
                    - lstrSizes.LegendMargins.Left.Value
                    - lstrSizes.LegendBar.Width
                    - lstrSizes.LegendMargins.Left.Value
                    - lstrSizes.LegendMargins.Right.Value;

                // Высота текста
                double ldblTextHeight = mclsCaption.TextHeightGet(ldblTextWidth);

                // Результат
                ldblResult =
                    lstrSizes.LegendMargins.Top.Value
                    + Math.Max(lstrSizes.LegendBar.Height, ldblTextHeight)
                    + lstrSizes.LegendMargins.Bottom.Value;
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess; the result keeps whatever value it held when the
                // failure occurred.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);

            // Результат
            return ldblResult;
        }

        // После окончания использования очищаем дочерние элементы перед уничтожением объекта
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            // Same scaffolding with the ChildsDispose kind and no arguments.
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.ChildsDispose;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphLegendSkin);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Закрашенный прямоугольник
                CExceptionService.ObjectDispose(mclsBox, false);
                // The field is nulled right after ObjectDispose. Any later SettingsApply, Resize
                // or FixedHeightGet would then dereference null, so this must be the last call on
                // the entry.
                mclsBox = null;

                // Подпись элемента легенды
                CExceptionService.ObjectDispose(mclsCaption, false);
                // Same release step for the caption, after the swatch.
                mclsCaption = null;
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }
    }
}
