/*
 * Shows one dictionary answer as a centred, word-wrapped label on a background whose colours
 * follow the answer's check state. The constructor builds the label and applies the unchecked
 * colours. DataRefresh then sets the state and text from the supplied data, and Resize applies the
 * answer font and centres the text vertically in the given box. The layout overrides report a
 * fixed height taken from the size provider and a width that is not fixed. Each method runs its
 * body inside the same CExceptionService wrapper, and the label's own errors are routed back
 * through this control.
 */
using System;
using SolneDex;
using PGDictionaryPage3;
using PGXamarinToolbarSkin4;
using PGPortableUISettingsProvider2;
using GarviViaCommonLogicDecl1;
using XAButton1;
using XASvgView1;
using XALabel1;
using AIPortableService2;
using GalroRio;
using GarviViaCommonLogic1;
using PGQuestionPage1;
using PGXamarinCommonSkin1;

namespace PGXamarinDictionaryPageSkin4
{
    /// <summary>
    /// Answer skin whose only child is the text label. It also implements
    /// IChildObjectsDisposeMethod so that the label can be released explicitly.
    /// </summary>
    public class UCDictionaryAnswerSkin : ADictionaryAnswerSkin, IChildObjectsDisposeMethod
    {
        #region Поля, свойства
        /// <summary>
        /// The single child label. It is created in the constructor and set to null by
        /// ChildObjectsDispose, and every other method reads it without a null check.
        /// </summary>
        private UCLabel mclsText;
        #endregion

        #region Конструктор
        public UCDictionaryAnswerSkin() : base()
        {
            #region Подготовка
            // Every method follows the same pattern. BeforeBodyProcess runs first, any exception
            // from the body is caught into a local, and that local is handed to AfterBodyProcess
            // together with the method kind, sender and argument names. What happens to the error
            // after that is decided by the service, not here.
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof (UCDictionaryAnswerSkin);           
            string method = "UCDictionaryAnswerSkin()";

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, msender, classType, method, ref composite);
            #endregion

                // The label must exist before StateSet runs below, because StateSet applies the
                // foreground colour to it.
                mclsText = (UCLabel)CUserInterface.TextBlockCreate();
                // Subscribing routes errors raised by the label to Handler_OnErrorOccurred, which
                // forwards them with this control as the sender.
                mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
                // Word wrap lets long answers take several lines. Resize measures the wrapped
                // height at the full width to centre the block.
                mclsText.LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap;
                mclsText.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;

                // Adds the label to this control's children so it is laid out and shown.
                ChildAppend(mclsText);

                // Gives the control its unchecked colours before any data arrives. Until
                // DataRefresh is called, the text stays unset.
                StateSet(AnswerStatesEnum.UncheckedAnswer);

