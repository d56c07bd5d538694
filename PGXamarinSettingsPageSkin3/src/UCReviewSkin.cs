/*
 * A review control made of a toggle button and a word-wrapped, centred label. The button sits
 * centred at the top and the label below it. A tap on the button raises OnClick with this skin as
 * sender. DataRefresh copies the reviewed flag into the button's toggled state and sets the label
 * text. Resize and FixedHeightGet both apply the review font before measuring, and both compute
 * the label width as the control width minus the left and right text offsets. Because they share
 * that measure, the height reported (button height + top offset + text height) equals the space
 * Resize fills. The width is reported as not fixed, while the height is fixed.
 */
using System;
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGSettingsPage1;
using XAButton1;
using XALabel1;
using Xamarin.Forms;

namespace PGXamarinSettingsPageSkin3
{
    internal class UCReviewSkin : AReviewSkin, 
                                  IControlSizeLogic, 
                                  IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Toggle button whose skin is given through CReviewButtonSkinManager; its MinWidthGet and
        /// FixedHeightGet drive this control's own sizes.
        /// </summary>
        private UCButton mclsButton;
        /// <summary>
        /// Subscribers added through OnClick, called by OnClickInvoke with this skin as sender.
        /// </summary>
        private OnReviewClickDelegate mdlgOnClick;
                                      
        /// <summary>
        /// Review text shown below the button.
        /// </summary>
        private UCLabel mclsText;
        
         public UCReviewSkin()
        {
            CExceptionService.CodeExecute(this, () =>
            {
                if (mclsButton == null)
                {
                    mclsButton = new UCButton();
                    mclsButton.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsButton.OnButtonTap += Button_OnButtonTap;
                    
                    var lclsSettings = new SButtonSettings();
                    // Makes the button a toggle button, whose toggled state DataRefresh sets from
                    // the reviewed flag.
                    lclsSettings.IsToggleButton = true;
                    // The skin manager is named by two strings, this namespace and a full type
                    // name, rather than by a direct type reference.
                    lclsSettings.SkinManager = new SDynamicReference("PGXamarinSettingsPageSkin3", 
                                                       "PGXamarinSettingsPageSkin3.CReviewButtonSkinManager");
                    mclsButton.SettingsApply(lclsSettings);

                    ChildAppend(mclsButton);
                }

                if (mclsText == null)
                {
                    // The created text block is cast to UCLabel; if another type were returned,
                    // the cast would throw InvalidCastException.
                    mclsText = (UCLabel)CUserInterface.TextBlockCreate();
                    mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
                    // Word wrap lets the label grow in height with the available width, which is
                    // why its height is measured with TextHeightGet for a given width.
                    mclsText.LineBreakMode = LineBreakMode.WordWrap;
                    mclsText.HorizontalTextAlignment = TextAlignment.Center;
                    ChildAppend(mclsText);
                    
                    var lsrcColors = CColorProvider.SettingsPageColors2Get();
                    mclsText.TextColor = Color.FromUint(lsrcColors.ReviewText);
                }
            });
        }
        
        /// <summary>
        /// A tap on the inner button is turned into this control's OnClick.
        /// </summary>
        private void Button_OnButtonTap(UCButton iSender)
        {
            CExceptionService.CodeExecute(this, () =>
            {
                OnClickInvoke();
            });
        }
        
        /// <summary>
        /// Handlers are stored in mdlgOnClick rather than in a field-like event, so OnClickInvoke
        /// can call them directly.
        /// </summary>
        public override event OnReviewClickDelegate OnClick
        {
            add
            {
                mdlgOnClick += value;
            }
            remove
            {
                mdlgOnClick -= value;
            }
        }
        
        /// <summary>
        /// Sets the toggled state and the text only; it does not lay the control out again.
        /// </summary>
        public override void DataRefresh(bool iIsReviewed,
                                         string iText)
        {
            CExceptionService.CodeExecute(this, () =>
            {
                mclsButton.IsToggledSet(iIsReviewed);
                mclsText.Text = iText;
            });
        }
        
