/*
 * Draws one row of a list view on the authentication page: an optional service logo and a
 * word-wrapped caption inside a container, with a thin border strip below it. DataSet and
 * SettingsApply both pass an SItemSkinData to InternalDataSet, which picks the logo, sets whether
 * the icon is visible and sets the caption. Resize then lays out the parts from the shared size
 * provider, so the icon's visibility at that moment decides where the caption starts. StateSet
 * maps the list's button states to three stored colours (container, border and caption) and either
 * paints them at once or, for some transitions, keeps the stored colours and starts a fade that
 * Animation_OnAnimationProcess applies on each tick. Every method wraps its body in the same
 * pattern: BeforeBodyProcess, a catch that only stores the exception, then AfterBodyProcess with a
 * mode chosen for that method.
 */
namespace PGXamarinAuthenticationPageSkin1
{
    using SolneDex;

    //============================================================================================================================
    //
    //
    //
    //
    //============================================================================================================================
    public class UCListItemSkin :
        XAListView1.AListItemSkin, GalroRio.IChildObjectsDisposeMethod
    {

        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private XASvgView1.UCSvgView mclsIcon;

        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private XALabel1.UCLabel mclsCaption;

        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private Xamarin.Forms.BoxView mclsBottomBorder;

        //========================================================================================================================
        //
        //
        //
        //
        //========================================================================================================================
        private AIPortableService2.CContainer mclsContainer;


        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private SolneDex.CAnimation mclsAnimation;
        

        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private AIPortableService2.ButtonStatesEnum menmState;


        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private uint mintContainerBackground;


        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private uint mintBottomBorderColor;


        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private uint mintCaptionColor;


        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        public UCListItemSkin()
        {
            // These locals form the prologue that every method repeats: clsThis, the declaring
            // type and strId (the signature text) identify the call to CExceptionService, and
            // exception collects whatever the body throws so it can be handed to AfterBodyProcess
            // instead of escaping the catch.
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "UCListItemSkin()";

            try
            {
                // The constructor runs in TryCatch mode, so a failure while building the child
                // controls is only stored by the catch below and then passed to AfterBodyProcess.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.TryCatch, clsThis, clsType, strId, ref pushedException);

                // The container is appended to the skin itself and holds the icon and caption, so
                // its Background, set from the state colours, sits behind both of them.
                mclsContainer = new AIPortableService2.CContainer();
                ChildAppend(mclsContainer);

                mclsIcon = new XASvgView1.UCSvgView();
                // Error events from the icon, caption and animation are all routed to
                // Handler_OnErrorOccurred.
                mclsIcon.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsContainer.ChildAppend(mclsIcon);

                // The factory result is cast to UCLabel; if TextBlockCreate returned another type,
                // the cast would throw InvalidCastException, which the catch stores.
                mclsCaption = (XALabel1.UCLabel)SolneDex.CUserInterface.TextBlockCreate();
                mclsCaption.OnErrorOccurred += Handler_OnErrorOccurred;
                // Word wrap lets a long caption take several lines; Resize asks TextHeightGet for
                // the caption's height at the available width and centres that height in the row.
                mclsCaption.LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap;
                mclsContainer.ChildAppend(mclsCaption);

                // The bottom border is a sibling of the container, appended directly to the skin,
                // so Resize can place it in the strip below the container and StateSet can give it
                // its own colour.
                mclsBottomBorder = new Xamarin.Forms.BoxView();
                ChildAppend(mclsBottomBorder);

                // One animation object is reused for every fade: AnimationStart stops and restarts
                // it, and each tick arrives at Animation_OnAnimationProcess.
                mclsAnimation = new SolneDex.CAnimation();
                mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsAnimation.OnAnimationProcess += Animation_OnAnimationProcess;

                // Because the skin starts in Normal, the first StateSet(Normal) finds iState equal
                // to menmState and paints the Normal colours at once instead of fading.
                menmState = AIPortableService2.ButtonStatesEnum.Normal;
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            // AfterBodyProcess runs after the try/catch whether or not the body failed, and
            // receives the caught exception, or null on success.
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.TryCatch, clsThis, exception, pushedException, null, ioException);

        } // public UCListItemSkin()


        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private void Animation_OnAnimationProcess(SolneDex.CAnimation iSender, Xamarin.Forms.IAnimatable iOwner, double iValue, System.TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "Animation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";
            // arrParameters pairs each argument name with its value and is handed to
            // AfterBodyProcess along with any caught exception.
            object[,] arrParameters = new object[,]
            {
                { nameof(iSender), iSender },
                { nameof(iOwner), iOwner },
                { nameof(iValue), iValue },
                { nameof(iElapsedTime), iElapsedTime },
                { nameof(iIsReverse), iIsReverse },
                { nameof(iCurrentRepeatCount), iCurrentRepeatCount }
            };

            try
            {
                // This tick handler runs in Return mode, unlike the Rethrow mode used by the
                // overrides that the list view calls.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Return, clsThis, clsType, strId, ref pushedException);

                // The palette is read from the provider on every tick rather than cached in the
                // skin.
                var clsColors = PGPortableUISettingsProvider2.CColorProvider.NavigatorColorsGet();
                // Each part moves from the colour stored by the last StateSet that painted
                // directly toward the Normal colour, according to iValue. For example, after
                // Pressed to Normal, mintCaptionColor still holds the Pressed caption foreground,
                // so the fade runs from the pressed look to the normal look. The target is the
                // Normal palette in every case, including the fade started on the change from
                // HotPressed to Hot.
                mclsCaption.TextColor = SolneDex.CColorManager.IntermediateColorGet(iValue, mintCaptionColor, clsColors.ListItemCaption.Normal.Foreground.Value);
                // The container receives a raw colour value from IntermediateColorValueGet,
                // matching how StateSet assigns the uint mintContainerBackground to it, while the
                // caption and border receive Color objects.
                mclsContainer.Background = SolneDex.CColorManager.IntermediateColorValueGet(iValue, mintContainerBackground, clsColors.ListItem.Normal.Background.Value);
                mclsBottomBorder.BackgroundColor = SolneDex.CColorManager.IntermediateColorGet(iValue, mintBottomBorderColor, clsColors.Border.Normal.Background.Value);
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess
            (
                GalroRio.MethodErrorHandleTypesEnum.Return,
                clsThis, exception, pushedException, arrParameters, ioException
            );

        } // private void Animation_OnAnimationProcess(SolneDex.CAnimation iSender, Xamarin.Forms.IAnimatable iOwner, double iValue, System.TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        public override double MinWidthGet()
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "MinWidthGet()";
            // The body only calls BeforeBodyProcess and never assigns Return, so this skin reports
            // the initial value of 0 as its minimum width.
            double Return = 0;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, clsType, strId, ref pushedException);
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            // Rethrow mode is used by all six overrides that the list view calls: MinWidthGet,
            // FixedHeightGet, Resize, SettingsApply, DataSet and StateSet.
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, exception, pushedException, null, ioException);