            #region Завершение
            } catch (Exception e) {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, msender, exception, composite, argsNames, metadata);
            #endregion
        }
        #endregion

        #region Открытые методы
        public override void DataRefresh(SDictionaryAnswerSkinData iData)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            // Argument names and values are collected for AfterBodyProcess to use if the body
            // fails.
            object[,] argsNames = new object[,] {{"iData",iData}};
            Type classType = typeof (UCDictionaryAnswerSkin);           
            string method = "DataRefresh(PGDictionaryPage3.SDictionaryAnswerSkinData)";

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
            #endregion

                // Starting from an empty string means null data clears the label. In that case the
                // current colour state is kept, because StateSet is skipped.
                string answerText = string.Empty;
                if (iData != null)
                {
                    // The state is applied before the text is assigned. Both only change the
                    // label's colours and content, so the order does not affect layout.
                    StateSet(iData.AnswerCheck);

                    answerText = iData.AnswerText;
                }

                // Changing the text does not re-measure or reposition the label here. The vertical
                // centring is recalculated only on the next Resize.
                mclsText.Text = answerText;

            #region Завершение
            } catch (Exception e) {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion
        }

        public override void Resize(double iWidth, double iHeight)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = new object[,] {{"iWidth",iWidth}, {"iHeight",iHeight}};
            Type classType = typeof (UCDictionaryAnswerSkin);           
            string method = "Resize(System.Double, System.Double)";

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
            #endregion

                CSizeProvider.QuestionPageSkinSizesGet();
                
                // The answer font is applied before measuring, because TextHeightGet depends on
                // the font that is in effect at that moment.
                SQuestionPageFonts fonts = CFontProvider.QuestionPageFontsGet();
                CFontManager.FontSettingsApply(mclsText,fonts.AnswerFont);

                // The label always takes the full width it is given, and its horizontal centring
                // comes from HorizontalTextAlignment set in the constructor.
                double width = iWidth;
                double textHeight = mclsText.TextHeightGet(width);

                // The top offset is half the leftover height, rounded up. For example, iHeight 60
                // and textHeight 21 give ceil(19.5) = 20, so the text spans 20 to 41. If the text
                // is taller than the box, the offset goes negative: iHeight 20 and textHeight 31
                // give ceil(-5.5) = -5.
                SRect rect = new SRect(0,Math.Ceiling(0.5*(iHeight-textHeight)), width, textHeight);
                mclsText.SizeAndPositionSet(rect);

            #region Завершение
            } catch (Exception e) {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion
        }
        #endregion

        #region Закрытые методы
        /// <summary>
        /// Receives errors raised by the child label.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = new object[,] {{"iSender",iSender}, {"iException",iException}};
            Type classType = typeof (UCDictionaryAnswerSkin);           
            string method = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurredHandle, msender, classType, method, ref composite);
            #endregion

                // Passes the label's exception on with this control as the sender, through the
                // service's non-isolating error path.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

            #region Завершение
            } catch (Exception e) {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurredHandle, msender, exception, composite, argsNames, metadata);
            #endregion
        }

        #region Интерфейс IChildObjectsDisposeMethod
        /// <summary>
        /// Explicit implementation, so it can be reached only through an IChildObjectsDisposeMethod
        /// reference.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof (UCDictionaryAnswerSkin);           
            string method = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethodExplicitImplementation, msender, classType, method, ref composite);
            #endregion

                // The label is disposed first and the reference cleared afterwards. After this,
                // DataRefresh, Resize and StateSet would dereference a null label inside their try
                // blocks.
                CExceptionService.ObjectDispose(mclsText, true);
                mclsText = null;

            #region Завершение
            } catch (Exception e) {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethodExplicitImplementation, msender, exception, composite, argsNames, metadata);
            #endregion
        }
        #endregion
        #endregion

        #region Переопределяемые методы родительского класса
        /// <summary>
        /// The body sets nothing, so result keeps its default value of 0.
        /// </summary>
        public override double FixedWidthGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof (UCDictionaryAnswerSkin); 
            string method = "FixedWidthGet()";
            // Initialised to the default value so that a value is returned even if the body fails
            // and the exception is only recorded.
            double result = default(double);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// Reports that the height is fixed. The value itself comes from FixedHeightGet.
        /// </summary>
        public override bool IsFixedHeight()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof (UCDictionaryAnswerSkin); 
            string method = "IsFixedHeight()";
            bool result = default(bool);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // This pairs with FixedHeightGet, which supplies the height used when this is
                // true.
                result = true;
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// Reports that the width is not fixed, so this skin takes whatever width it is given in
        /// Resize.
        /// </summary>
        public override bool IsFixedWidth()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof (UCDictionaryAnswerSkin); 
            string method = "IsFixedWidth()";
            bool result = default(bool);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                result = false;
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// The body sets nothing, so result keeps its default value of 0 whatever iWidth is.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = new object[,] 
                {
                    {
                        "iWidth", iWidth
                    }
                };
            Type classType = typeof (UCDictionaryAnswerSkin); 
            string method = "MinHeightGet(System.Double)";
            double result = default(double);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// The height does not depend on iWidth.
        /// </summary>
        public override double FixedHeightGet(double iWidth)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = new object[,] 
                {
                    {
                        "iWidth", iWidth
                    }
                };
            Type classType = typeof (UCDictionaryAnswerSkin); 
            string method = "FixedHeightGet(System.Double)";
            double result = default(double);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The size provider is asked on every call rather than caching the value, so the
                // height follows whatever sizes the provider returns at that moment. If the
                // provider throws, the method returns 0.
                result = CSizeProvider.QuestionPageSkinSizesGet().AnswerHeight;
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// The body sets nothing, so result keeps its default value of 0.
        /// </summary>
        public override double MinWidthGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof (UCDictionaryAnswerSkin); 
            string method = "MinWidthGet()";
            double result = default(double);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }
        #endregion

        #region Закрытые методы
        /// <summary>
        /// Sets the control background and the label's text colour for the given answer state. The
        /// colours are fetched from CColorProvider on each call.
        /// </summary>
        private void StateSet(AnswerStatesEnum iState)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = new object[,] 
                {
                    {
                        "iState", iState
                    }
                };
            Type classType = typeof (UCDictionaryAnswerSkin); 
            string method = "StateSet(GarviViaCommonLogicDecl1.AnswerStatesEnum)";

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClosedMethod, msender, classType, method, ref composite);
                #endregion

                // Each case reads its own settings block from the same colours object. The
                // background goes on this control and only the foreground goes on the label.
                SQuestionPageColors colors = CColorProvider.QuestionPageColorsGet();
                switch (iState)
                {
                    case AnswerStatesEnum.EvveVo:
                        Background = colors.EvveVoColorSettings.Background.Value;
                        // A new SColorSettings with only Foreground set is passed, so the label
                        // receives the text colour from this state's settings.
                        CColorManager.ColorSettingsApply(mclsText, new SColorSettings {Foreground = colors.EvveVoColorSettings.Foreground});
                        break;
                    case AnswerStatesEnum.InevveVo:
                        Background = colors.InevveVoColorSettings.Background.Value;
                        CColorManager.ColorSettingsApply(mclsText, new SColorSettings {Foreground = colors.InevveVoColorSettings.Foreground});
                        break;
                    case AnswerStatesEnum.UncheckedAnswer:
                        // The unchecked case first applies only the foreground, like the other two
                        // cases, and then applies the whole UncheckedAnswerColorSettings block to
                        // the label.
                        Background = colors.UncheckedAnswerColorSettings.Background.Value;
                        CColorManager.ColorSettingsApply(mclsText, new SColorSettings {Foreground = colors.UncheckedAnswerColorSettings.Foreground});
                        CColorManager.ColorSettingsApply(mclsText, colors.UncheckedAnswerColorSettings);
                        break;
                    default:
                        // Any value outside the three handled states is reported through
                        // SystemExceptionThrow. An exception raised there is caught by the catch
                        // below and passed to AfterBodyProcess, and the colours are left as they
                        // were.
                        CExceptionService.SystemExceptionThrow("Обнаружено нераспознанное значение нумератора AnswerStatesEnum.");
                        break;
                }

                
                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClosedMethod, msender, exception, composite, argsNames, metadata);
            #endregion
        }
        #endregion
    }
}
