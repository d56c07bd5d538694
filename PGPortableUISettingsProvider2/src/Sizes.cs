/*
 * Holds layout measurements for screen elements as public fields. The only code is constructors
 * that create some members up front. Most page classes derive from SPageSkinSizes, which adds
 * optional maximum width and height plus offsets for the background, page caption and three
 * toolbars. SShadowSkinSizes is nested inside several element classes. Icon tables are keyed by
 * IconTypesEnum or IconTypesEnum2, and SQuestionPageSkinSizes holds one of each. Any member a
 * constructor does not create keeps its default, so whatever fills these objects must assign it
 * before it is read.
 */
using System.Collections.Generic;
using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Shadow refers to the SShadowSkinSizes class, and no constructor creates it here, so it is
    /// null until assigned; reading Shadow.Width needs an instance present.
    /// </summary>
    public class SAnswerResultSkinSizes
    {
        public SSize ButtonSize;
        public SShadowSkinSizes Shadow;
    }

    /// <summary>
    /// Adds navigator placement and a progress ring to the inherited page fields;
    /// ProgressRingToCaptionOffset is a bare double, so it reads as 0 when never set.
    /// </summary>
    public class SAuthenticationPageSkinSizes2 : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
        public SSize ProgressRingSize;
        public double ProgressRingToCaptionOffset;
    };

    /// <summary>
    /// Keeps two pairs of corner radii, outer RadiusX and RadiusY and inner InnerRadiusX and
    /// InnerRadiusY. BorderWidth here is typed SSize, unlike the double BorderWidth of the graph
    /// and message box classes, so values cannot be copied between them directly.
    /// </summary>
    public class SBuyControlSizes2
    {
        public double Height;
        public SControlOffsets ButtonOffsets;
        public double RadiusX;
        public double RadiusY;
        public double InnerRadiusX;
        public double InnerRadiusY;
        public SShadowSkinSizes Shadow;
        public SSize BorderWidth;
    };

    /// <summary>
    /// Every numeric cabinet measure is a double with no initializer, so one left unset reads as 0
    /// and cannot be told apart from a deliberate 0.
    /// </summary>
    public class SCabinetPageSkinSizes2 : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
		public SControlOffsets UserNameOffsets;
		public double UserInfoHeight;
		public double Line1TopMargin;
		public double LineMargins;
		public double LinesOffset;
		public double ImageFieldWidth;
		public double ImageToTextOffset;
        public SSize IconSize;
    };

    /// <summary>
    /// MaxWidth is nullable, so null separates an unset value from a real 0, while MaxSteps, an
    /// int, simply defaults to 0. ZeroStepHeight is kept apart from StepHeight.
    /// </summary>
    public class SGraphSizes2
    {
        public int MaxSteps;
        public double? MaxWidth;
        public double GraphHeight;
        public double StepHeight;
        public double ZeroStepHeight;
        public double ItemWidth;
        public double ItemDistance;
        public SShadowSkinSizes Shadow;
        public double BorderWidth;
    };

    /// <summary>
    /// Carries the same two offsets as the first fields of SLessonListPageSkinSizes, without its
    /// row, state and icon measures.
    /// </summary>
    public class SLessonListPageSkinSizes2 : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
        public SControlOffsets BuyControlOffsets;
    };

    /// <summary>
    /// Has every field of SLessonPageSkinSizes plus LessonNumberWidth and DescriptionMargins. It
    /// does not derive from that class, so an instance of one cannot be passed where the other is
    /// expected.
    /// </summary>
    public class SLessonPageSkinSizes2 : SPageSkinSizes
    {
        public double DescriptionHeight;
		public double LessonNumberWidth;
		public double DescriptionMargins;
		public SControlOffsets DescriptionOffsets;
        public SControlOffsets StatisticsIndicatorOffsets;
        public SControlOffsets NavigatorOffsets;
    };

    /// <summary>
    /// Gives the box one fixed MessageBoxSize; caption, text and button spacing are expressed as
    /// SOffset margins.
    /// </summary>
    public class SMessageBoxSkinSizes2
    {
        public SSize MessageBoxSize;
        public double CaptionHeight;
        public SOffset CaptionMargins;
        public SOffset TextMargins;
        public SSize ButtonSize;
        public SOffset ButtonOffset;
        public SSize Radius;
        public double BorderWidth;
        public SShadowSkinSizes Shadow;
    };

    /// <summary>
    /// Replaces the fixed size of SMessageBoxSkinSizes2 with MessageBoxMaxWidth, MessageBoxMargins,
    /// MinMessageHeight and MessageAdditionalHeight. Its other fields match that class in name and
    /// type.
    /// </summary>
    public class SMessageBoxSkinSizes3
    {
        public double MessageBoxMaxWidth;
        public double MessageBoxMargins;
        public double MinMessageHeight;
        public double CaptionHeight;
        public SOffset CaptionMargins;
        public SOffset TextMargins;
        public SSize ButtonSize;
        public SOffset ButtonOffset;
        public SSize Radius;
        public double BorderWidth;
        public SShadowSkinSizes Shadow;
        public double MessageAdditionalHeight;
    };

    /// <summary>
    /// Positions every part through SControlOffsets rather than margins, with separate right and
    /// left button offsets sharing one ButtonSize; it has no shadow field.
    /// </summary>
    public class SMessageBoxSkinSizes4
    {
        public SControlOffsets BackgroundOffsets;
        public SControlOffsets ContainerOffsets;
        public SSize ContainerRadius;
        public double ContainerBorderWidth;

        public SControlOffsets CaptionOffsets;
        public double CaptionHeight;

        public SControlOffsets MessageOffsets;
        public double MinMessageHeight;

        public SControlOffsets RightButtonOffsets;
        public SControlOffsets LeftButtonOffsets;
        public SSize ButtonSize;
    };

    /// <summary>
    /// The icon, switch and login icon columns each get the same trio: a field width, an element
    /// size and a right margin. The last item has both LastItemBottomMargin and
    /// LastItemExtraBottomMargin, and rows come in a normal and a wide height.
    /// </summary>
    public class SNavigatorSkinSizes2
    {
        public double ScrollbarWidth;
        public double ItemListMargin;

        public double IconFieldWidth;
        public SSize IconSize;
        public double IconRightMargin;

        public double SwitchFieldWidth;
        public SSize SwitchSize;
        public double SwitchRightMargin;

        public double LoginIconFieldWidth;
        public SSize LoginIconSize;
        public double LoginIconRightMargin;

        public double FirstItemTopMargin;
        public double LastItemBottomMargin;
        public double LastItemExtraBottomMargin;

        public double RowHeight;
        public double WideRowHeight;

        public double BorderHeight;
        public double RowInterval;

        public SOffset CaptionMargins;

        public SPoint CaptionOffset;
        public SPoint CounterOffset;

        public SControlOffsets ProgressOffset;

        public double RadiusX;
        public double RadiusY;
        public SShadowSkinSizes Shadow;
    };

    /// <summary>
    /// Keys IconSizes by IconTypesEnum2 and gives prices three separate offset sets, green, gray
    /// and red, where SPurchasePageSizes2 uses price heights and margins instead.
    /// </summary>
    public class SPurchasePageSizes3 : SPageSkinSizes
    {
		public SControlOffsets ContentOffsets;

		public SControlOffsets LogoOffsets;
		public SControlOffsets DescriptionOffsets;
		public SSize DescriptionSize;
		public SSize DescriptionMargins;

		public SControlOffsets GreenPriceOffsets;
		public SControlOffsets GrayPriceOffsets;
		public SControlOffsets RedPriceOffsets;

		public SControlOffsets PurchaseButtonOffsets;

		public SShadowSkinSizes Shadow;
        public Dictionary<IconTypesEnum2, SSize> IconSizes;

        /// <summary>
        /// Creates seven SControlOffsets and an empty IconSizes, but not DescriptionSize,
        /// DescriptionMargins or Shadow; Shadow, being a class reference, stays null until
        /// assigned.
        /// </summary>
        public SPurchasePageSizes3()
        {
			ContentOffsets = new SControlOffsets();

			LogoOffsets = new SControlOffsets();
			DescriptionOffsets = new SControlOffsets();
			GreenPriceOffsets = new SControlOffsets();
			GrayPriceOffsets = new SControlOffsets();
			RedPriceOffsets = new SControlOffsets();
			PurchaseButtonOffsets = new SControlOffsets();
			// Starts empty, and Dictionary's indexer throws KeyNotFoundException for an absent
			// key, so every IconTypesEnum2 value that is looked up must be added first.
			IconSizes = new Dictionary<IconTypesEnum2, SSize>();
		}
    }

    /// <summary>
    /// Adds only navigator offsets to the inherited page fields.
    /// </summary>
    public class SRootPageSkinSizes2 : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
    }

    /// <summary>
    /// Compared with SSettingsPageSkinSizes, adds ReviewHeight plus review text height, separator
    /// height and text margins, and keys IconSizes by IconTypesEnum2.
    /// </summary>
    public class SSettingsPageSkinSizes2 : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
        public SControlOffsets ReviewOffsets;
        public double ReviewHeight;

        public SControlOffsets ReviewTextOffsets;
        public double ReviewTextHeight;
        public double ReviewSeparatorHeight;
        public double ReviewTextMargins;

        public SControlOffsets BuyControlOffsets;
        public Dictionary<IconTypesEnum2, SSize> IconSizes;
        public double ReviewStarsInterval;

        /// <summary>
        /// Only IconSizes is created; the five SControlOffsets fields keep their defaults until
        /// assigned.
        /// </summary>
        public SSettingsPageSkinSizes2()
        {
            IconSizes = new Dictionary<IconTypesEnum2, SSize>();
        }
    }

    /// <summary>
    /// Has no constructor, so Width is 0 and Offsets keeps its default until a value is assigned.
    /// </summary>
    public class SShadowSkinSizes
    {
        public double Width;
        public SPoint Offsets;
    }

    /// <summary>
    /// Compared with SToggleSwitchSkinSizes, adds KnobBorderThickness and has no icon table.
    /// </summary>
    public class SToggleSwitchSkinSizes2
    {
        public double BorderThickness;
        public SSize ExternalRadius;
        public SSize InternalRadius;
        public double KnobWidth;
        public double KnobBorderThickness;
    }

    public class SToolbarSkinSizes3
    {
        public Dictionary<IconTypesEnum2, SSize> ButtonSizes;
        public Dictionary<IconTypesEnum2, SSize> ButtonActiveZones;
        public Dictionary<IconTypesEnum2, SPoint> ButtonOffsets;

        public SOffset TextButtonTextMargins;

        public SShadowSkinSizes Shadow;

        public SSize OverlaySize;
        public SPoint OverlayOffset;

        /// <summary>
        /// Creates the three button tables empty plus TextButtonTextMargins. Shadow, OverlaySize
        /// and OverlayOffset are left unset, with Shadow null. The tables are separate, so adding a
        /// button type to ButtonSizes does not add it to ButtonActiveZones or ButtonOffsets.
        /// </summary>
        public SToolbarSkinSizes3()
		{
            ButtonSizes = new Dictionary<IconTypesEnum2, SSize>();
            ButtonActiveZones = new Dictionary<IconTypesEnum2, SSize>();
			ButtonOffsets = new Dictionary<IconTypesEnum2, SPoint>();
            TextButtonTextMargins = new SOffset();
        }
    }

    /// <summary>
    /// FixedHeight and BorderWidth are doubles that read as 0 until set.
    /// </summary>
    public class SVariantButtonSkinSizes
    {
        public double FixedHeight;
        public SSize Radius;
        public double BorderWidth;
        public SShadowSkinSizes Shadow;
        public SSize TextOffset;
        public SSize Margins;

        /// <summary>
        /// Creates Radius, TextOffset and Margins but not Shadow, which stays null until assigned.
        /// </summary>
        public SVariantButtonSkinSizes()
        {
            Radius = new SSize();
            TextOffset = new SSize();
            Margins = new SSize();
        }
    }
    
    /// <summary>
    /// FadingHeight is the only member and reads as 0 until set.
    /// </summary>
    public class SWebViewSkinSizes
    {
        public double FadingHeight;
    }

    /// <summary>
    /// Extends the shared page fields with row, state image, highlight and margin measures on top
    /// of the navigator and buy control offsets of SLessonListPageSkinSizes2.
    /// </summary>
    public class SLessonListPageSkinSizes : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
        public SControlOffsets BuyControlOffsets;

        public double RowHeight;
        public double NumberFieldWidth;
        public double StateFieldWidth;
        public SSize StateImageSize;
        public SSize StateImageRadius;
        public double StateImageBorder;
        public SOffset StateFieldMargins;
        public double BorderHeight;
        public SOffset ItemTextMargins;
        public SOffset LessonListMargins;
        public SOffset HighlightMargins;
        public double HighlightBorderThickness;
        public double ItemListMargin;
        public double CommonOffset;
        public Dictionary<IconTypesEnum, SSize> IconSizes;

        public SLessonListPageSkinSizes()
        {
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
            // Pencil is present from the start with a new SSize. Dictionary.Add throws
            // ArgumentException for a key already present, so Pencil must be replaced through the
            // indexer, while other IconTypesEnum keys can still be added.
            IconSizes.Add(IconTypesEnum.Pencil, new SSize());
        }

    }

    /// <summary>
    /// Has the description height and offsets plus statistics indicator and navigator offsets,
    /// without the number width and margins of SLessonPageSkinSizes2.
    /// </summary>
    public class SLessonPageSkinSizes : SPageSkinSizes
    {
        public double DescriptionHeight;
        public SControlOffsets DescriptionOffsets;

        public SControlOffsets StatisticsIndicatorOffsets;
        public SControlOffsets NavigatorOffsets;
    }

    /// <summary>
    /// MaxWidth and MaxHeight are nullable while MessageBoxHeight is not, so only the limits can be
    /// left unset as null. The class has no shadow, radius or border width fields.
    /// </summary>
    public class SMessageBoxSkinSizes
    {
        public double MessageBoxHeight;
        public double? MaxWidth;
        public double? MaxHeight;

        public double CaptionHeight;
        public double TopSeparatorHeight;
        public double TopSeparatorWidth;
        public double MessageFromCaptionOffset;
        public double TextMarginWidth;

        public double BottomSeparatorHeight;
        public double ButtonHeight;
        public double ButtonSeparatorWidth;
    }

    /// <summary>
    /// Besides row and column widths, holds four vertical offsets measured from the row centre: two
    /// that move icon or icon text up and two that move text down.
    /// </summary>
    public class SNavigatorSkinSizes
    {
        public double ScrollbarWidth;

        public double IconFieldWidth;
        public double SwitchFieldWidth;
        public double CounterFieldWidth;
        public SSize SwitchSize;
        public SSize CounterSize;
        public SSize CircleSize;
        public SOffset CircleMargins;
        public double CircleBorderWidth;

        public double FillerRowHeight;
        public double RowHeight;
        public double BorderHeight;
        public SOffset ItemTextMargins;
        public SOffset HighlightMargins;
        public double HighlightBorderThickness;
        public double ItemListMargin;

        public Dictionary<IconTypesEnum, SSize> IconSizes;

        public double IconUpFromCenterOffset;
        public double IconTextUpFromCenterOffset;
        public double TextDownFromCenterOffset;
        public double TextDownFromCenterOffset2;

        public SNavigatorSkinSizes()
        {
            // IconSizes starts empty; none of the SSize or SOffset fields are created here.
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
        }

    }

    public class SPageCaptionSkinSizes
    {
        public double Height;
    }

    /// <summary>
    /// MaxWidth and MaxHeight are nullable so a page can leave either unset as null. No constructor
    /// in these classes assigns the five SControlOffsets fields, so they keep their defaults until
    /// set.
    /// </summary>
    public class SPageSkinSizes
    {
        public double? MaxWidth;
        public double? MaxHeight;

        public SControlOffsets BackgroundOffsets;
        public SControlOffsets PageCaptionOffsets;
        public SControlOffsets LeftToolbarOffsets;
        public SControlOffsets RightToolbarOffsets;
        public SControlOffsets CenterToolbarOffsets;
    }

    /// <summary>
    /// Separates the bar from its text with two SControlOffsets, and keeps bar height, overall
    /// height and text width as separate doubles.
    /// </summary>
    public class SProgressSkinSizes
    {
        public SControlOffsets ProgressBarOffset;
        public SControlOffsets ProgressTextOffset;

        public double ProgressBarHeight;
        public double ProgressHeight;
        public double ProgressTextWidth;
        public SSize ProgressBarRadius;
    }

    /// <summary>
    /// Each content part, caption, discount code, check button and purchase button, has a paired
    /// size and SOffset margins.
    /// </summary>
    public class SPurchasePageSizes : SPageSkinSizes
    {
        public SControlOffsets ContentOffsets;

        public double BorderHeight;
        public SSize ContentCaptionSize;
        public SOffset ContentCaptionMargins;
        public SSize ContentDiscountCodeSize;
        public SOffset ContentDiscountCodeMargins;
        public SSize ContentCheckButtonSize;
        public SOffset ContentCheckButtonMargins;
        public SSize ContentPurchaseButtonSize;
        public SOffset ContentPurchaseButtonMargins;
    }

    /// <summary>
    /// Repeats every field of SPurchasePageSizes and adds price, purchase option, counter and
    /// strikethrough measures. It does not derive from SPurchasePageSizes, so it cannot be used
    /// where that type is expected.
    /// </summary>
    public class SPurchasePageSizes2 : SPageSkinSizes
    {
        public SControlOffsets ContentOffsets;

        public double BorderHeight;
        public SSize ContentCaptionSize;
        public SOffset ContentCaptionMargins;
        public SSize ContentDiscountCodeSize;
        public SOffset ContentDiscountCodeMargins;
        public SOffset ContentPriceMargins;
        public SOffset ContentProductDescriptionMargins;
        public SSize ContentCheckButtonSize;
        public SOffset ContentCheckButtonMargins;

        public SSize PurchaseOptionDescriptionSize;
        public SSize PurchaseOptionPriceSize;
        public SSize PurchaseOptionButtonSize;
        public double PurchaseOptionHorizontalOffset;
        public double PurchaseOptionSelectionSize;
        public double PurchaseOptionSelectionOffset;
        public double IntermediateHorizontalOffset;
        public double IntermediateVerticalOffset;

        public SSize ContentPurchaseButtonSize;
        public SOffset ContentPurchaseButtonMargins;

        public Dictionary<IconTypesEnum, SSize> IconSizes;

        public double NoDiscountPriceOffsetTop;
        public double NoDiscountPriceOffsetBottom;
        public double PriceHeight;
        public double DiscountPriceHeight;
        public double CountersInterval;
        public double CountersHeight;
        public double NoCountersHeight;
        public double CountersBottomMargin;
        public double StrikethroughWidth;

        public SPurchasePageSizes2()
        {
            // Only IconSizes is created, empty; size and margin fields keep their defaults.
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
        }

    }

    public class SQuestionPageSkinSizes : SPageSkinSizes
    {
        /// <summary>
        /// Both flags default to false when not assigned.
        /// </summary>
        public bool SideBySide;
        public bool AlignOnTop;

        public double QuestionHeight;
        public SControlOffsets QuestionOffsets;
        public SOffset QuestionMargins;

        public double AnswerHeight;
        public SControlOffsets AnswerOffsets;
        public SOffset AnswerMargins;
        public SSize AnswerRadius;

        public double PhoneticsHeight;
        public SControlOffsets PhoneticsOffsets;

        public double EvveVoHeight;
        public SControlOffsets EvveVoOffsets;

        public SSize AnswerButtonSize;
        public SSize AnswerButtonMinDistance;
        public SSize AnswerButtonMaxDistance;
        public SSize AnswerButtonCornerRadius;
        public double AnswerButtonBorderThickness;
        public SOffset AnswerButtonInnerMargin;

        public double NextQuestionButtonOffsetBottom;
        public double NextQuestionButtonOffsetLeft;
        public double NextQuestionButtonOffsetRight;

        public double SpeakerButtonOffsetBottom;
        public double SpeakerButtonOffsetLeft;

        public SControlOffsets TaskTypeOffsets;
        public SControlOffsets AdBannerOffsets;
        public SSize TaskTypeImageSize;
        public double TaskTypeImageOffset;
        public double TaskTypeHeignt;
        public SSize TaskTypeRadius;

        public double ProgressHeight;
        public double ProgressBarHeight;
        public double ProgressPercentWidth;

        public SControlOffsets AnswerButtonsOffsets;
        public SControlOffsets AnswerResultOffsets;

        public SControlOffsets ProgressOffsets;

        public SSize SpeakButtonSize;
        public SControlOffsets SpeakButtonOffsets;

        public SSize NextButtonSize;
        public SControlOffsets NextButtonOffsets;

        public double AnswerResultGradeStarsInterval;

        public SSize AnswerHelpButtonSize;
        public SOffset AnswerHelpButtonMargin;


        public Dictionary<IconTypesEnum, SSize> IconSizes;
        public Dictionary<IconTypesEnum2, SSize> IconSizes2;

        /// <summary>
        /// Both counts are ints that default to 0 when not assigned.
        /// </summary>
        public int AnswerButtonsMaxRowCount;
        public int AnswerButtonsMaxColumnCount;

        public SControlOffsets GraphOffsets;
        public int GraphMaxItems;

        public SControlOffsets RewardOffsets;
        public SSize RewardSymbolControlSize;
        public double RewardSymbolsOffset;

        public SControlOffsets CheerUpOffsets;

        public SQuestionPageSkinSizes()
        {
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
            // Five IconTypesEnum keys are added with new SSize values before any filling. Calling
            // Add again for any of them throws ArgumentException, so they must be set through the
            // indexer.
            IconSizes.Add(IconTypesEnum.BigSpeaker, new SSize());
            IconSizes.Add(IconTypesEnum.Tip, new SSize());
            IconSizes.Add(IconTypesEnum.AngleArrowForward, new SSize());
            IconSizes.Add(IconTypesEnum.AngleArrowForward_2, new SSize());
            IconSizes.Add(IconTypesEnum.BigSpeaker_2, new SSize());
            // IconSizes2 uses the other key enum and starts empty, so it has none of the entries
            // seeded into IconSizes.
            IconSizes2 = new Dictionary<IconTypesEnum2, SSize>();
        }
        
    }

    /// <summary>
    /// Places content and navigator with SOffset values, where SRootPageSkinSizes2 uses
    /// SControlOffsets for the navigator.
    /// </summary>
    public class SRootPageSkinSizes : SPageSkinSizes
    {
        public SOffset ContentOffset;
        public SOffset NavigatorOffset;
        public double CommonOffset;
        public SSize ItemSize;
    }

    public class SSettingsPageSkinSizes : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
        public SControlOffsets ReviewOffsets;
        public SControlOffsets ReviewTextOffsets;
        public SControlOffsets BuyControlOffsets;
        public Dictionary<IconTypesEnum, SSize> IconSizes;
        public double ReviewStarsInterval;

        public SSettingsPageSkinSizes()
        {
            // Only IconSizes is created; the four offset fields and ReviewStarsInterval keep their
            // defaults.
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
        }
    }

    /// <summary>
    /// Does not derive from SPageSkinSizes, so it has no max size or toolbar offsets.
    /// </summary>
    public class SStartupPageSizes
    {
        public SOffset BorderOffset;
        public double TextToCenterOffset;
        public double ProgressRingToTextOffset;
        public SSize ProgressRingSize;
        public SControlOffsets LogoOffsets;
        public Dictionary<IconTypesEnum2, SSize> IconSizes;

        public SStartupPageSizes()
        {
            // Creates LogoOffsets and an empty IconSizes; BorderOffset and ProgressRingSize keep
            // their defaults.
            LogoOffsets = new SControlOffsets();
            IconSizes = new Dictionary<IconTypesEnum2, SSize>();
        }
    }
    
    public class SStatisticIndicatorSkinSizes
    {
        public double Height;
        public double Interval;
        public double BorderWidth;
    }

    /// <summary>
    /// Holds only Height, without the Interval and BorderWidth of SStatisticIndicatorSkinSizes.
    /// </summary>
    public class SStatisticIndicatorSkinSizes2
    {
        public double Height;
    }

    /// <summary>
    /// Adds outer and inner statistics margins to the inherited page fields.
    /// </summary>
    public class SStatisticsPageSkinSizes : SPageSkinSizes
    {
        public SOffset StatisticsMargins;
        public SOffset StatisticsInnerMargins;
    }

    /// <summary>
    /// Adds only content offsets to the inherited page fields.
    /// </summary>
    public class SSynopsisPageSkinSizes : SPageSkinSizes
    {
        public SControlOffsets ContentOffsets;
    }

    public class SToggleSwitchSkinSizes
    {
        public double BorderThickness;
        public SSize ExternalRadius;
        public SSize InternalRadius;
        public double KnobWidth;
        public Dictionary<IconTypesEnum, SSize> IconSizes;

        public SToggleSwitchSkinSizes()
        {
            // IconSizes starts empty, so any icon type the switch needs must be added before
            // lookup.
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
        }
    }

    public class SToolbarSkinSizes
    {
        public SSize ButtonSize;
        public Dictionary<IconTypesEnum, SSize> IconSizes;

        public SToolbarSkinSizes()
        {
            // IconSizes starts empty; ButtonSize is one value rather than a per-type table as in
            // SToolbarSkinSizes2.
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
        }
    }

    public class SToolbarSkinSizes2
    {
        public Dictionary<IconTypesEnum, SSize> IconSizes;
        public Dictionary<IconTypesEnum, SSize> ButtonSizes;
        public Dictionary<IconTypesEnum, SSize> ButtonActiveZones;
        public Dictionary<IconTypesEnum, SPoint> ButtonOffsets;
        public Dictionary<IconTypesEnum, SOffset> Margins;

        /// <summary>
        /// These text button measures, the border width and the radii are single values, not
        /// per-type entries like the five tables above.
        /// </summary>
        public double TextButtonIconFieldWidth;
        public double TextButtonSeparatorWidth;
        public SOffset TextButtonTextMargins;
        public double BorderWidth;
        public double RadiusX;
        public double RadiusY;

        /// <summary>
        /// The constructor leaves OverlaySize and OverlayOffset at their defaults until assigned.
        /// </summary>
        public SSize OverlaySize;
        public SPoint OverlayOffset;

        /// <summary>
        /// The five tables are keyed by IconTypesEnum and start empty, so each button type must be
        /// added to each table it is read from.
        /// </summary>
        public SToolbarSkinSizes2()
        {
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
            ButtonSizes = new Dictionary<IconTypesEnum, SSize>();
            ButtonActiveZones = new Dictionary<IconTypesEnum, SSize>();
            ButtonOffsets = new Dictionary<IconTypesEnum, SPoint>();
            Margins = new Dictionary<IconTypesEnum, SOffset>();
            TextButtonTextMargins = new SOffset();
        }
    }

}
