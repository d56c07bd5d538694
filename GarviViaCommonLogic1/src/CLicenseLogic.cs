using System;
using System.Collections.Generic;

using GalroRio;
using PGLocalizationConstManager1;
using AIPortableService2;
using GarviViaCommonLogicDecl1;

// Логика работы с лицензией.

namespace GarviViaCommonLogic1
{
	/// <summary>
	/// Класс доступа к логической части лицензии программы использующей приобретение кода активации на каждый язык для версий уроков.
	/// </summary>
	public static class CLicenseLogic
	{
		// Дальше имена приложений для Windows платформы для возможных покупок
		private const string PRODUCT_NAME_LESSONS_ITALIAN = "Polyglot_16_Paid_Lessons_Italian"; // Расширения под покупку версий уроков для разных языков.

        // Названия лицензий для Windows платформ
        private const string WINDOWS_PRODUCT_NAME_LESSONS_RUSSIAN = "Polyglot_16_Paid_Lessons";
        /// <summary>
        /// The discount product unlocks the same lessons as the regular product. Both IDs are
        /// checked when resolving the licence.
        /// </summary>
        private const string WINDOWS_PRODUCT_NAME_LESSONS_RUSSIAN_DISCOUNT = "Polyglot_16_Paid_Lessons_Discount";

        // Названия лицензий для Android платформ
        private const string DROID_PRODUCT_NAME_LESSONS_RUSSIAN = "polyglot_16_paid_lessons";
        /// <summary>
        /// Android and iOS use identical IDs, so a store rename on one platform must be applied
        /// separately.
        /// </summary>
        private const string DROID_PRODUCT_NAME_LESSONS_RUSSIAN_DISCOUNT = "polyglot_16_paid_lessons_discount";

        // Названия лицензий для iOS платформ
        private const string IOS_PRODUCT_NAME_LESSONS_RUSSIAN = "polyglot_16_paid_lessons";
        private const string IOS_PRODUCT_NAME_LESSONS_RUSSIAN_DISCOUNT = "polyglot_16_paid_lessons_discount";

        // Начало описания расширений для языка Ukrainian
        // Названия лицензий для Windows платформ
        private const string WINDOWS_PRODUCT_NAME_LESSONS_UKRAINIAN = "Polyglot_16_Paid_Lessons_UA";
        /// <summary>
        /// The Ukrainian IDs follow the Russian ones with a suffix. Windows keeps capital letters,
        /// while mobile IDs are lowercase.
        /// </summary>
        private const string WINDOWS_PRODUCT_NAME_LESSONS_UKRAINIAN_DISCOUNT = "Polyglot_16_Paid_Lessons_Discount_UA";

        // Названия лицензий для Android платформ
        private const string DROID_PRODUCT_NAME_LESSONS_UKRAINIAN = "polyglot_16_paid_lessons_ua";
        private const string DROID_PRODUCT_NAME_LESSONS_UKRAINIAN_DISCOUNT = "polyglot_16_paid_lessons_discount_ua";

        // Названия лицензий для iOS платформ
        private const string IOS_PRODUCT_NAME_LESSONS_UKRAINIAN = "polyglot_16_paid_lessons_ua";
        private const string IOS_PRODUCT_NAME_LESSONS_UKRAINIAN_DISCOUNT = "polyglot_16_paid_lessons_discount_ua";
        // Конец описания расширений для языка Ukrainian