            return Return;

        } // public override double MinWidthGet()


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        public override double FixedHeightGet()
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "FixedHeightGet()";
            double Return = 0;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, clsType, strId, ref pushedException);

                // Every row reports the same height, the navigator RowHeight, whatever the caption
                // length, even though the caption wraps; Resize centres the caption within that
                // height.
                Return = PGPortableUISettingsProvider2.CSizeProvider.NavigatorSkinSizesGet().RowHeight;
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, exception, pushedException, null, ioException);

            return Return;

        } // public override double FixedHeightGet()


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        public override void Resize(double iWidth, double iHeight)
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "Resize(System.Double, System.Double)";
            object[,] arrParameters = new object[,]
            {
                { nameof(iWidth), iWidth },
                { nameof(iHeight), iHeight }
            };

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, clsType, strId, ref pushedException);

                // The border height, text margins and icon field width all come from the navigator
                // skin sizes.
                var clsSizes = PGPortableUISettingsProvider2.CSizeProvider.NavigatorSkinSizesGet();

                // The container fills the row above the bottom border; the logo, when shown, takes
                // the icon field at the left and the caption is centred vertically in the rest.
                mclsContainer.SizeAndPositionSet(0, 0, iWidth, iHeight - clsSizes.BorderHeight);
                // The border strip takes the last BorderHeight units of the row; for example, with
                // iHeight 50 and BorderHeight 1, the container gets 0, 0, iWidth, 49 and the
                // border sits at y 49 with height 1.
                mclsBottomBorder.SizeAndPositionSet(0, iHeight - clsSizes.BorderHeight, iWidth, clsSizes.BorderHeight);

                // A missing left margin counts as 0; this offset is where either the icon or the
                // caption begins.
                double dblCaptionLeft = clsSizes.ItemTextMargins.Left ?? 0;

                // IsVisible is set by InternalDataSet, so the layout follows the last data
                // applied, and a Resize that runs before data arrives uses whatever visibility the
                // icon had then.
                if (mclsIcon.IsVisible)
                {
                    // The logo size comes from the authentication page sizes, while every other
                    // size here comes from the navigator sizes.
                    AIPortableService2.SSize clsLogoSize = PGPortableUISettingsProvider2.CSizeProvider.AuthenticationPageSkinSizesGet().LogoSize;

                    // The logo is centred vertically in the whole row height and rounded down:
                    // with iHeight 50 and a 24-high logo its top is Floor(13) = 13, and with a
                    // 25-high logo it is Floor(12.5) = 12.
                    mclsIcon.SizeAndPositionSet(dblCaptionLeft, System.Math.Floor(0.5 * (iHeight - clsLogoSize.Height)), clsLogoSize.Width, clsLogoSize.Height);
                    // The caption is shifted by IconFieldWidth, not by the logo width, so the
                    // field width sets the gap between the logo and the text.
                    dblCaptionLeft += clsSizes.IconFieldWidth;
                }

                // This is the width left for text after the left offset and the right margin,
                // which counts as 0 when null; for example, 300 − (16 + 40) − 16 = 228.
                double dblCaptionWidth = iWidth - dblCaptionLeft - (clsSizes.ItemTextMargins.Right ?? 0);
                // Height is measured for that width, so a narrower row that makes the caption wrap
                // gives a taller caption.
                double dblCaptionHeight = mclsCaption.TextHeightGet(dblCaptionWidth);

                // Centring rounds up and uses the whole row height, including the border strip: a
                // row height of 50 with a 19-high caption gives Ceiling(15.5) = 16.
                mclsCaption.SizeAndPositionSet(dblCaptionLeft, System.Math.Ceiling(0.5 * (iHeight - dblCaptionHeight)), dblCaptionWidth, dblCaptionHeight);
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            // The width and height travel to AfterBodyProcess in arrParameters along with any
            // caught exception.
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, exception, pushedException, arrParameters, ioException);

        } // public override void Resize(double iWidth, double iHeight)


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        public override void SettingsApply(XAListView1.SItemData iSettings)
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "SettingsApply(XAListView1.SItemData)";
            object[,] arrParameters = new object[,]
            {
                { nameof(iSettings), iSettings }
            };

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, clsType, strId, ref pushedException);

                // SettingsApply and DataSet share InternalDataSet; here the data is the SkinData
                // member of the list's item settings, and any value that is not an SItemSkinData
                // is reported by InternalDataSet.
                InternalDataSet(iSettings.SkinData); 
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, exception, pushedException, arrParameters, ioException);

        } // public override void SettingsApply(XAListView1.SItemData iSettings)


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        public override void DataSet(object iData)
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "DataSet(System.Object)";
            object[,] arrParameters = new object[,]
            {
                { nameof(iData), iData }
            };

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, clsType, strId, ref pushedException);

                // Raw item data takes the same path as the SkinData passed to SettingsApply.
                InternalDataSet(iData);
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, exception, pushedException, arrParameters, ioException);

        } // public override void DataSet(object iData)


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        public override void StateSet(AIPortableService2.ButtonStatesEnum iState, bool iIsSelected)
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "StateSet(AIPortableService2.ButtonStatesEnum, System.Boolean)";
            object[,] arrParameters = new object[,]
            {
                { nameof(iState), iState },
                { nameof(iIsSelected), iIsSelected }
            };

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, clsType, strId, ref pushedException);

                // One palette supplies the colours for every state branch below.
                var clsColors = PGPortableUISettingsProvider2.CColorProvider.NavigatorColorsGet();

                // The skin's own Background gets the Normal list item colour in every state; only
                // the container, border and caption change with state.
                Background = clsColors.ListItem.Normal.Background.Value;

                // isSimpleSet stays true when the new colours should be painted at once; the
                // branches that start a fade clear it, which leaves the stored colours holding the
                // previous state's values as the fade's starting point.
                bool isSimpleSet = true;

                switch (iState)
                {
                    case AIPortableService2.ButtonStatesEnum.Normal:

                        // Normal is painted directly when the state is unchanged, on iOS, or when
                        // the previous state was Hot; coming from any other state, such as Pressed
                        // on Android, keeps that state's colours in the fields and starts a fade
                        // to Normal.
                        if
                        (
                            iState == menmState
                            ||
                             Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.iOS
                            ||
                            menmState == AIPortableService2.ButtonStatesEnum.Hot
                        )
                        {
                            // The three fields store the colours of the state now shown;
                            // Animation_OnAnimationProcess uses them as the start of the next
                            // fade.
                            mintContainerBackground = clsColors.ListItem.Normal.Background.Value;
                            mintBottomBorderColor = clsColors.Border.Normal.Background.Value;
                            mintCaptionColor = clsColors.ListItemCaption.Normal.Foreground.Value;
                        }
                        else
                        {
                            // The fields are left untouched here, so the fade starts from the
                            // colours of the state being left.
                            AnimationStart();
                            isSimpleSet = false;
                        }

                        break;

                    case AIPortableService2.ButtonStatesEnum.Pressed:

                        // Pressed always paints directly, so a press shows at once while the later
                        // return to Normal fades.
                        mintCaptionColor = clsColors.ListItemCaption.Pressed.Foreground.Value;
                        mintContainerBackground = clsColors.ListItem.Pressed.Background.Value;
                        mintBottomBorderColor = clsColors.Border.Pressed.Background.Value;

                        break;

                    case AIPortableService2.ButtonStatesEnum.Hot:

                        // Hot is painted directly unless the previous state was HotPressed; in
                        // that case the HotPressed colours stay stored and a fade starts.
                        if (menmState != AIPortableService2.ButtonStatesEnum.HotPressed)
                        {
                            mintCaptionColor = clsColors.ListItemCaption.Hot.Foreground.Value;
                            mintContainerBackground = clsColors.ListItem.Hot.Background.Value;
                            mintBottomBorderColor = clsColors.Border.Hot.Background.Value;
                        }
                        else
                        {
                            AnimationStart();
                            isSimpleSet = false;
                        }

                        break;

                    case AIPortableService2.ButtonStatesEnum.HotPressed:

                        // HotPressed, like Pressed and Disabled, is painted directly from its
                        // palette entries with no fade.
                        mintCaptionColor = clsColors.ListItemCaption.HotPressed.Foreground.Value;
                        mintContainerBackground = clsColors.ListItem.HotPressed.Background.Value;
                        mintBottomBorderColor = clsColors.Border.HotPressed.Background.Value;

                        break;

                    case AIPortableService2.ButtonStatesEnum.Disabled:

                        // Disabled is painted directly whatever the previous state; a later change
                        // to Normal fades from these colours, except on iOS.
                        mintCaptionColor = clsColors.ListItemCaption.Disabled.Foreground.Value;
                        mintContainerBackground = clsColors.ListItem.Disabled.Background.Value;
                        mintBottomBorderColor = clsColors.Border.Disabled.Background.Value;

                        break;

                    default:

                        // Any state value outside the five handled cases is reported through the
                        // exception service with the parameter name and value.
                        GalroRio.CExceptionService.SystemExceptionThrow
                        (
                            $"Указано нераспознанное значение нумератора { nameof(AIPortableService2.ButtonStatesEnum) }.",
                            nameof(iState), iState
                        );

                        break;
                }

                // On the direct path the shared animation is stopped before painting, so a fade
                // begun by an earlier state change does not go on recolouring the parts.
                if (isSimpleSet)
                {
                    mclsAnimation.Stop();
                    // FromUint turns the stored uint colours into Color objects for the caption
                    // and border, while the container Background takes the uint as it is.
                    mclsCaption.TextColor = Xamarin.Forms.Color.FromUint(mintCaptionColor);
                    mclsContainer.Background = mintContainerBackground;
                    mclsBottomBorder.BackgroundColor = Xamarin.Forms.Color.FromUint(mintBottomBorderColor);
                }

                // The state is recorded even when a fade was started, so the next StateSet
                // compares against the new state.
                menmState = iState;
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Rethrow, clsThis, exception, pushedException, arrParameters, ioException);

        } // public override void StateSet(AIPortableService2.ButtonStatesEnum iState, bool iIsSelected)


        //========================================================================================================================
        //
        //
        //
        //========================================================================================================================
        private void AnimationStart()
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "AnimationStart()";

            try
            {
                // AnimationStart runs in Void mode, like InternalDataSet.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Void, clsThis, clsType, strId, ref pushedException);

                // A fade that is already under way is stopped before the restart, so a quick
                // second transition begins a fresh fade from the colours now stored.
                if (mclsAnimation.IsStarted)
                {
                    mclsAnimation.Stop();
                }

                // The fade runs on the skin's Control, which must implement IAnimatable; otherwise
                // the cast throws and the catch stores the exception.
                mclsAnimation.Start((Xamarin.Forms.IAnimatable)Control, CConst.HIGHLIGHT_FADE_ANIMATION_DURATION, 0, 1, false, 1);
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Void, clsThis, exception, pushedException, null, ioException);

        } // private void AnimationStart()


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        private void InternalDataSet(object iData)
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "InternalDataSet(System.Object)";
            object[,] arrParameters = new object[,]
            {
                { nameof(iData), iData }
            };

            try
            {
                // InternalDataSet runs in Void mode, unlike the Rethrow mode of SettingsApply and
                // DataSet, which call it.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Void, clsThis, clsType, strId, ref pushedException);

                // A null iData, or any other type, fails this test and goes to the error branch at
                // the end.
                if (iData is SItemSkinData)
                {
                    SItemSkinData clsData = iData as SItemSkinData;

                    // Only Authenticate items show a logo; every other item type hides the icon,
                    // which makes Resize start the caption at the left margin.
                    if (clsData.ItemType == GarviViaCommonLogicDecl1.NavigatorItemTypesEnum.Authenticate)
                    {
                        // A new settings object is built on each call, and only its Name is
                        // filled, from the chosen logo.
                        var svgSettings = new XASvgView1.SSvgViewSettings();
                        AIPortableService2.SSvgSettings logo = null;

                        // Each authentication service selects its own SVG from the graphic
                        // provider; XMLFile is the only case whose icon type has a different name,
                        // Extensible.
                        switch (clsData.Service)
                        {
                            case AIPortableService2.AuthenticationServicesEnum.Facebook:
                                logo = PGPortableUISettingsProvider2.CGraphicProvider.SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum.Facebook);
                                break;

                            case AIPortableService2.AuthenticationServicesEnum.HyperText:
                                logo = PGPortableUISettingsProvider2.CGraphicProvider.SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum.HyperText);
                                break;

                            case AIPortableService2.AuthenticationServicesEnum.Pinterest:
                                logo = PGPortableUISettingsProvider2.CGraphicProvider.SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum.Pinterest);
                                break;

                            case AIPortableService2.AuthenticationServicesEnum.Twitter:
                                logo = PGPortableUISettingsProvider2.CGraphicProvider.SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum.Twitter);
                                break;

                            case AIPortableService2.AuthenticationServicesEnum.VKontakte:
                                logo = PGPortableUISettingsProvider2.CGraphicProvider.SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum.VKontakte);
                                break;

                            case AIPortableService2.AuthenticationServicesEnum.XMLFile:
                                logo = PGPortableUISettingsProvider2.CGraphicProvider.SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum.Extensible);
                                break;

                            case AIPortableService2.AuthenticationServicesEnum.YouTube:
                                logo = PGPortableUISettingsProvider2.CGraphicProvider.SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum.YouTube);
                                break;

                            default:

                                // An unmatched service is reported with the member path
                                // clsData.Service and its value.
                                GalroRio.CExceptionService.SystemExceptionThrow
                                (
                                    $"Нераспознанное значение нумератора { nameof(AIPortableService2.AuthenticationServicesEnum) }.",
                                    nameof(clsData) + "." + nameof(SItemSkinData.Service), clsData.Service
                                );

                                break;

                        }

                        // The chosen logo's ResourceName becomes the SVG name applied to the icon.
                        svgSettings.Name = logo.ResourceName;
                        mclsIcon.SettingsApply(svgSettings);

                        // The icon is shown only after its settings have been applied.
                        mclsIcon.IsVisible = true;
                    }
                    else
                    {
                        mclsIcon.IsVisible = false;
                    }

                    // The caption is set for every item type, with or without a logo.
                    mclsCaption.Text = clsData.Caption;
                }
                else
                {
                    // This branch is reached for null or non-SItemSkinData input, and nothing on
                    // the row has been changed by then.
                    GalroRio.CExceptionService.SystemExceptionThrow("Получен нераспознанный тип входных данных.");
                }
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Void, clsThis, exception, pushedException, arrParameters, ioException);

        } // private void InternalDataSet(object iData)


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        private void Handler_OnErrorOccurred
        (
            GalroRio.IExceptionHandle iSender,
            GalroRio.CException iException
        )
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            string strId = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            object[,] arrParameters = new object[,]
            {
                { nameof(iSender), iSender },
                { nameof(iException), iException }
            };

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Return, clsThis, clsType, strId, ref pushedException);

                // An error raised by a child control or by the animation is passed on to
                // OnErrorOccurredNotIsolationHandle with this skin, not the child, as the first
                // argument.
                GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Return, clsThis, exception, pushedException, arrParameters, ioException);

        } // private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)


        //========================================================================================================================
        //
        //
        //========================================================================================================================
        void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            GalroRio.IExceptionHandle clsThis = this;
            GalroRio.CException ioException = null;
            System.Exception exception = null;
            GalroRio.CException pushedException = null;
            System.Type clsType = typeof(UCListItemSkin);
            // This method is an explicit implementation of IChildObjectsDisposeMethod, so it can
            // be called only through a reference of that interface type.
            string strId = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Dispose, clsThis, clsType, strId, ref pushedException);

                // The animation is disposed first, ahead of the caption and container that its
                // tick handler recolours.
                GalroRio.CExceptionService.ObjectDispose(mclsAnimation);
                // Each field is set to null after disposal, so a later call into a method that
                // uses it throws NullReferenceException, which that method's catch stores.
                mclsAnimation = null;

                GalroRio.CExceptionService.ObjectDispose(mclsIcon);
                mclsIcon = null;

                GalroRio.CExceptionService.ObjectDispose(mclsCaption);
                mclsCaption = null;

                // The container is disposed last, after the icon and caption it holds.
                GalroRio.CExceptionService.ObjectDispose(mclsContainer);
                mclsContainer = null;
            }
            catch (System.Exception clsException)
            {
                exception = clsException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Dispose, clsThis, exception, pushedException, null, ioException);

        } // void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()

    }; // public class UCListItemSkin : AListItemSkin

} // namespace PGXamarinAuthenticationPageSkin1
