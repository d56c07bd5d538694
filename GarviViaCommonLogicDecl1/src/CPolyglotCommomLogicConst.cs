/*
 * Holds the identifiers of each application: a Guid application ID, a short application ID, store
 * product IDs per platform, and a content short ID. One product appears under several of these
 * kinds, so code that maps one kind of ID to another must read from the matching region. The short
 * application IDs are const, so their values are copied into calling assemblies at build time. The
 * others are static fields that are read at run time and are not readonly.
 */
using System;

namespace GarviViaCommonLogicDecl1
{
    public static class CPolyglotCommomLogicConst
    {
        #region Constants: Application IDs

        /// <summary>
        /// Guid is a value type, so each read of one of these fields yields a copy. Assigning the
        /// field itself changes the ID that every later reader sees.
        /// </summary>
        public static Guid APPLICATION_ID_POLYGLOT16_RUSSIAN = new Guid("e091b72f-a9df-4a0f-8bdc-9c173a27f647");
        public static Guid APPLICATION_ID_POLYGLOT32_RUSSIAN = new Guid("248347b1-1b3b-48b2-a948-d04b719186c3");
        public static Guid APPLICATION_ID_POLYGLOT16_UKRAINIAN = new Guid("87d7861d-3a6e-413f-812f-8c2dbb8844bb");
        public static Guid APPLICATION_ID_POLYGLOT16_ITALIAN = new Guid("03dc1fba-e2d7-43c3-9f86-7679f69353bd");
        public static Guid APPLICATION_ID_POLYGLOT16_SPANISH = new Guid("87489005-3fcf-4b41-bb7f-e93bd1f5634b");
        public static Guid APPLICATION_ID_RUGRAMMA = new Guid("348acc27-f9cd-4792-be47-d33fbf8e5d31");
        public static Guid APPLICATION_ID_RUSSIAN_AS_FOREIGN = new Guid("9968e418-024f-464a-9ecb-06b3b095889b");
        public static Guid APPLICATION_ID_EN1632 = new Guid("6081e8aa-c8d8-467b-a87f-da75ed28d8b7");

        #endregion

        #region Constants: Application short IDs

        /// <summary>
        /// Short application IDs are lowercase, while the content short IDs further down start with
        /// a capital letter (p16ru against P16ru). Comparisons between the two kinds therefore
        /// depend on case.
        /// </summary>
        public const string SHORT_APP_ID_POLYGLOT16_RUSSIAN = "p16ru";
        public const string SHORT_APP_ID_POLYGLOT32_RUSSIAN = "p32ru";
        public const string SHORT_APP_ID_POLYGLOT16_UKRAINIAN = "p16ua";
        public const string SHORT_APP_ID_POLYGLOT16_ITALIAN = "p16it";
        public const string SHORT_APP_ID_POLYGLOT16_SPANISH = "p16es";
        public const string SHORT_APP_ID_RUGRAMMA = "rgr";
        public const string SHORT_APP_ID_RUSSIAN_AS_FOREIGN = "raf";
        public const string SHORT_APP_ID_EN1632 = "en1632";

        #endregion

        #region Constants: Store Product IDs

        /// <summary>
        /// Store product IDs differ by platform in case and suffix. The Windows ID is capitalized,
        /// the Android and iOS IDs are lowercase, and the iOS Polyglot 32 ID carries a suffix of
        /// its own.
        /// </summary>
        public static string STORE_PRODUCT_ID_WINDOWS_POLYGLOT16_RUSSIAN = "Polyglot_16_Paid_Lessons";
        /// <summary>
        /// The discount IDs end in _20 on Windows and Android but in _30 on iOS.
        /// </summary>
        public static string STORE_PRODUCT_ID_DISCOUNT_WINDOWS_POLYGLOT16_RUSSIAN = "Polyglot_16_Paid_Lessons_Discount_20";
        public static string STORE_PRODUCT_ID_ANDROID_POLYGLOT16_RUSSIAN = "polyglot_16_paid_lessons";
        public static string STORE_PRODUCT_ID_DISCOUNT_ANDROID_POLYGLOT16_RUSSIAN = "polyglot_16_paid_lessons_discount_20";
        /// <summary>
        /// The iOS and Android IDs for Polyglot 16 Russian are the same string, so the product ID
        /// alone cannot tell those two platforms apart.
        /// </summary>
        public static string STORE_PRODUCT_ID_IOS_POLYGLOT16_RUSSIAN = "polyglot_16_paid_lessons";
        public static string STORE_PRODUCT_ID_DISCOUNT_IOS_POLYGLOT16_RUSSIAN = "polyglot_16_paid_lessons_discount_30";

        public static string STORE_PRODUCT_ID_WINDOWS_POLYGLOT32_RUSSIAN = "Polyglot_32_Paid_Lessons";
        public static string STORE_PRODUCT_ID_ANDROID_POLYGLOT32_RUSSIAN = "polyglot_32_paid_lessons";
        public static string STORE_PRODUCT_ID_IOS_POLYGLOT32_RUSSIAN = "polyglot_32_paid_lessons_2";

        public static string STORE_PRODUCT_ID_WINDOWS_POLYGLOT16_UKRAINIAN = "Polyglot_16_Paid_Lessons_UA";
        public static string STORE_PRODUCT_ID_ANDROID_POLYGLOT16_UKRAINIAN = "polyglot_16_paid_lessons_ua";
        public static string STORE_PRODUCT_ID_IOS_POLYGLOT16_UKRAINIAN = "polyglot_16_paid_lessons_ua";

        public static string STORE_PRODUCT_ID_WINDOWS_POLYGLOT16_SPANISH = "???";
        public static string STORE_PRODUCT_ID_ANDROID_POLYGLOT16_SPANISH = "???";
        public static string STORE_PRODUCT_ID_IOS_POLYGLOT16_SPANISH = "???";

        /// <summary>
        /// RuGramma uses one product ID on all three platforms.
        /// </summary>
        public static string STORE_PRODUCT_ID_WINDOWS_RUGRAMMA = "rugramma_ru_all";
        public static string STORE_PRODUCT_ID_ANDROID_RUGRAMMA = "rugramma_ru_all";
        public static string STORE_PRODUCT_ID_IOS_RUGRAMMA = "rugramma_ru_all";

        #endregion

        #region Constants: Content short IDs

        /// <summary>
        /// A content short ID is not always the short application ID with a capital letter.
        /// RuGramma is rgr as an application but RUG as content, and Spanish is p16es against
        /// P16sp. En1632 has no content short ID here.
        /// </summary>
        public static string CONTENT_SHORTID_POLYGLOT16_RUSSIAN = "P16ru";
        public static string CONTENT_SHORTID_POLYGLOT16_ITALIAN = "P16it";
        public static string CONTENT_SHORTID_POLYGLOT16_UKRAINIAN = "P16ua";
        public static string CONTENT_SHORTID_POLYGLOT16_SPANISH = "P16sp";
        public static string CONTENT_SHORTID_POLYGLOT32_RUSSIAN = "P32ru";

        public static string CONTENT_SHORTID_RUGRAMMA = "RUG";
        public static string CONTENT_SHORTID_RUSSIAN_AS_FOREIGN = "RAF";

        #endregion
    }
}
