using System;
using System.Collections.Generic;

using AIPortableApplicationService1;
using AIPortableService2;
using System.Runtime.Serialization.Json;
using GarviViaCommonLogicDecl1;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Holds toolbar colors keyed by IconTypesEnum2. That is a different enum from the
    /// IconTypesEnum used by SToolBarColors2, so the two classes' button tables cannot be indexed
    /// with the same keys.
    /// </summary>
    public class SToolBarColors3
    {
        /// <summary>
        /// The constructor gives this table one entry per IconTypesEnum2 value, so
        /// ButtonColors[icon] finds an object for any defined icon instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<IconTypesEnum2, SColorSettings> ButtonColors;
        /// <summary>
        /// Plain uint members here and in the other classes are never set by a constructor, so they
        /// start at 0 until a caller assigns them.
        /// </summary>
        public uint Background;
        public SColorSettings OverlayColors;
        public SShadowColors Shadow;
        public uint ButtonDisabled;

        public SToolBarColors3()
        {
            ButtonColors = new Dictionary<IconTypesEnum2, SColorSettings>();
            // Enum.GetValues yields every defined value. Writing through the indexer rather than
            // Add means two enum names that share one numeric value overwrite the same key instead
            // of throwing. Each pass creates its own SColorSettings, so changing one icon's entry
            // leaves the others untouched.
            foreach (IconTypesEnum2 a in Enum.GetValues(typeof(IconTypesEnum2)))
            {
                ButtonColors[a] = new SColorSettings();
            }
            OverlayColors = new SColorSettings();
            Shadow = new SShadowColors();

        }
    }

    /// <summary>
    /// The constructor creates both members, so callers can set properties on them directly without
    /// a null check.
    /// </summary>
    public class SLessonPageColors2
    {
        public SColorSettings LessonDescriptionColorSettings;

        public SColorSettings LessonNumberColorSettings;



        public SLessonPageColors2()
        {
            LessonDescriptionColorSettings = new SColorSettings();
            LessonNumberColorSettings = new SColorSettings();
        }
    }

    public class SLessonListPageColors2
    {
        /// <summary>
        /// Caption, Number and Border are each keyed by ButtonStatesEnum, and the constructor gives
        /// each of them an entry for every state.
        /// </summary>
        public Dictionary<ButtonStatesEnum, SColorSettings> Caption;
        public Dictionary<ButtonStatesEnum, SColorSettings> Number;
        /// <summary>
        /// Border entries are nullable and start as null, which a reader can tell apart from an
        /// explicit 0. The Caption and Number entries start as fresh objects instead.
        /// </summary>
        public Dictionary<ButtonStatesEnum, uint?> Border;
        public SColorSettings ImageNotYetAvailable;
        public SColorSettings AvailableNotPassed;
        public SColorSettings PassedAwful;
        public SColorSettings PassedBad;
        public SColorSettings PassedNormal;
        public SColorSettings PassedGood;
        public SColorSettings PassedExcellent;


        public SLessonListPageColors2()
        {
            Caption = new Dictionary<ButtonStatesEnum, SColorSettings>();
            Number = new Dictionary<ButtonStatesEnum, SColorSettings>();
            Border = new Dictionary<ButtonStatesEnum, uint?>();
            // A single loop fills all three tables, so their key sets always match. With three
            // states, for example, Caption and Number each hold three distinct SColorSettings and
            // Border holds three nulls.
            foreach (ButtonStatesEnum a in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                Caption[a] = new SColorSettings();
                Number[a] = new SColorSettings();
                Border[a] = null;
            }

            // The seven lesson-status settings are single objects rather than per-state tables,
            // and each gets its own instance.
            ImageNotYetAvailable = new SColorSettings();
            AvailableNotPassed = new SColorSettings();
            PassedAwful = new SColorSettings();
            PassedBad = new SColorSettings();
            PassedNormal = new SColorSettings();
            PassedGood = new SColorSettings();
            PassedExcellent = new SColorSettings();
        }

    }

    /// <summary>
    /// The constructor creates the three SColorSettings members and Shadow. BackgroundColor,
    /// BorderColor and BoxColor are uints left at 0.
    /// </summary>
    public class SMessageBoxColors2
    {
        public SColorSettings CaptionColor;
        public SColorSettings TextColor;
        public SColorSettings ButtonColor;
        public uint BackgroundColor;
        public uint BorderColor;
        public uint BoxColor;
        public SShadowColors Shadow;

        public SMessageBoxColors2()
        {
            CaptionColor = new SColorSettings();
            TextColor = new SColorSettings();
            ButtonColor = new SColorSettings();
            Shadow = new SShadowColors();
        }

    }

    /// <summary>
    /// Caption and Background are filled in the same loop, so both hold one fresh SColorSettings
    /// per ButtonStatesEnum value. Shadow keeps its own per-state table of uints.
    /// </summary>
    public class SBuyControlColors2
    {
        public Dictionary<ButtonStatesEnum, SColorSettings> Caption;
        public Dictionary<ButtonStatesEnum, SColorSettings> Background;
        public SShadowColors Shadow;

        public SBuyControlColors2()
        {
            Caption = new Dictionary<ButtonStatesEnum, SColorSettings>();
            Background = new Dictionary<ButtonStatesEnum, SColorSettings>();
            Shadow = new SShadowColors();
            foreach (ButtonStatesEnum a in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                Caption[a] = new SColorSettings();
                Background[a] = new SColorSettings();
            }
        }
    }

    public class SCabinetPageColors2
    {
        public SColorSettings Line1ColorSettings;
        public SColorSettings Line2ColorSettings;

        public SCabinetPageColors2()
        {
            Line1ColorSettings = new SColorSettings();
            Line2ColorSettings = new SColorSettings();
        }
    }

    /// <summary>
    /// There is no constructor, and both members are uints starting at 0, so a new instance
    /// contains no nulls.
    /// </summary>
    public class SSeparatorColors
    {
        public uint TopBorder;
        public uint BottomBorder;
    }

    /// <summary>
    /// The constructor creates ButtonColor and Shadow, so neither is null after construction.
    /// </summary>
    public class SAnswerResultColors2
    {
        public SColorSettings ButtonColor;
        public SShadowColors Shadow;
        public SAnswerResultColors2()
        {
            ButtonColor = new SColorSettings();
            Shadow = new SShadowColors();
        }
    }

    /// <summary>
    /// ReviewText is an SColorSettings created by the constructor. ReviewSeparator is a uint left
    /// at 0.
    /// </summary>
    public class SSettingsPageColors2
    {
        public SColorSettings ReviewText;
        public uint ReviewSeparator;

        public SSettingsPageColors2()
        {
            ReviewText = new SColorSettings();
        }
    }

    /// <summary>
    /// Only InfoItemCaption is created by the constructor. ProgressRing is a uint starting at 0.
    /// </summary>
    public class SAuthenticationPageColors2
    {
        public uint ProgressRing;

        public SColorSettings InfoItemCaption;
        public SAuthenticationPageColors2()
        {
            InfoItemCaption = new SColorSettings();
        }
    }

    /// <summary>
    /// Only Caption and Shadow are created by the constructor. The other four members are uints
    /// starting at 0.
    /// </summary>
    public class SVariantButtonColors
    {
        public uint Background;
        public SColorSettings Caption;
        public SShadowColors Shadow;
        public uint Correct;
        public uint Incorrect;
        public uint Unknown;

        public SVariantButtonColors()
        {
            Caption = new SColorSettings();
            Shadow = new SShadowColors();
        }
    }

    /// <summary>
    /// Mixes one SStateColors member with SColorSettings and SShadowColors members. The constructor
    /// creates all five, so none is null after construction.
    /// </summary>
    public class SPurchasePageColors2
    {

        public SColorSettings DescriptionColors;

        public SStateColors ButtonColors;
        public SColorSettings PriceColors;
        public SColorSettings GrayPriceColors;

        public SShadowColors Shadow;


        public SPurchasePageColors2()
        {
            DescriptionColors = new SColorSettings();
            ButtonColors = new SStateColors();
            PriceColors = new SColorSettings();
            GrayPriceColors = new SColorSettings();
            Shadow = new SShadowColors();
        }
    }

    /// <summary>
    /// This class holds only uints, so a new instance has Background, Border and ErrorBorder all
    /// equal to 0.
    /// </summary>
    public class SBackgroundPageColors2
    {
        public uint Background;
        public uint Border;
        public uint ErrorBorder;

    }

    /// <summary>
    /// Groups three SMessageBoxTypeColors, each constructed separately, so info, warning and error
    /// colors can be changed independently.
    /// </summary>
    public class SMessageBoxColors
    {
        public SMessageBoxTypeColors InfoColors;
        public SMessageBoxTypeColors WarningColors;
        public SMessageBoxTypeColors ErrorColors;
        public SMessageBoxColors()
        {
            InfoColors = new SMessageBoxTypeColors();
            WarningColors = new SMessageBoxTypeColors();
            ErrorColors = new SMessageBoxTypeColors();
        }
    }

    /// <summary>
    /// Each instance creates its own five members. Nested three times under SMessageBoxColors, this
    /// gives fifteen distinct objects per SMessageBoxColors.
    /// </summary>
    public class SMessageBoxTypeColors
    {
        public SColorSettings BackgroundColors;
        public SColorSettings CaptionColors;
        public SColorSettings TextColors;
        public SStateColors ButtonColors;
        public SStateColors DefaultButtonColors;

        public SMessageBoxTypeColors()
        {
            BackgroundColors = new SColorSettings();
            CaptionColors = new SColorSettings();
            TextColors = new SColorSettings();
            ButtonColors = new SStateColors();
            DefaultButtonColors = new SStateColors();
        }

    }

    /// <summary>
    /// Every member is a single SStateColors created in the constructor, unlike SNavigatorColors2,
    /// which uses per-state dictionaries.
    /// </summary>
    public class SNavigatorColors
    {
        public SStateColors ListItem;

        public SStateColors ListItemCaption;
        public SStateColors ListItemCounter;
        public SStateColors Border;

        public SNavigatorColors()
        {
            ListItem = new SStateColors();
            ListItemCaption = new SStateColors();
            ListItemCounter = new SStateColors();
            Border = new SStateColors();
        }
    }

    public class SNavigatorColors2
    {
        public Dictionary<ButtonStatesEnum, uint?> Background;
        public Dictionary<ButtonStatesEnum, SColorSettings> Caption;
        /// <summary>
        /// A two-level table. The outer key is the button state and the inner key is the navigator
        /// item state, so a lookup reads Indicator[buttonState][itemState].
        /// </summary>
        public Dictionary<ButtonStatesEnum, Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>> Indicator;
        public Dictionary<ButtonStatesEnum, uint?> Border;

        public SNavigatorColors2()
        {
            Background = new Dictionary<ButtonStatesEnum, uint?>();
            Caption = new Dictionary<ButtonStatesEnum, SColorSettings>();
            Indicator = new Dictionary<ButtonStatesEnum, Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>>();
            Border = new Dictionary<ButtonStatesEnum, uint?>();

            // For each button state the loop builds a new inner dictionary instead of reusing one,
            // so editing an indicator under one button state does not change the same item state
            // under another. With three button states and four item states, it creates twelve
            // SNavigatorIndicatorColors. Background and Border entries start as null.
            foreach (ButtonStatesEnum a in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                Background[a] = null;
                Caption[a] = new SColorSettings();
                Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors> ind = new Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>();
                foreach (NavigatorItemStatesEnum b in Enum.GetValues(typeof(NavigatorItemStatesEnum)))
                {
                    ind[b] = new SNavigatorIndicatorColors();
                }
                Indicator[a] = ind;
                Border[a] = null;
            }
        }
    }

    public class SNavigatorIndicatorColors
    {
        public SColorSettings Color;
        /// <summary>
        /// The constructor leaves Arc null and creates only Color, so a consumer must handle a
        /// missing Arc value.
        /// </summary>
        public uint? Arc;

        public SNavigatorIndicatorColors()
        {
            Color = new SColorSettings();
        }
    }

    /// <summary>
    /// The constructor creates Caption, Counter and Shadow. The three uint members start at 0.
    /// </summary>
    public class SNavigatorColors3
    {
        public uint Background;
        public uint ItemBackground;
        public SColorSettings Caption;
        public SColorSettings Counter;
        public SShadowColors Shadow;
        public uint Border;

        public SNavigatorColors3()
        {
            Caption = new SColorSettings();
            Counter = new SColorSettings();
            Shadow = new SShadowColors();
        }
    }

    public class SPageCaptionColors
    {
        /// <summary>
        /// Nullable and left null by the constructor, so a new instance carries no background
        /// value. Caption is created up front.
        /// </summary>
        public uint? Background;
        public SColorSettings Caption;
        public SPageCaptionColors()
        {
            Caption = new SColorSettings();
        }
    }

    /// <summary>
    /// There is no constructor, so all three SColorSettings members are null on a new instance and
    /// must be assigned before their own members are read.
    /// </summary>
    public class SProgressColors
    {
        public SColorSettings ProgressActiveBarColorSettings;
        public SColorSettings ProgressInactiveBarColorSettings;
        public SColorSettings ProgressTextColorSettings;

    }

    public class SPurchasePageColors
    {
        public SStateColors ButtonColors;
        public SStateColors PromoButtonColors;
        public SStateColors InputColors;
        /// <summary>
        /// The only nullable member here, so it starts as null. The constructor creates the three
        /// SStateColors and five SColorSettings members.
        /// </summary>
        public uint? InputPlaceholderColor;

        public SColorSettings CaptionColors;
        public SColorSettings PriceColors;
        public SColorSettings BannerColors;
        public SColorSettings PromoActionPriceColors;
        public SColorSettings NoDiscountPriceColors;

        public SPurchasePageColors()
        {
            ButtonColors = new SStateColors();
            PromoButtonColors = new SStateColors();
            InputColors = new SStateColors();

            CaptionColors = new SColorSettings();
            PriceColors = new SColorSettings();
            BannerColors = new SColorSettings();
            NoDiscountPriceColors = new SColorSettings();
            PromoActionPriceColors = new SColorSettings();
        }


    }

    /// <summary>
    /// Border-style members use SSeparatorColors, whose top and bottom values start at 0.
    /// Text-style members use SColorSettings. The constructor creates all fifteen of these objects
    /// plus two per-state tables.
    /// </summary>
    public class SQuestionPageColors
    {
        public SColorSettings QuestionColorSettings;
        public SSeparatorColors QuestionBorderColorSettings;
        public SColorSettings UncheckedAnswerColorSettings;
        public SSeparatorColors UncheckedAnswerBorderColorSettings;
        public SColorSettings EvveVoColorSettings;
        public SColorSettings EvveVoExamColorSettings;
        public SSeparatorColors EvveVoBorderColorSettings;
        public SColorSettings InevveVoColorSettings;
        public SSeparatorColors InevveVoBorderColorSettings;
        public SSeparatorColors BackgroundBorderColorSettings;
        public SColorSettings PhoneticsColorSettings;
        public SColorSettings AnswerButtonColorSettings;
        /// <summary>
        /// Every uint member from here through Reward is left untouched by the constructor and
        /// starts at 0.
        /// </summary>
        public uint EvveVoButtonBorder;
        public uint LexicErrorAnswerButtonBorder;
        public uint GrammarErrorAnswerButtonBorder;
        public uint UnknownAnswerButtonBorder;
        public SColorSettings CheerUpColorSettings;

        public SColorSettings ProgressColorSettings;
        public SColorSettings PercentColorSettings;

        public uint DefaultGradeStar;
        public uint ExcellentGradeStar;
        public uint MiddleGradeStar;
        public uint BadGradeStar;

        public uint GraphBarColor;
        public uint GraphLastBarColor;
        public uint GraphErrorBarColor;

        public uint DefaultTaskType;
        public uint SelectedTaskType;

        public uint HintAffirmative;
        public uint HintInterrogative;
        public uint HintNegative;
        public uint HintBackground;

        public uint Reward;

        public Dictionary<ButtonStatesEnum, SColorSettings> SpeakButtonColorSettings;
        public Dictionary<ButtonStatesEnum, SColorSettings> NextQuestionButtonColorSettings;

        public SQuestionPageColors()
        {
            QuestionColorSettings = new SColorSettings();
            QuestionBorderColorSettings = new SSeparatorColors();
            UncheckedAnswerColorSettings = new SColorSettings();
            UncheckedAnswerBorderColorSettings = new SSeparatorColors();
            EvveVoColorSettings = new SColorSettings();
            EvveVoExamColorSettings = new SColorSettings();
            EvveVoBorderColorSettings = new SSeparatorColors();
            InevveVoColorSettings = new SColorSettings();
            InevveVoBorderColorSettings = new SSeparatorColors();
            PhoneticsColorSettings = new SColorSettings();
            BackgroundBorderColorSettings = new SSeparatorColors();
            AnswerButtonColorSettings = new SColorSettings();

            ProgressColorSettings = new SColorSettings();
            PercentColorSettings = new SColorSettings();
            CheerUpColorSettings = new SColorSettings();

            SpeakButtonColorSettings = new Dictionary<ButtonStatesEnum, SColorSettings>();
            NextQuestionButtonColorSettings = new Dictionary<ButtonStatesEnum, SColorSettings>();
            // One loop fills both button tables, giving each ButtonStatesEnum value two separate
            // SColorSettings: one for the speak button and one for the next-question button.
            foreach (ButtonStatesEnum a in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                SpeakButtonColorSettings[a] = new SColorSettings();
                NextQuestionButtonColorSettings[a] = new SColorSettings();
            }
        }

    }

    /// <summary>
    /// The constructor creates Button. Background is a uint starting at 0.
    /// </summary>
    public class SRootPageColors
    {
        public uint Background;
        public SColorSettings Button;
        public SRootPageColors()
        {
            Button = new SColorSettings();
        }
    }

    public class SSettingsPageColors
    {

        public SStateColors ListItemCaption;
        /// <summary>
        /// ReviewText is a plain uint here, whereas SSettingsPageColors2 stores its ReviewText as
        /// an SColorSettings.
        /// </summary>
        public uint ReviewText;
        public SSettingsPageColors()
        {
            ListItemCaption = new SStateColors();

        }
    }

    /// <summary>
    /// Only Caption is created by the constructor. Background and ProgressRing start at 0.
    /// </summary>
    public class SStartupPageColors
    {
        public uint Background;
        public SColorSettings Caption;
        public uint ProgressRing;

        public SStartupPageColors()
        {
            Caption = new SColorSettings();
        }

    }

    /// <summary>
    /// A single uint, so a new instance has Color equal to 0.
    /// </summary>
    public class SStatisticIndicatorColors2
    {
        public uint Color;
    }

    /// <summary>
    /// Each color is paired with a separate border value. All eight are uints starting at 0.
    /// </summary>
    public class SStatisticIndicatorColors
    {
        public uint EvveVosColor;
        public uint EvveVosColorBorder;
        public uint WordErrorsColor;
        public uint WordErrorsColorBorder;
        public uint GrammaticErrorsColor;
        public uint GrammaticErrorsColorBorder;
        public uint UndefinedColor;
        public uint UndefinedColorBorder;

    }

    /// <summary>
    /// A single uint member, 0 until assigned.
    /// </summary>
    public class SStatisticsPageColors
    {
        public uint Background;

    }

    /// <summary>
    /// Each of the four members is a single SStateColors. SToggleSwitchColors2 instead keeps a
    /// separate SColorSettings per button state.
    /// </summary>
    public class SToggleSwitchColors
    {
        public SStateColors ControlOnColors;
        public SStateColors ControlOffColors;
        public SStateColors KnobOnColors;
        public SStateColors KnobOffColors;

        public SToggleSwitchColors()
        {
            ControlOnColors = new SStateColors();
            ControlOffColors = new SStateColors();
            KnobOnColors = new SStateColors();
            KnobOffColors = new SStateColors();
        }

    }

    public class SToggleSwitchColors2
    {
        public Dictionary<ButtonStatesEnum, SColorSettings> ControlOnColors;
        public Dictionary<ButtonStatesEnum, SColorSettings> ControlOffColors;
        public Dictionary<ButtonStatesEnum, SColorSettings> KnobOnColors;
        public Dictionary<ButtonStatesEnum, SColorSettings> KnobOffColors;

        public SToggleSwitchColors2()
        {
            ControlOnColors = new Dictionary<ButtonStatesEnum, SColorSettings>();
            ControlOffColors = new Dictionary<ButtonStatesEnum, SColorSettings>();
            KnobOnColors = new Dictionary<ButtonStatesEnum, SColorSettings>();
            KnobOffColors = new Dictionary<ButtonStatesEnum, SColorSettings>();
            // One loop fills all four tables, so each state gets four separate objects. Three
            // states, for example, yield twelve SColorSettings.
            foreach (ButtonStatesEnum a in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                ControlOnColors[a] = new SColorSettings();
                ControlOffColors[a] = new SColorSettings();
                KnobOnColors[a] = new SColorSettings();
                KnobOffColors[a] = new SColorSettings();
            }
        }

    }

    public class SToolBarColors2
    {
        /// <summary>
        /// A nested table read as ButtonColors[icon][state]. The constructor fills every icon and
        /// state combination.
        /// </summary>
        public Dictionary<IconTypesEnum, Dictionary<ButtonStatesEnum, SColorSettings>> ButtonColors;
        public Dictionary<ButtonStatesEnum, SColorSettings> OverlayColors;

        public SToolBarColors2()
        {
            ButtonColors = new Dictionary<IconTypesEnum, Dictionary<ButtonStatesEnum, SColorSettings>>();
            // Each icon gets a new inner dictionary, so N icon types and S button states yield N×S
            // independent SColorSettings. Five icons and three states, for example, give fifteen.
            foreach (IconTypesEnum a in Enum.GetValues(typeof(IconTypesEnum)))
            {
                Dictionary<ButtonStatesEnum, SColorSettings> b = new Dictionary<ButtonStatesEnum, SColorSettings>();
                foreach (ButtonStatesEnum c in Enum.GetValues(typeof(ButtonStatesEnum)))
                {
                    b[c] = new SColorSettings();
                }
                ButtonColors[a] = b;
            }

            // OverlayColors is a separate per-state table. It shares no objects with any inner
            // ButtonColors dictionary.
            OverlayColors = new Dictionary<ButtonStatesEnum, SColorSettings>();
            foreach (ButtonStatesEnum a in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                OverlayColors[a] = new SColorSettings();
            }

        }

    }

    public class SToolBarColors
    {
        /// <summary>
        /// A single SStateColors created by the constructor, not keyed by icon like
        /// SToolBarColors2.
        /// </summary>
        public SStateColors ButtonColors;

        public SToolBarColors()
        {
            ButtonColors = new SStateColors();
        }
    }

    public class SWebViewColors
    {
        /// <summary>
        /// A single uint, 0 until assigned.
        /// </summary>
        public uint Background;

    }

    public class SGraphColors2
    {
        /// <summary>
        /// Background starts as null. BoxColors starts as an empty list, so BoxColors[0] on a new
        /// instance throws ArgumentOutOfRangeException until colors are added.
        /// </summary>
        public uint? Background;
        public SShadowColors Shadow;
        public List<uint> BoxColors;

        public SGraphColors2()
        {
            BoxColors = new List<uint>();
            Shadow = new SShadowColors();
        }
    }

    public class SShadowColors
    {
        /// <summary>
        /// The values are uints, so Shadow[state] returns a copy. Changing a shadow means assigning
        /// Shadow[state] = value, not modifying a variable read from it.
        /// </summary>
        public Dictionary<ButtonStatesEnum, uint> Shadow;

        public SShadowColors()
        {
            Shadow = new Dictionary<ButtonStatesEnum, uint>();
            // Every state is set to 0 explicitly, so a read for any defined ButtonStatesEnum value
            // succeeds instead of throwing KeyNotFoundException.
            foreach (ButtonStatesEnum a in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                Shadow[a] = 0;
            }
        }

    }

    /// <summary>
    /// Holds only the description settings. SLessonPageColors2 adds LessonNumberColorSettings.
    /// </summary>
    public class SLessonPageColors
    {
        public SColorSettings LessonDescriptionColorSettings;



        public SLessonPageColors()
        {
            LessonDescriptionColorSettings = new SColorSettings();
        }
    }
    /// <summary>
    /// The per-item colors are single SStateColors objects rather than tables keyed by
    /// ButtonStatesEnum as in SLessonListPageColors2. The constructor creates all six of them and
    /// the seven status SColorSettings.
    /// </summary>
    public class SLessonListPageColors
    {
        public SStateColors ListItem;
        public SStateColors ListItemCaption;
        public SStateColors ListItemNumber;
        public SStateColors ListItemImage;
        public SStateColors ListItemGrade;
        public SStateColors BottomBorder;
        public SColorSettings ImageNotYetAvailable;
        public SColorSettings AvailableNotPassed;
        public SColorSettings PassedAwful;
        public SColorSettings PassedBad;
        public SColorSettings PassedNormal;
        public SColorSettings PassedGood;
        public SColorSettings PassedExcellent;


        public SLessonListPageColors()
        {
            ListItemCaption = new SStateColors();
            ListItemNumber = new SStateColors();
            ListItemImage = new SStateColors();
            ListItem = new SStateColors();
            ListItemGrade = new SStateColors();
            BottomBorder = new SStateColors();
            ImageNotYetAvailable = new SColorSettings();
            AvailableNotPassed = new SColorSettings();
            PassedAwful = new SColorSettings();
            PassedBad = new SColorSettings();
            PassedNormal = new SColorSettings();
            PassedGood = new SColorSettings();
            PassedExcellent = new SColorSettings();
        }

    }
}
