/*
 * Draws a navigator indicator as a circle, optionally with an arc, that carries an SVG or text
 * icon and a caption label. SettingsApply must run first: its first call creates and appends the
 * four child views, and later calls only reconfigure them. Resize then lays the children out
 * according to which of icon and text are shown, and ColorsSet paints them for a button state.
 * Animate blends from the colours ColorsSet stored toward the Normal-state colours. Each method
 * wraps its body in the same CExceptionService before and after pattern, and child errors are
 * passed on through Handler_OnErrorOccurred.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using XALabel1;
using XARoundedRect1;
using XASvgView1;
using Xamarin.Forms;

namespace PGXamarinNavigatorIndicatorSkin1
{
    /// <summary>
    /// Implements IChildObjectsDisposeMethod so that the four child views can be disposed and
    /// released through ChildObjectsDispose.
    /// </summary>
    public class UCNavigatorIndicatorSkin : CContainer, IChildObjectsDisposeMethod
    {
        #region Members fields

        /// <summary>
        /// Holds the last settings passed to SettingsApply, as a reference. It stays null until
        /// that call, and SettingsApply treats null as the signal to create the child views.
        /// </summary>
        private SNavigatorIndicatorSkinSettings mclsSettings;
        private UCSvgView mclsIcon;
        private UCRoundedRect mclsCircle;
        private UCLabel mclsText;
        private UCLabel mclsIconText;
        /// <summary>
        /// Colour set chosen by the last ColorsSet call for a state other than None. Animate blends
        /// from it, so it is null until ColorsSet has run.
        /// </summary>
        private SColorSettings mclsCircleColors;
        /// <summary>
        /// Arc colour that ColorsSet stores only when the circle has an arc. Animate reads it under
        /// the same condition.
        /// </summary>
        private uint? mclsArcColors;

        #endregion

        #region Members

        /// <summary>
        /// Applies iSettings. The first call creates the children; every call sets the arc, the
        /// visibility and the texts. Sizes and colours are not set here; they come from Resize and
        /// ColorsSet.
        /// </summary>
        public void SettingsApply(SNavigatorIndicatorSkinSettings iSettings)
        {
            IExceptionHandle tclsExceptionHandle = this;
            // Name and value pairs handed to AfterBodyProcess together with any exception caught
            // from the body.
            object[,] tcolParameters = { { "iSettings", iSettings } };
            Type tcls = typeof(UCNavigatorIndicatorSkin);
            const string tcstrMethod = "SettingsApply(PGXamarinNavigatorIndicatorSkin1.SNavigatorIndicatorSkinSettings)";
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                // Setup step of the shared error pattern. Any exception thrown in the body is
                // caught below and passed to AfterBodyProcess, so it does not leave this method
                // directly.
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                SRoundedRectSettings tclsCircleSettings = null;

                // First call only: builds the circle, the SVG icon, the icon-text label and the
                // caption label, appends them with the circle first, and routes each child's
                // errors to Handler_OnErrorOccurred. The first call also starts from fresh circle
                // settings.
                if (mclsSettings == null)
                {
                    mclsCircle = new UCRoundedRect();
                    mclsCircle.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(mclsCircle);
                    tclsCircleSettings = new SRoundedRectSettings();

                    mclsIcon = new UCSvgView();
                    mclsIcon.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(mclsIcon);

                    // Both labels come from CUserInterface.TextBlockCreate and are cast to
                    // UCLabel. Each truncates at the tail and centres its text in both directions.
                    mclsIconText = (UCLabel) CUserInterface.TextBlockCreate();
                    mclsIconText.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsIconText.LineBreakMode = LineBreakMode.TailTruncation;
                    mclsIconText.VerticalTextAlignment = TextAlignment.Center;
                    mclsIconText.HorizontalTextAlignment = TextAlignment.Center;
                    ChildAppend(mclsIconText);

                    mclsText = (UCLabel) CUserInterface.TextBlockCreate();
                    mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsText.LineBreakMode = LineBreakMode.TailTruncation;
                    mclsText.VerticalTextAlignment = TextAlignment.Center;
                    mclsText.HorizontalTextAlignment = TextAlignment.Center;
                    ChildAppend(mclsText);
                }
                else
                {
                    // Reads back the circle's settings so that values set earlier by Resize and
                    // ColorsSet are reapplied together with the arc change rather than reset.
                    tclsCircleSettings = mclsCircle.SettingsGet();
                }

                // Stores the caller's object itself, not a copy, so later changes to it are seen
                // by Resize, ColorsSet and Animate.
                mclsSettings = iSettings;

                tclsCircleSettings.HasArc = mclsSettings.HasArc;

                // Sector is a fraction of a full turn, so 0.25 gives an ArcAngle of 90. When
                // HasArc is false, ArcAngle is not changed.
                if (mclsSettings.HasArc)
                {
                    tclsCircleSettings.ArcAngle = mclsSettings.Sector*360;
                }

                mclsCircle.SettingsApply(tclsCircleSettings);

                // At most one of the SVG view and the icon-text label is visible, chosen by
                // IconAsText. Both are hidden when HasIcon is false.
                mclsText.IsVisible = mclsSettings.HasText;
                mclsIcon.IsVisible = mclsSettings.HasIcon && !mclsSettings.IconAsText;
                mclsIconText.IsVisible = mclsSettings.HasIcon && mclsSettings.IconAsText;

                if (mclsSettings.HasIcon)
                {
                    if (mclsSettings.IconAsText)
                    {
                        mclsIconText.Text = mclsSettings.IconText;
                    }
                    else
                    {
                        // IconSettings must be non-null whenever HasIcon is set and IconAsText is
                        // not. Its resource name and colour mapping are copied into a new
                        // SSvgViewSettings.
                        SSvgViewSettings tclsSvgViewSettings = new SSvgViewSettings();
                        tclsSvgViewSettings.Name = mclsSettings.IconSettings.ResourceName;
                        tclsSvgViewSettings.ColorMapping = mclsSettings.IconSettings.ColorMapping;

                        mclsIcon.SettingsApply(tclsSvgViewSettings);
                    }
                }

                if (mclsSettings.HasText)
                {
                    // Null, empty or whitespace-only text shows the fixed caption START. In the
                    // text-only layout, Resize then uses IconDefaultTextFont instead of
                    // IconBigTextFont for it.
                    if (string.IsNullOrWhiteSpace(mclsSettings.Text))
                    {
                        mclsText.Text = "START";
                    }
                    else
                    {
                        mclsText.Text = mclsSettings.Text;
                    }
                }

                #endregion
            }
            catch (Exception exception)
            {
                // The exception is kept for AfterBodyProcess in the finally block and is not
                // rethrown here.
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
        }

        /// <summary>
        /// Returns the same object last passed to SettingsApply, or null before the first call.
        /// </summary>
        public SNavigatorIndicatorSkinSettings SettingsGet()
        {
            IExceptionHandle tclsExceptionHandle = this;
            object[,] tcolParameters = null;
            Type tcls = typeof(UCNavigatorIndicatorSkin);
            const string tcstrMethod = "SettingsGet()";
            SNavigatorIndicatorSkinSettings tclsReturn = default(SNavigatorIndicatorSkinSettings);
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                tclsReturn = mclsSettings;

                #endregion
            }
            catch (Exception exception)
            {
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
            return tclsReturn;
        }

        /// <summary>
        /// Lays out the children inside iWidth by iHeight. SettingsApply must have run first,
        /// because this uses mclsCircle and mclsSettings. The layout depends on which of HasIcon
        /// and HasText are set.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            IExceptionHandle tclsExceptionHandle = this;
            object[,] tcolParameters = { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Type tcls = typeof(UCNavigatorIndicatorSkin);
            const string tcstrMethod = "Resize(System.Double, System.Double)";
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                // Sizes and fonts are read from the providers on each call rather than cached in
                // this control.
                SNavigatorSkinSizes tclsSizes = CSizeProvider.NavigatorSkinSizes2Get();
                SNavigatorFonts tclsFonts = CFontProvider.NavigatorFonts2Get();

                // The circle always fills the whole area, starting at the origin.
                mclsCircle.SizeAndPositionSet(0, 0, iWidth, iHeight);

                SRoundedRectSettings tclsCircleSettings = mclsCircle.SettingsGet();
                // Each half is floored, so a 45 by 60 area gets radii 22 and 30, which makes the
                // rounded rect a circle or an ellipse.
                tclsCircleSettings.RadiusX = Math.Floor(iWidth/2);
                tclsCircleSettings.RadiusY = Math.Floor(iHeight/2);

                // Border width is reapplied on every Resize, so a change to HasBorder takes effect
                // only at the next Resize.
                if (mclsSettings.HasBorder)
                {
                    tclsCircleSettings.BorderWidth = tclsSizes.CircleBorderWidth;
                }
                else
                {
                    tclsCircleSettings.BorderWidth = 0;
                }

                mclsCircle.SettingsApply(tclsCircleSettings);
                
                double tdblTextHeight = 0;

                // Icon above text: the icon is raised from the centre by an Up offset and the
                // caption lowered by a Down offset, so the two stack inside the circle.
                if (mclsSettings.HasIcon && mclsSettings.HasText)
                {
                    if (mclsSettings.IconAsText)
                    {
                        // The font is applied before TextHeightGet, so the height is measured with
                        // it. With iHeight 60 and a measured height of 20, the icon text's top is
                        // 20 minus IconTextUpFromCenterOffset.
                        CFontManager.FontSettingsApply(mclsIconText, tclsFonts.IconMediumTextFont);
                        tdblTextHeight = mclsIconText.TextHeightGet(iWidth);
                        mclsIconText.SizeAndPositionSet(0, Math.Floor((iHeight - tdblTextHeight)/2) - tclsSizes.IconTextUpFromCenterOffset, iWidth, tdblTextHeight);

                        // Next to a text icon the caption uses IconSmallestTextFont; next to an
                        // SVG icon it uses IconSmallTextFont.
                        CFontManager.FontSettingsApply(mclsText, tclsFonts.IconSmallestTextFont);
                    }
                    else
                    {
                        // IconSize must have a value here, because Value on an empty nullable
                        // throws InvalidOperationException. The icon is centred horizontally and
                        // raised by IconUpFromCenterOffset.
                        mclsIcon.SizeAndPositionSet(
                            Math.Floor((iWidth - mclsSettings.IconSize.Value.Width)/2),
                            Math.Floor((iHeight - mclsSettings.IconSize.Value.Height)/2) - tclsSizes.IconUpFromCenterOffset,
                            mclsSettings.IconSize.Value.Width, mclsSettings.IconSize.Value.Height);

                        CFontManager.FontSettingsApply(mclsText, tclsFonts.IconSmallTextFont);
                    }
                                        

                    tdblTextHeight = mclsText.TextHeightGet(iWidth);

                    // The downward offset also depends on the icon kind: TextDownFromCenterOffset2
                    // follows a text icon and TextDownFromCenterOffset follows an SVG icon.
                    if (mclsSettings.IconAsText)
                    {
                        mclsText.SizeAndPositionSet(0, Math.Floor((iHeight - tdblTextHeight)/2) + tclsSizes.TextDownFromCenterOffset2, iWidth, tdblTextHeight);
                    }
                    else
                    {
                        mclsText.SizeAndPositionSet(0, Math.Floor((iHeight - tdblTextHeight)/2) + tclsSizes.TextDownFromCenterOffset, iWidth, tdblTextHeight);
                    }
                }
                else
                {
                    // Icon only: the icon or the icon text is centred exactly, with no offsets.
                    if (mclsSettings.HasIcon && !mclsSettings.HasText)
                    {
                        if (mclsSettings.IconAsText)
                        {
                            CFontManager.FontSettingsApply(mclsIconText, tclsFonts.IconMediumTextFont);
                            tdblTextHeight = mclsIconText.TextHeightGet(iWidth);
                            mclsIconText.SizeAndPositionSet(0, Math.Floor((iHeight - tdblTextHeight)/2), iWidth, tdblTextHeight);
                        }
                        else
                        {
                            // For a 60 by 60 area and a 24 by 24 icon, this places the icon at 18,
                            // 18.
                            mclsIcon.SizeAndPositionSet(Math.Floor((iWidth - mclsSettings.IconSize.Value.Width)/2), Math.Floor((iHeight - mclsSettings.IconSize.Value.Height)/2), mclsSettings.IconSize.Value.Width, mclsSettings.IconSize.Value.Height);
                        }
                    }
                    else
                    {
                        // When neither icon nor text is shown, only the circle is laid out, and
                        // the labels and SVG view keep their previous size and position.
                        if (!mclsSettings.HasIcon && mclsSettings.HasText)
                        {
                            // Blank text is displayed as START by SettingsApply, so it gets
                            // IconDefaultTextFont; any other caption gets IconBigTextFont.
                            if (string.IsNullOrWhiteSpace(mclsSettings.Text))
                            {
                                CFontManager.FontSettingsApply(mclsText, tclsFonts.IconDefaultTextFont);
                            }
                            else
                            {
                                CFontManager.FontSettingsApply(mclsText, tclsFonts.IconBigTextFont);
                            }

                            tdblTextHeight = mclsText.TextHeightGet(iWidth);
                            mclsText.SizeAndPositionSet(0, Math.Floor((iHeight - tdblTextHeight)/2), iWidth, tdblTextHeight);
                        }
                    }
                }
                

                #endregion
            }
            catch (Exception exception)
            {
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
        }

        /// <summary>
        /// Blends each colour from the value stored by ColorsSet towards the Normal-state colour
        /// for the current IndicatorState, with iValue as the blend fraction. ColorsSet must have
        /// run first, because otherwise mclsCircleColors is null. Status None leaves every colour
        /// unchanged, as in ColorsSet.
        /// </summary>
        public void Animate(double iValue)
        {
            IExceptionHandle tclsExceptionHandle = this;
            object[,] tcolParameters = { { "iValue", iValue } };
            Type tcls = typeof (UCNavigatorIndicatorSkin);
            const string tcstrMethod = "Animate(System.Double)";
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                // Colour table for the current appearance, keyed first by button state and then by
                // indicator state. Only the Normal row is used here, as the blend target.
                Dictionary<ButtonStatesEnum, Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>> tdicColors = CColorProvider.NavigatorIndicatorColorsGet(mclsSettings.UseAlternativeAppearance);

                if (mclsSettings.IndicatorState == NavigatorItemStatesEnum.None)
                {
                    // Returning inside the try still runs the finally block, so AfterBodyProcess
                    // is called on this path too.
                    return;
                }

                SRoundedRectSettings tclsCircleSettings = mclsCircle.SettingsGet();
                // Each colour runs from the stored ColorsSet value toward the Normal-state value.
                // Value on these nullable colours throws if either one is missing.
                tclsCircleSettings.FillColor = CColorManager.IntermediateColorGet(iValue, mclsCircleColors.Background.Value, tdicColors[ButtonStatesEnum.Normal][mclsSettings.IndicatorState].Color.Background.Value);
                tclsCircleSettings.BorderColor = CColorManager.IntermediateColorGet(iValue, mclsCircleColors.Border.Value, tdicColors[ButtonStatesEnum.Normal][mclsSettings.IndicatorState].Color.Border.Value);
                
                // The arc is blended only while the circle's own settings have HasArc, the same
                // condition under which ColorsSet stored mclsArcColors.
                if (tclsCircleSettings.HasArc)
                {
                    tclsCircleSettings.ArcColor =
                        CColorManager.IntermediateColorGet(iValue, mclsArcColors.Value,
                            tdicColors[ButtonStatesEnum.Normal][mclsSettings.IndicatorState].Arc.Value);
                }

                mclsCircle.SettingsApply(tclsCircleSettings);

                // These checks skip the labels once ChildObjectsDispose has set them to null.
                if (mclsText != null)
                {
                    mclsText.TextColor = CColorManager.IntermediateColorGet(iValue, mclsCircleColors.Foreground.Value,
                        tdicColors[ButtonStatesEnum.Normal][mclsSettings.IndicatorState].Color.Foreground.Value);
                }

                if (mclsIconText != null)
                {
                    mclsIconText.TextColor = CColorManager.IntermediateColorGet(iValue, mclsCircleColors.Foreground.Value,
                        tdicColors[ButtonStatesEnum.Normal][mclsSettings.IndicatorState].Color.Foreground.Value);
                }

                #endregion
            }
            catch (Exception exception)
            {
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
        }

        /// <summary>
        /// Paints the circle, the arc and both labels with the colours for iState and the current
        /// IndicatorState, and stores those colours as Animate's starting point. SettingsApply must
        /// have run first.
        /// </summary>
        public void ColorsSet(ButtonStatesEnum iState)
        {
            IExceptionHandle tclsExceptionHandle = this;
            object[,] tcolParameters = { {"iState", iState }};
            Type tcls = typeof(UCNavigatorIndicatorSkin);
            const string tcstrMethod = "ColorsSet(AIPortableService2.ButtonStatesEnum)";
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                Dictionary<ButtonStatesEnum, Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>> tdicColors = CColorProvider.NavigatorIndicatorColorsGet(mclsSettings.UseAlternativeAppearance);

                // For None nothing is painted, and the stored colours keep their earlier values.
                if (mclsSettings.IndicatorState != NavigatorItemStatesEnum.None)
                {
                    // Each dictionary lookup throws KeyNotFoundException if the table lacks iState
                    // or the indicator state, and that exception is then handed to
                    // AfterBodyProcess.
                    mclsCircleColors = tdicColors[iState][mclsSettings.IndicatorState].Color;

                    SRoundedRectSettings tclsCircleSettings = mclsCircle.SettingsGet();
                    tclsCircleSettings.FillColor = Color.FromUint(mclsCircleColors.Background.Value);
                    tclsCircleSettings.BorderColor = Color.FromUint(mclsCircleColors.Border.Value);

                    // The arc colour is read and stored only when the circle has an arc; otherwise
                    // mclsArcColors keeps any earlier value.
                    if (tclsCircleSettings.HasArc)
                    {
                        mclsArcColors = tdicColors[iState][mclsSettings.IndicatorState].Arc;

                        tclsCircleSettings.ArcColor = Color.FromUint(mclsArcColors.Value);
                    }

                    mclsCircle.SettingsApply(tclsCircleSettings);

                    // Both labels get the foreground colour on a transparent background, whether
                    // or not they are visible.
                    mclsText.TextColor = Color.FromUint(mclsCircleColors.Foreground.Value);
                    mclsText.BackgroundColor = Color.Transparent;

                    mclsIconText.TextColor = Color.FromUint(mclsCircleColors.Foreground.Value);
                    mclsIconText.BackgroundColor = Color.Transparent;
                }

                #endregion
            }
            catch (Exception exception)
            {
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
        }

        /// <summary>
        /// Returns the configured circle width from CSizeProvider. It reads no settings, so it can
        /// be called before SettingsApply.
        /// </summary>
        public double MinWidthGet()
        {
            IExceptionHandle tclsExceptionHandle = this;
            object[,] tcolParameters = null;
            Type tcls = typeof(UCNavigatorIndicatorSkin);
            const string tcstrMethod = "MinWidthGet()";
            double tdblReturn = 0;
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                tdblReturn = CSizeProvider.NavigatorSkinSizes2Get().CircleSize.Width;

                #endregion
            }
            catch (Exception exception)
            {
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextActionHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
            return tdblReturn;
        }

        /// <summary>
        /// Receives errors raised by the four children and passes them on with this control as the
        /// source. It uses the Notify handle type, unlike the Action type used by the public
        /// methods.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle tclsExceptionHandle = this;
            object[,] tcolParameters = { { "iSender", iSender }, { "iException", iException } };
            Type tcls = typeof(UCNavigatorIndicatorSkin);
            const string tcstrMethod = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextNotifyHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

                #endregion
            }
            catch (Exception exception)
            {
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextNotifyHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
        }

        /// <summary>
        /// Explicit interface member, so it can be reached only through an
        /// IChildObjectsDisposeMethod reference. It disposes each child through
        /// CExceptionService.ObjectDispose and clears that child's field; mclsSettings and the
        /// stored colours are kept.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle tclsExceptionHandle = this;
            object[,] tcolParameters = null;
            Type tcls = typeof(UCNavigatorIndicatorSkin);
            const string tcstrMethod = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception clsException = null;
            CException clsErrorExit = null;
            CException clsError = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextMethodGenericInterfaceHandle,
                    tclsExceptionHandle, tcls, tcstrMethod, ref clsError);

                #region Body

                CExceptionService.ObjectDispose(mclsCircle, true);
                mclsCircle = null;

                CExceptionService.ObjectDispose(mclsIcon, true);
                mclsIcon = null;

                CExceptionService.ObjectDispose(mclsText, true);
                mclsText = null;

                CExceptionService.ObjectDispose(mclsIconText, true);
                mclsIconText = null;

                #endregion
            }
            catch (Exception exception)
            {
                clsException = exception;
            }
            finally
            {
                CExceptionService.AfterBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionApplicationContextMethodGenericInterfaceHandle,
                    tclsExceptionHandle, clsException, clsError, tcolParameters, clsErrorExit);
            }
        }

        #endregion
    }
}
