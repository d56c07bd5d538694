/*
 * Holds compile-time font settings: per-platform font references in five weights plus a fallback,
 * a ladder of SIZE_ point sizes, and per-screen phone and tablet sizes. Most screen sizes alias a
 * SIZE_ rung, so their value is folded from the ladder at compile time. The tablet question-page
 * block uses bare literals instead. Screen constants come in PHONE_/TABLET_ pairs, and many also
 * have a second set with a _2 suffix whose values differ in places. Nothing is computed at run
 * time; callers read the constants directly.
 */
namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// The class holds only constants, so there is no state and no initialisation order. Each
    /// reading site gets the value fixed when it is compiled.
    /// </summary>
    internal static class CFontConst
    {
        /// <summary>
        /// Windows and Android references join a font file path and a face name with '#'. The
        /// number in each file name falls from 900 for BOLD through 700, 500 and 300 to 100 for
        /// MAIN_LIGHT.
        /// </summary>
        public const string WINDOWS_BOLD_FONT_NAME                              = @"Assets/Fonts/Museo Sans Cyrl 900.ttf#Museo Sans Cyrl 900";
        public const string WINDOWS_SEMIBOLD_FONT_NAME                          = @"Assets/Fonts/Museo Sans Cyrl 700.ttf#Museo Sans Cyrl 700";
        public const string WINDOWS_MAIN_FONT_NAME                              = @"Assets/Fonts/Museo Sans Cyrl 500.ttf#Museo Sans Cyrl 500";
        public const string WINDOWS_MAIN_MEDIUM_FONT_NAME                       = @"Assets/Fonts/Museo Sans Cyrl 300.ttf#Museo Sans Cyrl 300";
        public const string WINDOWS_MAIN_LIGHT_FONT_NAME                        = @"Assets/Fonts/Museo Sans Cyrl 100.ttf#Museo Sans Cyrl 100";
        /// <summary>
        /// The Windows fallback is a bare family name with no file part, unlike the five Windows
        /// entries above it.
        /// </summary>
        public const string WINDOWS_ALTERNATIVE_FONT_NAME                       = @"Segoe UI Regular";
                                                                                
        /// <summary>
        /// Android entries point at the same file names as the Windows ones, but under a Fonts/
        /// folder. The face name after '#' drops the spaces and puts a hyphen before the weight
        /// number.
        /// </summary>
        public const string ANDROID_BOLD_FONT_NAME                              = @"Fonts/Museo Sans Cyrl 900.ttf#MuseoSansCyrl-900";
        public const string ANDROID_SEMIBOLD_FONT_NAME                          = @"Fonts/Museo Sans Cyrl 700.ttf#MuseoSansCyrl-700";
        public const string ANDROID_MAIN_FONT_NAME                              = @"Fonts/Museo Sans Cyrl 500.ttf#MuseoSansCyrl-500";
        public const string ANDROID_MAIN_MEDIUM_FONT_NAME                       = @"Fonts/Museo Sans Cyrl 300.ttf#MuseoSansCyrl-300";
        public const string ANDROID_MAIN_LIGHT_FONT_NAME                        = @"Fonts/Museo Sans Cyrl 100.ttf#MuseoSansCyrl-100";
        /// <summary>
        /// The Android fallback differs from the Windows one: it is a bundled file reference with a
        /// face name after '#'.
        /// </summary>
        public const string ANDROID_ALTERNATIVE_FONT_NAME                       = @"Fonts/segoeui.ttf#Segoe UI";
        /// <summary>
        /// iOS entries carry only the face name, which is the same text that follows '#' in the
        /// Android entries. A renamed face needs both sets updated to stay in step.
        /// </summary>
        public const string IOS_BOLD_FONT_NAME                                  = @"MuseoSansCyrl-900";
        public const string IOS_SEMIBOLD_FONT_NAME                              = @"MuseoSansCyrl-700";
        public const string IOS_MAIN_FONT_NAME                                  = @"MuseoSansCyrl-500";
        public const string IOS_MAIN_MEDIUM_FONT_NAME                           = @"MuseoSansCyrl-300";
        public const string IOS_MAIN_LIGHT_FONT_NAME                            = @"MuseoSansCyrl-100";
        /// <summary>
        /// The iOS fallback matches the text after '#' in ANDROID_ALTERNATIVE_FONT_NAME, but not
        /// WINDOWS_ALTERNATIVE_FONT_NAME, which has an extra word.
        /// </summary>
        public const string IOS_ALTERNATIVE_FONT_NAME                           = @"Segoe UI";

        // font sizes
        public const double SIZE_78                                             = 78.0;
        /// <summary>
        /// The ladder starts with SIZE_78 above and runs down to 16, mostly in two-point steps. It
        /// skips 62, 58, 54 and 52 and adds the odd sizes 31, 27 and 21. An alias can only name a
        /// rung that exists, so a new size needs a new rung or a literal.
        /// </summary>
        public const double SIZE_76                                             = 76.0;
        public const double SIZE_74                                             = 74.0;
        public const double SIZE_72                                             = 72.0;
        public const double SIZE_70                                             = 70.0;
        public const double SIZE_68                                             = 68.0;
        public const double SIZE_66                                             = 66.0;
        public const double SIZE_64                                             = 64.0;
        public const double SIZE_60                                             = 60.0;
        public const double SIZE_56                                             = 56.0;
        public const double SIZE_50                                             = 50.0;
        public const double SIZE_48                                             = 48.0;
        public const double SIZE_46                                             = 46.0;
        public const double SIZE_44                                             = 44.0;
        public const double SIZE_42                                             = 42.0;
        public const double SIZE_40                                             = 40.0;
        public const double SIZE_38                                             = 38.0;
        public const double SIZE_36                                             = 36.0;
        public const double SIZE_34                                             = 34.0;
        public const double SIZE_32                                             = 32.0;
        public const double SIZE_31                                             = 31.0;
        public const double SIZE_30                                             = 30.0;
        public const double SIZE_28                                             = 28.0;
        public const double SIZE_27                                             = 27.0;
        public const double SIZE_26                                             = 26.0;
        public const double SIZE_24                                             = 24.0;
        public const double SIZE_22                                             = 22.0;
        public const double SIZE_21                                             = 21.0;
        public const double SIZE_20                                             = 20.0;
        public const double SIZE_18                                             = 18.0;
        public const double SIZE_16                                             = 16.0;

        /// <summary>
        /// Most screen sizes below are aliases: this one folds to 28.0 and the tablet one to 30.0.
        /// Editing a rung such as SIZE_28 changes every alias that names it, from page captions to
        /// startup text, a navigator icon and toolbar buttons.
        /// </summary>
        public const double PHONE_PAGE_CAPTION_FONT_SIZE                        = SIZE_28;
        public const double TABLET_PAGE_CAPTION_FONT_SIZE                       = SIZE_30;

        /// <summary>
        /// The _2 caption set keeps phone and tablet equal at 28.0, where the first set gives
        /// tablets two more points.
        /// </summary>
        public const double PHONE_PAGE_CAPTION_FONT_SIZE_2                      = SIZE_28;
        public const double TABLET_PAGE_CAPTION_FONT_SIZE_2                     = SIZE_28;
        
        public const double PHONE_PAGE_CAPTION_PROMO_ACTION_FONT_SIZE           = SIZE_36;
        public const double TABLET_PAGE_CAPTION_PROMO_ACTION_FONT_SIZE          = SIZE_36;

        /// <summary>
        /// Navigator text is 40 on both form factors in both sets. Only the _2 set defines icon
        /// sizes.
        /// </summary>
        public const double PHONE_NAVIGATOR_FONT_SIZE                           = SIZE_40;
        public const double TABLET_NAVIGATOR_FONT_SIZE                          = SIZE_40;

        public const double PHONE_NAVIGATOR_FONT_SIZE_2                         = SIZE_40;
        /// <summary>
        /// Phone icon sizes step down as 28 for BIG, 24 for MEDIUM, 22 for SMALL and 16 for
        /// SMALLEST. DEFAULT at 20 sits between SMALL and SMALLEST, not at the top.
        /// </summary>
        public const double PHONE_NAVIGATOR_ICON_DEFAULT_FONT_SIZE_2            = SIZE_20;
        public const double PHONE_NAVIGATOR_ICON_BIG_FONT_SIZE_2                = SIZE_28;
        public const double PHONE_NAVIGATOR_ICON_MEDIUM_FONT_SIZE_2             = SIZE_24;
        public const double PHONE_NAVIGATOR_ICON_SMALL_FONT_SIZE_2              = SIZE_22;
        public const double PHONE_NAVIGATOR_ICON_SMALLEST_FONT_SIZE_2           = SIZE_16;
        public const double TABLET_NAVIGATOR_FONT_SIZE_2                        = SIZE_40;
        public const double TABLET_NAVIGATOR_ICON_DEFAULT_FONT_SIZE_2           = SIZE_20;
        /// <summary>
        /// The tablet BIG icon is 26, two points below the phone's 28. The other tablet icon sizes
        /// match the phone ones.
        /// </summary>
        public const double TABLET_NAVIGATOR_ICON_BIG_FONT_SIZE_2               = SIZE_26;
        public const double TABLET_NAVIGATOR_ICON_MEDIUM_FONT_SIZE_2            = SIZE_24;
        public const double TABLET_NAVIGATOR_ICON_SMALL_FONT_SIZE_2             = SIZE_22;
        public const double TABLET_NAVIGATOR_ICON_SMALLEST_FONT_SIZE_2          = SIZE_16;

        /// <summary>
        /// Statistics sizes differ by form factor: the phone caption is 24 over items at 20, and
        /// the tablet caption is 30 over items at 24.
        /// </summary>
        public const double PHONE_STATISTICS_CAPTION_FONT_SIZE                  = SIZE_24;
        public const double PHONE_STATISTICS_ITEM_FONT_SIZE                     = SIZE_20;
        public const double TABLET_STATISTICS_CAPTION_FONT_SIZE                 = SIZE_30;
        public const double TABLET_STATISTICS_ITEM_FONT_SIZE                    = SIZE_24;

        public const double PHONE_STARTUP_FONT_SIZE                             = SIZE_28;
        public const double TABLET_STARTUP_FONT_SIZE                            = SIZE_30;

        /// <summary>
        /// In the first lesson-list set only the caption differs, 30 on phone and 32 on tablet. The
        /// _2 set below gives phones the larger number (42 against 40) and equal captions at 30.
        /// </summary>
        public const double PHONE_LESSON_LIST_PAGE_NUMBER_FONT_SIZE             = SIZE_40;
        public const double PHONE_LESSON_LIST_PAGE_CAPTION_FONT_SIZE            = SIZE_30;
        public const double TABLET_LESSON_LIST_PAGE_NUMBER_FONT_SIZE            = SIZE_40;
        public const double TABLET_LESSON_LIST_PAGE_CAPTION_FONT_SIZE           = SIZE_32;
        
        public const double PHONE_LESSON_LIST_PAGE_NUMBER_FONT_SIZE_2           = SIZE_42;
        public const double PHONE_LESSON_LIST_PAGE_CAPTION_FONT_SIZE_2          = SIZE_30;
        public const double TABLET_LESSON_LIST_PAGE_NUMBER_FONT_SIZE_2          = SIZE_40;
        public const double TABLET_LESSON_LIST_PAGE_CAPTION_FONT_SIZE_2         = SIZE_30;

        public const double PHONE_LESSON_PAGE_DESCRIPTION_FONT_SIZE             = SIZE_40;
        public const double TABLET_LESSON_PAGE_DESCRIPTION_FONT_SIZE            = SIZE_40;

        public const double PHONE_LESSON_PAGE_DESCRIPTION_FONT_SIZE_2           = SIZE_40;
        public const double TABLET_LESSON_PAGE_DESCRIPTION_FONT_SIZE_2          = SIZE_40;

        /// <summary>
        /// The first cabinet set uses 40 for the name and 30 for the id on both form factors. The
        /// _2 set below shrinks these to 36 and 24.
        /// </summary>
        public const double PHONE_CABINET_PAGE_USER_NAME_FONT_SIZE              = SIZE_40;
        public const double PHONE_CABINET_PAGE_USER_ID_FONT_SIZE                = SIZE_30;
        public const double TABLET_CABINET_PAGE_USER_NAME_FONT_SIZE             = SIZE_40;
        public const double TABLET_CABINET_PAGE_USER_ID_FONT_SIZE               = SIZE_30;

        public const double PHONE_CABINET_PAGE_USER_NAME_FONT_SIZE_2            = SIZE_36;
        public const double PHONE_CABINET_PAGE_USER_ID_FONT_SIZE_2              = SIZE_24;
        public const double TABLET_CABINET_PAGE_USER_NAME_FONT_SIZE_2           = SIZE_36;
        public const double TABLET_CABINET_PAGE_USER_ID_FONT_SIZE_2             = SIZE_24;

        /// <summary>
        /// Phone question-page sizes alias the ladder. The tablet block after it uses bare
        /// literals, so changing a SIZE_ rung never reaches those tablet constants even where the
        /// values match, such as 38.0 and SIZE_38.
        /// </summary>
        public const double PHONE_QUESTION_PAGE_PERCENT_FONT_SIZE               = SIZE_24;
        public const double PHONE_QUESTION_PAGE_QUESTION_FONT_SIZE              = SIZE_34;
        public const double PHONE_QUESTION_PAGE_ANSWER_FONT_SIZE                = SIZE_42;
        public const double PHONE_QUESTION_PAGE_ANSWER_EXAM_FONT_SIZE           = SIZE_42;
        public const double PHONE_QUESTION_PAGE_PHONETICS_FONT_SIZE             = SIZE_34;
        public const double PHONE_QUESTION_PAGE_ANSWER_BUTTON_FONT_SIZE         = SIZE_34;
        public const double PHONE_QUESTION_PAGE_NEXT_QUESTION_BUTTON_FONT_SIZE  = SIZE_34;

        /// <summary>
        /// Each tablet size here is a few points above its phone counterpart: question text is 38.0
        /// against the phone's 34, and answers are 44.0 against 42. The next-question button is
        /// 36.0, two below the answer button.
        /// </summary>
        public const double TABLET_QUESTION_PAGE_PERCENT_FONT_SIZE              = 28.0;
        public const double TABLET_QUESTION_PAGE_QUESTION_FONT_SIZE             = 38.0;
        public const double TABLET_QUESTION_PAGE_ANSWER_FONT_SIZE               = 44.0;
        public const double TABLET_QUESTION_PAGE_ANSWER_EXAM_FONT_SIZE          = 44.0;
        public const double TABLET_QUESTION_PAGE_PHONETICS_FONT_SIZE            = 38.0;
        public const double TABLET_QUESTION_PAGE_ANSWER_BUTTON_FONT_SIZE        = 38.0;
        public const double TABLET_QUESTION_PAGE_NEXT_QUESTION_BUTTON_FONT_SIZE = 36.0;

        /// <summary>
        /// The _2 question set keeps phone and tablet text equal, unlike the literal tablet block
        /// above. It also adds hint and reward sizes that exist only in this set.
        /// </summary>
        public const double PHONE_QUESTION_PAGE_PERCENT_FONT_SIZE_2             = SIZE_24;
        public const double PHONE_QUESTION_PAGE_QUESTION_FONT_SIZE_2            = SIZE_34;
        public const double PHONE_QUESTION_PAGE_ANSWER_FONT_SIZE_2              = SIZE_42;
        public const double PHONE_QUESTION_PAGE_ANSWER_EXAM_FONT_SIZE_2         = SIZE_42;
        public const double PHONE_QUESTION_PAGE_PHONETICS_FONT_SIZE_2           = SIZE_34;
        /// <summary>
        /// Hint text is 21 on phone against 30 on tablet, the only phone-to-tablet difference in
        /// the _2 question set. The reward size is 70 on both.
        /// </summary>
        public const double PHONE_QUESTION_PAGE_HINT_FONT_SIZE                  = SIZE_21;
        public const double PHONE_QUESTION_PAGE_REWARD_FONT_SIZE                = SIZE_70;

        public const double TABLET_QUESTION_PAGE_PERCENT_FONT_SIZE_2            = SIZE_24;
        public const double TABLET_QUESTION_PAGE_QUESTION_FONT_SIZE_2           = SIZE_34;
        public const double TABLET_QUESTION_PAGE_ANSWER_FONT_SIZE_2             = SIZE_42;
        public const double TABLET_QUESTION_PAGE_ANSWER_EXAM_FONT_SIZE_2        = SIZE_42;
        public const double TABLET_QUESTION_PAGE_PHONETICS_FONT_SIZE_2          = SIZE_34;
        public const double TABLET_QUESTION_PAGE_HINT_FONT_SIZE                 = SIZE_30;
        public const double TABLET_QUESTION_PAGE_REWARD_FONT_SIZE               = SIZE_70;

        public const double PHONE_SETTINGS_PAGE_REVIEW_FONT_SIZE                = SIZE_26;
        public const double TABLET_SETTINGS_PAGE_REVIEW_FONT_SIZE               = SIZE_26;

        /// <summary>
        /// The message box caption and buttons share 40, and the body text is 34 on both form
        /// factors. CSkin03FontConst holds its own caption and text pair (70 and 58) under the same
        /// names, so reads must name the class.
        /// </summary>
        public const double PHONE_MESSAGE_BOX_BUTTON_FONT_SIZE                  = SIZE_40;
        public const double PHONE_MESSAGE_BOX_CAPTION_FONT_SIZE                 = SIZE_40;
        public const double PHONE_MESSAGE_BOX_TEXT_FONT_SIZE                    = SIZE_34;
        public const double TABLET_MESSAGE_BOX_BUTTON_FONT_SIZE                 = SIZE_40;
        public const double TABLET_MESSAGE_BOX_CAPTION_FONT_SIZE                = SIZE_40;
        public const double TABLET_MESSAGE_BOX_TEXT_FONT_SIZE                   = SIZE_34;

        public const double PHONE_BUY_CONTROL_BUTTON_FONT_SIZE                  = SIZE_30;
        public const double TABLET_BUY_CONTROL_BUTTON_FONT_SIZE                 = SIZE_30;

        /// <summary>
        /// Toolbar overlay text is 18 against 28 for the button itself. CSkin03FontConst doubles
        /// this same SIZE_18 rung for its overlay, so changing SIZE_18 moves both classes.
        /// </summary>
        public const double PHONE_TOOLBAR_BUTTON_FONT_SIZE                      = SIZE_28;
        public const double TABLET_TOOLBAR_BUTTON_FONT_SIZE                     = SIZE_28;
        public const double PHONE_TOOLBAR_BUTTON_OVERLAY_FONT_SIZE              = SIZE_18;
        public const double TABLET_TOOLBAR_BUTTON_OVERLAY_FONT_SIZE             = SIZE_18;
    }
}
