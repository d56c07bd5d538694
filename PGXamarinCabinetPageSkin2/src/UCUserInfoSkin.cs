/*
 * Shows a signed-in user's identity as a centred group: a provider icon on the left and two
 * stacked text lines to its right. The constructor builds the three child controls. UserInfoSet
 * fills them from an authentication record and then re-runs the layout. Resize stores the size it
 * is given, and InternalResize uses that stored size to place the children, so a later UserInfoSet
 * lays out against the last known size. The sizing queries tell the parent that the height is
 * fixed by configuration and the width is free. Child errors and the disposal of the children are
 * routed through CExceptionService.
 */
using System;
using System.Linq;
using GalroRio;
using SolneDex;
using Xamarin.Forms;
using XALabel1;
using XAActivityIndicator1;
using PGUserDataDecl1;
using PGCabinetPage1;
using PGPortableUISettingsProvider2;
using AIPortableService2;
using XASvgView1;


namespace PGXamarinCabinetPageSkin2
{
    public class UCUserInfoSkin : AUserInfoSkin,
        IChildObjectsDisposeMethod
    {
        #region ================================== Конструктор ==================================
        /// <summary>
        /// Creates the two text lines and the icon, wires each child's error event to this skin,
        /// and appends them as children; the text and icon settings stay unset until UserInfoSet
        /// runs.
        /// </summary>
        public UCUserInfoSkin()
        {
            try
            {
                mclsLine1 = (UCLabel)CUserInterface.TextBlockCreate();
                mclsLine1.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                // Both lines are cut off at the end instead of wrapping, so each keeps a
                // single-line height, which InternalResize relies on when it stacks them.
                mclsLine1.LineBreakMode = LineBreakMode.TailTruncation;
                mclsLine1.HorizontalTextAlignment = TextAlignment.Center;
                ChildAppend(mclsLine1);

                mclsLine2 = (UCLabel)CUserInterface.TextBlockCreate();
                mclsLine2.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                mclsLine2.LineBreakMode = LineBreakMode.TailTruncation;
                mclsLine2.HorizontalTextAlignment = TextAlignment.Center;
                ChildAppend(mclsLine2);

                mclsProviderIcon = new UCSvgView();
                mclsProviderIcon.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                ChildAppend(mclsProviderIcon);
            }
           catch (Exception exc)
            {
                // Any failure while building the children is passed to the exception service
                // together with the method name and ThisType, so a partly built skin can still be
                // returned.
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
        }
        #endregion

        #region ================================== Свойства ==================================

        PGUserDataDecl1.SAuthentication mclsUserInfo;
        #endregion

        #region ================================== Члены ==================================
        /// <summary>
        /// Picks a title and subtitle from whichever identity fields are filled, chooses the
        /// provider icon, applies the configured fonts and colours, and lays the children out
        /// again, because the new text changes the measured line widths.
        /// </summary>
        public override void UserInfoSet(PGUserDataDecl1.SAuthentication iUserInfo)
        {
            try
            {
                // The record is stored even when it is null, but a null record updates nothing, so
                // the labels and icon keep whatever they showed before.
                mclsUserInfo = iUserInfo;
                if (iUserInfo != null)
                {

                    string lvcTitle;
                    string lvcSubTitle = string.Empty;

                    // The title is FirstName and LastName joined by a space, or whichever of the
                    // two is non-blank; for example, FirstName "Ann" and a blank LastName give
                    // "Ann".
                    lvcTitle = iUserInfo.FirstName;
                    if (string.IsNullOrWhiteSpace(lvcTitle))
                    {
                        lvcTitle = iUserInfo.LastName;
                    }
                    else if (!string.IsNullOrWhiteSpace(iUserInfo.LastName))
                    {
                        lvcTitle = lvcTitle + " " + iUserInfo.LastName;
                    }

                    // When there is still no name, Email becomes the title; otherwise Email
                    // becomes the subtitle, even if it is blank.
                    if (string.IsNullOrWhiteSpace(lvcTitle))
                    {
                        lvcTitle = iUserInfo.Email;
                    }
                    else
                    {
                        lvcSubTitle = iUserInfo.Email;
                    }

                    // OtherSystemUserID fills the title if it is still blank, or else the subtitle
                    // if that is blank. For example, with title "Ann Lee" and a blank Email, the
                    // subtitle becomes OtherSystemUserID; with no name but an Email, the Email is
                    // the title and OtherSystemUserID is the subtitle.
                    if (string.IsNullOrWhiteSpace(lvcTitle))
                    {
                        lvcTitle = iUserInfo.OtherSystemUserID;
                     }
                    else if (string.IsNullOrWhiteSpace(lvcSubTitle))
                    {
                        lvcSubTitle = iUserInfo.OtherSystemUserID;
                    }



                    // PolyglotLogin is the last fallback and only fills the title; the subtitle
                    // can stay empty.
                    if (string.IsNullOrWhiteSpace(lvcTitle))
                    {
                        lvcTitle = iUserInfo.PolyglotLogin;
                    }

                    // Each recognised authentication type maps to one icon type, and UNDEFINED
                    // maps to a mail icon; NONE is only the starting value before the switch
                    // assigns one.
                    IconTypesEnum lenmProviderIconType = IconTypesEnum.NONE;
                    switch (iUserInfo.Type)
                    {
                        case AuthenticationTypesEnum.FACEBOOK:
                            lenmProviderIconType = IconTypesEnum.BUTTON_FACEBOOK_FLAT;
                            break;
                        case AuthenticationTypesEnum.GITHUB:
                            lenmProviderIconType = IconTypesEnum.BUTTON_GITHUB_FLAT;
                            break;
                        case AuthenticationTypesEnum.GOOGLE:
                            lenmProviderIconType = IconTypesEnum.BUTTON_GOOGLE_FLAT;
                            break;
                        case AuthenticationTypesEnum.TWITTER:
                            lenmProviderIconType = IconTypesEnum.BUTTON_TWITTER_FLAT;
                            break;
                        case AuthenticationTypesEnum.VK:
                            lenmProviderIconType = IconTypesEnum.BUTTON_VK_FLAT;
                            break;
                        case AuthenticationTypesEnum.YANDEX:
                            lenmProviderIconType = IconTypesEnum.BUTTON_YANDEX_FLAT;
                            break;
                        case AuthenticationTypesEnum.Microsoft:
                            lenmProviderIconType = IconTypesEnum.MicrosoftSmallLogo;
                            break;
                        case AuthenticationTypesEnum.MailRu:
                            lenmProviderIconType = IconTypesEnum.MailRuSmallLogo;
                            break;
                        case AuthenticationTypesEnum.OK:
                            lenmProviderIconType = IconTypesEnum.OdnoklassnikiSmallLogo;
                            break;
                        case AuthenticationTypesEnum.Apple:
                            lenmProviderIconType = IconTypesEnum.AppleSmallLogo;
                            break;
                        case AuthenticationTypesEnum.UNDEFINED:
                            lenmProviderIconType = IconTypesEnum.BUTTON_MAIL_FLAT;
                            break;
                        default:
                            // Any other value is reported to SystemExceptionThrow with the value
                            // itself; if that throws, the catch below handles it, and the icon,
                            // text and layout steps after the switch do not run.
                            CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора AuthenticationTypesEnum.", "iUserInfo.Type", iUserInfo.Type);
                            break;

                    }


                    // Only the resource name is copied from the graphic provider's settings into
                    // fresh view settings before they are applied to the icon.
                    SSvgViewSettings lclsIconSettingsEnabled = new SSvgViewSettings();
                    SSvgSettings lclsIconSettings = CGraphicProvider.SvgSettingsGet(lenmProviderIconType);
                    lclsIconSettingsEnabled.Name = lclsIconSettings.ResourceName;
                    mclsProviderIcon.SettingsApply(lclsIconSettingsEnabled);


                    // The fonts and colours come from the providers on every call, so a change in
                    // those providers shows up the next time a user is set.
                    SCabinetPageFonts lclsTextBlockFonts = CFontProvider.CabinetPageFonts2Get();
                    SCabinetPageColors lclsTextBlockColors = CColorProvider.CabinetPageColors2Get();

                    mclsLine1.Text = lvcTitle;
                    // The control's own Background is assigned from both line settings in turn, so
                    // the value from Line2ColorSettings is the one that remains.
                    Background = lclsTextBlockColors.Line1ColorSettings.Background.Value;
                    CColorManager.ColorSettingsApply(mclsLine1, lclsTextBlockColors.Line1ColorSettings);
                    CFontManager.FontSettingsApply(mclsLine1, lclsTextBlockFonts.Line1Font);
                    mclsLine2.Text = lvcSubTitle;
                    Background = lclsTextBlockColors.Line2ColorSettings.Background.Value;
                    CColorManager.ColorSettingsApply(mclsLine2, lclsTextBlockColors.Line2ColorSettings);
                    CFontManager.FontSettingsApply(mclsLine2, lclsTextBlockFonts.Line2Font);

                    // The layout is redone with the size last given to Resize, because the new
                    // text has new measured widths and heights; LayoutUpdate then follows.
                    InternalResize(mclsSize);
                    LayoutUpdate();


                }
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
        }



        /// <summary>
        /// Reports no minimum width; the empty try block leaves the constant zero as the result.
        /// </summary>
        public override double MinWidthGet()
        {
            const double lconResult = 0;

            try
            {
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        /// <summary>
        /// Stores the new size so that UserInfoSet can lay out again later, then positions the
        /// children for it at once.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            //Вычисление переменных
            try
            {
                mclsSize = new SSize(iWidth, iHeight);

                InternalResize(mclsSize);
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iWidth, iHeight);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
        }

        /// <summary>
        /// The last size passed to Resize, read by InternalResize when UserInfoSet changes the
        /// content.
        /// </summary>
        SSize mclsSize;

        /// <summary>
        /// Centres the icon and the text block as one group, both horizontally and vertically, in
        /// the given size, using spacings from the size provider and the labels' measured text
        /// sizes.
        /// </summary>
        void InternalResize(SSize iSize)
        {
           //Размещение хилдов
            try
            {
                SCabinetPageSkinSizes lclsSizes = CSizeProvider.CabinetPageSkinSizes2Get();

                //Иконка
                SRect lclsIconPosition = new SRect();
                lclsIconPosition.Width = lclsSizes.IconSize.Width;
                lclsIconPosition.Height = lclsSizes.IconSize.Height;
                // The icon is centred vertically on its own and rounded down. For example, height
                // 60 and an icon height of 24 give a top of 18.
                lclsIconPosition.Top = Math.Floor((iSize.Height - lclsIconPosition.Height) / 2);

                //Текстовые блоки
                SRect lclsLine1Position = new SRect();
                lclsLine1Position.Width = mclsLine1.TextWidthGet();
                lclsLine1Position.Height = mclsLine1.TextHeightGet();

                SRect lclsLine2Position = new SRect();
                lclsLine2Position.Width = mclsLine2.TextWidthGet();
                lclsLine2Position.Height = mclsLine2.TextHeightGet();

                double lconTextFullHeight = lclsLine1Position.Height + lclsSizes.LinesOffset + lclsLine2Position.Height;
                lclsLine1Position.Top = Math.Floor((iSize.Height - lconTextFullHeight) / 2);
                lclsLine2Position.Top = lclsLine1Position.Bottom + lclsSizes.LinesOffset;


                // The wider of the two lines sets the text block's width, so both lines share one
                // left edge and the shorter one is not centred under the longer.
                double lconLinesMaxWidht = Math.Max(lclsLine1Position.Width, lclsLine2Position.Width);


                // The whole group is the icon, the image-to-text gap and the text block. For
                // example, width 300, icon 24, gap 8 and text 100 give 132, so the icon's left is
                // floor(168/2)=84 and the text starts at the icon's Right plus 8. A group wider
                // than the control gets a negative left and overflows equally on both sides.
                double lconFullWidth = lclsIconPosition.Width + lclsSizes.ImageToTextOffset + lconLinesMaxWidht;
                lclsIconPosition.Left = Math.Floor((iSize.Width - lconFullWidth) / 2);

                lclsLine1Position.Left = lclsIconPosition.Right + lclsSizes.ImageToTextOffset;
                lclsLine2Position.Left = lclsIconPosition.Right + lclsSizes.ImageToTextOffset;



                // Each child is placed only after every rectangle has been computed, so an
                // exception partway through leaves all three children in their previous positions.
                mclsProviderIcon.SizeAndPositionSet(lclsIconPosition);
                mclsLine1.SizeAndPositionSet(lclsLine1Position);
                mclsLine2.SizeAndPositionSet(lclsLine2Position);
            }
            catch (Exception exc)
            {
                // The size is passed along with the exception, so the failing layout can be
                // reproduced from the report.
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iSize);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
                
        }

        /// <summary>
        /// Returns the height the parent must give this skin; the width argument is only forwarded
        /// and does not affect the result.
        /// </summary>
        public override double FixedHeightGet(double iWidth)
        {
            double lconResult = 0;

            try
            {
                lconResult = InternalFixedHeightGet(iWidth);
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iWidth);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;                
        }

        /// <summary>
        /// The height comes from UserInfoHeight in the size provider's skin sizes, whatever the
        /// width or content. If reading it fails, the result stays 0.
        /// </summary>
        double InternalFixedHeightGet(double iWidth)
        {
            double lconResult = 0;

            try
            {
                lconResult = CSizeProvider.CabinetPageSkinSizes2Get().UserInfoHeight;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iWidth);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        /// <summary>
        /// Reports a fixed width of 0; since IsFixedWidth returns false, the parent is expected to
        /// choose the width itself.
        /// </summary>
        public override double FixedWidthGet()
        {
            double lconResult = 0;

            try
            {
                lconResult = 0;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        /// <summary>
        /// The result is set to true inside the try block; only a failure there would leave the
        /// initial false.
        /// </summary>
        public override bool IsFixedHeight()
        {
            bool lconResult = false;

            try
            {
                lconResult = true;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        /// <summary>
        /// Tells the parent that the width is flexible, which matches the horizontal centring in
        /// InternalResize.
        /// </summary>
        public override bool IsFixedWidth()
        {
            bool lconResult = false;

            try
            {
                lconResult = false;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        /// <summary>
        /// The minimum height equals the fixed height, so the skin never asks to be shorter than
        /// the configured UserInfoHeight.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            double lconResult = 0;

            try
            {
                lconResult = InternalFixedHeightGet(iWidth);
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iWidth);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        #endregion

        #region ================================== Внутренние ==================================
        UCLabel mclsLine1;
        UCLabel mclsLine2;
        UCSvgView mclsProviderIcon;
        /// <summary>
        /// The type recorded with every exception report from this class, so reports name this skin
        /// even when a call comes through the base type.
        /// </summary>
        private static readonly Type ThisType = typeof(UCUserInfoSkin);

        


        /// <summary>
        /// Receives errors raised by any of the three children and hands them to the exception
        /// service under this skin, so that they are handled at this level.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iSender,iException);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
        }

        /// <summary>
        /// Disposes the three children and clears the fields. After this call, UserInfoSet or a
        /// layout would meet null children, and that failure would end in these methods' catch
        /// blocks.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                // Each child is disposed before its field is cleared, so the field never points to
                // a disposed child once this method has finished.
                CExceptionService.ObjectDispose(mclsLine1);
                mclsLine1 = null;

                CExceptionService.ObjectDispose(mclsLine2);
                mclsLine2 = null;

                CExceptionService.ObjectDispose(mclsProviderIcon);
                mclsProviderIcon = null;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
        }

        

        #endregion
    }
}
