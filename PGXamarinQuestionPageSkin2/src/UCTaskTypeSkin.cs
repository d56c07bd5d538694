/*
 * Draws a caption strip for a question page: a centered, word-wrapped label with an SVG icon slot
 * on each side. The constructor creates both children, applies caption colors and sends their
 * errors to the exception service. TaskElementSet picks the icon and caption text from a task
 * part, and Resize places them using sizes from the size provider. Width and height are both
 * reported as fixed, so layout reads FixedWidthGet and FixedHeightGet. ChildObjectsDispose
 * releases both children and nulls their fields, so nothing else may be called on the skin after
 * it.
 */
using System;
using Xamarin.Forms;
using GalroRio;
using AIPortableService2;
using PGLocalizationConstManager1;
using SolneDex;
using XARoundedRect1;
using XALabel1;
using XASvgView1;
using PGPortableUISettingsProvider2;
using PGQuestionPage1;
using PGContentDataDecl1;

namespace PGXamarinQuestionPageSkin2
{
    public class UCTaskTypeSkin: ATaskTypeSkin, IChildObjectsDisposeMethod
    {
        #region Fields
        /// <summary>
        /// Icon shown for past or future tense; its settings come from the empty defaults set in
        /// the constructor until TaskElementSet fills in a name.
        /// </summary>
        private UCSvgView mclsImage;
        private UCLabel mclsText;
        /// <summary>
        /// Tense of the last task part. TaskElementSet sets it and Resize reads it, so Resize must
        /// run after TaskElementSet for the icon to be placed and shown correctly.
        /// </summary>
        private TensesEnum? menmTense;
        private SPageCaptionColors mclsColors;
        #endregion

        #region .Ctors
        public UCTaskTypeSkin()
        {
            mclsColors = CColorProvider.PageCaptionColorsGet();

            mclsText = (UCLabel)CUserInterface.TextBlockCreate();
            mclsText.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
            mclsText.LineBreakMode = LineBreakMode.WordWrap;
            mclsText.HorizontalTextAlignment = TextAlignment.Center;
            CColorManager.ColorSettingsApply(mclsText, mclsColors.Caption);
            ChildAppend(mclsText);

            var qclsSettings = new SSvgViewSettings();
            mclsImage = new UCSvgView();
            mclsImage.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
            mclsImage.SettingsApply(qclsSettings);
            ChildAppend(mclsImage);
        }
        #endregion

