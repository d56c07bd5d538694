/*
 * Shows a row of numbered labels, one per word form, with a rounded line drawn under the label of
 * the current form. DataRefresh adds labels to a pool that never shrinks, sorts the given forms,
 * fills the first slots and hides the rest. It also records which slot holds the current form.
 * Resize, FixedWidthGet and FixedHeightGet each apply the indicator font before measuring label
 * text, so layout and size queries use the same metrics. Errors raised by the line and by each
 * label are passed on through this control's own error path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using static GalroRio.CExceptionService;
using AIPortableService2;
using SolneDex;
using PGDictionaryPage3;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using XALabel1;
using XARoundedRect1;
using Xamarin.Forms;

#region Описания структур

/// <summary>
/// One slot of the indicator: a word form, its slot index and the label that shows it; a null
/// WordFormData marks a slot that is hidden and skipped by layout and measuring.
/// </summary>
class SWordFormIndicatorElementData
{
    public SWordCardWordFormData WordFormData;
    public int Position;
    public UCLabel Control;
}

#endregion

namespace PGXamarinDictionaryPageSkin4
{
    public class UCWordFormIndicator : CContainer,
                                       IChildObjectsDisposeMethod,
                                       IControlSizeLogic
    {

        #region Поля

        /// <summary>
        /// Label pool in display order; DataRefresh adds slots but never removes any, so it can
        /// hold more slots than there are current word forms.
        /// </summary>
        private List<SWordFormIndicatorElementData> mlstWordFormElements;

        private UCRoundedRect mclsLine;

        /// <summary>
        /// Slot index of the current word form, set by DataRefresh when a form matches; it stays
        /// null until a match is found and is not cleared when a later call finds none.
        /// </summary>
        private int? mintCurrentWordFormPosition;

        #endregion

        public UCWordFormIndicator() : base()
        {
            ExceptionMonitor((iCompleteAndOpen) =>
            {
                mlstWordFormElements = new List<SWordFormIndicatorElementData>();

                // Only the line colour is taken here; label colours are applied as labels are
                // created in DataRefresh.
                var clsColorSettings = CColorProvider.DictionaryPageColors2Get();

                mclsLine = new UCRoundedRect();

                mclsLine.OnErrorOccurred +=
                    Handler_OnErrorOccurred;

                ChildAppend(mclsLine);

                SRoundedRectSettings clsSettings = new SRoundedRectSettings();

                clsSettings.FillColor = Color.FromUint(clsColorSettings.WordCardWordFormIndicatorLineColorSettings.Background.Value);

                mclsLine.SettingsApply(clsSettings);
            },
            MethodErrorHandleTypesEnum.Constructor);
        }


        #region Задание элементов

        /// <summary>
        /// Sorts the caller's list in place by Position, so the caller sees the new order. Example:
        /// with 3 labels already in the pool and 5 forms, 2 labels are created; a later call with 2
        /// forms shows "1" and "2" in slots 0 and 1 and hides slots 2 to 4.
        /// </summary>
        public void DataRefresh(List<SWordCardWordFormData> iWordForms 

          ,SWordCardWordFormData iCurrentWordForm)
        {
            ExceptionMonitor((iCompleteAndOpen) =>
            {
                SWordFormIndicatorElementData clsNewElement = null;

                var clsColorSettings = CColorProvider.DictionaryPageColors2Get();

                // Starts at the current pool size, so only the missing labels are created and
                // existing ones are reused.
                for (int intCount = mlstWordFormElements.Count; intCount < iWordForms.Count; intCount++)
                {
                    clsNewElement = new SWordFormIndicatorElementData();

                    clsNewElement.Control = (UCLabel)CUserInterface.TextBlockCreate();

                    clsNewElement.Control.OnErrorOccurred +=
                        Handler_OnErrorOccurred;

                    clsNewElement.Control.LineBreakMode = LineBreakMode.NoWrap;
                    clsNewElement.Control.HorizontalTextAlignment = TextAlignment.Center;
                    clsNewElement.Control.VerticalTextAlignment = TextAlignment.End;

                    clsNewElement.Control.ColorSettingsApply(clsColorSettings.WordCardWordFormIndicatorElementColorSettings);

                    ChildAppend(clsNewElement.Control);

                    mlstWordFormElements.Add(clsNewElement);
                }

                iWordForms.Sort((iFirstValue, iSecondValue) =>
                {
                    return iFirstValue.Position.CompareTo(iSecondValue.Position);
                });

                for (int intCount = 0; intCount <= mlstWordFormElements.Count - 1; intCount++)
                {
                    var clsElement = mlstWordFormElements[intCount];

                    // Position is reset to the slot index so that the sort in Resize keeps the
                    // pool in this order.
                    clsElement.Position = intCount;

                    if (intCount <= iWordForms.Count - 1)
                    {
                        clsElement.WordFormData = iWordForms[intCount];

                        // Numbers are 1-based: slot 0 shows "1".
                        clsElement.Control.Text = (clsElement.Position + 1).ToString();

                        clsElement.Control.IsVisible = true;

                        // Matched with == against the given current form; if no form matches, the
                        // recorded current slot keeps its earlier value.
                        if (iWordForms[intCount] == iCurrentWordForm)
                        {
                            mintCurrentWordFormPosition = intCount;
                        }
                    }
                    else
                    {
                        clsElement.WordFormData = null;

                        clsElement.Control.IsVisible = false;
                    }
                }
            },
            MethodErrorHandleTypesEnum.PublicInterface);
        }

        public override void Resize(double iWidth
                                   ,double iHeight)
        {
            ExceptionMonitor((iCompleteAndOpen) =>
            {
                var clsSizeSettings = CSizeProvider.DictionaryPageSkinSizes2Get();

                // Position equals the slot index after DataRefresh, so this sort keeps the pool in
                // display order.
                mlstWordFormElements.Sort((iFirstValue, iSecondValue) =>
                {
                    return iFirstValue.Position.CompareTo(iSecondValue.Position);
                });

                // Font must be set before reading text width and height, or measurements would use
                // the label's earlier font.
                ElementsFontSet();

                var dblElementHeight = ElementsMaxHeightGet();

                SRect clsElementRect = new SRect();

                SRect clsCurrentCordFormRect = new SRect();

                for (int intCount = 0; intCount <= mlstWordFormElements.Count - 1; intCount++)
                {
                    var clsElementData = mlstWordFormElements[intCount];

                    // Visible slots are always at the front of the pool, because DataRefresh fills
                    // slots 0 to n-1, so the first empty slot ends the layout.
                    if (clsElementData.WordFormData == null)
                    {
                        break;
                    }
                    else
                    {
                        SRect clsNewWordFormRect = new SRect();

                        clsNewWordFormRect.Width = clsElementData.Control.TextWidthGet();

                        clsNewWordFormRect.Height = dblElementHeight;

                        if (intCount == 0)
                        {
                            clsNewWordFormRect.Left = clsSizeSettings.WordCardIndicatorElementsBlockOffset.Offsets.Left.Value;
                        }
                        else
                        {
                            // Each label starts after the previous label's right edge plus the
                            // gap. Example: left offset 10, widths 8 and 12, gap 4: the first
                            // label is at 10 and the second at 22.
                            clsNewWordFormRect.Left = clsElementRect.Left + clsElementRect.Width + clsSizeSettings.WordCardIndicatorBetweenElementOffset;
                        }

                        clsNewWordFormRect.Top = 0;

                        clsElementData.Control.SizeAndPositionSet(clsNewWordFormRect);

                        clsElementRect = clsNewWordFormRect;

                        // When no current slot is recorded, the comparison is false, and the line
                        // is placed from the freshly created rect.
                        if (intCount == mintCurrentWordFormPosition)
                        {
                            clsCurrentCordFormRect = clsNewWordFormRect;
                        }
                    }
                }

                SRect clsLineRect = new SRect();

                clsLineRect.Width = clsSizeSettings.WordCardIndicatorLineSize.Width;

                clsLineRect.Height = clsSizeSettings.WordCardIndicatorLineSize.Height;


                // Centres the line under the current label and rounds down. Example: label at 22
                // with width 12 and a line of width 20 gives 22 + floor(-4) = 18.
                clsLineRect.Left = clsCurrentCordFormRect.Left + Math.Floor(0.5 * (clsCurrentCordFormRect.Width - clsLineRect.Width));

                // The line sits below the label's bottom edge, separated by the configured line
                // offset.
                clsLineRect.Top = clsCurrentCordFormRect.Top + clsCurrentCordFormRect.Height + clsSizeSettings.WordCardIndicatorLineOffset;

                mclsLine.SizeAndPositionSet(clsLineRect);
            },
            MethodErrorHandleTypesEnum.PublicInterface);
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Handles errors from the line and the labels and forwards them to this control's own
        /// error path.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender
                                            ,CException iException)
        {
            ExceptionMonitor((iCompleteAndOpen) =>
            {
                this.OnErrorOccurredNotIsolationHandle(iException);
            },
            MethodErrorHandleTypesEnum.PSC);
        }

        #endregion

        #region Методы

        #region Интерфейс IChildObjectsDisposeMethod

        /// <summary>
        /// Disposes the line and every pooled label, including hidden ones, then nulls both fields
        /// to release them.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            ExceptionMonitor((iCompleteAndOpen) =>
            {
                CExceptionService.ObjectDispose(mclsLine, true);

                mclsLine = null;

                if (mlstWordFormElements != null)
                {
                    foreach (var clsElement in mlstWordFormElements)
                    {
                        CExceptionService.ObjectDispose(clsElement.Control, true);
                    }

                    mlstWordFormElements = null;
                }
            },
            MethodErrorHandleTypesEnum.ChildObjDisposeProcess);
        }

        #endregion

        #region Интерфейс IControlSizeLogic

        /// <summary>
        /// Returns true when the monitored body runs; it stays false only if the monitor stops
        /// before the assignment.
        /// </summary>
        bool IControlSizeLogic.IsFixedWidth()
        {
            bool fblnReturn = false;

            ExceptionMonitor((iCompleteAndOpen) =>
            {
                fblnReturn = true;
            },
            MethodErrorHandleTypesEnum.PublicInterface);

            return fblnReturn;
        }

        bool IControlSizeLogic.IsFixedHeight()
        {
            bool fblnReturn = false;

            ExceptionMonitor((iCompleteAndOpen) =>
            {
                fblnReturn = true;
            },
            MethodErrorHandleTypesEnum.PublicInterface);

            return fblnReturn;
        }

        /// <summary>
        /// Sums the widths of the visible labels, adds a gap between neighbours and the left and
        /// right block offsets, and returns at least the line width. Example: widths 8 and 12, gap
        /// 4, offsets 10 and 10 give 8 + 4 + 12 + 20 = 44; with a line width of 50 the result is
        /// 50.
        /// </summary>
        double IControlSizeLogic.FixedWidthGet()
        {
            double fdblReturn = 0;

            ExceptionMonitor((iCompleteAndOpen) =>
            {
                var clsSizeSettings = CSizeProvider.DictionaryPageSkinSizes2Get();

                ElementsFontSet();

                //  Общая ширина элементов

                double dlbElementsWidth = 0;

                for (int intCount = 0; intCount <= mlstWordFormElements.Count - 1; intCount++)
                {
                    var clsElement = mlstWordFormElements[intCount];

                    if (clsElement.WordFormData != null)
                    {
                        // A gap is added only once some width has been summed, so the first label
                        // gets no gap before it.
                        if (dlbElementsWidth > 0)
                        {
                            dlbElementsWidth +=
                                clsSizeSettings.WordCardIndicatorBetweenElementOffset;
                        }

                        dlbElementsWidth +=
                            clsElement.Control.TextWidthGet();
                    }
                }

                fdblReturn = Math.Max(dlbElementsWidth + clsSizeSettings.WordCardIndicatorElementsBlockOffset.Offsets.Left.Value
                                                       + clsSizeSettings.WordCardIndicatorElementsBlockOffset.Offsets.Right.Value

                                     ,clsSizeSettings.WordCardIndicatorLineSize.Width);
            },
            MethodErrorHandleTypesEnum.PublicInterface);

            return fdblReturn;
        }

        /// <summary>
        /// Tallest text height among visible labels; returns 0 when no slot holds a word form.
        /// </summary>
        private double ElementsMaxHeightGet()
        {
            double fdblReturn = 0;

            ExceptionMonitor((iCompleteAndOpen) =>
            {
                for (int intCount = 0; intCount <= mlstWordFormElements.Count - 1; intCount++)
                {
                    var clsElement = mlstWordFormElements[intCount];

                    if (clsElement.WordFormData != null)
                    {
                        var dblHeight = clsElement.Control.TextHeightGet();

                        fdblReturn = Math.Max(fdblReturn, dblHeight);
                    }
                }
            },
            MethodErrorHandleTypesEnum.Function);

            return fdblReturn;
        }

        /// <summary>
        /// Applies the indicator font to visible labels only; hidden labels keep whatever font they
        /// had.
        /// </summary>
        private void ElementsFontSet()
        {
            ExceptionMonitor((iCompleteAndOpen) =>
            {
                var clsFontSettings = CFontProvider.DictionaryPageFontsGet();

                for (int intCount = 0; intCount <= mlstWordFormElements.Count - 1; intCount++)
                {
                    var clsElement = mlstWordFormElements[intCount];

                    if (clsElement.WordFormData != null)
                    {
                        clsElement.Control.FontSettingsApply(clsFontSettings.WordCardIndicatorElementFont);
                    }
                }
            },
            MethodErrorHandleTypesEnum.Function);
        }

        /// <summary>
        /// Height is the tallest label plus the line offset plus the line height, which matches
        /// where Resize places the line.
        /// </summary>
        double IControlSizeLogic.FixedHeightGet(double iWidth)
        {
            double fdblReturn = 0;

            ExceptionMonitor((iCompleteAndOpen) =>
            {
                var clsSizeSettings = CSizeProvider.DictionaryPageSkinSizes2Get();

                ElementsFontSet();

                var douElementsHeight = ElementsMaxHeightGet();

                fdblReturn = douElementsHeight + clsSizeSettings.WordCardIndicatorLineOffset

                                              + clsSizeSettings.WordCardIndicatorLineSize.Height;
            },
            MethodErrorHandleTypesEnum.PublicInterface);

            return fdblReturn;
        }

        /// <summary>
        /// Minimum width is always 0; the real width comes from FixedWidthGet.
        /// </summary>
        double IControlSizeLogic.MinWidthGet()
        {
            double fdblReturn = 0;

            ExceptionMonitor((iCompleteAndOpen) =>
            {
                fdblReturn = 0;
            },
            MethodErrorHandleTypesEnum.PublicInterface);

            return fdblReturn;
        }

        /// <summary>
        /// Minimum height is always 0; the real height comes from FixedHeightGet.
        /// </summary>
        double IControlSizeLogic.MinHeightGet(double iWidth)
        {
            double fdblReturn = 0;

            ExceptionMonitor((iCompleteAndOpen) =>
            {
                fdblReturn = 0;
            },
            MethodErrorHandleTypesEnum.PublicInterface);

            return fdblReturn;
        }
        #endregion

        #endregion
    }
}
