/*
 * Supplies the fixed color values for one skin: each public method fills a color-settings object
 * for one page or control with hard-coded uint literals and returns it. Most methods take no
 * input; ProgressColorsGet branches on its skin-type argument, and NotificationIconColorGet
 * branches on the running application type. ShadowColorsGet is shared: several builders call it to
 * fill their Shadow member, and each call creates a new object. Only ToolBarColorsGet keeps state.
 * It builds its result once in a static field and returns that same instance afterwards, while
 * every other method returns a fresh object per call.
 */
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// The same literals recur across methods, for example 0xff456989 in the page caption,
    /// question, lesson, settings, graph, toolbar and notification colors. Changing one shared
    /// color therefore means editing each place it appears.
    /// </summary>
    public static class CSkin03ColorProvider
    {
        /// <summary>
        /// Cache for ToolBarColorsGet. It is null until the first call, then holds the one instance
        /// every later call returns, so a caller that edits the returned object changes the toolbar
        /// colors seen by all other callers.
        /// </summary>
        private static SToolBarColors3 mclsToolBarColors = null;

        /// <summary>
        /// Builds the dictionary page colors with object initializers, so each nested
        /// SColorSettings here is a new instance carrying only the members set in its initializer.
        /// Other SColorSettings members keep their defaults, for example Background on the word
        /// card entries.
        /// </summary>
        public static SDictionaryPageColors NewDictionaryPageColorsGet()
        {
            // The TestEvveVo and TestInevveVo pairs repeat the EvveVo and InevveVo pairs in
            // QuestionPageColorsGet, so keeping the two screens matched means editing both
            // methods.
            SDictionaryPageColors lclsResult = new SDictionaryPageColors
            {
                Image = 0xff808080,
                WordCardImage = 0xff407cd8,
                TestResultImage = 0xff407cd8,
                WordCardWordFormIndicatorElementColorSettings = new SColorSettings
                {
                    Foreground = 0xffffffff
                },
                WordCardOriginalColorSettings = new SColorSettings
                {
                    Foreground = 0xfff15a24
                },
                WordCardTranscriptionColorSettings = new SColorSettings
                {
                    Foreground = 0xff407cd8
                },
                WordCardTranslationColorSettings = new SColorSettings
                {
                    Foreground = 0xff333333
                },
                TestUnknownAnswerColorSettings = new SColorSettings
                {
                    Background = 0xff407cd8,
                    Foreground = 0xffffffff
                },
                TestEvveVoColorSettings = new SColorSettings
                {
                    Background = 0xff456989,
                    Foreground = 0xffffffff
                },
                TestInevveVoColorSettings = new SColorSettings
                {
                    Background = 0xffbe1e2d,
                    Foreground = 0xffffffff
                },
                TestQuestionColorSettings = new SColorSettings
                {
                    Foreground = 0xff333333
                },
                TestTranscriptionColorSettings = new SColorSettings
                {
                    Foreground = 0xff407cd8
                }
            };
            return (lclsResult);
        }

        /// <summary>
        /// Returns a new shadow object whose Shadow entries for all five button states hold one
        /// value, so the shadow does not change with state. Because each call creates a new object,
        /// every composite that stores the result gets its own instance rather than a shared one.
        /// </summary>
        public static SShadowColors ShadowColorsGet()
        {
            SShadowColors lclsResult = new SShadowColors();

            // The Shadow indexer is keyed by ButtonStatesEnum and is written through directly, so
            // it must already exist once the SShadowColors constructor returns.
            lclsResult.Shadow[ButtonStatesEnum.Normal] = 1082097535u;
            lclsResult.Shadow[ButtonStatesEnum.Disabled] = 1082097535u;
            lclsResult.Shadow[ButtonStatesEnum.Hot] = 1082097535u;
            lclsResult.Shadow[ButtonStatesEnum.Pressed] = 1082097535u;
            lclsResult.Shadow[ButtonStatesEnum.HotPressed] = 1082097535u;

            return (lclsResult);
        }

        /// <summary>
        /// Background is set on the result itself, while the caption pair is written into the
        /// Caption object the SPageCaptionColors constructor provides.
        /// </summary>
        public static SPageCaptionColors PageCaptionColorsGet()
        {
            SPageCaptionColors lclsResult = new SPageCaptionColors();

            lclsResult.Background = 0xffdcdcdc;
            lclsResult.Caption.Foreground = 0xff456989;
            lclsResult.Caption.Background = 0x00ffffff;

            return (lclsResult);
        }

        /// <summary>
        /// Chooses bar and text colors by skin type. For Success the active and inactive bars get
        /// different values. For Error the active bar takes the value Success uses for its inactive
        /// bar, and the inactive bar gets 0x00ffffff. The text foreground is the same in both
        /// branches. Any other enum value fails both tests and returns the object exactly as the
        /// SProgressColors constructor built it.
        /// </summary>
        public static SProgressColors ProgressColorsGet(ProgressSkinTypesEnum iProgressSkinType)
        {
            SProgressColors lclsResult = new SProgressColors();
            if (iProgressSkinType == ProgressSkinTypesEnum.Success)
            {
                lclsResult.ProgressActiveBarColorSettings = new SColorSettings
                {
                    Background = 0xff04a863
                };

                lclsResult.ProgressInactiveBarColorSettings = new SColorSettings
                {
                    Background = 0xffcccccc
                };

                lclsResult.ProgressTextColorSettings = new SColorSettings
                {
                    Foreground = 0xff808080
                };
            }
            else if (iProgressSkinType == ProgressSkinTypesEnum.Error)
            {
                // Example: with Error, ProgressActiveBarColorSettings.Background becomes
                // 0xffcccccc, the value Success assigns to ProgressInactiveBarColorSettings.
                lclsResult.ProgressActiveBarColorSettings = new SColorSettings
                {
                    Background = 0xffcccccc
                };
                lclsResult.ProgressInactiveBarColorSettings = new SColorSettings
                {
                    Background = 0x00ffffff
                };

                lclsResult.ProgressTextColorSettings = new SColorSettings
                {
                    Foreground = 0xff808080
                };
            }

            return (lclsResult);
        }

        /// <summary>
        /// Writes into nested settings objects that the SQuestionPageColors constructor creates,
        /// instead of replacing them as NewDictionaryPageColorsGet does. Any nested member not set
        /// here keeps its constructor value.
        /// </summary>
        public static SQuestionPageColors QuestionPageColorsGet()
        {
            SQuestionPageColors lclsResult = new SQuestionPageColors();

            lclsResult.QuestionColorSettings.Background = 0x00ffffff;
            lclsResult.QuestionColorSettings.Foreground = 0xff333333;

            // EvveVo and UncheckedAnswer get the same background and foreground pair, so on this
            // page those two cases share their colors.
            lclsResult.EvveVoColorSettings.Background = 0xff456989;
            lclsResult.EvveVoColorSettings.Foreground = 0xffffffff;

            lclsResult.InevveVoColorSettings.Background = 0xffbe1e2d;
            lclsResult.InevveVoColorSettings.Foreground = 0xffffffff;

            lclsResult.UncheckedAnswerColorSettings.Background = 0xff456989;
            lclsResult.UncheckedAnswerColorSettings.Foreground = 0xffffffff;

            lclsResult.EvveVoExamColorSettings.Background = 0x00ffffff;
            lclsResult.EvveVoExamColorSettings.Foreground = 0xff4caf50;

            lclsResult.PhoneticsColorSettings.Background = 0x00ffffff;
            lclsResult.PhoneticsColorSettings.Foreground = 0xff407cd8;

            lclsResult.CheerUpColorSettings.Background = 0x00ffffff;
            lclsResult.CheerUpColorSettings.Foreground = 0xff456989;

            // The three hint kinds share one value, and HintBackground is set separately.
            lclsResult.HintAffirmative = 0xfff0f0f0;
            lclsResult.HintInterrogative = 0xfff0f0f0;
            lclsResult.HintNegative = 0xfff0f0f0;
            lclsResult.HintBackground = 0xff828282;

            lclsResult.Reward = 0xffffffff;

            return (lclsResult);
        }

        /// <summary>
        /// Every button state receives the same foreground and background, so the purchase button
        /// looks identical in Normal, Disabled, Hot, Pressed and HotPressed.
        /// </summary>
        public static SPurchasePageColors2 PurchasePageColorsGet()
        {
            SPurchasePageColors2 lclsResult = new SPurchasePageColors2();

            lclsResult.DescriptionColors.Foreground = 0xff333333;
            lclsResult.DescriptionColors.Background = 0x00ffffff;
            lclsResult.PriceColors.Foreground = 0xffffffff;
            lclsResult.PriceColors.Background = 0x00ffffff;
            lclsResult.GrayPriceColors.Foreground = 0xffb2b2b2;
            lclsResult.GrayPriceColors.Background = 0x00ffffff;

            // ButtonColors exposes one named member per state; all five are written so that none
            // keeps a constructor value.
            lclsResult.ButtonColors.Normal.Foreground = 0xffffffff;
            lclsResult.ButtonColors.Normal.Background = 0x00ffffff;
            lclsResult.ButtonColors.Disabled.Foreground = 0xffffffff;
            lclsResult.ButtonColors.Disabled.Background = 0x00ffffff;
            lclsResult.ButtonColors.Hot.Foreground = 0xffffffff;
            lclsResult.ButtonColors.Hot.Background = 0x00ffffff;
            lclsResult.ButtonColors.Pressed.Foreground = 0xffffffff;
            lclsResult.ButtonColors.Pressed.Background = 0x00ffffff;
            lclsResult.ButtonColors.HotPressed.Foreground = 0xffffffff;
            lclsResult.ButtonColors.HotPressed.Background = 0x00ffffff;

            // A fresh shadow object from the shared ShadowColorsGet, so this result does not share
            // its Shadow with other composites.
            lclsResult.Shadow = CSkin03ColorProvider.ShadowColorsGet();

            return (lclsResult);
        }

        /// <summary>
        /// Two text styles for lessons, each written into objects created by the SLessonPageColors2
        /// constructor; they differ only in foreground.
        /// </summary>
        public static SLessonPageColors2 LessonPageColorsGet()
        {
            SLessonPageColors2 lclsResult = new SLessonPageColors2();

            lclsResult.LessonDescriptionColorSettings.Background = 0x00ffffff;
            lclsResult.LessonDescriptionColorSettings.Foreground = 0xff333333;
            lclsResult.LessonNumberColorSettings.Background = 0x00ffffff;
            lclsResult.LessonNumberColorSettings.Foreground = 0xff456989;

            return (lclsResult);
        }

        /// <summary>
        /// ReviewSeparator reuses the ReviewText background value, so the two must be changed
        /// together to stay matched.
        /// </summary>
        public static SSettingsPageColors2 SettingsPageColorsGet()
        {
            SSettingsPageColors2 lclsResult = new SSettingsPageColors2();

            lclsResult.ReviewText.Foreground = 0xffffffff;
            lclsResult.ReviewText.Background = 0xff456989;
            lclsResult.ReviewSeparator = 0xff456989;

            return (lclsResult);
        }

        /// <summary>
        /// Line1 and Line2 share a background and differ only in foreground.
        /// </summary>
        public static SCabinetPageColors2 CabinetPageColorsGet()
        {
            SCabinetPageColors2 lclsResult = new SCabinetPageColors2();

            lclsResult.Line1ColorSettings.Background = 0x00ffffff;
            lclsResult.Line1ColorSettings.Foreground = 0xff333333;
            lclsResult.Line2ColorSettings.Background = 0x00ffffff;
            lclsResult.Line2ColorSettings.Foreground = 0xff989898;

            return (lclsResult);
        }

        /// <summary>
        /// Only ProgressRing is set; every other member keeps the SAuthenticationPageColors2
        /// constructor value.
        /// </summary>
        public static SAuthenticationPageColors2 AuthenticationPageColorsGet()
        {
            SAuthenticationPageColors2 lclsResult = new SAuthenticationPageColors2();

            lclsResult.ProgressRing = 0xff456989;

            return (lclsResult);
        }

        /// <summary>
        /// Startup page colors: the background, progress ring and caption are set, and the caption
        /// foreground matches the progress ring value.
        /// </summary>
        public static SStartupPageColors StartupPageColorsGet()
        {
            SStartupPageColors lclsResult = new SStartupPageColors();

            lclsResult.Background = 0xff808080;
            lclsResult.ProgressRing = 0xffffffff;
            lclsResult.Caption.Foreground = 0xffffffff;
            lclsResult.Caption.Background = 0x00ffffff;

            return (lclsResult);
        }

        /// <summary>
        /// ErrorBorder uses the same value as the toolbar overlay background and the message box
        /// caption foreground.
        /// </summary>
        public static SBackgroundPageColors2 BackgroundPageColorsGet()
        {
            SBackgroundPageColors2 lclsResult = new SBackgroundPageColors2();

            lclsResult.Background = 0xffededed;
            lclsResult.Border = 0xffffffff;
            lclsResult.ErrorBorder = 0xffeb443c;

            return (lclsResult);
        }

        /// <summary>
        /// Graph colors. The twelve box colors are added in a fixed order, with 0xff456989 seventh,
        /// so reordering or removing a line shifts which value sits at each position.
        /// </summary>
        public static SGraphColors2 GraphColorsGet()
        {
            SGraphColors2 lclsResult = new SGraphColors2();

            lclsResult.Background = 0x00FFFFFF;
            lclsResult.Shadow = ShadowColorsGet();

            lclsResult.BoxColors.Add(0xff90c3ef);
            lclsResult.BoxColors.Add(0xff81b9e4);
            lclsResult.BoxColors.Add(0xff75afd8);
            lclsResult.BoxColors.Add(0xff6aa7cc);
            lclsResult.BoxColors.Add(0xff6195bc);
            lclsResult.BoxColors.Add(0xff527da3);
            lclsResult.BoxColors.Add(0xff456989);
            lclsResult.BoxColors.Add(0xff3d5e77);
            lclsResult.BoxColors.Add(0xff2e5166);
            lclsResult.BoxColors.Add(0xff1a445b);
            lclsResult.BoxColors.Add(0xff112f47);
            lclsResult.BoxColors.Add(0xff0d2433);

            return (lclsResult);
        }

        /// <summary>
        /// Builds the toolbar colors on the first call only and stores them in mclsToolBarColors.
        /// Later calls skip the block and return the same object, including the Shadow object
        /// created on that first call.
        /// </summary>
        public static SToolBarColors3 ToolBarColorsGet()
        {
            if (mclsToolBarColors == null)
            {
                mclsToolBarColors = new SToolBarColors3();

                mclsToolBarColors.Background = 0xffdcdcdc;
                // Called only inside the first-call block, so the toolbar keeps one shadow
                // instance for the program's lifetime.
                mclsToolBarColors.Shadow = ShadowColorsGet();

                // Each of the eleven listed IconTypesEnum2 keys gets the same foreground here and
                // the same background below. An icon type not listed is not assigned here.
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Login].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.LockOpened].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.RewardedVideo].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Points].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Manual].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Settings].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Back].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Exit].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Help].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Info].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Backspace].Foreground = 0xffffffff;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Login].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.LockOpened].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.RewardedVideo].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Points].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Manual].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Settings].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Back].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Exit].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Help].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Info].Background = 0xff456989;
                mclsToolBarColors.ButtonColors[IconTypesEnum2.Backspace].Background = 0xff456989;

                // The overlay pair is separate from the per-icon button colors.
                mclsToolBarColors.OverlayColors.Foreground = 0xffffffff;
                mclsToolBarColors.OverlayColors.Background = 0xffeb443c;


                // ButtonDisabled is one value for the whole toolbar, not a per-icon entry.
                mclsToolBarColors.ButtonDisabled = 0xff808080;
            }

            // Returns the cached instance. After the first call the literals above are no longer
            // applied, so edits made by callers persist.
            return (mclsToolBarColors);
        }      

        /// <summary>
        /// Caption and Background are indexed by button state, and four states are filled (Normal,
        /// Hot, Disabled, Pressed); HotPressed is not assigned here. Every Caption entry gets one
        /// pair, and every Background entry gets another.
        /// </summary>
        public static SBuyControlColors2 BuyControlColorsGet()
        {
            SBuyControlColors2 lclsResult = new SBuyControlColors2();

            lclsResult.Caption[ButtonStatesEnum.Normal].Background = 0x00ffffff;
            lclsResult.Caption[ButtonStatesEnum.Normal].Foreground = 0xffffffff;
            lclsResult.Caption[ButtonStatesEnum.Hot].Background = 0x00ffffff;
            lclsResult.Caption[ButtonStatesEnum.Hot].Foreground = 0xffffffff;
            lclsResult.Caption[ButtonStatesEnum.Disabled].Background = 0x00ffffff;
            lclsResult.Caption[ButtonStatesEnum.Disabled].Foreground = 0xffffffff;
            lclsResult.Caption[ButtonStatesEnum.Pressed].Background = 0x00ffffff;
            lclsResult.Caption[ButtonStatesEnum.Pressed].Foreground = 0xffffffff;
            // In the Background entries both the Background and Foreground members are filled,
            // each with the same two values in every state.
            lclsResult.Background[ButtonStatesEnum.Normal].Background = 0xffff6600;
            lclsResult.Background[ButtonStatesEnum.Normal].Foreground = 0xffff7e28;
            lclsResult.Background[ButtonStatesEnum.Hot].Background = 0xffff6600;
            lclsResult.Background[ButtonStatesEnum.Hot].Foreground = 0xffff7e28;
            lclsResult.Background[ButtonStatesEnum.Disabled].Background = 0xffff6600;
            lclsResult.Background[ButtonStatesEnum.Disabled].Foreground = 0xffff7e28;
            lclsResult.Background[ButtonStatesEnum.Pressed].Background = 0xffff6600;
            lclsResult.Background[ButtonStatesEnum.Pressed].Foreground = 0xffff7e28;

            // Own shadow instance, as in the other composites.
            lclsResult.Shadow = ShadowColorsGet();

            return (lclsResult);
        }

        /// <summary>
        /// The background and the Correct and Incorrect values share the leading byte 0xcc, while
        /// Unknown and the caption foreground begin with 0xff.
        /// </summary>
        public static SVariantButtonColors VariantColorsGet()
        {
            SVariantButtonColors lclsResult = new SVariantButtonColors();

            lclsResult.Background = 0xccffffff;

            lclsResult.Caption.Background = 0x00ffffff;
            lclsResult.Caption.Foreground = 0xff333333;
            // Caption.Selection is set beside the caption's foreground and background.
            lclsResult.Caption.Selection = 0xffffffff;

            lclsResult.Correct = 0xcc038042;
            lclsResult.Incorrect = 0xccad2d2d;
            lclsResult.Unknown = 0xff989898;

            lclsResult.Shadow = ShadowColorsGet();

            return (lclsResult);
        }

        /// <summary>
        /// Navigator colors. The background and the caption and counter backgrounds share
        /// 0x00ffffff, while the item background matches the VariantColorsGet background value.
        /// </summary>
        public static SNavigatorColors3 NavigatorColorsGet()
        {
            SNavigatorColors3 lclsResult = new SNavigatorColors3();

            lclsResult.Background = 0x00ffffff;
            lclsResult.ItemBackground = 0xccffffff;
            lclsResult.Caption.Foreground = 0xff333333;
            lclsResult.Caption.Background = 0x00ffffff;
            lclsResult.Counter.Foreground = 0xffffffff;
            lclsResult.Counter.Background = 0x00ffffff;
            lclsResult.Shadow = ShadowColorsGet();

            // Border is set after the shadow and uses a value whose leading byte differs from the
            // other colors here.
            lclsResult.Border = 0x407f7f7f;

            return (lclsResult);
        }

        /// <summary>
        /// Colors for the control and the knob, each in on and off variants, keyed by button state.
        /// Normal, Disabled, Hot and Pressed share one border and background per variant.
        /// HotPressed gets 0xffcccccc for the control border and background and for the knob
        /// border, while the knob background is the same in all five states. Example:
        /// ControlOnColors[Normal].Background is 0xff04a863, but
        /// ControlOnColors[HotPressed].Background is 0xffcccccc.
        /// </summary>
        public static SToggleSwitchColors2 ToggleSwitchColorsGet()
        {
            SToggleSwitchColors2 lclsResult = new SToggleSwitchColors2();

            lclsResult.ControlOnColors[ButtonStatesEnum.Normal].Border = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.Disabled].Border = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.Hot].Border = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.Pressed].Border = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.HotPressed].Border = 0xffcccccc;
            lclsResult.ControlOnColors[ButtonStatesEnum.Normal].Background = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.Disabled].Background = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.Hot].Background = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.Pressed].Background = 0xff04a863;
            lclsResult.ControlOnColors[ButtonStatesEnum.HotPressed].Background = 0xffcccccc;
            lclsResult.KnobOnColors[ButtonStatesEnum.Normal].Border = 0xff04a863;
            lclsResult.KnobOnColors[ButtonStatesEnum.Disabled].Border = 0xff04a863;
            lclsResult.KnobOnColors[ButtonStatesEnum.Hot].Border = 0xff04a863;
            lclsResult.KnobOnColors[ButtonStatesEnum.Pressed].Border = 0xff04a863;
            lclsResult.KnobOnColors[ButtonStatesEnum.HotPressed].Border = 0xffcccccc;
            lclsResult.KnobOnColors[ButtonStatesEnum.Normal].Background = 0xffffffff;
            lclsResult.KnobOnColors[ButtonStatesEnum.Disabled].Background = 0xffffffff;
            lclsResult.KnobOnColors[ButtonStatesEnum.Hot].Background = 0xffffffff;
            lclsResult.KnobOnColors[ButtonStatesEnum.Pressed].Background = 0xffffffff;
            lclsResult.KnobOnColors[ButtonStatesEnum.HotPressed].Background = 0xffffffff;

            // The off variant mirrors the on variant, with 0xffb2b2b2 in place of 0xff04a863 and
            // the same HotPressed and knob background values.
            lclsResult.ControlOffColors[ButtonStatesEnum.Normal].Border = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.Disabled].Border = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.Hot].Border = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.Pressed].Border = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.HotPressed].Border = 0xffcccccc;
            lclsResult.ControlOffColors[ButtonStatesEnum.Normal].Background = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.Disabled].Background = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.Hot].Background = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.Pressed].Background = 0xffb2b2b2;
            lclsResult.ControlOffColors[ButtonStatesEnum.HotPressed].Background = 0xffcccccc;
            lclsResult.KnobOffColors[ButtonStatesEnum.Normal].Border = 0xffb2b2b2;
            lclsResult.KnobOffColors[ButtonStatesEnum.Disabled].Border = 0xffb2b2b2;
            lclsResult.KnobOffColors[ButtonStatesEnum.Hot].Border = 0xffb2b2b2;
            lclsResult.KnobOffColors[ButtonStatesEnum.Pressed].Border = 0xffb2b2b2;
            lclsResult.KnobOffColors[ButtonStatesEnum.HotPressed].Border = 0xffcccccc;
            lclsResult.KnobOffColors[ButtonStatesEnum.Normal].Background = 0xffffffff;
            lclsResult.KnobOffColors[ButtonStatesEnum.Disabled].Background = 0xffffffff;
            lclsResult.KnobOffColors[ButtonStatesEnum.Hot].Background = 0xffffffff;
            lclsResult.KnobOffColors[ButtonStatesEnum.Pressed].Background = 0xffffffff;
            lclsResult.KnobOffColors[ButtonStatesEnum.HotPressed].Background = 0xffffffff;

            return (lclsResult);
        }

        /// <summary>
        /// Message box colors. CaptionColor, TextColor and ButtonColor are nested objects from the
        /// constructor, and only ButtonColor has both members set here.
        /// </summary>
        public static SMessageBoxColors2 MessageBoxColorsGet()
        {
            SMessageBoxColors2 lclsResult = new SMessageBoxColors2();

            lclsResult.BackgroundColor = 0xcc191919;
            lclsResult.BoxColor = 0xffededed;
            lclsResult.BorderColor = 0xffffffff;
            lclsResult.CaptionColor.Foreground = 0xffeb443c;
            lclsResult.TextColor.Foreground = 0xff333333;
            lclsResult.ButtonColor.Foreground = 0xff989898;
            lclsResult.ButtonColor.Background = 0xffffffff;

            lclsResult.Shadow = ShadowColorsGet();

            return (lclsResult);
        }

        /// <summary>
        /// The answer result button uses the same foreground and background pair as the message box
        /// button, with its own shadow instance.
        /// </summary>
        public static SAnswerResultColors2 AnswerResultColorsGet()
        {
            SAnswerResultColors2 lclsResult = new SAnswerResultColors2();

            lclsResult.ButtonColor.Foreground = 0xff989898;
            lclsResult.ButtonColor.Background = 0xffffffff;

            lclsResult.Shadow = ShadowColorsGet();

            return (lclsResult);
        }

        /// <summary>
        /// The web view background equals the BackgroundPageColorsGet background and the message
        /// box BoxColor.
        /// </summary>
        public static SWebViewColors WebViewColorsGet()
        {
            SWebViewColors lclsResult = new SWebViewColors();

            lclsResult.Background = 0xffededed;

            return (lclsResult);
        }

        

        /// <summary>
        /// Returns the notification icon color for the type read from
        /// CApplicationInfo.ApplicationType. Three application types have a value, and PGPortable
        /// reuses the skin's 0xff456989. For any other type the method calls
        /// CExceptionService.SystemExceptionThrow with a message saying no notification icon color
        /// is set for this application type. If that call returns, luiResult is still 0 and 0 is
        /// returned.
        /// </summary>
        public static uint NotificationIconColorGet()
        {
            uint luiResult = 0;
            switch (CApplicationInfo.ApplicationType)
            {
                case ApplicationTypesEnum.PGPortable:
                    luiResult = 0xff456989;
                    break;
                case ApplicationTypesEnum.PGFrancais:
                    luiResult = 0xffd35500;
                    break;
                case ApplicationTypesEnum.PGItalia:
                    luiResult = 0xff038042;
                    break;
                default:
                    CExceptionService.SystemExceptionThrow("Для данного типа приложения не указан цвет для иконки извещения.");
                    break;
            }
            return (luiResult);
        }
    }
}