        public override void Resize(double iWidth, 
                                    double iHeight)
        {
            CExceptionService.CodeExecute(this, () =>
            {
                var lclsSkinSizes = CSizeProvider.SettingsPageSkinSizes2Get();
                
                // The font is applied before measuring so that TextHeightGet below uses the review
                // font.
                var lsrcSkinFonts = CFontProvider.SettingsPageFonts2Get();
                CFontManager.FontSettingsApply(mclsText, lsrcSkinFonts.ReviewFont);
                
                double ldblButtonWidth = mclsButton.MinWidthGet();
                double ldblButtonHeight = mclsButton.FixedHeightGet();
                SRect lsrcButtonSizeAndPosition;
                lsrcButtonSizeAndPosition = new SRect();
                lsrcButtonSizeAndPosition.Top = 0.0;
                // Centres the button horizontally, rounded down: with iWidth 300 and a button
                // width of 116, the left is floor(184 / 2) = 92.
                lsrcButtonSizeAndPosition.Left = Math.Floor((iWidth - ldblButtonWidth) / 2);
                lsrcButtonSizeAndPosition.Width = ldblButtonWidth;
                lsrcButtonSizeAndPosition.Height = ldblButtonHeight;
                mclsButton.SizeAndPositionSet(lsrcButtonSizeAndPosition);
                // The button is given the same width and height it was placed with, so it can lay
                // out its own content inside that box.
                mclsButton.Resize(lsrcButtonSizeAndPosition.Width,
                                  lsrcButtonSizeAndPosition.Height);
                
                SRect lsrcTextSizeAndPosition;
                lsrcTextSizeAndPosition = new SRect();
                // The text starts below the button: with a button height of 20, a top offset of 8
                // and left and right offsets of 10, a 300-wide control places the text at top 28
                // with width 280.
                lsrcTextSizeAndPosition.Left = lclsSkinSizes.ReviewTextOffsets.Offsets.Left.Value;
                lsrcTextSizeAndPosition.Top = lsrcButtonSizeAndPosition.Bottom + 
                        lclsSkinSizes.ReviewTextOffsets.Offsets.Top.Value;
                lsrcTextSizeAndPosition.Width = iWidth - 
                        lclsSkinSizes.ReviewTextOffsets.Offsets.Left.Value - 
                        lclsSkinSizes.ReviewTextOffsets.Offsets.Right.Value;
                // Height comes from wrapping the text at the computed width, so the text box grows
                // with longer text.
                lsrcTextSizeAndPosition.Height = mclsText.TextHeightGet(lsrcTextSizeAndPosition.Width);
                mclsText.SizeAndPositionSet(lsrcTextSizeAndPosition);
            });
        }
        
        public override double FixedHeightGet(double iWidth)
        {
            // Measures the same way as Resize: a button height of 20, a top offset of 8 and a text
            // height of 36 give 64.
            var ldblRetVal = CExceptionService.CodeReturn(this, () =>
            {
                var lclsSkinSizes = CSizeProvider.SettingsPageSkinSizes2Get();
                
                var lsrcSkinFonts = CFontProvider.SettingsPageFonts2Get();
                CFontManager.FontSettingsApply(mclsText, lsrcSkinFonts.ReviewFont);

                double ldblButtonHeight = mclsButton.FixedHeightGet();
                double ldblTextHeight = mclsText.TextHeightGet(iWidth - 
                        lclsSkinSizes.ReviewTextOffsets.Offsets.Left.Value - 
                        lclsSkinSizes.ReviewTextOffsets.Offsets.Right.Value);
                double ldblRetVal = ldblButtonHeight + 
                        lclsSkinSizes.ReviewTextOffsets.Offsets.Top.Value + 
                        ldblTextHeight;
                return ldblRetVal;
            });
            
            return ldblRetVal;
        }
        
        /// <summary>
        /// The button's minimum width, so the text area may be wider but the stars row is never
        /// cut.
        /// </summary>
        public override double MinWidthGet()
        {
            var ldblRetVal = CExceptionService.CodeReturn(this, () =>
            {
                double ldblRetVal = mclsButton.MinWidthGet();
                return ldblRetVal;
            });
            
            return ldblRetVal;
        }
        
        /// <summary>
        /// Calls every subscriber with this skin as sender, inside CodeInCompositeErrorExecute
        /// nested in CodeExecute.
        /// </summary>
        private void OnClickInvoke()
        {
            CExceptionService.CodeExecute(this, () =>
                                                {
                                                    CExceptionService.CodeInCompositeErrorExecute(() =>
                                                                              {
                                                                                  mdlgOnClick(this);
                                                                              });
                                                });
        }
        
        /// <summary>
        /// Always false: the control can take any width at or above MinWidthGet.
        /// </summary>
        public override bool IsFixedWidth()
        {
            var lblnRetVal = CExceptionService.CodeReturn(this, () =>
            {
                bool lblnRetVal = false;
                return lblnRetVal;
            });
            
            return lblnRetVal;
        }
        
        /// <summary>
        /// Always true: the height is fully given by FixedHeightGet for a width.
        /// </summary>
        public override bool IsFixedHeight()
        {
            var lblnRetVal = CExceptionService.CodeReturn(this, () =>
            {
                bool lblnRetVal = true;
                return lblnRetVal;
            });
            
            return lblnRetVal;
        }
        
        /// <summary>
        /// Equals MinWidthGet, the button's minimum width.
        /// </summary>
        public override double FixedWidthGet()
        {
            var ldblRetVal = CExceptionService.CodeReturn(this, () =>
            {
                double ldblRetVal = mclsButton.MinWidthGet();
                return ldblRetVal;
            });
            
            return ldblRetVal;
        }
        
        /// <summary>
        /// Same as FixedHeightGet, since the height is fixed for a given width.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            var ldblRetVal = CExceptionService.CodeReturn(this, () =>
            {
                double ldblRetVal = FixedHeightGet(iWidth);
                return ldblRetVal;
            });
            
            return ldblRetVal;
        }
        
        private void Handler_OnErrorOccurred(IExceptionHandle iSender,
                                             CException iException)
        {
            CExceptionService.CodeExecute(this, () =>
            {
                 CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            });
        }
        
        /// <summary>
        /// Disposes the button and the label and clears both fields.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CExceptionService.CodeExecute(this, () =>
            {
                CExceptionService.ObjectDispose(mclsButton);
                mclsButton = null;
                
                CExceptionService.ObjectDispose(mclsText);
                mclsText = null;
            });
        }
    }
}
