using GalroRio;
using AIPortableService2;
using SolneDex;
using System;
using System.Collections.Generic;
using System.Linq;
using XAButton1;
using Xamarin.Forms;

namespace PGXamarinBaseToolbarSkin2
{
    /// <summary>
    /// Базовая оболочка панели инструментов.
    /// </summary>
    public class UCBaseToolbarSkin : XAToolBar1.AToolBarSkin
    {
        //
        // Глобальные переменные класса.
        //

        /// <summary>
        /// Список командных кнопок.
        /// </summary>
        List<UCButton> mlstButtons;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public UCBaseToolbarSkin()
        {
        }

        /// <summary>
        /// Применить настройки оболочки.
        /// </summary>
        /// <param name="iButtons">Кнопки в панели инструментов.</param>
        public override void SettingsApply(IEnumerable<UCButton> iButtons)
        {
            // Copies the sequence so later changes to the caller's collection do not change the
            // layout. Calling this a second time appends the buttons again.
            mlstButtons = new List<UCButton>(iButtons);
            foreach (UCButton clsButton in mlstButtons)
            {
                ChildAppend(clsButton);
            }
        }

        /// <summary>
        /// Вычислить размещение областей обрабатываемого элемента.
        /// </summary>
        /// <param name="iWidth">Новая ширина.</param>
        /// <param name="iHeight">Новая высота.</param>
        public override void Resize(double iWidth, double iHeight)
        {
            int iLeft;
            int iSpace;
            int i;

            if (mlstButtons.Count > 0)
            {
                iLeft = 0;
                i = 0;
                foreach (UCButton iButton in mlstButtons)
                {
                    // Each right edge is rounded from the exact fraction, and the width is that
                    // edge minus the previous one. This way the rounding error never builds up and
                    // the last button ends exactly at the bar's width. For example, width 100 with
                    // 3 buttons gives edges 33, 67 and 100, so widths 33, 34 and 33.
                    iSpace = (int)Math.Round(iWidth / (double)mlstButtons.Count * (i + 1)) - iLeft;
                    iButton.SizeAndPositionSet(iLeft, 0,
                        iSpace,
                        iHeight);
                    // The size is set before Resize so the button lays out its skin for the width
                    // it actually received.
                    iButton.Resize(iSpace, iHeight);

                    iLeft += iSpace;
                    i++;
                }
            }
        }

        /// <summary>
        /// Определить фиксированную высоту панели инструментов.
        /// </summary>
        /// <returns>Фиксированная высота кнопок.
        /// 0 - не фиксировано.</returns>
        public override double FixedHeightGet()
        {
            double result;

            if (mlstButtons.Count == 0)
            {
                result = 0;
            }
            else
            {
                // The tallest fixed height wins. A button reporting 0 (not fixed) only counts when
                // no other button is fixed.
                result = mlstButtons.Max(iButton => iButton.FixedHeightGet());
            }
            return result;
        }

        /// <summary>
        /// Определить минимально допустимую ширину панели инструментов.
        /// </summary>
        /// <returns>минимально допустимая ширина панели инструментов.</returns>
        public override double MinWidthGet()
        {
            double result;

            if (mlstButtons.Count == 0)
            {
                result = 0;
            }
            else
            {
                // This is a sum, but Resize splits the width equally, so a button may still get
                // less than its own minimum.
                result = mlstButtons.Sum(iButton => iButton.MinWidthGet());
            }
            return result;
        }
    }
}