        /// <summary>
        /// Метод определения ID продуктов лицензии покупается активация уроков по выбранному языку.
        /// </summary>
        /// <param name="iLanguage"></param>
        /// <returns>ID продуктов лицензии для покупки уроков по выбранному языку.</returns>
        private static List<string> InternalLessonsPurchaseProductIDsGet(
            LanguagesEnum iLanguage,
            RuntimeTypesEnum iRuntimeType)
        {
            // Перехват и обработка исключений
            IExceptionHandle lExceptionHandle = null;
            // The parameters are recorded for the exception report built in AfterBodyProcess.
            object[,] lParameters = new object[,] { { "iLanguage", iLanguage }, { "iRuntimeType", iRuntimeType }, };
            Type lType = typeof(CLicenseLogic);
            String lMethodName = "InternalLessonsPurchaseProductIDsGet(PGLocalizationConstManager1.LanguagesEnum, GalroRio.RuntimeTypesEnum)";

            // Результат выполнения функции.
            List<string> lResult = null;

            Exception lCatchException = null;
            CException lRootAIException = null;
            CException lAIException = null;
            try
            {
                // WithThrowing rethrows through AfterBodyProcess, so an unsupported platform
                // surfaces to the public caller instead of returning a partial list.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithThrowing,
                    lExceptionHandle, lType, lMethodName,
                    ref lAIException);

                // Код метода
                // Создаём экземпляр результата
                lResult = new List<string>();

                // The discount ID goes first, so in the list it always comes before the regular
                // ID. Null results (English) are skipped, so the list can be empty.
                String lProductID = InternalLessonsPurchaseProductIDGet(iLanguage, iRuntimeType, true);
                if (lProductID != null)
                    lResult.Add(lProductID);

                // For Italian both calls return the same ID, so the list holds it twice. This only
                // costs a repeated dictionary lookup.
                lProductID = InternalLessonsPurchaseProductIDGet(iLanguage, iRuntimeType, false);
                if (lProductID != null)
                    lResult.Add(lProductID);
            }
            catch (Exception lException)
            {
                lCatchException = lException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithThrowing,
                lExceptionHandle, lCatchException, lAIException, lParameters, lRootAIException);

            return lResult;
        }

        /// <summary>
        /// Метод определения ID продукта лицензии покупается активация уроков по выбранному языку.
        /// </summary>
        /// <param name="iLanguage"></param>
        /// <returns>ID продукта лицензии для покупки уроков по выбранному языку.</returns>
        private static String InternalLessonsPurchaseProductIDGet(
            LanguagesEnum iLanguage,
            RuntimeTypesEnum iRuntimeType,
            Boolean iDiscount)
        {
            // Перехват и обработка исключений
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iLanguage", iLanguage }, { "iRuntimeType", iRuntimeType }, { "iDiscount", iDiscount }, };
            Type lType = typeof(CLicenseLogic);
            String lMethodName = "InternalLessonsPurchaseProductIDGet(PGLocalizationConstManager1.LanguagesEnum, GalroRio.RuntimeTypesEnum, System.Boolean)";

            // Результат выполнения функции.
            String lResult = null;

            Exception lCatchException = null;
            CException lRootAIException = null;
            CException lAIException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithThrowing,
                    lExceptionHandle, lType, lMethodName,
                    ref lAIException);

