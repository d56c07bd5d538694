/*
 * Lays out toolbar buttons in two groups, one packed from the left edge and one from the right,
 * using per-button margins and sizes. SettingsChanged stores the SToolbarSkinSettings object,
 * SettingsApply adopts the current button list, and Resize pairs the two by index, so
 * ButtonSkinSettings[i] describes mlstButtons[i] and must cover every button. FixedHeightGet and
 * MinWidthGet derive the bar's height and minimum width from the settings alone. Every method
 * catches its errors and passes them to AfterBodyProcess.
 */
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableService2;
using XAButton1;
using XAToolBar1;

using ExceptionService = GalroRio.CExceptionService;
using MethodErrorHandleTypesEnum = GalroRio.MethodErrorHandleTypesEnum;

namespace PGXamarinBaseToolbarSkin4
{
    /// <summary>
    /// Внешний вид панели кнопок.
    /// </summary>
    public class UCBaseToolbarSkin : AToolBarSkin
    {
        /// <summary>
        /// Holds the buttons adopted by the last SettingsApply, in layout order; it is null until
        /// then, and Resize, FixedHeightGet and MinWidthGet read its Count.
        /// </summary>
        List<UCButton> mlstButtons;
        /// <summary>
        /// The same settings object that the manager holds; its entries are matched to buttons by
        /// index.
        /// </summary>
        SToolbarSkinSettings mclsSettings;

        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <created>23.04.2015</created>
        /// <changed>23.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public UCBaseToolbarSkin()
        {
            object[,] объектыМетода = null;

            const string имяМетода = "UCBaseToolbarSkin()";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                // The constructor only opens and closes the exception scope; buttons and settings
                // arrive later.
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                                   this, typeof(UCBaseToolbarSkin), имяМетода, ref составноеИсключение);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Установить настройки.
        /// </summary>
        /// <param name="iSettings">Настройки.</param>
        /// <created>20.05.2015</created>
        /// <changed>20.05.2015</changed>
        /// --------------------------------------------------------------------------------
        internal void SettingsChanged(SToolbarSkinSettings iSettings)
        {
            object[,] объектыМетода = new object[,] { { "iSettings", iSettings } };

            const string имяМетода = "SettingsChanged(PGXamarinBaseToolbarSkin4.SToolbarSkinSettings)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCBaseToolbarSkin), имяМетода, ref составноеИсключение);

                // Only the reference is stored; nothing is laid out again until the next Resize.
                mclsSettings = iSettings;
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
        /// Установить настройки данных.
        /// </summary>
        /// <param name="iButtons">Кнопки.</param>
        /// <created>07.04.2015</created>
        /// <changed>20.05.2015</changed>
        /// --------------------------------------------------------------------------------
        public override void SettingsApply(IEnumerable<UCButton> iButtons)
        {
            object[,] объектыМетода = new object[,] { { "iButtons", iButtons } };

            const string имяМетода = "SettingsApply(System.Collections.Generic.IEnumerable<XAButton1.UCButton>)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCBaseToolbarSkin), имяМетода, ref составноеИсключение);

                // Buttons not in the previous list become children, and on the first call every
                // button is appended. iButtons is enumerated here, again for each old button and
                // once more for the copy, so it must yield the same buttons each time.
                foreach (UCButton клсКнопка in iButtons)
                    if (mlstButtons == null || !mlstButtons.Contains(клсКнопка))
                        ChildAppend(клсКнопка);

                // Old buttons missing from the new list are released; buttons present in both
                // lists keep their place as children.
                if (mlstButtons != null)
                    foreach (UCButton клсКнопка in mlstButtons)
                        if (!iButtons.Contains(клсКнопка))
                            ExceptionService.ObjectDispose(клсКнопка, false);

                // The copy keeps the caller's order, which Resize uses as the layout order.
                mlstButtons = new List<UCButton>(iButtons);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            // If the method failed part way, mlstButtons still holds its old list, because the
            // copy is the last step.
            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Перераспределить контролы в изменившемся контейнере.
        /// </summary>
        /// <param name="iWidth">Ширина контейнера.</param>
        /// <param name="iHeight">Высота контейнера.</param>
        /// <created>20.05.2015</created>
        /// <changed>20.05.2015</changed>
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
                                                   this, typeof(UCBaseToolbarSkin), имяМетода, ref составноеИсключение);

                // With no buttons nothing is placed; if SettingsApply has not run, mlstButtons is
                // null and this check throws into the catch.
                if (mlstButtons.Count > 0)
                {
                    // Расположить кнопки по порядку.
                    double r_МестоКурсора = 0;
                    // r_Ширина is the right-hand edge still free, and it moves left as right-group
                    // buttons are placed.
                    double r_Ширина = iWidth;

                    // Позиция последней вложенной кнопки.
                    int r_Последняя = mlstButtons.Count;

                    // Расположить кнопки по порядку.
                    for (int counter = 0; counter < mlstButtons.Count; counter++)
                    {
                        // Прерывание процесса
                        if (!mclsSettings.ButtonSkinSettings[counter].Margins.Left.HasValue)
                        {
                            // This button has no left margin, so it belongs to the right-hand
                            // group. The right pass ends at it.
                            r_Последняя = counter - 1;
                            // Example: with button A (left 8, right 4, width 40) and button B (no
                            // left margin, right 8, width 30) on width 300, A lands at x 8, B
                            // stops this pass with r_Последняя set to 0, and the right pass places
                            // B at 300 - 8 - 30 = 262.
                            break;
                        }

                        // The cursor advances by the left margin before the button is placed, so
                        // the button's x is the cursor after the margin.
                        r_МестоКурсора += mclsSettings.ButtonSkinSettings[counter].Margins.Left.Value;

                        double r_ШиринаКнопки = mclsSettings.ButtonSkinSettings[counter].Sizes.Width;
                        double r_ВысотаКнопки = mclsSettings.ButtonSkinSettings[counter].Sizes.Height;

                        // Место кнопки на шапке.
                        SRect клсМестоКнопки = new SRect(r_МестоКурсора, mclsSettings.ButtonSkinSettings[counter].Margins.Top ?? 0,
                                                         r_ШиринаКнопки, r_ВысотаКнопки);

                        // Установить положение и размер кнопки.
                        mlstButtons[counter].SizeAndPositionSet(клсМестоКнопки);
                        // The position is set first, then the button lays out its own content at
                        // the same size.
                        mlstButtons[counter].Resize(r_ШиринаКнопки, r_ВысотаКнопки);

                        // Прерывание процесса
                        if (!mclsSettings.ButtonSkinSettings[counter].Margins.Right.HasValue)
                        {
                            // A button with no right margin is the last of the left group, and
                            // r_Последняя marks it as the boundary that the right pass must meet.
                            // If every button has both margins, the loop ends with r_Последняя
                            // equal to Count and the right pass does not run.
                            r_Последняя = counter;
                            break;
                        }

                        // The cursor moves past the button and its right margin: for width 40 and
                        // right 4, it goes from 8 to 52.
                        r_МестоКурсора += r_ШиринаКнопки + (mclsSettings.ButtonSkinSettings[counter].Margins.Right ?? 0);
                    }

                    // Расположить кнопки по порядку.
                    for (int counter = mlstButtons.Count - 1; counter >= r_Последняя; counter--)
                    {
                        // Прерывание процесса
                        if (!mclsSettings.ButtonSkinSettings[counter].Margins.Right.HasValue)
                            if (counter == r_Последняя)
                                break;
                            else
                            {
                                // Контроль
                                ExceptionService.SystemExceptionThrow("Остались неразмещенные кнопки.", "Левый индекс", r_Последняя, "Правый индекс", counter);
                                // A button without a right margin is allowed in the right pass
                                // only at the boundary index; anywhere else the buttons between
                                // the groups would stay unplaced, so SystemExceptionThrow gets
                                // both indexes.
                                break;
                            }

                        // The right margin is taken off the free edge before placing, mirroring
                        // the left pass.
                        r_Ширина -= mclsSettings.ButtonSkinSettings[counter].Margins.Right.Value;

                        double r_ШиринаКнопки = mclsSettings.ButtonSkinSettings[counter].Sizes.Width;
                        double r_ВысотаКнопки = mclsSettings.ButtonSkinSettings[counter].Sizes.Height;

                        // Место кнопки на шапке.
                        SRect клсМестоКнопки = new SRect(r_Ширина - r_ШиринаКнопки, mclsSettings.ButtonSkinSettings[counter].Margins.Top ?? 0,
                                                         r_ШиринаКнопки, r_ВысотаКнопки);

                        // Установить положение и размер кнопки.
                        mlstButtons[counter].SizeAndPositionSet(клсМестоКнопки);
                        mlstButtons[counter].Resize(r_ШиринаКнопки, r_ВысотаКнопки);

                        // Прерывание процесса
                        if (!mclsSettings.ButtonSkinSettings[counter].Margins.Left.HasValue)
                            if (counter == r_Последняя + 1)
                                break;
                            else
                            {
                                // Контроль
                                ExceptionService.SystemExceptionThrow("Остались неразмещенные кнопки.", "Левый индекс", r_Последняя, "Правый индекс", counter);
                                // A button with no left margin closes the right group and must sit
                                // just after the boundary; reaching such a button anywhere else is
                                // reported the same way.
                                break;
                            }

                        // The free edge moves left past the button and its left margin.
                        r_Ширина -= r_ШиринаКнопки + (mclsSettings.ButtonSkinSettings[counter].Margins.Left ?? 0);
                    }
                }
            }
            catch (System.Exception внешнееИсключение)
            {
                // Errors from either pass end here, including an index past the end of
                // ButtonSkinSettings when there are more buttons than entries.
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Фиксированная высота контейнера.
        /// </summary>
        /// <returns>Фиксированная высота контейнера</returns>
        /// <created>14.04.2015</created>
        /// <changed>22.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public override double FixedHeightGet()
        {
            object[,] объектыМетода = null;

            const string имяМетода = "FixedHeightGet()";

            double результат = 0;
            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCBaseToolbarSkin), имяМетода, ref составноеИсключение);

