/*
 * Builds a buy control from three children: a caption button, a flag SVG icon and a discount label
 * placed over the flag, all laid out from provider-supplied sizes. The constructor creates and
 * appends the children and routes each child's error event to one shared handler. Button taps are
 * forwarded as a buy request, and button state changes recolor the control. CaptionSet and
 * DiscountSet push new content into the children, and Resize measures the discount label against
 * whatever text it holds at that moment. ChildObjectsDispose releases all three children and nulls
 * their fields, so later calls that touch them throw and end in their own catch blocks.
 */
namespace PGXamarinCommonSkin1
{
    using System;

    using SolneDex;

    using PGPortableUISettingsProvider2;
    using GalroRio;
    using AIPortableService2;
    using GarviViaCommonLogic1;

    using XAButton1;
    using XALabel1;
    using XASvgView1;

    /// <summary>
    /// Tells the layout it has a fixed height taken from the size provider, a flexible width, and
    /// zero minimums in both directions.
    /// </summary>
    public class UCBuyControlSkin :
        ABuyControlSkin,
        IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Fills the control minus the button offsets, and its tap and state events drive buying
        /// and the control's background color.
        /// </summary>
        private UCButton mclsButton;

        /// <summary>
        /// Hidden until DiscountSet receives a value, and sized from the provider's icon size entry
        /// for the flag.
        /// </summary>
        private UCSvgView mclsPromoActionFlag;

        /// <summary>
        /// Drawn within the flag's rectangle and shows text such as "-12%" while a discount is set.
        /// </summary>
        private UCLabel mclsPromoActionDiscount;

        //---------------------------------------------------

