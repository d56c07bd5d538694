/*
 * Wraps a single UCLabel in a container and adds a CAnimation that rewrites the label's text as it
 * runs. The constructor builds both children, routes their errors to Handler_OnErrorOccurred and
 * subscribes to the animation's step and finish events. Each step writes the current percent value
 * as a whole number, and both finishing and disabling write mintEndValue. Text, colour and layout
 * calls go straight to the inner label, and the toolbar's ButtonCaption font is applied again
 * before every measurement. After ChildObjectsDispose clears both fields, calls that touch them
 * throw inside their try blocks and the error goes to AfterBodyProcess.
 */
using System;
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGPortableUISettingsProvider2;
using XALabel1;
using Xamarin.Forms;

using ExceptionService = GalroRio.CExceptionService;
using MethodErrorHandleTypesEnum = GalroRio.MethodErrorHandleTypesEnum;

namespace PGXamarinBaseToolbarSkin4
{
    /// <summary>
    /// Контрол надписи.
    /// </summary>
    internal class UCAnimatedLabel : CContainer, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Длительность анимации.
        /// </summary>
        const double ANIMATION_DURATION = 1200.0;


        /// <summary>
        /// Надпись.
        /// </summary>
        UCLabel mclsLabel;


        /// <summary>
        /// Анимация надписи.
        /// </summary>
        CAnimation mclsAnimation;


        /// <summary>
        /// Начальное значение анимации.
        /// </summary>
        int mintStartValue;


        /// <summary>
        /// Конечное значение анимации.
        /// </summary>
        int mintEndValue;


        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public UCAnimatedLabel()
        {
            // The constructor takes no parameters, so there is nothing to report.
            object[,] объектыМетода = null;

            // Each method passes its own signature string as имяМетода, together with its type, to
            // BeforeBodyProcess.
            const string имяМетода = "UCAnimatedLabel()";

            // The three error slots follow one pattern in every method: исключение takes a caught
            // error, исключениеМетода is never set in this class, and составноеИсключение is
            // filled by BeforeBodyProcess through ref.
            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                // Constructor is passed as the handling kind, where the other methods pass
                // MethodBody, EventHandlerProcess or InternalResizeProcess.
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // Создание дочерних контролов
                mclsLabel = new UCLabel();
                // Label errors are routed to Handler_OnErrorOccurred, which hands them to the
                // exception service with this control as the source.
                mclsLabel.OnErrorOccurred += Handler_OnErrorOccurred;

                // Adding the label as a child makes it part of this container; InternalResize
                // later only moves and sizes it.
                ChildAppend(mclsLabel);

                // Настройки контрола.
                mclsLabel.HorizontalTextAlignment = TextAlignment.End;
                // Text is pushed to the right edge and centred vertically inside the label's own
                // box, which InternalResize sizes to the text height.
                mclsLabel.VerticalTextAlignment = TextAlignment.Center;

                // Шрифт надписи.
                SToolbarFonts клсШрифтыПанели = CFontProvider.ToolbarFontsGet();
                // The font comes from the shared toolbar fonts; MinHeightGet and InternalResize
                // apply it again before they measure.
                CFontManager.FontSettingsApply(mclsLabel, клсШрифтыПанели.ButtonCaption);

                // Создание анимации
                mclsAnimation = new CAnimation();
                // The animation reports its errors the same way as the label.
                mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
                // Each step writes the current value and finish writes mintEndValue, so the label
                // ends on the target even if the last step was rounded down.
                mclsAnimation.OnAnimationProcess += Animation_OnAnimationProcess;
                mclsAnimation.OnAnimationFinish += Animation_OnAnimationFinish;
                // CubicOut makes the value change quickly at first and slowly toward the end.
                mclsAnimation.Easing = Easing.CubicOut;
            }
            catch (System.Exception внешнееИсключение)
            {
                // If the constructor fails part way, the fields set so far stay as they are and
                // the error goes to AfterBodyProcess.
                исключение = внешнееИсключение;
            }