                // The height comes from the settings, not the buttons: the tallest sum of an
                // entry's top margin, height and bottom margin, with missing margins counted as 0.
                // Top 4, height 32 and bottom 6 give 42.
                if (mlstButtons.Count == 0)
                    результат = 0;
                else
                    результат = mclsSettings.ButtonSkinSettings.Max(iSettings => (iSettings.Margins.Top ?? 0) + (iSettings.Margins.Bottom ?? 0) +
                                                                         iSettings.Sizes.Height);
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
        /// Минимально допустимая длина контейнера.
        /// </summary>
        /// <returns>Минимально допустимая длина контейнера</returns>
        /// <created>23.04.2015</created>
        /// <changed>23.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public override double MinWidthGet()
        {
            object[,] объектыМетода = null;

            const string имяМетода = "MinWidthGet()";

            double результат = 0;
            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(UCBaseToolbarSkin), имяМетода, ref составноеИсключение);

                // The minimum width sums each settings entry's left margin, width and right
                // margin, with missing margins as 0, so entries (8, 40, 4) and (none, 30, 8) give
                // 52 + 38 = 90. Space between the two groups is not included.
                if (mlstButtons.Count == 0)
                    результат = 0;
                else
                    результат = mclsSettings.ButtonSkinSettings.Sum(iSettings => (iSettings.Margins.Left ?? 0) + (iSettings.Margins.Right ?? 0) +
                        iSettings.Sizes.Width);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
            // Returns 0 for an empty list, and also when the calculation throws and
            // AfterBodyProcess returns.
            return результат;
        }
    }
}