                // Код метода.
                switch (iLanguage)
                {
                    // Product IDs are platform specific. Windows Store IDs are capitalised, while
                    // Android and iOS share the same lowercase IDs.
                    case LanguagesEnum.Russian:
                        // Лицензия формируется для дальнейшего сравнения ID-продуктов с состоянием лицензии.
                        if (CExtensions.IsWindowsStore(iRuntimeType))
                        {
                            if (iDiscount)
                                lResult = WINDOWS_PRODUCT_NAME_LESSONS_RUSSIAN_DISCOUNT;
                            else
                                lResult = WINDOWS_PRODUCT_NAME_LESSONS_RUSSIAN;
                        }
                        else if (iRuntimeType == RuntimeTypesEnum.XAndroid)
                        {
                            if (iDiscount)
                                lResult = DROID_PRODUCT_NAME_LESSONS_RUSSIAN_DISCOUNT;
                            else
                                lResult = DROID_PRODUCT_NAME_LESSONS_RUSSIAN;
                        }
                        else if (iRuntimeType == RuntimeTypesEnum.XiOS)
                        {
                            if (iDiscount)
                                lResult = IOS_PRODUCT_NAME_LESSONS_RUSSIAN_DISCOUNT;
                            else
                                lResult = IOS_PRODUCT_NAME_LESSONS_RUSSIAN;
                        }
                        else
                            CExceptionService.SystemExceptionThrow("Тип платформы не поддерживается", "Платформа", iRuntimeType);
                        break;
                    case LanguagesEnum.Ukrainian:
                        // Лицензия формируется для дальнейшего сравнения ID-продуктов с состоянием лицензии.
                        if (CExtensions.IsWindowsStore(iRuntimeType))
                        {
                            if (iDiscount)
                                lResult = WINDOWS_PRODUCT_NAME_LESSONS_UKRAINIAN_DISCOUNT;
                            else
                                lResult = WINDOWS_PRODUCT_NAME_LESSONS_UKRAINIAN;
                        }
                        else if (iRuntimeType == RuntimeTypesEnum.XAndroid)
                        {
                            if (iDiscount)
                                lResult = DROID_PRODUCT_NAME_LESSONS_UKRAINIAN_DISCOUNT;
                            else
                                lResult = DROID_PRODUCT_NAME_LESSONS_UKRAINIAN;
                        }
                        else if (iRuntimeType == RuntimeTypesEnum.XiOS)
                        {
                            if (iDiscount)
                                lResult = IOS_PRODUCT_NAME_LESSONS_UKRAINIAN_DISCOUNT;
                            else
                                lResult = IOS_PRODUCT_NAME_LESSONS_UKRAINIAN;
                        }
                        else
                            CExceptionService.SystemExceptionThrow("Тип платформы не поддерживается", "Платформа", iRuntimeType);
                        break;
                    // Italian uses a single ID whatever the platform and the discount flag.
                    case LanguagesEnum.Italian:
                        // Лицензия формируется для дальнейшего сравнения ID-продуктов с состоянием лицензии.
                        lResult = PRODUCT_NAME_LESSONS_ITALIAN;
                        break;
                    // lResult stays null for English, so no product IDs are collected for it even
                    // though purchase is reported as available.
                    case LanguagesEnum.English:
                        // В версии продукта покупка уроков для этого языка не предусматривается.
                        break;
                    // Any other language, including Spanish, throws. Callers only reach this for
                    // available languages, and Spanish is not one of them.
                    default:
                        // The reported value is CConstManager.Language rather than iLanguage, so
                        // the message can show a different language than the one that failed.
                        CExceptionService.SystemExceptionThrow(
                            "Указано нераспознанное значение нумератора " + typeof(LanguagesEnum).Name + "." ,
                            typeof(CConstManager).Name + "." + "Language",
                            CConstManager.Language);
                        break;
                } // switch (iLanguage)
            }
            catch (Exception lException)
            {
                lCatchException = lException;
            }

            // The exception captured above is rethrown here in WithThrowing mode, so lResult is
            // returned only on success.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithThrowing,
                lExceptionHandle, lCatchException, lAIException, lParameters, lRootAIException);

            return lResult;
        }

        /// <summary>
        /// Метод проверки доступна ли активация версии уроков по выбранному языку.
        /// </summary>
        /// <param name="iLanguage"></param>
        /// <returns>True - доступна, False - недоступна</returns>
        private static Boolean InternalLessonsPurchaseAvailableGet(LanguagesEnum iLanguage)
        {
            // Перехват и обработка исключений
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iLanguage", iLanguage }, };
            Type lType = typeof(CLicenseLogic);
            String lMethodName = "InternalLessonsPurchaseAvailableGet(PGLocalizationConstManager1.LanguagesEnum)";

            // Результат выполнения функции.
            Boolean lResult = false;

            Exception lCatchException = null;
            CException lRootAIException = null;
            CException lAIException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithThrowing,
                    lExceptionHandle, lType, lMethodName,
                    ref lAIException);

                // Код метода.
                switch (iLanguage)
                {
                    // Russian, Ukrainian and English are purchasable. English then yields no
                    // product IDs, so its state resolves only from promotion or dates.
                    case LanguagesEnum.Ukrainian:
                        lResult = true; // Состояние лицензии устанавливается в лицензионной процедуре.
                        break;
                    case LanguagesEnum.Russian:
                        lResult = true; // Состояние лицензии устанавливается в лицензионной процедуре.
                        break;
                    case LanguagesEnum.Italian:
                        lResult = false; // Состояние лицензии устанавливается в лицензионной процедуре.
                        break;
                    case LanguagesEnum.Spanish:
                        lResult = false;
                        break;
                    case LanguagesEnum.English:
                        lResult = true;
                        break;
                    // Unknown values throw, and WithThrowing propagates the error to the public
                    // callers.
                    default:
                        CExceptionService.SystemExceptionThrow(
                            "Указано нераспознанное значение нумератора " + typeof(LanguagesEnum).Name + ".",
                            typeof(CConstManager).Name + "." + "Language",
                            CConstManager.Language);
                        break;
                } // switch (iLanguage)
            }
            catch (Exception lException)
            {
                lCatchException = lException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithThrowing,
                lExceptionHandle, lCatchException, lAIException, lParameters, lRootAIException);

            return lResult;
        }

        /// <summary>
        /// Метод получения информации о приобретении доступа к урокам по выбранному языку.
        /// </summary>
        /// <param name="iLicenseInfo">Информация о состоянии текущей лицензии.</param>
        /// <param name="iLanguage">Текущий язык.</param>
        /// <param name="iRuntimeType">Тип операционной системы.</param>
        /// <returns>Если доступ приобретён возвращается информация о состоянии лицензии. Если нет, то возвращается нуль.</returns>
        public static SProductLicenseInfo Polyglot1LessonsPurchaseLicenseInfoGet(
            SApplicationLicenseInfo iLicenseInfo, 
            LanguagesEnum iLanguage,
            RuntimeTypesEnum iRuntimeType)
        {
            // Перехват и обработка исключений
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iLicenseInfo", iLicenseInfo }, { "iLanguage", iLanguage }, { "iRuntimeType", iRuntimeType }, };
            Type lType = typeof(CLicenseLogic);
            String lMethodName = "Polyglot1LessonsPurchaseLicenseInfoGet(AIPortableService2.SApplicationLicenseInfo, " +
                "PGLocalizationConstManager1.LanguagesEnum, GalroRio.RuntimeTypesEnum)";

            // Результат выполнения функции.
            SProductLicenseInfo lResult = null;

            Exception lCatchException = null;
            CException lRootAIException = null;
            CException lAIException = null;
            try
            {
                // WithoutThrowing makes this public entry point return its current result (null)
                // on any failure, including unsupported platforms thrown by the helpers.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithoutThrowing,
                    lExceptionHandle, lType, lMethodName,
                    ref lAIException);

                // Код метода.
                if (InternalLessonsPurchaseAvailableGet(iLanguage))
                {
                    // Определяет доступность уроков по выбранному языку.
                    foreach (String lProductID in InternalLessonsPurchaseProductIDsGet(iLanguage, iRuntimeType))
                    {
                        SProductLicenseInfo lProductLicenseInfo;
                        // The discount ID is tried first, and the first active purchase found is
                        // returned. A purchase with a null IsActive counts as active. A null
                        // iLicenseInfo throws here and is handled in the WithoutThrowing mode, so
                        // the method returns null instead of propagating.
                        if (iLicenseInfo.Products.TryGetValue(lProductID, out lProductLicenseInfo))
                        {
                            // Для компоненты лицензии известно, что покупка осуществлена.
                            if (lProductLicenseInfo.PurchaseDate != null)
                            {
                                // Для компоненты известно, что доступ к нему разрешён.
                                if (lProductLicenseInfo.IsActive == null || (Boolean)lProductLicenseInfo.IsActive)
                                {
                                    // Later product IDs are not checked once one active purchase
                                    // is found.
                                    lResult = lProductLicenseInfo;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                lCatchException = lException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithoutThrowing,
                lExceptionHandle, lCatchException, lAIException, lParameters, lRootAIException);

            return lResult;
        }

        /// <summary>
        /// Метод получения информации о приобретении доступа к урокам по выбранному языку.
        /// </summary>
        /// <param name="iLicenseInfo">Информация о состоянии текущей лицензии.</param>
        /// <param name="iLanguage">Язык текущего уровня.</param>
        /// <param name="iRuntimeType">Тип операционной системы.</param>
        /// <returns>Состояние покупки.</returns>
        public static LicenseStatesEnum Polyglot1LicenseStateGet(
            SApplicationLicenseInfo iLicenseInfo, 
            LanguagesEnum iLanguage,
            RuntimeTypesEnum iRuntimeType)
        {
            // Перехват и обработка исключений
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iLicenseInfo", iLicenseInfo }, { "iLanguage", iLanguage }, { "iRuntimeType", iRuntimeType }, };
            Type lType = typeof(CLicenseLogic);
            String lMethodName = "Polyglot1LicenseStateGet(AIPortableService2.SApplicationLicenseInfo, " +
                "PGLocalizationConstManager1.LanguagesEnum, GalroRio.RuntimeTypesEnum)";

            // Результат выполнения функции.
            LicenseStatesEnum lResult = LicenseStatesEnum.Impossible;

            Exception lCatchException = null;
            CException lRootAIException = null;
            CException lAIException = null;
            try
            {
                // WithoutThrowing means a failure returns whatever lResult holds at that moment.
                // That is Wait or a partial state, not Impossible, once the first assignment has
                // run.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithoutThrowing,
                    lExceptionHandle, lType, lMethodName,
                    ref lAIException);

                // Код метода.
                lResult = LicenseStatesEnum.Wait; // Лицензия приложения Полиглот не проверена на сервере, поэтому изначально выставляется ожидание.
                // For a language where purchase is unavailable (Italian, Spanish), none of the
                // checks run and the result stays Wait.
                if (InternalLessonsPurchaseAvailableGet(iLanguage))
                {
                    // Определяет доступность уроков по выбранному языку.
                    foreach (String lProductID in InternalLessonsPurchaseProductIDsGet(iLanguage, iRuntimeType))
                    {
                        SProductLicenseInfo lProductLicenseInfo;
                        // The product key must match the platform-specific ID exactly. Windows IDs
                        // differ from Android and iOS IDs in letter case, so a mismatch leaves the
                        // state unchanged rather than failing. A null iLicenseInfo or Products
                        // throws here and is handled in the WithoutThrowing mode.
                        if (iLicenseInfo.Products.TryGetValue(lProductID, out lProductLicenseInfo))
                        {
                            // Для компоненты лицензии известно, что покупка осуществлена.
                            if (lProductLicenseInfo.PurchaseDate != null)
                            {
                                // Для компоненты известно, что доступ к нему разрешён.
                                if (lProductLicenseInfo.IsActive == null || (Boolean)lProductLicenseInfo.IsActive)
                                    lResult = LicenseStatesEnum.Purchase;
                            }
                        }
                    }
                    // Promoted can only replace Wait, so a found purchase always wins over the
                    // promotion flag.
                    if (lResult == LicenseStatesEnum.Wait)
                    {
                        // Если после просмотра комонент лицензии покупает не осуществляется, то осуществлён ли ознакомительный доступ?
                        if (iLicenseInfo.Promoted)
                            lResult = LicenseStatesEnum.Promoted;
                    }

                    // Точка перелома условий предоставления доступа к краткосрочным ознакомительным уроках
                    DateTime lBreakDate = new DateTime(2015, 4, 30, 0, 0, 0, DateTimeKind.Utc);

                    // This is only reached when no product purchase was found and Promoted is not
                    // set. The application licence purchase date takes priority over
                    // AcquirementDate, because AcquirementDate is consulted only if this step
                    // still leaves Wait.
                    if (lResult == LicenseStatesEnum.Wait)
                    {
                        if (iLicenseInfo.ApplicationLicense != null && iLicenseInfo.ApplicationLicense.PurchaseDate != null)
                        {
                            // Purchases strictly before the cut-off (midnight UTC at the start of
                            // the cut-off day) still map to Promoted. Purchases at or after it map
                            // to Prescribed. The cast is safe because the null check comes first.
                            // PurchaseDate is compared as is, with no conversion to UTC, so a
                            // local-kind value is compared by ticks alone.
                            if((DateTime)iLicenseInfo.ApplicationLicense.PurchaseDate< lBreakDate)
                                lResult = LicenseStatesEnum.Promoted;
                            else
                                lResult = LicenseStatesEnum.Prescribed;
                        }
                    }
                    // This is the last fallback. If AcquirementDate is also null, the result stays
                    // Wait, which callers see as an unverified licence.
                    if (lResult == LicenseStatesEnum.Wait)
                    {
                        if (iLicenseInfo.AcquirementDate != null)
                        {
                            if((DateTime)iLicenseInfo.AcquirementDate< lBreakDate)
                                lResult = LicenseStatesEnum.Promoted;
                            else
                                lResult = LicenseStatesEnum.Prescribed;
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                lCatchException = lException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithoutThrowing,
                lExceptionHandle, lCatchException, lAIException, lParameters, lRootAIException);

            return lResult;
        }
    } // public class CLicenseLogic
} // GarviViaCommonLogic1
