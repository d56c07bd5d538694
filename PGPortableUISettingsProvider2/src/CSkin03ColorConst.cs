/*
 * Defines the colour palette for skin 03 as unsigned 32-bit constants with opacity in the top
 * byte. The THEME_TRANSPARENT entries show this: 0x00FFFFFF has none, and 0xCCFFFFFF has 204 of
 * 255, or 80 percent. A short THEME_ palette comes first, then colours for each screen and
 * control. A few of these alias palette entries, while most repeat a palette value as a literal.
 * Editing a THEME_ constant therefore reaches only the entries that name it.
 */
namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// The class holds only constants and has no state. Values are fixed into each reading site at
    /// compile time.
    /// </summary>
    internal static class CSkin03ColorConst
    {
        /// <summary>
        /// Each grey name carries a lightness percentage that matches its repeated channel byte.
        /// For example, 0x33 is 51 of 255, or 20 percent, for THEME_GREY_20, and 0xdc is 220, about
        /// 86 percent, for THEME_GREY_86.
        /// </summary>
        public const uint THEME_BLACK                                          = 0xff000000;
        public const uint THEME_GREY_20                                        = 0xff333333;
        public const uint THEME_GREY_50                                        = 0xff808080;
        public const uint THEME_GREY_60                                        = 0xff989898;
        public const uint THEME_GREY_70                                        = 0xffb2b2b2;
        public const uint THEME_GREY_75                                        = 0xffc0c0c0;
        public const uint THEME_GREY_80                                        = 0xffcccccc;
        public const uint THEME_GREY_86                                        = 0xffdcdcdc;
        public const uint THEME_GREY_93                                        = 0xffededed;
        public const uint THEME_WHITE                                          = 0xffffffff;
        public const uint THEME_TRANSPARENT_100                                = 0x00FFFFFF;
        public const uint THEME_TRANSPARENT_80                                 = 0xCCFFFFFF;
        /// <summary>
        /// THEME_SHADOW has an opacity byte of 0x40, about a quarter of full, over a mid grey.
        /// LIST_SEPARATOR further down repeats the same value as a literal.
        /// </summary>
        public const uint THEME_SHADOW                                         = 0x407F7F7F;
        public const uint THEME_LISTITEM_BACKGROUND                            = 0xccffffff;
        public const uint THEME_RED                                            = 0xffEB443C;
        /// <summary>
        /// The dark red and dark green carry a 0xCC opacity byte, the same 80 percent as
        /// THEME_TRANSPARENT_80; the other hues here are fully opaque. VARIANT_BUTTON_INCORRECT and
        /// VARIANT_BUTTON_CORRECT repeat these two values as literals.
        /// </summary>
        public const uint THEME_DARK_RED                                       = 0xCCAD2D2D;
	    public const uint THEME_YELLOW                                         = 0xffFBDA44;
        public const uint THEME_ORANGE                                         = 0xffff6600;
	    public const uint THEME_LIGHT_ORANGE                                   = 0xffff7e28;
        public const uint THEME_GREEN                                          = 0xff04a863;
        public const uint THEME_DARK_GREEN                                     = 0xCC038042;
        public const uint THEME_DARK_BLUE                                      = 0xff456989;


        /// <summary>
        /// The dictionary and question screens share one blue, 0xff407CD8, and one incorrect-answer
        /// red, 0xffBE1E2D. These are separate literals, so they must be edited together to keep
        /// the screens alike.
        /// </summary>
        public const uint	NEW_DICTIONARY_PAGE_IMAGE_ORIGINAL	                = 0xff808080;
        public const uint	NEW_DICTIONARY_PAGE_IMAGE			                = 0xff407CD8;
        public const uint	NEW_DICTIONARY_PAGE_WORDCARD_ORIGINAL_FOREGROUND	= 0xFFF15A24;
        public const uint	NEW_DICTIONARY_PAGE_WORDCARD_TRANSLATION_FOREGROUND 	= 0xff333333;
        public const uint	NEW_DICTIONARY_PAGE_WORDCARD_TRANSCRIPTION_FOREGROUND= 0xff407CD8;
        public const uint	NEW_DICTIONARY_PAGE_UNCHECKED_ANSWER_BACKGROUND	= 0xff407CD8;
        public const uint	NEW_DICTIONARY_PAGE_INCORECT_ANSWER_BACKGROUND		= 0xffBE1E2D;

	    public const uint	QUESTION_PAGE_QUESTION_FOREGROUND					= 0xff333333;
	    public const uint	QUESTION_PAGE_UNCHECKED_ANSWER_BACKGROUND			= 0xff407CD8;
	    public const uint	QUESTION_PAGE_INCORECT_ANSWER_BACKGROUND				= 0xffBE1E2D;
	    public const uint	QUESTION_PAGE_EXAM_EVVEVO_FOREGROUND		= 0xFF4CAF50;
	    public const uint	QUESTION_PAGE_PHONETICS_FOREGROUND					= 0xff407CD8;
	    public const uint	QUESTION_PAGE_HINT_FOREGROUND						= 0xFFF0F0F0;
	    public const uint	QUESTION_PAGE_HINT_BACKGROUND						= 0xff828282;
	    public const uint	QUESTION_PAGE_CHEERUP_FOREGROUND					= 0xff456989;

        /// <summary>
        /// Every purchase background is 0x00FFFFFF, the same value as THEME_TRANSPARENT_100, with a
        /// zero opacity byte.
        /// </summary>
        public const uint	PURCHASE_PAGE_DESCRIPTION_BACKGROUND				= 0x00FFFFFF;
        public const uint	PURCHASE_PAGE_DESCRIPTION_FOREGROUND				= 0xff333333;
        public const uint	PURCHASE_PAGE_PRICE_BACKGROUND						= 0x00FFFFFF;
        public const uint	PURCHASE_PAGE_PRICE_FOREGROUND						= 0xffffffff;
        public const uint	PURCHASE_PAGE_GRAY_PRICE_BACKGROUND					= 0x00FFFFFF;
        public const uint	PURCHASE_PAGE_GRAY_PRICE_FOREGROUND					= 0xffb2b2b2;
        public const uint	PURCHASE_PAGE_BUTTON_BACKGROUND						= 0x00FFFFFF;
        public const uint	PURCHASE_PAGE_BUTTON_FOREGROUND						= 0xffffffff;

        /// <summary>
        /// The startup colours alias the palette, so they follow THEME_GREY_50 and THEME_WHITE when
        /// those change.
        /// </summary>
        public const uint	STARTUP_PAGE_BACKGROUND								= THEME_GREY_50;
        public const uint	STARTUP_PAGE_CAPTION								= THEME_WHITE;
        public const uint	STARTUP_PROGRESS_RING_FOREGROUND					= THEME_WHITE;

        public const uint	CABINET_PAGE_USER_NAME_FOREGROUND					= 0xff333333;
        /// <summary>
        /// 0xffffff has a zero top byte, so it is the same value as THEME_TRANSPARENT_100
        /// (0x00FFFFFF). The same holds for the other six-digit entries below.
        /// </summary>
        public const uint	CABINET_PAGE_USER_NAME_BACKGROUND					= 0xffffff;
        public const uint	CABINET_PAGE_USER_ID_FOREGROUND						= 0xff989898;
        public const uint	CABINET_PAGE_USER_ID_BACKGROUND						= 0xffffff;

        public const uint	PAGE_BACKGROUND										= 0xffededed;
	    public const uint	PAGE_BACKGROUND_BORDER								= 0xffffffff;
	    /// <summary>
	    /// The error border aliases THEME_RED, while the toolbar overlay background and
	    /// MESSAGEBOX_CAPTION repeat that red as literals.
	    /// </summary>
	    public const uint	PAGE_BACKGROUND_ERROR_BORDER						= THEME_RED;

	    public const uint	TOOLBAR_BACKGROUND									= 0xffdcdcdc;
	    public const uint	TOOLBAR_BUTTON_FOREGROUND							= 0xffffffff;
	    public const uint	TOOLBAR_BUTTON_BACKGROUND							= 0xff456989;
	    public const uint	TOOLBAR_BUTTON_OVERLAY_FOREGROUND					= 0xffffffff;
	    public const uint	TOOLBAR_BUTTON_OVERLAY_BACKGROUND					= 0xffEB443C;
        public const uint	TOOLBAR_BUTTON_DISABLED                             = 0xff808080;


        public const uint	BUYCONTROL_TEXT_BACKGROUND							= 0xffffff;
        public const uint	BUYCONTROL_TEXT_FOREGROUND							= 0xffffffff;
        /// <summary>
        /// The buy-control button colours alias the orange pair: the background is THEME_ORANGE and
        /// the foreground is THEME_LIGHT_ORANGE.
        /// </summary>
        public const uint	BUYCONTROL_BUTTON_BACKGROUND						= THEME_ORANGE;
        public const uint	BUYCONTROL_BUTTON_FOREGROUND						= THEME_LIGHT_ORANGE;

        public const uint	VARIANT_BUTTON_BACKGROUND							= 0xccffffff;
        public const uint	VARIANT_BUTTON_CORRECT								= 0xCC038042;
        public const uint	VARIANT_BUTTON_INCORRECT							= 0xCCAD2D2D;
        public const uint	VARIANT_BUTTON_UNKNOWN								= 0xff989898;
        public const uint	VARIANT_BUTTON_CAPTION_BACKGROUND					= 0xffffff;
        public const uint	VARIANT_BUTTON_CAPTION_FOREGROUND					= 0xff333333;
        public const uint	VARIANT_BUTTON_CAPTION_SELECTED               		= 0xffffffff;

        public const uint	NAVIGATOR_BACKGROUND								= 0xffffff;
        public const uint	NAVIGATOR_ITEM_BACKGROUND							= 0xccffffff;
        public const uint	NAVIGATOR_ITEM_CAPTION_FOREGROUND					= 0xff333333;
        public const uint	NAVIGATOR_ITEM_COUNTER_FOREGROUND					= 0xffffffff;

        public const uint    LIST_SEPARATOR                                      = 0x407F7F7F;

        /// <summary>
        /// Only the on-state background aliases the palette (THEME_GREEN). The off and disabled
        /// backgrounds repeat THEME_GREY_70 and THEME_GREY_80 as literals.
        /// </summary>
        public const uint	TOGGLE_SWITCH_ON_BACKGROUND							= THEME_GREEN;
	    public const uint	TOGGLE_SWITCH_ON_FOREGROUND							= 0xffffffff;
        public const uint	TOGGLE_SWITCH_OFF_BACKGROUND						= 0xffb2b2b2;
        public const uint	TOGGLE_SWITCH_OFF_FOREGROUND						= 0xffffffff;
        public const uint	TOGGLE_SWITCH_DISABLED_BACKGROUND					= 0xffcccccc;
 
        /// <summary>
        /// The message box backdrop is a near-black at 0xCC opacity, 80 percent. The box itself
        /// repeats the page grey 0xffededed as a literal.
        /// </summary>
        public const uint	MESSAGEBOX_BACKGROUND                               = 0xCC191919;
	    public const uint	MESSAGEBOX_BOX_COLOR								= 0xffededed;
	    public const uint	MESSAGEBOX_BOX_BORDER								= 0xffffffff;
	    public const uint	MESSAGEBOX_CAPTION									= 0xffeb443c;
	    public const uint	MESSAGEBOX_TEXT										= 0xff333333;
	    public const uint	MESSAGEBOX_BUTTON									= 0xffffffff;
        public const uint	MESSAGEBOX_ICON	                                    = 0xff989898;

        public const uint	ANSWER_RESULT_BUTTON								= 0xffffffff;
        public const uint    ANSWER_RESULT_ICON                                 = 0xff989898;

        public const uint	LESSON_PAGE_LESSON_DESCRIPTION_FOREGROUND			= 0xff333333;
        public const uint	LESSON_PAGE_LESSON_NUMBER_FOREGROUND				= 0xff456989;
        public const uint	SETTINGS_PAGE_REVIEW_FOREGROUND                     = THEME_WHITE;
        /// <summary>
        /// The review background and separator share THEME_DARK_BLUE's value as a literal. Toolbar
        /// buttons, lesson numbers, the progress ring and EN16 repeat that value too.
        /// </summary>
        public const uint	SETTINGS_PAGE_REVIEW_BACKGROUND					    = 0xFF456989;
         public const uint	SETTINGS_PAGE_REVIEW_SEPARATOR						= 0xFF456989;
         
        public const uint	PROGREES_RING_FOREGROUND							= 0xff456989;

        public const uint	WEBVIEW_BACKGROUND	 								= 0xffededed;

        /// <summary>
        /// SI16 is written with the 0X prefix, which C# reads the same as 0x. It has
        /// THEME_DARK_GREEN's colour channels but at full opacity.
        /// </summary>
        public const uint    EN16_NOTIFICATION_ICON                             = 0xFF456989;
        public const uint    EN32_NOTIFICATION_ICON                             = 0xFFD35500;
        public const uint    SI16_NOTIFICATION_ICON                             = 0XFF038042;
    }
}