        #region Methods
        public override double FixedHeightGet(double iWidth)
        {
            // The height comes from the sizes only and ignores iWidth, even though the label
            // wraps.
            return CSizeProvider.QuestionPageSkinSizesGet().TaskTypeHeignt;
        }
        public override double FixedWidthGet()
        {
            var qclsSizes = CSizeProvider.QuestionPageSkinSizesGet();
            var qclsFonts = CFontProvider.PageCaptionFontsGet();
            // The caption font is applied before measuring because the text width depends on it.
            CFontManager.FontSettingsApply(mclsText, qclsFonts.FormCaption);
            // Room is kept for one icon plus offset on both sides. For example, text width 100,
            // icon width 24 and offset 8 give 100 + 2 × 32 = 164.
            return mclsText.TextWidthGet() + 2 * (qclsSizes.TaskTypeImageSize.Width + qclsSizes.TaskTypeImageOffset);
        }
        public override void Resize(double iWidth, double iHeight)
        {
            var qclsSizes = CSizeProvider.QuestionPageSkinSizesGet();
            var qclsFonts = CFontProvider.PageCaptionFontsGet();
            CFontManager.FontSettingsApply(mclsText, qclsFonts.FormCaption);

            // The slot is the same on both sides, so the text stays centered whichever side the
            // icon is on. With the numbers above and iWidth 164, the text gets width 100 starting
            // at left 32.
            var qdblTextWidth = iWidth - 2 * (qclsSizes.TaskTypeImageSize.Width + qclsSizes.TaskTypeImageOffset);
            var qdblTextHeight = mclsText.TextHeightGet(qdblTextWidth);
            var qdblLeft = qclsSizes.TaskTypeImageSize.Width + qclsSizes.TaskTypeImageOffset;
            // Centers the text vertically, rounding the top up. For example, height 40 and text
            // height 25 give a top of 8 rather than 7.5.
            var qsctTextRect = new SRect(qdblLeft, Math.Ceiling((iHeight - qdblTextHeight) / 2), qdblTextWidth, qdblTextHeight);
            mclsText.SizeAndPositionSet(qsctTextRect);

            // A past-tense icon sits at the right edge, and any other icon sits at the left edge.
            var qdblImageLeft = menmTense == TensesEnum.Past ? iWidth - qclsSizes.TaskTypeImageSize.Width : 0;
            mclsImage.SizeAndPositionSet(qdblImageLeft, Math.Ceiling((iHeight - qclsSizes.TaskTypeImageSize.Height) / 2), qclsSizes.TaskTypeImageSize.Width, qclsSizes.TaskTypeImageSize.Height);
            // For any tense other than past or future the icon keeps its rectangle but is hidden.
            mclsImage.IsVisible = menmTense == TensesEnum.Past || menmTense == TensesEnum.Future;
        }
        public override void TaskElementSet(STaskPartInfo iTaskPart)
        {
            // The tense, task type and construction type come from the task part the page found
            // for the current element. Without a part they stay null, which leaves no icon and an
            // empty caption.
            menmTense = iTaskPart != null ? iTaskPart.Tense : null;

            var qmnmType = iTaskPart != null ? iTaskPart.TaskType : null;

            // Whenever the construction type has a value, it decides the caption ahead of the task
            // type.
            var qmnmGrammaticConstructionType = iTaskPart != null ? iTaskPart.GrammaticConstructionType : null;

            // The current settings are read, changed and applied again, so only the resource name
            // changes.
            var qsctItemSettings = mclsImage.SettingsGet();
            if (menmTense == null) qsctItemSettings.Name = null;
            else if (menmTense == TensesEnum.Past)
            {
                qsctItemSettings.Name = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ExclamationMark2).ResourceName;
            }
            else if (menmTense == TensesEnum.Future)
            {
                qsctItemSettings.Name = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ExclamationMark1).ResourceName;
            }
            else qsctItemSettings.Name = null;
            mclsImage.SettingsApply(qsctItemSettings);

            // With no task type the caption is empty whatever the tense or construction type is.
            if (qmnmType == null) mclsText.Text = String.Empty;
            else if (menmTense == TensesEnum.PresentInThePast)
            {
                mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_FUTURE_IN_THE_PAST_CAPTION;
            }
            else if (qmnmGrammaticConstructionType.HasValue)
            {
                // A construction value outside these four leaves the previous caption text
                // unchanged.
                if (qmnmGrammaticConstructionType == GrammaticConstructionTypesEnum.Simple)
                {
                    mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_SIMPLE_CAPTION;
                }
                else if (qmnmGrammaticConstructionType == GrammaticConstructionTypesEnum.Continious)
                {
                    mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_CONTINIOUS_CAPTION;
                }
                else if (qmnmGrammaticConstructionType == GrammaticConstructionTypesEnum.Perfect)
                {
                    mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_PERFECT_CAPTION;
                }
                else if (qmnmGrammaticConstructionType == GrammaticConstructionTypesEnum.PerfectContinious)
                {
                    mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_PERFECT_CONTINIOUS_CAPTION;
                }
            }
            else if (qmnmType == TaskTypesEnum.Affirmative)
            {
                // Only the task-type captions are upper-cased. The construction captions are used
                // as they are.
                mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_AFFIRMATIVE_CAPTION.ToUpper();
            }
            else if (qmnmType == TaskTypesEnum.Interrogative)
            {
                mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_INTERROGATIVE_CAPTION.ToUpper();
            }
            else if (qmnmType == TaskTypesEnum.Negative)
            {
                mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_NEGATIVE_CAPTION.ToUpper();
            }
            else CExceptionService.SystemExceptionThrow("Тип подсказки не определен");
        }
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // Child errors are passed on with this skin as the source.
            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CExceptionService.ObjectDispose(mclsImage, true);
            mclsImage = null;
            CExceptionService.ObjectDispose(mclsText, true);
            mclsText = null;
        }
        public override bool IsFixedWidth()
        {
            // Both fixed flags are true, so the minimum sizes of 0 below do not limit the layout.
            return true;
        }
        public override bool IsFixedHeight()
        {
            return true;
        }
        public override double MinWidthGet()
        {
            return 0;
        }
        public override double MinHeightGet(double iWidth)
        {
            return 0;
        }
        #endregion
    }
}
