using System;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Every value is a packed 32-bit ARGB colour: alpha in the top byte, then red, green and blue.
    /// For example, 0xCC04A863 means alpha 0xCC, red 0x04, green 0xA8 and blue 0x63. Most constants
    /// repeat a palette value as a separate literal rather than referring to it, so changing a
    /// palette entry leaves those copies unchanged. Because these are const, the compiler bakes
    /// each value into every place that reads it, so a changed value only takes effect once those
    /// places are rebuilt.
    /// </summary>
    internal static class CColorConst
    {
        // Блэк - "#FF000000"
        public const UInt32 THEME_BLACK = 0xFF000000;

        // "#FF202020"
        public const UInt32 THEME_GREY_12 = 0xFF202020;

        // "#FF5B5B5B"
        public const UInt32 THEME_GREY_35 = 0xFF5B5B5B;

        // "#FF808080"
        public const UInt32 THEME_GREY_50 = 0xFF808080;

        // "#FF969696"
        public const UInt32 THEME_GREY_58 = 0xFF969696;

        // "#FF999999"
        public const UInt32 THEME_GREY_60 = 0xFF999999;

        // "#FFAAAAAA"
        public const UInt32 THEME_GREY_67 = 0xFFAAAAAA;

        // "#FFB2B2B2"
        public const UInt32 THEME_GREY_70 = 0xFFB2B2B2;

        // "#FFCECECE"
        public const UInt32 THEME_GREY_80 = 0xFFCECECE;

        // "#FFD2D2D2"
        public const UInt32 THEME_GREY_82 = 0xFFD2D2D2;

        // "#FFDEDEDE"
        public const UInt32 THEME_GREY_87 = 0xFFDEDEDE;

        // "#FFF0F0F0"
        public const UInt32 THEME_GREY_94 = 0xFFF0F0F0;


        // Белый - "#FFFFFFFF"
        public const UInt32 THEME_WHITE = 0xFFFFFFFF;


        // Блэк - "#B2000000"
        public const UInt32 THEME_TRANSPARENT_70 = 0xB2000000;

        // Прозрачный - "#00FFFFFF"
        public const UInt32 THEME_TRANSPARENT_100 = 0x00FFFFFF;

        // Синий цвет бренда
        public const UInt32 THEME_BASE_BLUE = 0xFF0078D3;
        // Темно-синий цвет бренда
        public const UInt32 THEME_BASE_DARK_BLUE = 0xFF1C3664;
        // Зеленый цвет бренда
        public const UInt32 THEME_BASE_GREEN = 0xFF04A863;
        /// <summary>
        /// The RGB part matches THEME_BASE_GREEN. Alpha 0xCC is 204 of 255, which is about 80%
        /// opacity, so whatever lies underneath shows through a little.
        /// </summary>
        public const UInt32 THEME_BASE_GREEN_WITH_OPACITY = 0xCC04A863;
        // Темно-зеленый цвет бренда
        public const UInt32 THEME_BASE_DARK_GREEN = 0xFF007F42;
        // Красный цвет бренда
        public const UInt32 THEME_BASE_RED = 0xFFEE433F;
        // Темно-красный цвет бренда
        public const UInt32 THEME_BASE_DARK_RED = 0xFFAD2D2D;
        /// <summary>
        /// This is the orange brand colour. The same 0xF68727 value is written out again as a
        /// literal in QUESTION_PAGE_GRAPH_LAST_BAR and TOOLBAR_LIGHT_BULB_BUTTON_BACKGROUND.
        /// </summary>
        public const UInt32 THEME_BASE_ORANGE = 0xFFF68727;
        /// <summary>
        /// The yellow brand colour; INDICATOR_TIME_COUNTER_BACKGROUND repeats it as a literal.
        /// </summary>
        public const UInt32 THEME_BASE_YELLOW = 0xFFFFCE56;
        /// <summary>
        /// Despite the name, 0xEC5A26 has a high red and mid green channel.
        /// PAGE_CAPTION_PROMO_ACTION_FOREGROUND and INDICATOR_TIME_COUNTER_ARC repeat this value as
        /// literals, so they would need changing alongside it.
        /// </summary>
        public const UInt32 THEME_BASE_DARK_BROWN = 0xFFEC5A26;
        // Красная граница для подсвеченного виджета
        public const UInt32 THEME_BORDER_RED = 0xFFED1C24;
        // "#FFEE1E26"
        public const UInt32 THEME_MESSAGE_BOX_RED = 0xFFEE1E26;
        // Красный на заливке виджета
        public const UInt32 THEME_STATE_RED = 0xFFF97575;
        // Темно-красный на заливке виджета
        public const UInt32 THEME_STATE_DARK_RED = 0xFFBE1E2D;
        /// <summary>
        /// This is the light orange fill shown on a widget's state.
        /// </summary>
        public const UInt32 THEME_STATE_ORANGE = 0xFFFFAD8D;
        /// <summary>
        /// A darker orange state fill. It is close to THEME_STATE_DARK_ORANGE_2 but not equal to
        /// it, so keep the two apart.
        /// </summary>
        public const UInt32 THEME_STATE_DARK_ORANGE = 0xFFF26522;
        /// <summary>
        /// This second dark orange differs from THEME_STATE_DARK_ORANGE only slightly, in every
        /// channel.
        /// </summary>
        public const UInt32 THEME_STATE_DARK_ORANGE_2 = 0xFFF15A25;
        // Зеленая граница для подсвеченного виджета
        public const UInt32 THEME_BORDER_GREEN = 0xFF33CC33;
        /// <summary>
        /// STATISTICS_CORRECT_ANSWERS, LESSON_LIST_PAGE_ITEM_SELECTED_BACKGROUND, the message box
        /// separator and several other entries all repeat 0xFF4CAF50 as literals rather than
        /// referring to this constant.
        /// </summary>
        public const UInt32 THEME_GREEN = 0xFF4CAF50;
        /// <summary>
        /// A light green state fill; STATISTICS_CORRECT_ANSWERS_FILL and
        /// EXAM_PAGE_STATISTICS_CORRECT_ANSWERS repeat its value as literals.
        /// </summary>
        public const UInt32 THEME_STATE_GREEN = 0xFF66CC66;
        /// <summary>
        /// A dark green state colour, repeated as a literal in STATISTICS_CORRECT_ANSWERS_BORDER.
        /// </summary>
        public const UInt32 THEME_STATE_DARK_GREEN = 0xFF00A14B;
        //"#FF793EB6"
        public const UInt32 THEME_STATE_VIOLET = 0xFF793EB6;
        //"#FF3F1070"
        public const UInt32 THEME_STATE_DARK_VIOLET = 0xFF3F1070;
        // Синяя граница для подсвеченного виджета
        public const UInt32 THEME_BORDER_BLUE = 0xFF0099FF;
        /// <summary>
        /// A dark blue used as text colour. Captions, dialog text and purchase text all repeat
        /// 0xFF003366 as literals.
        /// </summary>
        public const UInt32 THEME_DARK_BLUE = 0xFF003366;
        /// <summary>
        /// A medium blue; INDICATOR_AVAILABLE_ARC and INDICATOR_ENABLE_ARC repeat this value.
        /// </summary>
        public const UInt32 THEME_MEDIUM_BLUE = 0xFF0054AF;
        /// <summary>
        /// This light blue is referred to by name in STATISTICS_WORD_ERRORS_FILL, so changing it
        /// changes that fill too.
        /// </summary>
        public const UInt32 THEME_STATE_BLUE = 0xFF36C3EA;
        /// <summary>
        /// A dark blue state colour. It is repeated as a literal for word-error segments, question
        /// answer backgrounds and the page caption background.
        /// </summary>
        public const UInt32 THEME_STATE_DARK_BLUE = 0xFF407CD8;
        //"#FF2B3990"
        public const UInt32 THEME_ICON_BLUE = 0xFF2B3990;
        /// <summary>
        /// The spectre set runs red, orange, yellow, yellow-green, green, blue, violet, in that
        /// order. Keep the order if a colour is added or replaced.
        /// </summary>
        public const UInt32 THEME_SPECTRE_01_RED = 0xFFF01E27;
        public const UInt32 THEME_SPECTRE_01_ORANGE = 0xFFF38524;
        public const UInt32 THEME_SPECTRE_01_YELLOW = 0xFFFEF102;
        //Цвет градации от красного
        public const UInt32 THEME_SPECTRE_01_YELLOW_GREEN = 0xFF76C248;
        //Цвет градации до зеленого
        public const UInt32 THEME_SPECTRE_01_GREEN = 0xFF03A762;
        /// <summary>
        /// The blue step of the spectre set.
        /// </summary>
        public const UInt32 THEME_SPECTRE_01_BLUE = 0xFF0367B3;
        /// <summary>
        /// The violet step closes the spectre set.
        /// </summary>
        public const UInt32 THEME_SPECTRE_01_VIOLET = 0xFF5B3197;

        //"#FFBD1F2D" - Плохо
        public const UInt32 THEME_GRADE_BAD = 0xFFBD1F2D;

        //"#FFEF801A" - Посредственно
        public const UInt32 THEME_GRADE_MEDIOCRE = 0xFFEF801A;

        //"#FF19A649" - хорошо
        public const UInt32 THEME_GRADE_GOOD = 0xFF19A649;

        //"#FF008638" - отлично
        public const UInt32 THEME_GRADE_EXCELLENT = 0xFF008638;




        /// <summary>
        /// Opaque white, matching THEME_WHITE.
        /// </summary>
        public const UInt32 PAGE_BACKGROUND = 0xFFFFFFFF;
        // Цвет разделителя
        public const UInt32 LIST_SEPARATOR = 0xFFD2D2D2;
        // Цвет рамки подсветки
        public const UInt32 LIST_HIGHLIGHT_BORDER = 0xFFD2D2D2;
        // Цвет разделителя сверху
        public const UInt32 LIST_SEPARATOR_TOP = 0xFFD2D2D2;
        // Цвет разделителя снизу
        public const UInt32 LIST_SEPARATOR_BOTTOM = 0xFFFFFFFF;

        /// <summary>
        /// The dictionary palette starts here. Its _2 entries further down reuse the brand values
        /// 0xFF04A863 and 0xFF0078D3 and the grey 0xFFF0F0F0, in place of the first-set values.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_GREEN = 0xFF00AB00;
        /// <summary>
        /// The same RGB as THEME_DICTIONARY_GREEN at alpha 0xCC, about 80% opacity.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_GREEN_WITH_OPACITY = 0xCC00AB00;
        /// <summary>
        /// A very pale yellow, so it only works as a background behind dark text.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_YELLOW = 0xFFFFFDD2;
        /// <summary>
        /// The RGB of THEME_GREY_67 at alpha 0xCC, about 80% opacity.
        /// </summary>
        public const UInt32 THEME_GREY_WITH_OPACITY_67 = 0xCCAAAAAA;
        /// <summary>
        /// The value is identical to THEME_STATE_DARK_RED, alpha included.
        /// </summary>
        public const UInt32 THEME_STATE_DARK_RED_WITH_OPACITY = 0xFFBE1E2D;
        /// <summary>
        /// A red for single letters in the dictionary; it is distinct from THEME_BASE_RED.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_LETTER_RED = 0xFFF3352F;
        /// <summary>
        /// 0xFF0078D7 differs from the brand blue 0xFF0078D3 by four in the blue channel. The _2
        /// entry below uses the brand value instead.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_WORDCARD_ORIGINAL_BLUE = 0xFF0078D7;
        /// <summary>
        /// A dark navy; the name ties it to the answer variants of the dictionary test.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_TEST_ANSWERVARIANT_BLUE = 0xFF003264;
        public const UInt32 THEME_DICTIONARY_WORDFORMS_BLUE = 0x00000000;
        /// <summary>
        /// An orange used for the word-card indicator.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_WORDCARD_INDICATOR = 0xFFF77B2C;
        /// <summary>
        /// This matches THEME_GREY_50.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE = 0xFF808080;
        /// <summary>
        /// The phone and tablet variants differ: on phones the image colour is blue, on tablets it
        /// is a near-white grey.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_WORDCARD_PHONE = 0xFF0078D7;
        /// <summary>
        /// 0xFFF2F2F2 is a light grey that is not in the theme grey list. The _2 variant uses
        /// THEME_GREY_94 instead.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_WORDCARD_TABLET = 0xFFF2F2F2;
        /// <summary>
        /// The same blue as the word-card phone image.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_TEST_RESULT_PHONE = 0xFF0078D7;
        /// <summary>
        /// The same light grey as the word-card tablet image.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_TEST_RESULT_TABLET = 0xFFF2F2F2;
        /// <summary>
        /// This equals THEME_BASE_GREEN.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_GREEN_2 = 0xFF04A863;
        /// <summary>
        /// This equals THEME_BASE_GREEN_WITH_OPACITY, with alpha 0xCC.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_GREEN_WITH_OPACITY_2 = 0xCC04A863;
        /// <summary>
        /// This equals THEME_BASE_BLUE.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_WORDCARD_ORIGINAL_BLUE_2 = 0xFF0078D3;
        /// <summary>
        /// The brand-blue counterpart of THEME_DICTIONARY_IMAGE_WORDCARD_PHONE.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_WORDCARD_PHONE_2 = 0xFF0078D3;
        /// <summary>
        /// This equals THEME_GREY_94.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_WORDCARD_TABLET_2 = 0xFFF0F0F0;
        /// <summary>
        /// The brand-blue counterpart of THEME_DICTIONARY_IMAGE_TEST_RESULT_PHONE.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_TEST_RESULT_PHONE_2 = 0xFF0078D3;
        /// <summary>
        /// This equals THEME_GREY_94.
        /// </summary>
        public const UInt32 THEME_DICTIONARY_IMAGE_TEST_RESULT_TABLET_2 = 0xFFF0F0F0;

        // Сегмент статистики - Правильные ответы (Статистика урока,
        // экран списка уроков, экран списка ивентов, таблица текущего рейтинга) - Заполнение
        public const UInt32 STATISTICS_CORRECT_ANSWERS = 0xFF4CAF50;
        /// <summary>
        /// The lighter fill for the correct-answers segment. The segment colour above is 0xFF4CAF50
        /// and the border below is 0xFF00A14B.
        /// </summary>
        public const UInt32 STATISTICS_CORRECT_ANSWERS_FILL = 0xFF66CC66;
        // Сегмент статистики - Правильные ответы (Статистика урока,
        // экран списка уроков, экран списка ивентов, таблица текущего рейтинга) - Рамка
        public const UInt32 STATISTICS_CORRECT_ANSWERS_BORDER = 0xFF00A14B;
        // Сегмент статистики - Ошибки в грамматике (Статистика урока,
        // экран списка уроков, экран списка ивентов, таблица текущего рейтинга) - Заполнение
        public const UInt32 STATISTICS_GRAMMATIC_ERRORS = 0xFFED1C24;
        /// <summary>
        /// This refers to THEME_STATE_RED by name, so it follows that constant: it is 0xFFF97575
        /// now and changes whenever THEME_STATE_RED does.
        /// </summary>
        public const UInt32 STATISTICS_GRAMMATIC_ERRORS_FILL = THEME_STATE_RED;
        // Сегмент статистики - Ошибки в грамматике (Статистика урока,
        // экран списка уроков, экран списка ивентов, таблица текущего рейтинга) - Рамка
        public const UInt32 STATISTICS_GRAMMATIC_ERRORS_BORDER = 0xFFBE1E2D;
        // Сегмент статистики - Лексические ошибки (Статистика урока,
        // экран списка уроков, экран списка ивентов, таблица текущего рейтинга) - Заполнение
        public const UInt32 STATISTICS_WORD_ERRORS = 0xFF407CD8;
        /// <summary>
        /// This refers to THEME_STATE_BLUE by name and follows it; its current value is 0xFF36C3EA.
        /// </summary>
        public const UInt32 STATISTICS_WORD_ERRORS_FILL = THEME_STATE_BLUE;
        // Сегмент статистики - Лексические ошибки (Статистика урока,
        // экран списка уроков, экран списка ивентов, таблица текущего рейтинга) - Рамка
        public const UInt32 STATISTICS_WORD_ERRORS_BORDER = 0xFF407CD8;
        // Статистика урока - Граница сверху
        public const UInt32 STATISTICS_TOP_BORDER = 0xFFD2D2D2;
        // Статистика урока - Граница снизу
        public const UInt32 STATISTICS_BOTTOM_BORDER = 0xFFD2D2D2;
        // Статистика урока - Подпись
        public const UInt32 STATISTICS_CAPTION = 0xFF003366;
        // Статистика урока - Подпись столбца в сегменте
        public const UInt32 STATISTICS_ITEM_CAPTION = 0xFF003366;
        // Статистика урока - Количество пройденных раундов
        public const UInt32 STATISTICS_FINISHED_ROUNDS = 0xFF000000;
        // Статистика урока - Длительность прохождения
        public const UInt32 STATISTICS_DURATION = 0xFF000000;
        // Статистика урока - Оценка ниже удовлетворительной
        public const UInt32 STATISTICS_BAD_MARK = 0xFFED1C24;
        // Статистика урока - Оценка удовлетворительной
        public const UInt32 STATISTICS_GOOD_MARK = 0xFF4CAF50;
        // Статистика урока - Оценка не определена
        public const UInt32 STATISTICS_UNDEFINED_MARK = 0xFF000000;
        /// <summary>
        /// Alpha 0x00 makes this fully transparent, so whatever is behind the item shows through
        /// and the white RGB part has no visible effect.
        /// </summary>
        public const UInt32 LESSON_LIST_PAGE_ITEM_BACKGROUND = 0x00FFFFFF;
        // Код цвета переднего фона номера урока для страницы списка уроков
        public const UInt32 LESSON_LIST_PAGE_ITEM_NUMBER_FOREGROUND = 0xFFAAAAAA;
        // Код цвета переднего фона номера урока для страницы списка уроков
        public const UInt32 LESSON_LIST_PAGE_ITEM_IMAGE_FOREGROUND = 0xFFAAAAAA;
        // Код цвета переднего фона названия урока для страницы списка уроков
        public const UInt32 LESSON_LIST_PAGE_ITEM_CAPTION_FOREGROUND = 0xFF000000;
        // Код цвета фона выбранного урока для страницы списка уроков
        public const UInt32 LESSON_LIST_PAGE_ITEM_SELECTED_BACKGROUND = 0xFF4CAF50;
        // Код цвета переднего фона названия выбранного урока для страницы списка уроков
        public const UInt32 LESSON_LIST_PAGE_ITEM_SELECTED_FOREGROUND = 0xFFFFFFFF;
        // Код цвета переднего фона текущей оценки урока для страницы списка уроков
        public const UInt32 LESSON_LIST_PAGE_ITEM_GRADE_FOREGROUND = 0xFFFFFFFF;
        // Код цвета фона выбранного урока для страницы списка уроков
        public const UInt32 LESSON_LIST_PAGE_ITEM_SELECTED_BACKGROUND_2 = 0xFF04A863;

        // Цвет заднего фона крышки, накрывающей основное приложение
        public const UInt32 MESSAGE_BOX_COVER_BACKGROUND = 0xB2000000;
        // Цвет заднего фона кнопки диалогового сообщения
        public const UInt32 MESSAGE_BOX_BUTTON_BACKGROUND = 0xFFFFFFFF;
        // Цвет переднего фона кнопки (текст) диалогового сообщения
        public const UInt32 MESSAGE_BOX_BUTTON_FOREGROUND = 0xFF003366;
        // Цвет переднего фона кнопки (текст) диалогового сообщения для кнопки по умолчанию
        public const UInt32 MESSAGE_BOX_DEFAULT_BUTTON_FOREGROUND = 0xFF4CAF50;
        // Цвет разделителя кнопок диалоговых сообщений
        public const UInt32 MESSAGE_BOX_BUTTON_SEPARATOR = 0xFFD2D2D2;
        // Цвет разделителя диалоговых сообщений
        public const UInt32 MESSAGE_BOX_SEPARATOR = 0xFF4CAF50;
        // Цвет заднего фона диалогового сообщения
        public const UInt32 MESSAGE_BOX_TEXT_BACKGROUND = 0xFFFFFFFF;
        // Цвет переднего фона текста диалогового сообщения
        public const UInt32 MESSAGE_BOX_TEXT_FOREGROUND = 0xFF003366;
        // Цвет заднего фона заголовка диалогового сообщения
        public const UInt32 MESSAGE_BOX_CAPTION_BACKGROUND = 0xFFFFFFFF;
        // Цвет переднего фона заголовка диалогового сообщения
        public const UInt32 MESSAGE_BOX_CAPTION_FOREGROUND = 0xFFEE1E26;
        // Цвет переднего фона кнопки (текст) диалогового сообщения
        public const UInt32 MESSAGE_BOX_BUTTON_FOREGROUND_2 = 0xFF1C3664;
        // Цвет переднего фона текста диалогового сообщения для кнопки по умолчанию
        public const UInt32 MESSAGE_BOX_TEXT_FOREGROUND_2 = 0xFF1C3664;
        // Цвет переднего фона кнопки (текст) диалогового сообщения
        public const UInt32 MESSAGE_BOX_DEFAULT_BUTTON_FOREGROUND_2 = 0xFF04A863;
        // Цвет разделителя диалоговых сообщений
        public const UInt32 MESSAGE_BOX_SEPARATOR_2 = 0xFF04A863;

        // Цвет общего фона экрана ожидания
        public const UInt32 STARTUP_PAGE_BACKGROUND = 0xFF0038B7;
        // Цвет заголовка экрана ожидания
        public const UInt32 STARTUP_PAGE_CAPTION = 0xFFFFFFFF;

        // Цвет разделителя для индикаторов состояния приложения
        public const uint STATISTIC_INDICATOR_SEPARATOR = 0xFF0078D3;




        // Цвет заднего фона разделителя страницы урока и заключения
        public const UInt32 LESSON_PAGE_LESSON_DESCRIPTION_FOREGROUND2 = 0xFF1C3664;
        // Цвет заднего фона разделителя страницы урока и заключения
        public const UInt32 LESSON_PAGE_SEPARATOR_BACKGROUND = 0xFF4CAF50;
        // Цвет переднего фона текста описания урока и заключения
        public const UInt32 LESSON_PAGE_LESSON_DESCRIPTION_FOREGROUND = 0xFF003366;
        // Статистика теста - Граница сверху
        public const UInt32 LESSON_PAGE_STATISTICS_TOP_BORDER = 0xFFD2D2D2;
        // Статистика теста - Граница снизу
        public const UInt32 LESSON_PAGE_STATISTICS_BOTTOM_BORDER = 0xFFD2D2D2;
        // Статистика теста - Подпись
        public const UInt32 LESSON_PAGE_STATISTICS_CAPTION = 0xFF003366;
        // Статистика теста - Подпись столбца в сегменте
        public const UInt32 LESSON_PAGE_STATISTICS_ITEM_CAPTION = 0xFF003366;
        // Статистика теста - Количество пройденных раундов
        public const UInt32 LESSON_PAGE_STATISTICS_FINISHED_ROUNDS = 0xFF000000;
        // Статистика теста - Длительность прохождения
        public const UInt32 LESSON_PAGE_STATISTICS_DURATION = 0xFF000000;
        // Статистика теста - Заполнение сегмента - "Правильные ответы"
        public const UInt32 LESSON_PAGE_STATISTICS_CORRECT_ANSWERS = 0xFF4CAF50;
        // Статистика теста - Заполнение сегмента - "Ошибки в лексике"
        public const UInt32 LESSON_PAGE_STATISTICS_WORD_ERRORS = 0xFF407CD8;
        // Статистика теста - Заполнение сегмента - "Ошибка в грамматике"
        public const UInt32 LESSON_PAGE_STATISTICS_GRAMMATIC_ERRORS = 0xFFED1C24;
        // Статистика ниже удовлетворительной
        public const UInt32 LESSON_PAGE_STATISTICS_BAD_MARK = 0xFFED1C24;
        // Статистика удовлетворительной
        public const UInt32 LESSON_PAGE_STATISTICS_GOOD_MARK = 0xFF4CAF50;
        // Статистика не определена
        public const UInt32 LESSON_PAGE_STATISTICS_UNDEFINED_MARK = 0xFF000000;

        // Цвет заднего фона разделителя страницы урока и заключения
        public const UInt32 CABINET_PAGE_SEPARATOR_BACKGROUND = 0xFF66CC66;
        // Цвет переднего фона имени пользователя
        public const UInt32 CABINET_PAGE_USER_NAME_FOREGROUND = 0xFF003366;
        // Цвет переднего фона идентификатора пользователя
        public const UInt32 CABINET_PAGE_USER_ID = 0xFF969696;
        // Цвет переднего фона фразы 'Пользователь не определен'
        public const UInt32 CABINET_PAGE_NO_USER_FOREGROUND = 0xFFD2D2D2;
        // Цвет заднего фона разделителя страницы урока и заключения
        public const UInt32 CABINET_PAGE_SEPARATOR_BACKGROUND_2 = 0xFF04A863;

        // Цвет заднего фона основного содержимого
        public const UInt32 NAVIGATOR_ITEM_BACKGROUND = 0xFFFFFFFF;
        // Цвет заднего фона основного содержимого, если элемент выбран
        public const UInt32 NAVIGATOR_ITEM_SELECTED_BACKGROUND = 0xFF04A863;
        // Цвет переднего фона заголовка
        public const UInt32 NAVIGATOR_ITEM_CAPTION_FOREGROUND = 0xFF003366;
        // Цвет переднего фона заголовка, если элемент выбран
        public const UInt32 NAVIGATOR_ITEM_CAPTION_SELECTED_FOREGROUND = 0xFFFFFFFF;

        // Цвет заднего фона панели, отображающей вопрос
        public const UInt32 QUESTION_PAGE_QUESTION_BACKGROUND = 0xFFFFFFFF;

        // Цвет переднего фона вопроса
        public const UInt32 QUESTION_PAGE_QUESTION_FOREGROUND = 0xFF202020;

        // Цвет заднего фона отображения верно выбранного варианта ответа
        public const UInt32 QUESTION_PAGE_EVVEVO_BACKGROUND = 0xFF407CD8;

        // Цвет переднего фона отображения верно выбранного ответа
        public const UInt32 QUESTION_PAGE_EVVEVO_FOREGROUND = 0xFFFFFFFF;

        // Цвет заднего фона отображения в экзамене верно выбранного варианта ответа
        public const UInt32 QUESTION_PAGE_EVVEVO_EXAM_BACKGROUND = 0x00FFFFFF;

        // Цвет переднего фона отображения в экзамене верно выбранного ответа
        public const UInt32 QUESTION_PAGE_EVVEVO_EXAM_FOREGROUND = 0xFF4CAF50;

        // Цвет заднего фона отображения неверно выбранного варианта ответа
        public const UInt32 QUESTION_PAGE_INCORRECT_ANSWER_BACKGROUND = 0xFFBE1E2D;

        // Цвет переднего фона отображения неверно выбранного ответа
        public const UInt32 QUESTION_PAGE_INCORRECT_ANSWER_FOREGROUND = 0xFFFFFFFF;

        // Цвет заднего фона отображения не выбранного варианта ответа
        public const UInt32 QUESTION_PAGE_UNCHECKED_ANSWER_BACKGROUND = 0xFF407CD8;

        // Цвет переднего фона отображения не выбранного варианта ответа
        public const UInt32 QUESTION_PAGE_UNCHECKED_ANSWER_FOREGROUND = 0xFFFFFFFF;

        // Цвет заднего фона текста фонетической подсказки
        public const UInt32 QUESTION_PAGE_PHONETICS_BACKGROUND = 0x00FFFFFF;

        // Цвет переднего фона текста фонетической подсказки
        public const UInt32 QUESTION_PAGE_PHONETICS_FOREGROUND = 0xFF969696;

        // Цвет заднего фона ползунка статуса прохождения раунда
        public const UInt32 QUESTION_PAGE_PROGRESS_BACKGROUND = 0xFFFFFFFF;

        // Цвет ползунка статуса прохождения раунда
        public const UInt32 QUESTION_PAGE_PROGRESS_ACTIVE = 0xFF4CAF50;

        // Цвет переднего фона ползунка статуса прохождения раунда
        public const UInt32 QUESTION_PAGE_PROGRESS_FOREGROUND = 0xFFDEDEDE;

        // Цвет переднего фона ползунка статуса прохождения раунда
        public const UInt32 QUESTION_PAGE_PROGRESS_PERCENT_FOREGROUND = 0xFF969696;

        // Цвет подсветки границы для верного ответа
        public const UInt32 QUESTION_PAGE_EVVEVO_BORGER = 0xFF33CC33;

        // Цвет подсветки границы для ответа с лексической ошибкой
        public const UInt32 QUESTION_PAGE_LEXIC_ERROR_ANSWER_BORGER = 0xFF0099FF;

        // Цвет подсветки границы для ответа с грамматической ошибкой
        public const UInt32 QUESTION_PAGE_GRAMMAR_ERROR_ANSWER_BORGER = 0xFFED1C24;

        // Цвет подсветки границы для "пустого" ответа
        public const UInt32 QUESTION_PAGE_UNKNOWN_ANSWER_BORGER = 0xFF969696;

        // Цвет переднего фона текста для ответа
        public const UInt32 QUESTION_PAGE_ANSWER_BUTTON_FOREGROUND = 0xFF003366;

        // Цвет переднего фона текста для кнопки 'Следующий вопрос'
        public const UInt32 QUESTION_PAGE_NEXT_BUTTON_FOREGROUND = 0xFF969696;

        // Цвет переднего фона текста иконки синтезатора
        public const UInt32 QUESTION_PAGE_SPEAK_ICON_FOREGROUND = 0xFF407CD8;

        // Цвет иконки тренажера по текущему шаблону
        public const UInt32 QUESTION_PAGE_DEFAULT_TASK_TYPE = 0xFFAAAAAA;

        // Цвет иконки тренажера по выбранному шаблону
        public const UInt32 QUESTION_PAGE_SELECTED_TASK_TYPE = 0xFF0078D3;

        // Цвет подсказки "ФорВэри"
        public const UInt32 QUESTION_PAGE_HINT_AFFIRMATIVE = 0xFF04A863;

        // Цвет подсказки "ФорВэри"
        public const UInt32 QUESTION_PAGE_HINT_INTERROGATIVE = 0xFF0078D3;

        // Цвет подсказки "ФорВэри"
        public const UInt32 QUESTION_PAGE_HINT_NEGATIVE = 0xFFEE433F;

        // Цвет награды при прохождении раунда
        public const UInt32 QUESTION_PAGE_REWARD_FOREGROUND = 0xFF04A863;

        // Цвет индикатора времени вопроса
        public const UInt32 QUESTION_PAGE_GRAPH_BAR = 0xFF0078D3;

        // Цвет индикатора времени вопроса
        public const UInt32 QUESTION_PAGE_GRAPH_LAST_BAR = 0xFFF68727;

        // Цвет индикатора ошибки времени вопроса
        public const UInt32 QUESTION_PAGE_GRAPH_ERROR_BAR = 0xFFCECECE;


        // Код цвета заднего фона виджета экзамена
        public const UInt32 EXAM_PAGE_ITEM_BACKGROUND = 0xFFFFFFFF;
        // Код цвета переднего фона логотипа урока виджета экзамена
        public const UInt32 EXAM_PAGE_ITEM_ICON_FOREGROUND = 0xFFAAAAAA;
        // Код цвета переднего фона названия урока виджета экзамена
        public const UInt32 EXAM_PAGE_ITEM_CAPTION_FOREGROUND = 0xFF003366;
        // Код цвета фона выбранного урока для страницы списка уроков
        public const UInt32 EXAM_PAGE_ITEM_SELECTED_BACKGROUND = 0xFF4CAF50;
        // Код цвета переднего фона названия выбранного урока для страницы списка уроков
        public const UInt32 EXAM_PAGE_ITEM_SELECTED_FOREGROUND = 0xFFFFFFFF;
        // Код цвета подсветки активного урока виджета экзамена
        public const UInt32 EXAM_PAGE_ITEM_SELECTED_BORDER = 0xFF4CAF50;
        // Статистика экзамена - Граница сверху
        public const UInt32 EXAM_PAGE_STATISTICS_TOP_BORDER = 0xFFD2D2D2;
        // Статистика экзамена - Граница снизу
        public const UInt32 EXAM_PAGE_STATISTICS_BOTTOM_BORDER = 0xFFD2D2D2;
        // Статистика экзамена - Количество пройденных раундов
        public const UInt32 EXAM_PAGE_STATISTICS_FINISHED_ROUNDS = 0xFF003366;
        // Статистика экзамена - Длительность прохождения
        public const UInt32 EXAM_PAGE_STATISTICS_DURATION = 0xFF003366;
        // Статистика экзамена - Заполнение сегмента - "Правильные ответы"
        public const UInt32 EXAM_PAGE_STATISTICS_CORRECT_ANSWERS = 0xFF66CC66;
        // Статистика экзамена - Заполнение сегмента - "Ошибки в лексике"
        public const UInt32 EXAM_PAGE_STATISTICS_WORD_ERRORS = 0xFFED1C24;
        // Статистика экзамена - Заполнение сегмента - "Ошибка в грамматике"
        public const UInt32 EXAM_PAGE_STATISTICS_GRAMMATIC_ERRORS = 0xFFBE1E2D;
        // Статистика ниже удовлетворительной
        public const UInt32 EXAM_PAGE_STATISTICS_BAD_MARK = 0xFFBE1E2D;
        // Статистика удовлетворительной
        public const UInt32 EXAM_PAGE_STATISTICS_GOOD_MARK = 0xFF66CC66;
        // Статистика не определена
        public const UInt32 EXAM_PAGE_STATISTICS_UNDEFINED_MARK = 0xFF36C3EA;

        // Код цвета заднего фона кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE_BUTTON_FOREGROUND = 0xFF4CAF50;
        // Код цвета переднего фона кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE_BUTTON_BACKGROUND = 0xFFFFFFFF;
        // Код цвета границы кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE_BUTTON_BORDER = 0xFFD2D2D2;
        // Код цвета переднего фона поля ввода кода ваучера
        public const UInt32 PURCHASE_PAGE_INPUT_FOREGROUND = 0xFF000000;
        // Код цвета заднего фона поля ввода кода ваучера
        public const UInt32 PURCHASE_PAGE_INPUT_BACKGROUND = 0xFFF0F0F0;
        // Код цвета фона фразы заменяющей текст поля ввода кода ваучера
        public const UInt32 PURCHASE_PAGE_INPUT_PLACEHOLDER_FOREGROUND = 0xFFAAAAAA;
        // Код цвета переднего фона заголовка
        public const UInt32 PURCHASE_PAGE_CAPTION_FOREGROUND = 0xFF003366;
        // Код цвета заднего фона заголовка
        public const UInt32 PURCHASE_PAGE_CAPTION_BACKGROUND = 0x00FFFFFF;
        // Код цвета переднего фона цены
        public const UInt32 PURCHASE_PAGE_PRICE_FOREGROUND = 0xFF003366;
        // Код цвета заднего фона заголовка
        public const UInt32 PURCHASE_PAGE_PRICE_BACKGROUND = 0x00FFFFFF;

        // 4 дизайн

        // Код цвета заднего фона кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_BUTTON_FOREGROUND = 0xFFFFFFFF;
        // Код цвета переднего фона кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_BUTTON_BACKGROUND = 0xFF0078D3;
        // Код цвета границы кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_BUTTON_BORDER = 0xFF0078D3;

        // Код цвета переднего фона кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_PROMO_BUTTON_FOREGROUND = 0xFFFFFFFF;
        // Код цвета заднего фона кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_PROMO_BUTTON_BACKGROUND = 0xFF04A863;
        // Код цвета границы кнопки ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_PROMO_BUTTON_BORDER = 0xFF04A863;

        // Код цвета переднего фона баннера ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_BANNER_FOREGROUND = 0xFFFFFFFF;
        // Код цвета заднего фона баннера ссылки на покупку
        public const UInt32 PURCHASE_PAGE4_BANNER_BACKGROUND = 0xFF0078D3;
        // Код цвета переднего фона поля ввода кода ваучера
        public const UInt32 PURCHASE_PAGE4_INPUT_FOREGROUND = 0xFF003366;
        // Код цвета заднего фона поля ввода кода ваучера
        public const UInt32 PURCHASE_PAGE4_INPUT_BACKGROUND = 0xFFFFFFFF;
        // Код цвета фона фразы заменяющей текст поля ввода кода ваучера
        public const UInt32 PURCHASE_PAGE4_INPUT_PLACEHOLDER_FOREGROUND = 0xFFD2D2D2;
        // Код цвета переднего фона заголовка
        public const UInt32 PURCHASE_PAGE4_CAPTION_FOREGROUND = 0xFFFFFFFF;
        // Код цвета заднего фона заголовка
        public const UInt32 PURCHASE_PAGE4_CAPTION_BACKGROUND = 0x00FFFFFF;
        // Код цвета переднего фона цены
        public const UInt32 PURCHASE_PAGE4_PRICE_FOREGROUND = 0xFF003366;
        // Код цвета заднего фона заголовка
        public const UInt32 PURCHASE_PAGE4_PRICE_BACKGROUND = 0x00FFFFFF;

        // Код цвета заднего фона скидочника
        public const UInt32 PURCHASE_PAGE4_DISCOUNT_BACKGROUND = 0x00FFFFFF;
        // Код цвета переднего фона скидочника
        public const UInt32 PURCHASE_PAGE4_DISCOUNT_FOREGROUND = 0xFFFFFFFF;

        // Цвет переднего фона цены акции скидочника
        public const UInt32 PURCHASE_PAGE4_PROMO_ACTION_PRICE_FOREGROUND = 0xFF04A863;
        // Цвет заднего фона цены акции скидочника
        public const UInt32 PURCHASE_PAGE4_PROMO_ACTION_PRICE_BACKGROUND = 0x00FFFFFF;

        // Цвет переднего фона цены без скидки скидочника
        public const UInt32 PURCHASE_PAGE4_NO_DISCOUNT_PRICE_FOREGROUND = 0xFFD2D2D2;
        // Цвет заднего фона цены без скидки скидочника
        public const UInt32 PURCHASE_PAGE4_NO_DISCOUNT_PRICE_BACKGROUND = 0x00FFFFFF;

        // Код цвета переднего фона иконки, если занятие не доступно
        //THEME_GREY_60
        public const UInt32 STATE_ICON_NOT_AVAILABLE = 0xFF999999;
        // Код цвета границы иконки, если занятие не доступно
        public const UInt32 STATE_ICON_NOT_AVAILABLE_BORDER = 0xFFD2D2D2;
        // Код цвета переднего фона иконки, если занятие доступно, но не пройдено
        public const UInt32 STATE_ICON_NOT_PASSED = 0xFF407CD8;
        // Код цвета границы иконки, если занятие доступно, но не пройдено
        public const UInt32 STATE_ICON_NOT_PASSED_BORDER = 0xFFD2D2D2;
        // Код цвета переднего фона иконки, если занятие пройдено, но оценка "плохо"
        //THEME_GRADE_BAD
        public const UInt32 STATE_ICON_PASSED_AWFUL = 0xFFBD1F2D;
        // Код цвета границы иконки, если занятие пройдено, но оценка "плохо"
        public const UInt32 STATE_ICON_PASSED_AWFUL_BORDER = 0xFFD2D2D2;
        // Код цвета переднего фона иконки, если занятие пройдено, но оценка "плохо"
        //THEME_GRADE_BAD
        public const UInt32 STATE_ICON_PASSED_BAD = 0xFFBD1F2D;

        // Код цвета границы иконки, если занятие пройдено, но оценка "плохо"
        public const UInt32 STATE_ICON_PASSED_BAD_BORDER = 0xFFD2D2D2;
        // Код цвета переднего фона иконки, если занятие пройдено, и оценка "средне"
        //THEME_GRADE_MEDIOCRE
        public const UInt32 STATE_ICON_PASSED_NORMAL = 0xFFEF801A;
        // Код цвета границы иконки, если занятие пройдено, но оценка "средне"
        public const UInt32 STATE_ICON_PASSED_NORMAL_BORDER = 0xFFD2D2D2;
        // Код цвета переднего фона иконки, если занятие пройдено, и оценка "хорошо"
        //THEME_GRADE_GOOD
        public const UInt32 STATE_ICON_PASSED_GOOD = 0xFF19A649;
        // Код цвета границы иконки, если занятие пройдено, и оценка "хорошо"
        public const UInt32 STATE_ICON_PASSED_GOOD_BORDER = 0xFFD2D2D2;
        // Код цвета переднего фона иконки, если занятие пройдено, и оценка "отлично"
        //THEME_GRADE_EXCELLENT
        public const UInt32 STATE_ICON_PASSED_EXCELLENT = 0xFF008638;
        // Код цвета границы иконки, если занятие пройдено, но оценка "отлично"
        public const UInt32 STATE_ICON_PASSED_EXCELLENT_BORDER = 0xFFD2D2D2;

        // Код цвета четкости текста описания благодарности
        public const UInt32 SETTINGS_PAGE_REVIEW_FOREGROUND = 0xFF003366;
        // Код цвета переднего фона заголовка страницы
        public const UInt32 PAGE_CAPTION_FOREGROUND = 0xFFFFFFFF;
        // Код цвета заднего фона заголовка страницы
        public const UInt32 PAGE_CAPTION_BACKGROUND = 0xFF407CD8;
        // Код цвета переднего фона заголовка страницы
        public const UInt32 PAGE_CAPTION_FOREGROUND_2 = 0xFF0078D3;
        // Код цвета заднего фона заголовка страницы
        public const UInt32 PAGE_CAPTION_BACKGROUND_2 = 0xFFFFFFFF;
        // Код цвета переднего фона заголовка акционной страницы
        public const UInt32 PAGE_CAPTION_PROMO_ACTION_FOREGROUND = 0xFFEC5A26;
        // Код цвета заднего фона заголовка акционной страницы
        public const UInt32 PAGE_CAPTION_PROMO_ACTION_BACKGROUND = 0xFFFFFFFF;

        // Код цвета текста на панели инструментов
        public const UInt32 TOOLBAR_FOREGROUND = 0xFFFFFFFF;
        // Код цвета заднего фона кнопки на панели инструментов
        public const UInt32 TOOLBAR_BACKGROUND = 0x00FFFFFF;
        /// <summary>
        /// This has the same value as TOOLBAR_FOREGROUND but is a separate constant, so the two can
        /// be changed independently.
        /// </summary>
        public const UInt32 TOOLBAR_FOREGROUND_2 = 0xFFFFFFFF;
        // Код цвета заднего фона кнопки на панели инструментов
        public const UInt32 TOOLBAR_BUTTON_BACKGROUND = 0xFF0078D3;
        // Код цвета заднего фона кнопки на панели инструментов
        public const UInt32 TOOLBAR_BUTTON_OVERLAY_BACKGROUND = 0xFFEE433F;
        // Код цвета заднего фона кнопки на панели инструментов
        public const UInt32 TOOLBAR_BUTTON_OVERLAY_BACKGROUND_DISABLED = 0xFFB2B2B2;
        // Код цвета заднего фона кнопки показа рекламы на панели инструментов
        public const UInt32 TOOLBAR_REWARDED_VIDEO_BUTTON_BACKGROUND = 0xFFEE433F;
        // Код цвета заднего фона кнопки работы с очками на панели инструментов
        public const UInt32 TOOLBAR_POINTS_BUTTON_BACKGROUND = 0xFF04A863;
        // Код цвета заднего фона кнопки работы с подсказками на панели инструментов
        public const UInt32 TOOLBAR_LIGHT_BULB_BUTTON_BACKGROUND = 0xFFF68727;
        // Код цвета заднего фона отключенной кнопки на панели инструментов
        public const UInt32 TOOLBAR_BUTTON_BACKGROUND_DISABLED = 0xFFCECECE;
        // Код цвета границы отключенной кнопки на панели инструментов
        public const UInt32 TOOLBAR_BUTTON_BORDER_DISABLED = 0xFFB2B2B2;
        // Цвет заднего фона кнопки "ВКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_ON_BACKGROUND = 0xFF4CAF50;
        // Цвет переднего фона кнопки "ВКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_ON_FOREGROUND = 0xFFFFFFFF;
        // Цвет переднего фона кнопки "ВКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_ON_BACKGROUND_2 = 0xFF04A863;
        // Цвет переднего фона кнопки "ВКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_OFF_BACKGROUND_2 = 0xFFCECECE;
        // Цвет переднего фона кнопки "ВКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_DISABLED_BACKGROUND_2 = 0xFFF0F0F0;
        // Цвет переднего фона кнопки "ВЫКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_OFF_BACKGROUND = 0xFFAAAAAA;
        // Цвет заднего фона кнопки "ВКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_OFF_FOREGROUND = 0xFFFFFFFF;
        // Цвет заднего фона кнопки "ВЫКЛ" переключателя
        public const UInt32 TOGGLE_SWITCH_DISABLED_BACKGROUND = 0xFFD2D2D2;

        // Код цвета заднего фона виджета, если занятие доступно
        public const UInt32 INDICATOR_AVAILABLE_BACKGROUND = 0xFF0078D3;
        // Код цвета границы заднего фона виджета, если занятие доступно
        public const UInt32 INDICATOR_AVAILABLE_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона виджета, если занятие доступно
        public const UInt32 INDICATOR_AVAILABLE_FOREGROUND = 0xFFFFFFFF;
        // Код цвета дуги заднего фона виджета, если занятие доступно
        public const UInt32 INDICATOR_AVAILABLE_ARC = 0xFF0054AF;
        // Код цвета заднего фона виджета, если занятие пройдено, и текущий процент успешного прохождения занятия превышает 60%
        public const UInt32 INDICATOR_IN_PROCESS_GOOD_BACKGROUND = 0xFF04A863;
        // Код цвета границы заднего фона виджета, если занятие пройдено, и текущий процент успешного прохождения занятия превышает 60%
        public const UInt32 INDICATOR_IN_PROCESS_GOOD_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона виджета, если занятие пройдено, но текущий процент успешного прохождения занятия превышает 60%
        public const UInt32 INDICATOR_IN_PROCESS_GOOD_FOREGROUND = 0xFFFFFFFF;
        // Код цвета дуги заднего фона виджета, если занятие пройдено, и текущий процент успешного прохождения занятия превышает 60%
        public const UInt32 INDICATOR_IN_PROCESS_GOOD_ARC = 0xFF007F42;
        // Код цвета заднего фона виджета, если занятие пройдено, но текущий процент успешного прохождения занятия меньше 60%
        public const UInt32 INDICATOR_IN_PROCESS_BAD_BACKGROUND = 0xFFEE433F;
        // Код цвета границы заднего фона виджета, если занятие пройдено, но текущий процент успешного прохождения занятия меньше 60%
        public const UInt32 INDICATOR_IN_PROCESS_BAD_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона виджета, если занятие пройдено, но текущий процент успешного прохождения занятия меньше 60%
        public const UInt32 INDICATOR_IN_PROCESS_BAD_FOREGROUND = 0xFFFFFFFF;
        // Код цвета дуги заднего фона виджета, если занятие пройдено, но текущий процент успешного прохождения занятия меньше 60%
        public const UInt32 INDICATOR_IN_PROCESS_BAD_ARC = 0xFFAD2D2D;
        // Код цвета заднего фона виджета, если занятие пройдено, и текущий процент успешного прохождения занятия превышает 60% (Дизайн 4.1)
        public const UInt32 INDICATOR_ENABLE_BACKGROUND = 0xFF0078D3;
        // Код цвета границы заднего фона виджета, если занятие пройдено, и текущий процент успешного прохождения занятия превышает 60% (Дизайн 4.1)
        public const UInt32 INDICATOR_ENABLE_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона виджета, если занятие пройдено, но текущий процент успешного прохождения занятия превышает 60% (Дизайн 4.1)
        public const UInt32 INDICATOR_ENABLE_FOREGROUND = 0xFFFFFFFF;
        // Код цвета дуги заднего фона виджета, если занятие пройдено, и текущий процент успешного прохождения занятия превышает 60% (Дизайн 4.1)
        public const UInt32 INDICATOR_ENABLE_ARC = 0xFF0054AF;
        // Код цвета заднего фона виджета не доступного прохождению занятия, оценка "хорошо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_GOOD_BACKGROUND = 0xFF04A863;
        // Код цвета границы заднего фона виджета не доступного прохождению занятия, оценка "хорошо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_GOOD_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона виджета не доступного прохождению занятия, оценка "хорошо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_GOOD_FOREGROUND = 0xFFFFFFFF;
        // Код цвета дуги заднего фона виджета не доступного прохождению занятия, оценка "хорошо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_GOOD_ARC = 0xFF007F42;
        // Код цвета заднего фона виджета не доступного прохождению занятия, оценка "плохо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_BAD_BACKGROUND = 0xFFEE433F;
        // Код цвета границы заднего фона виджета не доступного прохождению занятия, оценка "плохо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_BAD_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона виджета не доступного прохождению занятия, оценка "плохо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_BAD_FOREGROUND = 0xFFFFFFFF;
        // Код цвета дуги заднего фона виджета не доступного прохождению занятия, оценка "плохо" (Дизайн 4.1)
        public const UInt32 INDICATOR_FINISH_BAD_ARC = 0xFFAD2D2D;
        // Код цвета заднего фона виджета для недоступного события
        public const UInt32 INDICATOR_UNAVAILABLE_BACKGROUND = 0xFF969696;
        // Код цвета границы заднего фона виджета для недоступного события
        public const UInt32 INDICATOR_UNAVAILABLE_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона виджета для недоступного события
        public const UInt32 INDICATOR_UNAVAILABLE_FOREGROUND = 0xFFFFFFFF;
        // Код цвета заднего фона счетчика времени
        public const UInt32 INDICATOR_TIME_COUNTER_BACKGROUND = 0xFFFFCE56;
        // Код цвета границы заднего фона счетчика времени
        public const UInt32 INDICATOR_TIME_COUNTER_BORDER = 0xFFB2B2B2;
        // Код цвета переднего фона счетчика времени
        public const UInt32 INDICATOR_TIME_COUNTER_FOREGROUND = 0xFF000000;
        // Код цвета дуги индикатора, заполняемой по мере прохождения тестирования
        public const UInt32 INDICATOR_TIME_COUNTER_ARC = 0xFFEC5A26;

        // Код цвета заднего фона виджета управления списком
        public const UInt32 BUYCONTROL_BACKGROUND = 0xFFFFFFFF;
        // Код цвета заднего фона кнопки увеличения количества ваучеров
        public const UInt32 BUYCONTROL_BUTTON_BACKGROUND = 0xFF04A863;
        // Код цвета переднего фона кнопки увеличения количества ваучеров
        public const UInt32 BUYCONTROL_BUTTON_FOREGROUND = 0xFFFFFFFF;
    }
}