            // Runs after both the normal and the failed path, receiving the caught error together
            // with the composite from BeforeBodyProcess.
            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Завершить анимацию значения.
        /// </summary>
        /// <param name="iSender">Объект, вызвавший событие.</param>
        /// <param name="iOwner">Анимируемый элемент управления.</param>
        /// <created>03.04.2015</created>
        /// <changed>03.04.2015</changed>
        /// --------------------------------------------------------------------------------
        void Animation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
        {
            // Sender and owner are listed for AfterBodyProcess; the body does not use them.
            object[,] объектыМетода = new object[,] { { "iSender", iSender }, { "iOwner", iOwner } };

            const string имяМетода = "Animation_OnAnimationFinish(SolneDex.CAnimation, Xamarin.Forms.IAnimatable)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                // EventHandlerProcess is the handling kind used for the animation and error
                // callbacks.
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerProcess,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // Writes mintEndValue with the default integer format, so once the animation stops
                // the text lands exactly on the target.
                mclsLabel.Text = mintEndValue.ToString();
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerProcess,
                                                this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Обработать шаг анимации значения.
        /// </summary>
        /// <param name="iSender">Объект, вызвавший событие.</param>
        /// <param name="iOwner">Анимируемый элемент управления.</param>
        /// <param name="iPercentValue">Достигнутое значение процента анимации.</param>
        /// <param name="iElapsedTime">Прошедшее время.</param>
        /// <param name="iIsReverse">Циклично-реверсивная ли анимация.</param>
        /// <param name="iCurrentRepeatCount">Текущий номер повтора анимации.</param>
        /// <created>03.04.2015</created>
        /// <changed>03.04.2015</changed>
        /// --------------------------------------------------------------------------------
        void Animation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime,
                                          bool iIsReverse, long iCurrentRepeatCount)
        {
            // Six arguments are listed for the exception report; only iPercentValue is used.
            object[,] объектыМетода = new object[,] { { "iSender", iSender }, { "iOwner", iOwner }, { "iPercentValue", iPercentValue }, 
                                                      { "iElapsedTime", iElapsedTime }, { "iIsReverse", iIsReverse }, { "iCurrentRepeatCount", iCurrentRepeatCount } };

            const string имяМетода = "Animation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerProcess,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // The cast truncates toward zero, so 42.9 shows as "42" and -0.5 as "0"; the
                // fraction never appears, and the finish handler writes the final text.
                mclsLabel.Text = ((int)iPercentValue).ToString();
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerProcess,
                                               this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Установить текст надписи.
        /// </summary>
        /// <param name="iText">Текст надписи.</param>
        /// <created>23.04.2015</created>
        /// <changed>23.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public void TextSet(string iText)
        {
            // iText may be any string, including null, and is passed to the label unchanged.
            object[,] объектыМетода = new object[,] { { "iText", iText } };

            const string имяМетода = "TextSet(System.String)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // The text is set directly; a running animation overwrites it on its next step or
                // when it finishes.
                mclsLabel.Text = iText;
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                               this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Минимально допустимая длина контейнера.
        /// </summary>
        /// <returns>Минимально допустимая длина контейнера</returns>
        /// <created>23.04.2015</created>
        /// <changed>23.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public double MinWidthGet()
        {
            object[,] объектыМетода = null;

            const string имяМетода = "MinWidthGet()";

            double результат = 0d;
            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // Always 0: the label asks for no minimum width and takes whatever width
                // InternalResize gives it.
                результат = 0d;
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
            return результат;
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Минимально допустимая высота контейнера.
        /// </summary>
        /// <param name="iWidth">Фиксированная ширина контейнера.</param>
        /// <returns>Минимально допустимая высота контейнера
        /// </returns>
        /// <created>23.04.2015</created>
        /// <changed>23.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public double MinHeightGet(double iWidth)
        {
            // MinHeightGet and InternalResize measure the same way, so the height reported here
            // matches the height that layout assigns for the same width.
            object[,] объектыМетода = new object[,] { { "iWidth", iWidth } };

            const string имяМетода = "MinHeightGet(System.Double)";

            double результат = 0d;
            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // Шрифт надписи.
                SToolbarFonts клсШрифтыПанели = CFontProvider.ToolbarFontsGet();
                // The font is applied again first, so the measurement uses the current
                // ButtonCaption font, as InternalResize does.
                CFontManager.FontSettingsApply(mclsLabel, клсШрифтыПанели.ButtonCaption);

                // The label's text height for width iWidth; if the call fails, результат stays 0.
                результат = mclsLabel.TextHeightGet(iWidth);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
            // If measuring fails, 0 is returned once AfterBodyProcess completes, the same value
            // that MinWidthGet always gives.
            return результат;
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Перераспределить контролы в изменившемся контейнере.
        /// </summary>
        /// <param name="iWidth">Ширина контейнера.</param>
        /// <param name="iHeight">Высота контейнера.</param>
        /// <created>22.05.2015</created>
        /// <changed>22.05.2015</changed>
        /// --------------------------------------------------------------------------------
        public override void Resize(double iWidth, double iHeight)
        {
            object[,] объектыМетода = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

            const string имяМетода = "Resize(System.Double, System.Double)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // All layout work happens in InternalResize, which is handled with the
                // InternalResizeProcess kind instead of MethodBody.
                InternalResize(iWidth, iHeight);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                               this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Установить настройки цветов.
        /// </summary>
        /// <param name="iBackColor">Цвет заливки.</param>
        /// <param name="iForeColor">Цвет надписи.</param>
        /// <created>20.05.2015</created>
        /// <changed>20.05.2015</changed>
        /// --------------------------------------------------------------------------------
        public void ColorsSet(uint? iBackColor, uint? iForeColor)
        {
            object[,] объектыМетода = new object[,] { { "iBackColor", iBackColor }, { "iForeColor", iForeColor } };

            const string имяМетода = "ColorsSet(System.Nullable<System.UInt32>, System.Nullable<System.UInt32>)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // Each colour is optional, and null leaves the current value untouched, so
                // ColorsSet(null, 0xFF000000) changes only the text colour. Values are packed ARGB
                // as Color.FromUint reads them, so 0xFF000000 is opaque black.
                if (iBackColor.HasValue) mclsLabel.BackgroundColor = Color.FromUint(iBackColor.Value);
                if (iForeColor.HasValue) mclsLabel.TextColor = Color.FromUint(iForeColor.Value);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Контрол стал доступен или недоступен.
        /// </summary>
        /// <param name="iIsEnabled">Контрол доступен.</param>
        /// <created>08.04.2015</created>
        /// <changed>08.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public void EnabledSet(bool iIsEnabled)
        {
            object[,] объектыМетода = new object[,] { { "iIsEnabled", iIsEnabled } };

            const string имяМетода = "EnabledSet(System.Boolean)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // Only disabling matters, and only while an animation runs; enabling, or disabling
                // an idle label, changes nothing.
                if (!iIsEnabled && mclsAnimation.IsStarted)
                {
                    // The animation is stopped before the text is set, so no later step can
                    // overwrite the end value.
                    mclsAnimation.Stop();

                    // Writes the same end text as the finish handler, so the label is not left
                    // showing a partial value.
                    mclsLabel.Text = mintEndValue.ToString();
                }
            }
            catch (System.Exception внешнееИсключение)
            {
                // The error is kept for AfterBodyProcess; if Stop fails, the text stays as it was.
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                               this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Перераспределить контролы внутри контейнера.
        /// </summary>
        /// <param name="iWidth">Ширина контейнера.</param>
        /// <param name="iHeight">Высота контейнера.</param>
        /// <created>22.05.2015</created>
        /// <changed>22.05.2015</changed>
        /// --------------------------------------------------------------------------------
        void InternalResize(double iWidth, double iHeight)
        {
            object[,] объектыМетода = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

            const string имяМетода = "InternalResize(System.Double, System.Double)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalResizeProcess,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // Шрифт надписи.
                SToolbarFonts клсШрифтыПанели = CFontProvider.ToolbarFontsGet();
                // The font is applied again, so the measured height fits the font in use. The
                // label then spans the full width at its text height and is centred vertically,
                // rounded down: with iHeight 44 and text height 19 the top is Floor(12.5) = 12.
                // Text taller than the box gives a negative top, so a height of 10 and a text
                // height of 15 give -3.
                CFontManager.FontSettingsApply(mclsLabel, клсШрифтыПанели.ButtonCaption);

                // На ширине Width рассчитать минимальную Height подписи.
                double высотаПодписи = mclsLabel.TextHeightGet(iWidth);

                // Установить местоположение подписи.
                mclsLabel.SizeAndPositionSet(0.0, Math.Floor((iHeight - высотаПодписи) / 2.0),
                                               iWidth, высотаПодписи);
            }
            catch (System.Exception внешнееИсключение)
            {
                // The label keeps its previous size and position if the failure came before
                // SizeAndPositionSet.
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalResizeProcess,
                                                 this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }

        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Обработать исключение.
        /// </summary>
        /// <param name="iSender">Объект, вызвавший событие.</param>
        /// <param name="iException">Исключение.</param>
        /// <created>02.04.2015</created>
        /// <changed>02.04.2015</changed>
        /// <seealso cref="IExceptionHandle"/>
        /// --------------------------------------------------------------------------------
        void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // iException is the child's error; iSender is listed only for the report.
            object[,] объектыМетода = new object[,] { { "iSender", iSender }, { "iException", iException } };

            const string имяМетода = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerProcess,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // The exception is passed on with this control, not the child, as the source
                // argument.
                ExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerProcess,
                                               this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Разрушить дочерние объекты.
        /// </summary>
        /// <created>24.04.2015</created>
        /// <changed>24.04.2015</changed>
        /// <seealso cref="IDisposableObject"/>
        /// --------------------------------------------------------------------------------
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            object[,] объектыМетода = null;

            const string имяМетода = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeChildObjects,
                                                   this, typeof(UCAnimatedLabel), имяМетода, ref составноеИсключение);

                // The label is released first, then the animation; each field is cleared right
                // after its release, so later calls fail on null instead of reaching a disposed
                // object.
                ExceptionService.ObjectDispose(mclsLabel, true);
                mclsLabel = null;

                ExceptionService.ObjectDispose(mclsAnimation, true);
                mclsAnimation = null;
            }
            catch (System.Exception внешнееИсключение)
            {
                // If releasing the label fails, the animation is not released in this call.
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeChildObjects,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }
    }
}