        public UCBuyControlSkin()
        {
            try
            {
                // Button.

                this.mclsButton = new UCButton();

                // All three children share this handler, so their errors are reported with this
                // control as the source.
                this.mclsButton.OnErrorOccurred += this.Handler_OnErrorOccurred;
                this.mclsButton.OnStateChange += this.Button_OnStateChange;
                this.mclsButton.OnButtonTap += this.Button_OnButtonTap;

                this.ChildAppend(this.mclsButton);

                // Describes a plain momentary button that is enabled, not toggleable and not
                // repeating, so only taps and state changes matter.
                var lclsSettings = new SButtonSettings();
                lclsSettings.ButtonType = ButtonTypesEnum.UserButton;
                lclsSettings.IsEnabled = true;
                lclsSettings.IsManualToggling = false;
                lclsSettings.IsRepeatableButton = false;
                lclsSettings.IsToggleButton = false;
                lclsSettings.IsToggled = false;

                var lclsSkinSettings = new SBuyControlButtonSkinSettings();

                // The skin manager is referenced by assembly and type name and starts with empty
                // skin settings, and the caption arrives later through CaptionSet.
                lclsSettings.SkinManager = new SDynamicReference(
                    "PGXamarinCommonSkin1",
                    typeof(CBuyControlButtonSkinManager).FullName,
                    lclsSkinSettings);

                this.mclsButton.SettingsApply(lclsSettings);

                // Background.

                var lclsColors = CColorProvider.BuyControlColorsGet();

                // Starts with the Up state's color, the same lookup Button_OnStateChange uses once
                // the button reports a state.
                this.Background = lclsColors.Background[ButtonStatesEnum.Up].Value;

                // The flag and the discount label are created together in this block, so both
                // exist or neither does.
                if (null == this.mclsPromoActionFlag)
                {
                    var lclsSizes = CSizeProvider.BuyControlSizesGet();

                    var lclsSvgViewSettings = new SSvgViewSettings();

                    // The icon resource is picked by the FlagIcon size key, and Resize repeats
                    // this lookup so a changed size setting swaps the resource.
                    lclsSvgViewSettings.Name = CGraphicProvider.SvgSettingsGet(lclsSizes.FlagIcon).ResourceName;

                    this.mclsPromoActionFlag = new UCSvgView();

                    this.mclsPromoActionFlag.OnErrorOccurred += this.Handler_OnErrorOccurred;

                    this.ChildAppend(this.mclsPromoActionFlag);

                    this.mclsPromoActionFlag.SettingsApply(lclsSvgViewSettings);

                    // Promotional action discount.

                    this.mclsPromoActionDiscount = (UCLabel)CUserInterface.TextBlockCreate();

                    this.mclsPromoActionDiscount.OnErrorOccurred += this.Handler_OnErrorOccurred;

                    this.ChildAppend(this.mclsPromoActionDiscount);

                    // Centering in both directions keeps the text in the middle of the rectangle
                    // Resize computes from its measured height.
                    this.mclsPromoActionDiscount.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                    this.mclsPromoActionDiscount.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;

                    // Both stay hidden until DiscountSet gets a non-null value.
                    this.mclsPromoActionFlag.IsVisible = false;
                    this.mclsPromoActionDiscount.IsVisible = false;

                    // Only the label is made input transparent, so taps that land on the discount
                    // text are not taken by it.
                    this.mclsPromoActionDiscount.InputTransparentSet(true);
                }
            }
            catch (Exception lclsException)
            {
                // Failures are handled instead of thrown, so a partly built control can exist with
                // some fields still null.
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.ClassInstanceCreationHandle,
                    lclsException);
            }
        }

        /// <summary>
        /// Turns a button tap into the base class buy request through OnBuyInvoke.
        /// </summary>
        private void Button_OnButtonTap(
            UCButton iSender)
        {
            try
            {
                this.OnBuyInvoke();
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.Handler,
                    lclsException);
            }
        }

        /// <summary>
        /// Looks up the background color for the state the button reports and reapplies the
        /// discount label colors on every state change.
        /// </summary>
        private void Button_OnStateChange(
            UCButton iSender,
            ButtonStatesEnum iState,
            bool iIsToggled)
        {
            try
            {
                var lclsColors = CColorProvider.BuyControlColorsGet();

                this.Background = lclsColors.Background[iState].Value;

                this.mclsPromoActionDiscount.ColorSettingsApply(lclsColors.DiscountColors);
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.Handler,
                    lclsException);
            }
        }

        /// <summary>
        /// Only Caption is set on a fresh skin settings object before it goes to ContentRefresh,
        /// and every other field keeps its default.
        /// </summary>
        public override void CaptionSet(
            string iCaption)
        {
            try
            {
                var lclsSettings = new SBuyControlButtonSkinSettings();

                lclsSettings.Caption = iCaption;

                this.mclsButton.ContentRefresh(lclsSettings);
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }
        }

        /// <summary>
        /// Null hides the flag and the label and leaves the old text in place, while any value
        /// shows both and rewrites the text.
        /// </summary>
        public override void DiscountSet(
            double? iDiscount)
        {
            try
            {
                this.mclsPromoActionFlag.IsVisible = iDiscount.HasValue;
                this.mclsPromoActionDiscount.IsVisible = iDiscount.HasValue;

                if (iDiscount.HasValue)
                {
                    // "F0" drops the fraction by rounding, so 12.3 gives "-12%" and 12.7 gives
                    // "-13%".
                    this.mclsPromoActionDiscount.Text = "-" + iDiscount.Value.ToString("F0") + "%";
                }
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }
        }

        /// <summary>
        /// For example, a width of 300, a height of 60, side offsets of 10 and top and bottom
        /// offsets of 5 give the button the rectangle (10, 5, 280, 50), and the flag and label are
        /// then placed inside it.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            try
            {
                var lclsSizes = CSizeProvider.BuyControlSizesGet();

                var lclsFonts = CFontProvider.BuyControlFontsGet();

                // Promotional action discount.

                this.mclsPromoActionDiscount.FontSettingsApply(lclsFonts.PromoActionDiscount);

                // Button.

                var lclsButtonRect = new SRect(
                    lclsSizes.ButtonOffsets.Offsets.Left.Value,
                    lclsSizes.ButtonOffsets.Offsets.Top.Value,
                    iWidth - lclsSizes.ButtonOffsets.Offsets.Left.Value - lclsSizes.ButtonOffsets.Offsets.Right.Value,
                    iHeight - lclsSizes.ButtonOffsets.Offsets.Top.Value - lclsSizes.ButtonOffsets.Offsets.Bottom.Value);

                // The button gets its rectangle first and is then resized to the same width and
                // height, so its own content is laid out to match.
                this.mclsButton.SizeAndPositionSet(lclsButtonRect);

                this.mclsButton.Resize(
                    lclsButtonRect.Width,
                    lclsButtonRect.Height);

                // Flag icon.

                var lclsFlagIconSvgSettings = this.mclsPromoActionFlag.SettingsGet();

                // The flag's settings are read back, given the current resource name and applied
                // again, so the rest of its settings carry over.
                lclsFlagIconSvgSettings.Name = CGraphicProvider.SvgSettingsGet(lclsSizes.FlagIcon).ResourceName;

                this.mclsPromoActionFlag.SettingsApply(lclsFlagIconSvgSettings);

                // The flag sits at FlagOffsetLeft from the button's left edge and is centered
                // vertically, so a 30-high icon in a 50-high button gets a top of 5 + floor(20 /
                // 2) = 15.
                var lclsFlagIconRect = new SRect(
                    lclsButtonRect.Left + lclsSizes.FlagOffsetLeft,
                    lclsButtonRect.Top + Math.Floor((lclsButtonRect.Height - lclsSizes.IconSizes[lclsSizes.FlagIcon].Height) / 2),
                    lclsSizes.IconSizes[lclsSizes.FlagIcon].Width,
                    lclsSizes.IconSizes[lclsSizes.FlagIcon].Height);

                this.mclsPromoActionFlag.SizeAndPositionSet(
                    lclsFlagIconRect);

                // Discount label.

                var lclsDiscountWidth = lclsFlagIconRect.Width - lclsSizes.DiscountOffsetRight;

                // The height comes from the label's current text at the reduced width, so
                // DiscountSet must run before Resize for the text to be measured.
                var lclsDiscountHeight = this.mclsPromoActionDiscount.TextHeightGet(lclsDiscountWidth);

                // The label shares the flag's left edge, and the right margin comes only from the
                // width reduced by DiscountOffsetRight.
                var lclsDiscountRect = new SRect(
                    lclsFlagIconRect.Left,
                    lclsFlagIconRect.Top + Math.Floor((lclsFlagIconRect.Height - lclsDiscountHeight) / 2),
                    lclsDiscountWidth,
                    lclsDiscountHeight);

                this.mclsPromoActionDiscount.SizeAndPositionSet(
                    lclsDiscountRect);
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }
        }

        /// <summary>
        /// Returns the provider height whatever width is passed in.
        /// </summary>
        public override double FixedHeightGet(
            double iWidth)
        {
            var rvalue = default (double);

            try
            {
                var lclsSizes = CSizeProvider.BuyControlSizesGet();

                rvalue = lclsSizes.Height;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// Returns zero, which pairs with IsFixedWidth returning false.
        /// </summary>
        public override double FixedWidthGet()
        {
            var rvalue = default (double);

            try
            {
                rvalue = 0;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// Always true, so the layout uses FixedHeightGet for this control.
        /// </summary>
        public override bool IsFixedHeight()
        {
            var rvalue = default (bool);

            try
            {
                rvalue = true;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// Always false, so the width comes from the layout rather than FixedWidthGet.
        /// </summary>
        public override bool IsFixedWidth()
        {
            var rvalue = default (bool);

            try
            {
                rvalue = false;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// The minimum height is zero for any width.
        /// </summary>
        public override double MinHeightGet(
            double iWidth)
        {
            var rvalue = default (double);

            try
            {
                rvalue = 0;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        public override double MinWidthGet()
        {
            var rvalue = default (double);

            try
            {
                rvalue = 0;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// Forwards a child's error with this control as the reporter, and a failure while
        /// forwarding is handled as a handler error.
        /// </summary>
        private void Handler_OnErrorOccurred(
            IExceptionHandle iSender,
            CException iException)
        {
            try
            {
                CExceptionService.OnErrorOccurredNotIsolationHandle(
                    this,
                    iException);
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.Handler,
                    lclsException);
            }
        }

        /// <summary>
        /// All three disposals share one try block, so if one of them throws, the children after it
        /// keep their references.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                CExceptionService.ObjectDispose(
                    this.mclsButton,
                    true);

                this.mclsButton = null;

                CExceptionService.ObjectDispose(
                    this.mclsPromoActionFlag,
                    true);

                this.mclsPromoActionFlag = null;

                CExceptionService.ObjectDispose(
                    this.mclsPromoActionDiscount,
                    true);

                this.mclsPromoActionDiscount = null;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.ChildObjectsDisposeHandle,
                    lclsException);
            }
        }
    }
}
