/*
 * Holds skin 03's Android and iOS font references and its own font sizes, each larger than the
 * same-named size in CFontConst. Several names repeat names in CFontConst with different values,
 * such as PHONE_TOOLBAR_BUTTON_FONT_SIZE at 58.0 here against 28 there, so reads must name the
 * class. Apart from the two overlay sizes, every size here is a literal rather than an alias of
 * the CFontConst ladder.
 */
namespace PGPortableUISettingsProvider2
{
    internal static class CSkin03FontConst
    {
        /// <summary>
        /// These Android and iOS strings match the text of the CFontConst entries but are separate
        /// literals, so a change in one class does not carry over to the other. Only weights 100,
        /// 300 and 500 are defined here.
        /// </summary>
        public const string MUSEO_SANS_CYRL_100_ANDROID_FONT_NAME               = @"Fonts/Museo Sans Cyrl 100.ttf#MuseoSansCyrl-100";
        public const string MUSEO_SANS_CYRL_300_ANDROID_FONT_NAME               = @"Fonts/Museo Sans Cyrl 300.ttf#MuseoSansCyrl-300";
        public const string MUSEO_SANS_CYRL_500_ANDROID_FONT_NAME               = @"Fonts/Museo Sans Cyrl 500.ttf#MuseoSansCyrl-500";
        public const string MUSEO_SANS_CYRL_100_IOS_FONT_NAME                   = @"MuseoSansCyrl-100";
        public const string MUSEO_SANS_CYRL_300_IOS_FONT_NAME                   = @"MuseoSansCyrl-300";
        public const string MUSEO_SANS_CYRL_500_IOS_FONT_NAME                   = @"MuseoSansCyrl-500";
        public const string SEGOE_UI_REGULAR_ANDROID_FONT_NAME                  = @"Fonts/segoeui.ttf#Segoe UI";
        public const string SEGOE_UI_REGULAR_IOS_FONT_NAME                      = @"Segoe UI";
        
        /// <summary>
        /// The digital face follows the same pattern: for Android, a file path and face name joined
        /// by '#'; for iOS, the bare face name.
        /// </summary>
        public const string DIGITAL_ANDROID_FONT_NAME                           = @"Fonts/DS Digital Bold.ttf#DS-Digital";
        public const string DIGITAL_IOS_FONT_NAME                               = @"DS-Digital";

        // toolbar buttons
        public const double PHONE_TOOLBAR_BUTTON_FONT_SIZE                      = 58.0;
        public const double TABLET_TOOLBAR_BUTTON_FONT_SIZE                     = 58.0;
        /// <summary>
        /// CFontConst.SIZE_18 * 2 folds at compile time to 36.0. The two overlay sizes are the only
        /// values here that depend on CFontConst's ladder.
        /// </summary>
        public const double PHONE_TOOLBAR_BUTTON_OVERLAY_FONT_SIZE              = CFontConst.SIZE_18 * 2;
        public const double TABLET_TOOLBAR_BUTTON_OVERLAY_FONT_SIZE             = CFontConst.SIZE_18 * 2;

        public const double PHONE_BUY_CONTROL_BUTTON_FONT_SIZE                  = 58.0;
        public const double TABLET_BUY_CONTROL_BUTTON_FONT_SIZE                 = 58.0;


        // variants
        public const double PHONE_VARIANT_BUTTON_FONT_SIZE                      = 56.0;
        public const double TABLET_VARIANT_BUTTON_FONT_SIZE                     = 56.0;

        /// <summary>
        /// Letter variants use 80, against 56 for ordinary variant buttons.
        /// </summary>
        public const double PHONE_LETTER_VARIANT_BUTTON_FONT_SIZE               = 80.0;
        public const double TABLET_LETTER_VARIANT_BUTTON_FONT_SIZE              = 80.0;


        // navigator
        public const double PHONE_NAVIGATOR_CAPTION_FONT_SIZE                   = 54.0;
        public const double PHONE_NAVIGATOR_COUNTER_FONT_SIZE                   = 74.0;
        public const double TABLET_NAVIGATOR_CAPTION_FONT_SIZE                  = 54.0;
        public const double TABLET_NAVIGATOR_COUNTER_FONT_SIZE                  = 74.0;

        // messagebox
        public const double PHONE_MESSAGE_BOX_CAPTION_FONT_SIZE                 = 70.0;
        public const double PHONE_MESSAGE_BOX_TEXT_FONT_SIZE                    = 58.0;
        public const double TABLET_MESSAGE_BOX_CAPTION_FONT_SIZE                = 70.0;
        public const double TABLET_MESSAGE_BOX_TEXT_FONT_SIZE                   = 58.0;

        // purchase
        public const double PHONE_PURCHASE_DESCRIPTION                          = 58;
        public const double PHONE_PURCHASE_PRICE                                = 68;
        public const double PHONE_PURCHASE_BUTTON                               = 58;

        public const double TABLET_PURCHASE_DESCRIPTION                         = 58;
        public const double TABLET_PURCHASE_PRICE                               = 68;
        public const double TABLET_PURCHASE_BUTTON                              = 58;

        public const double PHONE_LESSON_PAGE_DESCRIPTION_FONT_SIZE             = 54.0;
        /// <summary>
        /// Lesson numbers at 200 are the largest size in either font class.
        /// </summary>
        public const double PHONE_LESSON_PAGE_NUMBER_FONT_SIZE                  = 200.0;
        public const double TABLET_LESSON_PAGE_DESCRIPTION_FONT_SIZE            = 54.0;
        public const double TABLET_LESSON_PAGE_NUMBER_FONT_SIZE                 = 200.0;

        public const double PHONE_SETTINGS_PAGE_REVIEW_FONT_SIZE                = 40.0;
        public const double TABLET_SETTINGS_PAGE_REVIEW_FONT_SIZE               = 40.0;

        public const double PHONE_CABINET_PAGE_USER_NAME_FONT_SIZE              = 60.0;
        public const double PHONE_CABINET_PAGE_USER_ID_FONT_SIZE                = 40.0;
        public const double TABLET_CABINET_PAGE_USER_NAME_FONT_SIZE             = 60.0;
        public const double TABLET_CABINET_PAGE_USER_ID_FONT_SIZE               = 40.0;

        /// <summary>
        /// Startup text is the only pair in this class where tablet (51) differs from phone (47).
        /// </summary>
        public const double PHONE_STARTUP_FONT_SIZE                             = 47.0;
        public const double TABLET_STARTUP_FONT_SIZE                            = 51.0;
    }
}
