/*
 * Converts enum values between the server contract types and the client data model, in both
 * directions for purchase functionality, purchase stores and settings sync authentication, and
 * builds one contract version object from an SVersion. Every public converter has the same shape:
 * it builds a signature string and a one-row parameter table, then passes a lambda holding the
 * actual mapping to the private BodyProcess. BodyProcess runs that lambda between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, and catches whatever the lambda throws
 * so the service receives it. Inside the lambdas, a value the mapping does not handle goes to
 * CExceptionService.SystemExceptionThrow, followed by a default or null return that is used only
 * if that call comes back. Two platform converters decide from CExceptionService.RuntimeType
 * rather than from their argument, and the class has no fields, so no converter keeps state
 * between calls.
 */
namespace PGSettingsLogic1
{
    #region Using Directives

    using System;
    using GalroRio;
    using AIPortableService2;
    using PGApplicationDecl1;
    using PGContentDataDecl1;
    using PGLocalizationConstManager1;
    using PGMessageDecl1;
    using GarviViaCommonLogicDecl1;
    using ElvaNix;
    using PGPurchaseDecl1;
    using PGRatingDecl1;
    using PGSpecialOfferDecl1;
    using PGUserDataDecl1;
    using PGUserDecl1;

    #endregion Using Directives

    /// <summary>
    /// Static converters between the server contract enums and the client data model enums, plus
    /// one version converter. Each public method wraps its mapping in BodyProcess, together with
    /// its own signature text and a parameter table. Most mappings are one to one by member name,
    /// and any value outside the handled set is passed to CExceptionService.SystemExceptionThrow.
    /// </summary>
    internal static class CEnumConvert
    {
        #region Methods

        /// <summary>
        /// Rating period item type from the ratings contract, covering the competition prize and
        /// the year, month, week, day and hour statistics.
        /// </summary>
        public static RatingPeriodItemTypesEnum RatingPeriodItemTypeConvert(RatingsGet1RatingPeriodItemTypesEnum iRatingPeriodItemType)
        {
            // The signature text and the parameter table are handed to BodyProcess so the
            // exception service can identify the call. They are built on every call, including
            // those that succeed.
            var oMethodName = "RatingPeriodItemTypeConvert(PGRatingDecl1.RatingsGet1RatingPeriodItemTypesEnum)";
            // The table is one row by two columns: [0,0] holds the parameter name and [0,1] the
            // value, boxed because the element type is object. For iRatingPeriodItemType =
            // StatsForWeek the row is {"iRatingPeriodItemType", StatsForWeek}, and BodyProcess
            // passes it unchanged to AfterBodyProcess as the call's context.
            var oParameters = new object[,] {{"iRatingPeriodItemType", iRatingPeriodItemType}};
            // The explicit Func cast fixes the lambda type, so TResult in BodyProcess is
            // RatingPeriodItemTypesEnum and the wrapper returns that type with no further cast.
            // The lambda captures iRatingPeriodItemType, so the mapping reads the same value that
            // the parameter table records.
            return BodyProcess(oMethodName, oParameters, ((Func<RatingPeriodItemTypesEnum>)(() =>
            {
                // Six contract members are handled, one case each, and each returns the client
                // member of the same name. A value outside them, such as one cast from an integer
                // that no member declares, matches no case and falls through to the error call
                // after the switch.
                switch (iRatingPeriodItemType)
                {
                    // Hour is tested first and CompetitionPrize second, although the summary lists
                    // them the other way round. The order is free, because case labels must be
                    // distinct constants and each case returns at once.
                    case RatingsGet1RatingPeriodItemTypesEnum.Hour:
                        {
                            // Each target is named explicitly, so the result depends only on which
                            // member came in and not on the numbers the two enums give their
                            // members.
                            return RatingPeriodItemTypesEnum.Hour;
                        }
                    case RatingsGet1RatingPeriodItemTypesEnum.CompetitionPrize:
                        {
                            return RatingPeriodItemTypesEnum.CompetitionPrize;
                        }
                    case RatingsGet1RatingPeriodItemTypesEnum.StatsForYear:
                        {
                            // StatsForYear down to StatsForDay each keep their own target, so no
                            // period is merged into a coarser or finer one.
                            return RatingPeriodItemTypesEnum.StatsForYear;
                        }
                    case RatingsGet1RatingPeriodItemTypesEnum.StatsForMonth:
                        {
                            return RatingPeriodItemTypesEnum.StatsForMonth;
                        }
                    case RatingsGet1RatingPeriodItemTypesEnum.StatsForWeek:
                        {
                            return RatingPeriodItemTypesEnum.StatsForWeek;
                        }
                    case RatingsGet1RatingPeriodItemTypesEnum.StatsForDay:
                        {
                            return RatingPeriodItemTypesEnum.StatsForDay;
                        }
                }
                // An unsupported value goes to the exception service together with the offending
                // value. The return below keeps every path of the lambda returning a value, and it
                // is what the caller gets if that call returns.
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iRatingPeriodItemType);
                // This default is never produced by a mapped case, so a caller that receives it
                // did not pass a value from the switch above.
                return default(RatingPeriodItemTypesEnum);
            })));
        }

        /// <summary>
        /// Only the Default rating type is accepted, and any other value raises the error.
        /// </summary>
        public static RatingTypesEnum RatingTypeConvert(RatingsGet1RatingTypesEnum iRatingType)
        {
            // The signature text is a plain literal, so it has to be edited by hand if the method
            // name or parameter type changes, because nothing ties it to the real signature. The
            // contract enum is written with its namespace, as in every converter here.
            var oMethodName = "RatingTypeConvert(PGRatingDecl1.RatingsGet1RatingTypesEnum)";
            var oParameters = new object[,] {{"iRatingType", iRatingType}};
            // BodyProcess receives the lambda, not its result, so the equality test below runs
            // inside the wrapper after BeforeBodyProcess. Calling the mapping directly instead
            // would skip both service calls.
            return BodyProcess(oMethodName, oParameters, ((Func<RatingTypesEnum>)(() =>
            {
                // A single equality test takes the place of a switch because only one member is
                // accepted. For iRatingType = Default the method returns RatingTypesEnum.Default,
                // and every other value, declared member or not, reaches the error call below.
                if ((iRatingType == RatingsGet1RatingTypesEnum.Default))
                {
                    return RatingTypesEnum.Default;
                }
                // The offending value is passed as the third argument, so the report carries the
                // actual contract member as well as the message and label. This message and label
                // are the generic pair used by most enum converters in this class.
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iRatingType);
                return default(RatingTypesEnum);
            })));
        }

        /// <summary>
        /// Special offer type from the offers contract. The offer kinds map by name.
        /// </summary>
        public static SpecialOfferTypesEnum SpecialOfferTypeConvert(SpecialOffersGet4SpecialOfferTypesEnum iSpecialOfferType)
        {
            // The parameter type is spelled with its PGSpecialOfferDecl1 namespace, the same way
            // the other converters record theirs, so reports from all the converters read alike.
            var oMethodName = "SpecialOfferTypeConvert(PGSpecialOfferDecl1.SpecialOffersGet4SpecialOfferTypesEnum)";
            var oParameters = new object[,] {{"iSpecialOfferType", iSpecialOfferType}};
            // The twelve-way switch runs inside the lambda, so the offer value is only inspected
            // after BeforeBodyProcess has run, and a failure in the switch or in the error call
            // goes to the catch in BodyProcess.
            return BodyProcess(oMethodName, oParameters, ((Func<SpecialOfferTypesEnum>)(() =>
            {
                // Twelve offer kinds are handled, and each keeps its name across the two enums. A
                // contract member without a case here, for example one added to the contract enum
                // later, is reported as unsupported until a case is added.
                switch (iSpecialOfferType)
                {
                    case SpecialOffersGet4SpecialOfferTypesEnum.Simple:
                        {
                            // Simple returns Simple. Because every target is named explicitly, the
                            // two enums can number their members differently without changing any
                            // result.
                            return SpecialOfferTypesEnum.Simple;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.AfterInstall:
                        {
                            return SpecialOfferTypesEnum.AfterInstall;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.AfterOpenLessons:
                        {
                            return SpecialOfferTypesEnum.AfterOpenLessons;
                        }
                    // AfterInternalCurrency, like the other After kinds, maps to its own namesake,
                    // and none of them falls back to Simple.
                    case SpecialOffersGet4SpecialOfferTypesEnum.AfterInternalCurrency:
                        {
                            return SpecialOfferTypesEnum.AfterInternalCurrency;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.AfterAnswers:
                        {
                            return SpecialOfferTypesEnum.AfterAnswers;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.AfterMiddleRate:
                        {
                            return SpecialOfferTypesEnum.AfterMiddleRate;
                        }
                    // PurchaseToFunctionalitySpecialOffer and
                    // PurchaseWithFunctionalitySpecialOffer differ by one word. Each maps to the
                    // client member with its own name, and a slip that swapped the two targets
                    // would still compile, so check this pair by eye when editing.
                    case SpecialOffersGet4SpecialOfferTypesEnum.PurchaseToFunctionalitySpecialOffer:
                        {
                            return SpecialOfferTypesEnum.PurchaseToFunctionalitySpecialOffer;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.PurchaseWithFunctionalitySpecialOffer:
                        {
                            return SpecialOfferTypesEnum.PurchaseWithFunctionalitySpecialOffer;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.FunctionalitySpecialOffer:
                        {
                            return SpecialOfferTypesEnum.FunctionalitySpecialOffer;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.ReturnSubscriptionSpecialOffer:
                        {
                            // The two return kinds, ReturnSubscriptionSpecialOffer and
                            // ReturnProductSpecialOffer, keep separate cases and separate targets,
                            // so a subscription return is never reported as a product return.
                            return SpecialOfferTypesEnum.ReturnSubscriptionSpecialOffer;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.ReturnProductSpecialOffer:
                        {
                            return SpecialOfferTypesEnum.ReturnProductSpecialOffer;
                        }
                    case SpecialOffersGet4SpecialOfferTypesEnum.ProductSpecialOffer:
                        {
                            return SpecialOfferTypesEnum.ProductSpecialOffer;
                        }
                }
                // As in the other converters, this call runs inside the lambda. Anything it throws
                // is therefore caught by BodyProcess and passed to AfterBodyProcess, rather than
                // leaving this method directly.
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iSpecialOfferType);
                return default(SpecialOfferTypesEnum);
            })));
        }

        /// <summary>
        /// Store product list type. The list kinds map by name.
        /// </summary>
        public static PGContentDataDecl1.StoreProductsListTypesEnum StoreProductsListTypeConvert(ApplicationVersionDataGet7StoreProductsListTypesEnum iStoreProductsListType)
        {
            var oMethodName = "StoreProductsListTypeConvert(PGApplicationDecl1.ApplicationVersionDataGet7StoreProductsListTypesEnum)";
            var oParameters = new object[,] {{"iStoreProductsListType", iStoreProductsListType}};
            // The target enum carries its namespace in both the return type and the Func type
            // argument. The two have to agree, because TResult is taken from the lambda and
            // returned as the method result.
            return BodyProcess(oMethodName, oParameters, ((Func<PGContentDataDecl1.StoreProductsListTypesEnum>)(() =>
            {
                // Written as nested ifs rather than a switch, but it behaves the same: the values
                // are distinct, so the order of the checks does not matter.
                if ((iStoreProductsListType == ApplicationVersionDataGet7StoreProductsListTypesEnum.ApplicationMainProducts))
                {
                    // ApplicationMainProducts returns at once. The two 15Products list kinds are
                    // tested further down, after ContentMainProducts.
                    return PGContentDataDecl1.StoreProductsListTypesEnum.ApplicationMainProducts;
                }
                // ContentMainProducts is tested only after ApplicationMainProducts fails. Because
                // the values differ, swapping these two tests gives the same result for every
                // input.
                if ((iStoreProductsListType == ApplicationVersionDataGet7StoreProductsListTypesEnum.ContentMainProducts))
                {
                    return PGContentDataDecl1.StoreProductsListTypesEnum.ContentMainProducts;
                }
                // The if and else here only add nesting. When OrderedByUsage15Products does not
                // match, control enters the else and tests OrderedByDateTimeSince15Products next,
                // exactly as a flat sequence of ifs would.
                if ((iStoreProductsListType == ApplicationVersionDataGet7StoreProductsListTypesEnum.OrderedByUsage15Products))
                {
                    return PGContentDataDecl1.StoreProductsListTypesEnum.OrderedByUsage15Products;
                }
                else
                {
                    if ((iStoreProductsListType == ApplicationVersionDataGet7StoreProductsListTypesEnum.OrderedByDateTimeSince15Products))
                    {
                        // Traced for the last kind: OrderedByDateTimeSince15Products fails the
                        // three tests above, enters the else and returns its namesake here.
                        return PGContentDataDecl1.StoreProductsListTypesEnum.OrderedByDateTimeSince15Products;
                    }
                }
                // Four list kinds are accepted in all. Anything else, including a value with no
                // declared member, ends at this call.
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iStoreProductsListType);
                return default(PGContentDataDecl1.StoreProductsListTypesEnum);
            })));
        }

        /// <summary>
        /// Navigation tree node type from the application version data. The node kinds map by
        /// name, and anything else raises the error.
        /// </summary>
        public static NavigationTreeNodeTypesEnum NodeTypeConvert(ApplicationVersionDataGet7NavigationTreeNodeTypesEnum iNodeType)
        {
            var oMethodName = "NodeTypeConvert(PGApplicationDecl1.ApplicationVersionDataGet7NavigationTreeNodeTypesEnum)";
            var oParameters = new object[,] {{"iNodeType", iNodeType}};
            return BodyProcess(oMethodName, oParameters, ((Func<NavigationTreeNodeTypesEnum>)(() =>
            {
                // Nine node kinds are handled: the settings node, the three content kinds, the two
                // filled node kinds, the page view and the two bookmark kinds. Each returns the
                // client member of the same name.
                switch (iNodeType)
                {
                    // Settings is the first kind tested and maps to the client Settings node, not
                    // to any content kind.
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.Settings:
                        {
                            return NavigationTreeNodeTypesEnum.Settings;
                        }
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.ContentLessons:
                        {
                            return NavigationTreeNodeTypesEnum.ContentLessons;
                        }
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.ContentDictionaries:
                        {
                            return NavigationTreeNodeTypesEnum.ContentDictionaries;
                        }
                    // ContentDictionaries and ContentDictionary are separate kinds, plural and
                    // singular, with separate targets. A mix-up between them would still compile.
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.ContentDictionary:
                        {
                            return NavigationTreeNodeTypesEnum.ContentDictionary;
                        }
                    // FilledNode and GroupOfFilledNodes have distinct targets, so a group is never
                    // converted into a single node or the other way round.
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.FilledNode:
                        {
                            return NavigationTreeNodeTypesEnum.FilledNode;
                        }
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.GroupOfFilledNodes:
                        {
                            return NavigationTreeNodeTypesEnum.GroupOfFilledNodes;
                        }
                    // PageView keeps its own target, separate from PageViewBookmark further down.
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.PageView:
                        {
                            return NavigationTreeNodeTypesEnum.PageView;
                        }
                    // The two bookmark kinds each have their own case and are not folded into
                    // PageView or GroupOfFilledNodes.
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.PageViewBookmark:
                        {
                            return NavigationTreeNodeTypesEnum.PageViewBookmark;
                        }
                    case ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.GroupOfFilledNodesBookmark:
                        {
                            return NavigationTreeNodeTypesEnum.GroupOfFilledNodesBookmark;
                        }
                }
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iNodeType);
                return default(NavigationTreeNodeTypesEnum);
            })));
        }

        /// <summary>
        /// Client functionality type to the purchase sync contract; members map by name. The
        /// reverse overload from PurchaseSync8 handles the same ones, so sync values round-trip.
        /// </summary>
        public static PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum FunctionalityTypeConvert(PurchaseFunctionalityTypesEnum iFunctionalityType)
        {
            // This text and the one for the reverse overload differ only in the parameter type.
            // That type is the only part of the text that tells the four FunctionalityTypeConvert
            // overloads apart in a report.
            var oMethodName = "FunctionalityTypeConvert(PGUserDataDecl1.PurchaseFunctionalityTypesEnum)";
            // The parameter is named iFunctionalityType in all four FunctionalityTypeConvert
            // overloads and in FunctionalityTypeConvert2. The table row alone therefore does not
            // show which conversion a report came from, but the signature text does.
            var oParameters = new object[,] {{"iFunctionalityType", iFunctionalityType}};
            // The contract type carries the PGPurchaseDecl1 prefix in both the return type and the
            // Func argument. The PurchaseSync8 and PurchaseCreate3 enums are both reached through
            // that namespace.
            return BodyProcess(oMethodName, oParameters, ((Func<PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum>)(() =>
            {
                // Thirty-one members are handled. Names match apart from suffix case: the client
                // names mix _trial with _Trial, _All and _Lesson, while the sync names used here
                // always end in lower case. For example, RuGramma_Trial becomes RuGramma_trial and
                // ContentLessons_All becomes ContentLessons_all.
                switch (iFunctionalityType)
                {
                    // GameTime leads the switch. It is handled by both purchase sync overloads and
                    // by neither store product converter.
                    case PurchaseFunctionalityTypesEnum.GameTime:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.GameTime;
                        }
                    // Polyglot16 and Polyglot16_trial are separate members on both sides, so the
                    // trial kind and the paid kind stay distinct after conversion.
                    case PurchaseFunctionalityTypesEnum.Polyglot16:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot16;
                        }
                    case PurchaseFunctionalityTypesEnum.Polyglot16_trial:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot16_trial;
                        }
                    case PurchaseFunctionalityTypesEnum.Polyglot32:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot32;
                        }
                    case PurchaseFunctionalityTypesEnum.Polyglot32_trial:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot32_trial;
                        }
                    case PurchaseFunctionalityTypesEnum.RuGramma:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RuGramma;
                        }
                    // Here the suffix case changes: the client member RuGramma_Trial maps to the
                    // contract member RuGramma_trial. Because the C# names differ, a search by
                    // exact name finds only one side.
                    case PurchaseFunctionalityTypesEnum.RuGramma_Trial:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RuGramma_trial;
                        }
                    case PurchaseFunctionalityTypesEnum.RussianAsForeign:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RussianAsForeign;
                        }
                    case PurchaseFunctionalityTypesEnum.RussianAsForeign_Trial:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RussianAsForeign_trial;
                        }
                    case PurchaseFunctionalityTypesEnum.ContentLessons_Trial:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentLessons_trial;
                        }
                    // Of the three ContentLessons kinds, trial, all and a single lesson, only
                    // ContentLessons_Lesson is also accepted by FunctionalityTypeConvert2.
                    case PurchaseFunctionalityTypesEnum.ContentLessons_All:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentLessons_all;
                        }
                    case PurchaseFunctionalityTypesEnum.ContentLessons_Lesson:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentLessons_lesson;
                        }
                    case PurchaseFunctionalityTypesEnum.ContentDictionaries_Trial:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionaries_trial;
                        }
                    case PurchaseFunctionalityTypesEnum.ContentDictionaries_All:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionaries_all;
                        }
                    // ContentDictionaries_Dictionary becomes ContentDictionaries_dictionary. The
                    // single-dictionary kind has no case in either store product converter.
                    case PurchaseFunctionalityTypesEnum.ContentDictionaries_Dictionary:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionaries_dictionary;
                        }
                    // ContentDictionary_All, singular, and ContentDictionaries_All, plural, are
                    // separate members with separate cases. Confusing them would still compile.
                    case PurchaseFunctionalityTypesEnum.ContentDictionary_All:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionary_all;
                        }
                    case PurchaseFunctionalityTypesEnum.InApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.InApp;
                        }
                    case PurchaseFunctionalityTypesEnum.Product:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Product;
                        }
                    case PurchaseFunctionalityTypesEnum.Service:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Service;
                        }
                    // FeatureInApp is handled in both directions of the purchase sync mapping, but
                    // neither store product converter here has a case by that name.
                    case PurchaseFunctionalityTypesEnum.FeatureInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.FeatureInApp;
                        }
                    case PurchaseFunctionalityTypesEnum.QuestionnaireApplicationInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.QuestionnaireApplicationInApp;
                        }
                    case PurchaseFunctionalityTypesEnum.InformationApplicationInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.InformationApplicationInApp;
                        }
                    case PurchaseFunctionalityTypesEnum.CustomTemplateInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.CustomTemplateInApp;
                        }
                    case PurchaseFunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp;
                        }
                    case PurchaseFunctionalityTypesEnum.RemoveAdsInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RemoveAdsInApp;
                        }
                    // PurchasedProductComponentSubscription and PurchasedProductComponentExtend
                    // appear here, in FunctionalityTypeConvert2 and in the reverse sync overload.
                    // Both can therefore reach the purchase create contract and also make the
                    // round trip through sync.
                    case PurchaseFunctionalityTypesEnum.PurchasedProductComponentSubscription:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.PurchasedProductComponentSubscription;
                        }
                    case PurchaseFunctionalityTypesEnum.PurchasedProductComponentExtend:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.PurchasedProductComponentExtend;
                        }
                    case PurchaseFunctionalityTypesEnum.TourMapInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourMapInApp;
                        }
                    case PurchaseFunctionalityTypesEnum.TourDatabaseInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourDatabaseInApp;
                        }
                    // TourResultsInApp is handled here and in the reverse overload, but neither
                    // store product converter has a case for it.
                    case PurchaseFunctionalityTypesEnum.TourResultsInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourResultsInApp;
                        }
                    // TourFullInApp is the last case. With the three other Tour kinds it completes
                    // the thirty-one handled members.
                    case PurchaseFunctionalityTypesEnum.TourFullInApp:
                        {
                            return PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourFullInApp;
                        }
                }
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iFunctionalityType);
                return default(PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum);
            })));
        }

        /// <summary>
        /// Only a lesson and the two purchased product component kinds, Subscription and Extend, can
        /// be sent to the purchase create contract. Every other functionality type is reported as
        /// unsupported.
        /// </summary>
        public static PGPurchaseDecl1.PurchaseCreate3FunctionalityTypesEnum FunctionalityTypeConvert2(PurchaseFunctionalityTypesEnum iFunctionalityType)
        {
            var oMethodName = "FunctionalityTypeConvert2(PGUserDataDecl1.PurchaseFunctionalityTypesEnum)";
            // The table records the client value, so an unsupported type such as GameTime appears
            // in the report as the client member.
            var oParameters = new object[,] {{"iFunctionalityType", iFunctionalityType}};
            // The result type is the purchase create contract enum, a different type from the
            // PurchaseSync8 enum that FunctionalityTypeConvert returns for the same input.
            return BodyProcess(oMethodName, oParameters, ((Func<PGPurchaseDecl1.PurchaseCreate3FunctionalityTypesEnum>)(() =>
            {
                // Three members are accepted. For example, ContentLessons_Lesson becomes
                // ContentLessons_lesson, while ContentLessons_All, which the sync overload
                // accepts, reaches the error call here.
                switch (iFunctionalityType)
                {
                    case PurchaseFunctionalityTypesEnum.ContentLessons_Lesson:
                        {
                            return PGPurchaseDecl1.PurchaseCreate3FunctionalityTypesEnum.ContentLessons_lesson;
                        }
                    case PurchaseFunctionalityTypesEnum.PurchasedProductComponentSubscription:
                        {
                            return PGPurchaseDecl1.PurchaseCreate3FunctionalityTypesEnum.PurchasedProductComponentSubscription;
                        }
                    case PurchaseFunctionalityTypesEnum.PurchasedProductComponentExtend:
                        {
                            return PGPurchaseDecl1.PurchaseCreate3FunctionalityTypesEnum.PurchasedProductComponentExtend;
                        }
                }
                // The same client value can pass FunctionalityTypeConvert and fail here. A caller
                // that builds both a sync request and a create request from one value gets the
                // error for every member but these three.
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iFunctionalityType);
                return default(PGPurchaseDecl1.PurchaseCreate3FunctionalityTypesEnum);
            })));
        }

        /// <summary>
        /// Application version functionality type to the store product model; members map by
        /// name.
        /// </summary>
        public static StoreProductFunctionalityTypesEnum FunctionalityTypeConvert(ApplicationVersionDataGet7FunctionalityTypesEnum iFunctionalityType)
        {
            var oMethodName = "FunctionalityTypeConvert(PGApplicationDecl1.ApplicationVersionDataGet7FunctionalityTypesEnum)";
            var oParameters = new object[,] {{"iFunctionalityType", iFunctionalityType}};
            // TResult is the store product enum, which the overload taking
            // StoreProductFunctionalityTypesEnum converts on to the client purchase enum.
            return BodyProcess(oMethodName, oParameters, ((Func<StoreProductFunctionalityTypesEnum>)(() =>
            {
                // Twenty-six members are handled. The contract and the store product enum share
                // spelling, including the capital _Trial and _All suffixes, so each case returns
                // the member with the identical name.
                switch (iFunctionalityType)
                {
                    // Trial members come before their paid counterparts in this switch, but with
                    // distinct labels and an immediate return in each case, the order does not
                    // affect any result.
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.Polyglot16_Trial:
                        {
                            return StoreProductFunctionalityTypesEnum.Polyglot16_Trial;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.Polyglot16:
                        {
                            return StoreProductFunctionalityTypesEnum.Polyglot16;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.Polyglot32_Trial:
                        {
                            return StoreProductFunctionalityTypesEnum.Polyglot32_Trial;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.Polyglot32:
                        {
                            return StoreProductFunctionalityTypesEnum.Polyglot32;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.RuGramma_Trial:
                        {
                            return StoreProductFunctionalityTypesEnum.RuGramma_Trial;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.RuGramma:
                        {
                            return StoreProductFunctionalityTypesEnum.RuGramma;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.RussianAsForeign_Trial:
                        {
                            return StoreProductFunctionalityTypesEnum.RussianAsForeign_Trial;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.RussianAsForeign:
                        {
                            return StoreProductFunctionalityTypesEnum.RussianAsForeign;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.ContentLessons_Trial:
                        {
                            return StoreProductFunctionalityTypesEnum.ContentLessons_Trial;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.ContentLessons_All:
                        {
                            return StoreProductFunctionalityTypesEnum.ContentLessons_All;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.ContentDictionaries_Trial:
                        {
                            return StoreProductFunctionalityTypesEnum.ContentDictionaries_Trial;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.ContentDictionaries_All:
                        {
                            return StoreProductFunctionalityTypesEnum.ContentDictionaries_All;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.ContentDictionary_All:
                        {
                            return StoreProductFunctionalityTypesEnum.ContentDictionary_All;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.QuestionnaireApplicationInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.QuestionnaireApplicationInApp;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.InformationApplicationInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.InformationApplicationInApp;
                        }
                    // TourFullInApp is accepted here, but the store product to client overload has
                    // no case for it. Traced: contract TourFullInApp becomes store product
                    // TourFullInApp, and passing that to
                    // FunctionalityTypeConvert(StoreProductFunctionalityTypesEnum) reaches the
                    // error call.
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.TourFullInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.TourFullInApp;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.TourDatabaseInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.TourDatabaseInApp;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.TourMapInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.TourMapInApp;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.RemoveAdsInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.RemoveAdsInApp;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp;
                        }
                    // InApp, Product and Service map to themselves, and they appear in every
                    // functionality conversion in this class except FunctionalityTypeConvert2.
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.InApp:
                        {
                            return StoreProductFunctionalityTypesEnum.InApp;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.Product:
                        {
                            return StoreProductFunctionalityTypesEnum.Product;
                        }
                    // PurchasedProductComponentSubscription and, further down,
                    // PurchasedProductComponentExtend sit among the general product kinds. The
                    // store product to client overload handles neither of them.
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.PurchasedProductComponentSubscription:
                        {
                            return StoreProductFunctionalityTypesEnum.PurchasedProductComponentSubscription;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.CustomTemplateInApp:
                        {
                            return StoreProductFunctionalityTypesEnum.CustomTemplateInApp;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.Service:
                        {
                            return StoreProductFunctionalityTypesEnum.Service;
                        }
                    case ApplicationVersionDataGet7FunctionalityTypesEnum.PurchasedProductComponentExtend:
                        {
                            return StoreProductFunctionalityTypesEnum.PurchasedProductComponentExtend;
                        }
                }
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iFunctionalityType);
                return default(StoreProductFunctionalityTypesEnum);
            })));
        }

        /// <summary>
        /// Purchase sync functionality type back to the client model. It accepts the members that
        /// the first FunctionalityTypeConvert produces.
        /// </summary>
        public static PGUserDataDecl1.PurchaseFunctionalityTypesEnum FunctionalityTypeConvert(PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum iFunctionalityType)
        {
            var oMethodName = "FunctionalityTypeConvert(PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum)";
            var oParameters = new object[,] {{"iFunctionalityType", iFunctionalityType}};
            // TResult is the client enum written with its PGUserDataDecl1 prefix. It is the same
            // type that the cases below name without the prefix through the using directive.
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDataDecl1.PurchaseFunctionalityTypesEnum>)(() =>
            {
                // The suffix case is swapped back in this switch. For example,
                // ContentDictionaries_dictionary returns ContentDictionaries_Dictionary, and
                // ContentLessons_all returns ContentLessons_All.
                switch (iFunctionalityType)
                {
                    // GameTime is one of five members here, together with ContentLessons_lesson,
                    // ContentDictionaries_dictionary, FeatureInApp and TourResultsInApp, that have
                    // no case in either store product converter.
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.GameTime:
                        {
                            return PurchaseFunctionalityTypesEnum.GameTime;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot16:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot16;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot16_trial:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot16_trial;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot32:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot32;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Polyglot32_trial:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot32_trial;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RuGramma:
                        {
                            return PurchaseFunctionalityTypesEnum.RuGramma;
                        }
                    // RuGramma_trial comes back as RuGramma_Trial, the inverse of the suffix
                    // change in the forward overload.
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RuGramma_trial:
                        {
                            return PurchaseFunctionalityTypesEnum.RuGramma_Trial;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RussianAsForeign:
                        {
                            return PurchaseFunctionalityTypesEnum.RussianAsForeign;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RussianAsForeign_trial:
                        {
                            return PurchaseFunctionalityTypesEnum.RussianAsForeign_Trial;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentLessons_trial:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentLessons_Trial;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentLessons_all:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentLessons_All;
                        }
                    // ContentLessons_lesson returns ContentLessons_Lesson, which is also a client
                    // value FunctionalityTypeConvert2 accepts. A lesson read from sync can
                    // therefore be passed on to the create conversion.
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentLessons_lesson:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentLessons_Lesson;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionaries_trial:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentDictionaries_Trial;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionaries_all:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentDictionaries_All;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionaries_dictionary:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentDictionaries_Dictionary;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.ContentDictionary_all:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentDictionary_All;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.FeatureInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.FeatureInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.InApp:
                        {
                            return PurchaseFunctionalityTypesEnum.InApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Product:
                        {
                            return PurchaseFunctionalityTypesEnum.Product;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.Service:
                        {
                            return PurchaseFunctionalityTypesEnum.Service;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.QuestionnaireApplicationInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.QuestionnaireApplicationInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.InformationApplicationInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.InformationApplicationInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.CustomTemplateInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.CustomTemplateInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.RemoveAdsInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.RemoveAdsInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.PurchasedProductComponentSubscription:
                        {
                            // The two purchased product component kinds come back here, so they
                            // make the round trip through sync even though the store product to
                            // client overload rejects them.
                            return PurchaseFunctionalityTypesEnum.PurchasedProductComponentSubscription;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.PurchasedProductComponentExtend:
                        {
                            return PurchaseFunctionalityTypesEnum.PurchasedProductComponentExtend;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourMapInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.TourMapInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourDatabaseInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.TourDatabaseInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourResultsInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.TourResultsInApp;
                        }
                    case PGPurchaseDecl1.PurchaseSync8FunctionalityTypesEnum.TourFullInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.TourFullInApp;
                        }
                }
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iFunctionalityType);
                return default(PGUserDataDecl1.PurchaseFunctionalityTypesEnum);
            })));
        }

        /// <summary>
        /// Store product functionality type to the client purchase model; members map by name.
        /// PurchasedProductComponentSubscription, PurchasedProductComponentExtend and TourFullInApp
        /// exist on the store product enum, as the application version converter shows, but reach
        /// the error here.
        /// </summary>
        public static PGUserDataDecl1.PurchaseFunctionalityTypesEnum FunctionalityTypeConvert(StoreProductFunctionalityTypesEnum iFunctionalityType)
        {
            var oMethodName = "FunctionalityTypeConvert(PGContentDataDecl1.StoreProductFunctionalityTypesEnum)";
            // The table records the store product value, so a rejected TourFullInApp shows in the
            // report as the store product member.
            var oParameters = new object[,] {{"iFunctionalityType", iFunctionalityType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDataDecl1.PurchaseFunctionalityTypesEnum>)(() =>
            {
                // Twenty-three members are handled. The store product names use a capital _Trial.
                // The two Polyglot trial kinds map to client members spelled with a lower-case
                // _trial, while the RuGramma, RussianAsForeign and Content trial kinds keep
                // _Trial.
                switch (iFunctionalityType)
                {
                    // Polyglot16_Trial returns Polyglot16_trial. The client enum spells its
                    // Polyglot trial members with a lower-case suffix, unlike its other trial
                    // members.
                    case StoreProductFunctionalityTypesEnum.Polyglot16_Trial:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot16_trial;
                        }
                    case StoreProductFunctionalityTypesEnum.Polyglot16:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot16;
                        }
                    case StoreProductFunctionalityTypesEnum.Polyglot32_Trial:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot32_trial;
                        }
                    case StoreProductFunctionalityTypesEnum.Polyglot32:
                        {
                            return PurchaseFunctionalityTypesEnum.Polyglot32;
                        }
                    case StoreProductFunctionalityTypesEnum.RuGramma_Trial:
                        {
                            return PurchaseFunctionalityTypesEnum.RuGramma_Trial;
                        }
                    case StoreProductFunctionalityTypesEnum.RuGramma:
                        {
                            return PurchaseFunctionalityTypesEnum.RuGramma;
                        }
                    case StoreProductFunctionalityTypesEnum.RussianAsForeign_Trial:
                        {
                            return PurchaseFunctionalityTypesEnum.RussianAsForeign_Trial;
                        }
                    case StoreProductFunctionalityTypesEnum.RussianAsForeign:
                        {
                            return PurchaseFunctionalityTypesEnum.RussianAsForeign;
                        }
                    case StoreProductFunctionalityTypesEnum.ContentLessons_Trial:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentLessons_Trial;
                        }
                    case StoreProductFunctionalityTypesEnum.ContentLessons_All:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentLessons_All;
                        }
                    case StoreProductFunctionalityTypesEnum.ContentDictionaries_Trial:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentDictionaries_Trial;
                        }
                    case StoreProductFunctionalityTypesEnum.ContentDictionaries_All:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentDictionaries_All;
                        }
                    // ContentDictionary_All keeps both its name and its capital suffix on both
                    // sides.
                    case StoreProductFunctionalityTypesEnum.ContentDictionary_All:
                        {
                            return PurchaseFunctionalityTypesEnum.ContentDictionary_All;
                        }
                    // The overloads share the name FunctionalityTypeConvert and are picked by
                    // argument type. An explicit cast at a call site can change which mapping
                    // runs.
                    case StoreProductFunctionalityTypesEnum.InApp:
                        {
                            return PurchaseFunctionalityTypesEnum.InApp;
                        }
                    case StoreProductFunctionalityTypesEnum.Product:
                        {
                            return PurchaseFunctionalityTypesEnum.Product;
                        }
                    case StoreProductFunctionalityTypesEnum.Service:
                        {
                            return PurchaseFunctionalityTypesEnum.Service;
                        }
                    case StoreProductFunctionalityTypesEnum.QuestionnaireApplicationInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.QuestionnaireApplicationInApp;
                        }
                    case StoreProductFunctionalityTypesEnum.InformationApplicationInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.InformationApplicationInApp;
                        }
                    case StoreProductFunctionalityTypesEnum.CustomTemplateInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.CustomTemplateInApp;
                        }
                    case StoreProductFunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.FullPolyglotServerFunctionalityInApp;
                        }
                    case StoreProductFunctionalityTypesEnum.RemoveAdsInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.RemoveAdsInApp;
                        }
                    // Traced: store product TourMapInApp returns client TourMapInApp, and the
                    // first FunctionalityTypeConvert overload turns that into the sync contract's
                    // TourMapInApp, so the full chain works for the map kind.
                    case StoreProductFunctionalityTypesEnum.TourMapInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.TourMapInApp;
                        }
                    case StoreProductFunctionalityTypesEnum.TourDatabaseInApp:
                        {
                            return PurchaseFunctionalityTypesEnum.TourDatabaseInApp;
                        }
                }
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается", "Значение нумератора", iFunctionalityType);
                return default(PGUserDataDecl1.PurchaseFunctionalityTypesEnum);
            })));
        }

        /// <summary>
        /// Server purchase sync store type to the client store type. The handled members match the
        /// reverse overload below, so a round trip returns the same value for each of
        /// them.
        /// </summary>
        public static PGUserDataDecl1.PurchaseSourceTypesEnum SourceTypeConvert(PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum iSourceType)
        {
            var oMethodName = "SourceTypeConvert(PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum)";
            var oParameters = new object[,] {{"iSourceType", iSourceType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDataDecl1.PurchaseSourceTypesEnum>)(() =>
            {
                // Thirteen members are handled: PromoCode, Promote, Other, ViewAd and
                // InternalCurrency, followed by eight members whose names end in Store. Each
                // returns the client member of the same name.
                switch (iSourceType)
                {
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.PromoCode:
                        {
                            return PurchaseSourceTypesEnum.PromoCode;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.Promote:
                        {
                            return PurchaseSourceTypesEnum.Promote;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.Other:
                        {
                            return PurchaseSourceTypesEnum.Other;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.ViewAd:
                        {
                            return PurchaseSourceTypesEnum.ViewAd;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.InternalCurrency:
                        {
                            return PurchaseSourceTypesEnum.InternalCurrency;
                        }
                    // AppleStore and IosStore are separate members and map to separate client
                    // members. The runtime overload further down produces neither of them.
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.AppleStore:
                        {
                            return PurchaseSourceTypesEnum.AppleStore;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.GoogleStore:
                        {
                            return PurchaseSourceTypesEnum.GoogleStore;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.MicrosoftStore:
                        {
                            return PurchaseSourceTypesEnum.MicrosoftStore;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.AndroidStore:
                        {
                            return PurchaseSourceTypesEnum.AndroidStore;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.NokiaStore:
                        {
                            return PurchaseSourceTypesEnum.NokiaStore;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.YandexStore:
                        {
                            return PurchaseSourceTypesEnum.YandexStore;
                        }
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.IosStore:
                        {
                            return PurchaseSourceTypesEnum.IosStore;
                        }
                    // GalaxyStore is the last case. It is also the value the runtime overload
                    // gives for Galaxy, so that path can be converted back to sync without an
                    // error.
                    case PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.GalaxyStore:
                        {
                            return PurchaseSourceTypesEnum.GalaxyStore;
                        }
                }
                // Store errors use their own message text instead of the generic enum text used
                // elsewhere.
                CExceptionService.SystemExceptionThrow("Тип магазина не поддерживается", "Тип магазина", iSourceType);
                return default(PGUserDataDecl1.PurchaseSourceTypesEnum);
            })));
        }

        /// <summary>
        /// Client store type to the purchase sync contract, the inverse of the overload above. When
        /// a store is added, both switches need the new case, or one direction starts raising the
        /// error.
        /// </summary>
        public static PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum SourceTypeConvert(PGUserDataDecl1.PurchaseSourceTypesEnum iSourceType)
        {
            var oMethodName = "SourceTypeConvert(PGUserDataDecl1.PurchaseSourceTypesEnum)";
            var oParameters = new object[,] {{"iSourceType", iSourceType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum>)(() =>
            {
                // The cases are listed in a different order from the overload above, with IosStore
                // second among the stores and GoogleStore later, but the same thirteen members are
                // covered. When checking the two switches against each other, compare the sets,
                // not the order.
                switch (iSourceType)
                {
                    case PurchaseSourceTypesEnum.PromoCode:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.PromoCode;
                        }
                    case PurchaseSourceTypesEnum.Promote:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.Promote;
                        }
                    case PurchaseSourceTypesEnum.Other:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.Other;
                        }
                    case PurchaseSourceTypesEnum.ViewAd:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.ViewAd;
                        }
                    case PurchaseSourceTypesEnum.InternalCurrency:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.InternalCurrency;
                        }
                    case PurchaseSourceTypesEnum.AppleStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.AppleStore;
                        }
                    // IosStore is matched right after AppleStore here, and the two stay separate
                    // members on both sides.
                    case PurchaseSourceTypesEnum.IosStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.IosStore;
                        }
                    case PurchaseSourceTypesEnum.AndroidStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.AndroidStore;
                        }
                    case PurchaseSourceTypesEnum.MicrosoftStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.MicrosoftStore;
                        }
                    case PurchaseSourceTypesEnum.NokiaStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.NokiaStore;
                        }
                    // GoogleStore comes late in this order, but it is accepted and mapped exactly
                    // as in the forward overload.
                    case PurchaseSourceTypesEnum.GoogleStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.GoogleStore;
                        }
                    case PurchaseSourceTypesEnum.YandexStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.YandexStore;
                        }
                    case PurchaseSourceTypesEnum.GalaxyStore:
                        {
                            return PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum.GalaxyStore;
                        }
                }
                // The store message text is shared with the runtime overload below, so the message
                // alone does not say which of the two raised it. The signature text passed through
                // BodyProcess does.
                CExceptionService.SystemExceptionThrow("Тип магазина не поддерживается", "Тип магазина", iSourceType);
                return default(PGPurchaseDecl1.PurchaseSync8PurchaseSourceTypesEnum);
            })));
        }

        /// <summary>
        /// Chooses the purchase store from the runtime. Windows and WindowsPad both give
        /// MicrosoftStore, Android gives AndroidStore and Galaxy gives GalaxyStore. Every other
        /// runtime is reported as an unsupported store type.
        /// </summary>
        public static PGUserDataDecl1.PurchaseSourceTypesEnum SourceTypeConvert(RuntimeTypesEnum iSourceType)
        {
            var oMethodName = "SourceTypeConvert(GalroRio.RuntimeTypesEnum)";
            // The argument is a GalroRio runtime value, yet the method shares the name
            // SourceTypeConvert with the two store overloads. The compiler picks this overload
            // only for a RuntimeTypesEnum argument.
            var oParameters = new object[,] {{"iSourceType", iSourceType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDataDecl1.PurchaseSourceTypesEnum>)(() =>
            {
                // Only four runtimes are mapped. Traced: Android gives AndroidStore, and passing
                // that to the client-to-sync overload above gives the sync AndroidStore. Windows
                // and WindowsPad both end as the sync MicrosoftStore.
                switch (iSourceType)
                {
                    // Two runtimes share one store, so this mapping cannot be inverted back to a
                    // single runtime.
                    case GalroRio.RuntimeTypesEnum.Windows:
                        {
                            return PurchaseSourceTypesEnum.MicrosoftStore;
                        }
                    case GalroRio.RuntimeTypesEnum.WindowsPad:
                        {
                            // WindowsPad repeats the Windows result. Removing either case would
                            // send that runtime to the error call instead of to MicrosoftStore.
                            return PurchaseSourceTypesEnum.MicrosoftStore;
                        }
                    // Each of the three stores produced here is among the thirteen that the
                    // client-to-sync overload accepts, so a store derived from the runtime passes
                    // on to sync without an error.
                    case GalroRio.RuntimeTypesEnum.Android:
                        {
                            return PurchaseSourceTypesEnum.AndroidStore;
                        }
                    // Galaxy gets its own store value here rather than sharing AndroidStore with
                    // Android.
                    case GalroRio.RuntimeTypesEnum.Galaxy:
                        {
                            return PurchaseSourceTypesEnum.GalaxyStore;
                        }
                }
                // Unlike PlatformType3Convert and PlatformType4Convert, this overload switches on
                // its argument, so the result follows iSourceType and the error reports that
                // argument.
                CExceptionService.SystemExceptionThrow("Тип магазина не поддерживается", "Тип магазина", iSourceType);
                return default(PGUserDataDecl1.PurchaseSourceTypesEnum);
            })));
        }

        /// <summary>
        /// Message repeat type, covering One, Session, Day and All.
        /// </summary>
        public static MessageRepeatTypesEnum MessageRepeatTypeConvert(MessagesSync1MessageRepeatTypesEnum iMessageRepeatType)
        {
            var oMethodName = "MessageRepeatTypeConvert(PGMessageDecl1.MessagesSync1MessageRepeatTypesEnum)";
            var oParameters = new object[,] {{"iMessageRepeatType", iMessageRepeatType}};
            return BodyProcess(oMethodName, oParameters, ((Func<MessageRepeatTypesEnum>)(() =>
            {
                switch (iMessageRepeatType)
                {
                    // One, Session, Day and All each return the client member of the same name,
                    // and none is merged into another.
                    case MessagesSync1MessageRepeatTypesEnum.One:
                        {
                            return MessageRepeatTypesEnum.One;
                        }
                    case MessagesSync1MessageRepeatTypesEnum.Session:
                        {
                            return MessageRepeatTypesEnum.Session;
                        }
                    case MessagesSync1MessageRepeatTypesEnum.Day:
                        {
                            return MessageRepeatTypesEnum.Day;
                        }
                    case MessagesSync1MessageRepeatTypesEnum.All:
                        {
                            return MessageRepeatTypesEnum.All;
                        }
                }
                // This message text ends with a full stop, unlike the generic text in the rating,
                // offer, list, node and functionality converters. Code that matches reports by
                // exact text will see two variants.
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "Значение нумератора", iMessageRepeatType);
                return default(MessageRepeatTypesEnum);
            })));
        }

        /// <summary>
        /// Maps the current runtime to the platform value of the settings sync contract. Unlike
        /// PlatformType4Convert, Windows and WindowsPad stay distinct here.
        /// </summary>
        public static ElvaNix.SettingsSync9PlatformTypesEnum PlatformType3Convert(RuntimeTypesEnum iPlatformType)
        {
            var oMethodName = "PlatformType3Convert(GalroRio.RuntimeTypesEnum)";
            // iPlatformType is boxed into the table and so still appears in reports, even though
            // the branches below never read it.
            var oParameters = new object[,] {{"iPlatformType", iPlatformType}};
            return BodyProcess(oMethodName, oParameters, ((Func<ElvaNix.SettingsSync9PlatformTypesEnum>)(() =>
            {
                // The branches test CExceptionService.RuntimeType, not iPlatformType, so the
                // result follows the current runtime whatever value the caller passes. Only
                // Android, Galaxy, Windows and WindowsPad are mapped. The error call also reports
                // RuntimeType rather than the argument.
                if ((CExceptionService.RuntimeType == GalroRio.RuntimeTypesEnum.Android))
                {
                    // Traced: on an Android runtime the result is Android for any argument, even
                    // WindowsPad, and on a WindowsPad runtime the result is WindowsPad for any
                    // argument.
                    return SettingsSync9PlatformTypesEnum.Android;
                }
                else
                {
                    // Galaxy is tested second and keeps its own platform value rather than being
                    // treated as Android.
                    if ((CExceptionService.RuntimeType == GalroRio.RuntimeTypesEnum.Galaxy))
                    {
                        return SettingsSync9PlatformTypesEnum.Galaxy;
                    }
                    else
                    {
                        // Windows is tested third. Unlike the ads converter, this method does not
                        // call CExtensions.IsWindowsStore and checks the two Windows runtimes one
                        // at a time.
                        if ((CExceptionService.RuntimeType == GalroRio.RuntimeTypesEnum.Windows))
                        {
                            return SettingsSync9PlatformTypesEnum.Windows;
                        }
                        else
                        {
                            // WindowsPad is tested last. A runtime that is none of the four
                            // reaches the error call below.
                            if ((CExceptionService.RuntimeType == GalroRio.RuntimeTypesEnum.WindowsPad))
                            {
                                return SettingsSync9PlatformTypesEnum.WindowsPad;
                            }
                        }
                    }
                }
                CExceptionService.SystemExceptionThrow("Платформа не поддерживается", "Платформа", CExceptionService.RuntimeType);
                // This default is returned only if the error call returns, and it does not stand
                // for a fallback platform.
                return default(ElvaNix.SettingsSync9PlatformTypesEnum);
            })));
        }

        /// <summary>
        /// Maps the current runtime to the platform value of the ads contract. Every runtime that
        /// CExtensions.IsWindowsStore accepts collapses to the single Windows value.
        /// </summary>
        public static ElvaNix.AdsGet1PlatformTypesEnum PlatformType4Convert(RuntimeTypesEnum iPlatformType)
        {
            var oMethodName = "PlatformType4Convert(GalroRio.RuntimeTypesEnum)";
            // As in PlatformType3Convert, the argument is recorded here for reports only and takes
            // no part in the decision.
            var oParameters = new object[,] {{"iPlatformType", iPlatformType}};
            return BodyProcess(oMethodName, oParameters, ((Func<ElvaNix.AdsGet1PlatformTypesEnum>)(() =>
            {
                // As in PlatformType3Convert, the decision reads CExceptionService.RuntimeType,
                // and iPlatformType is only recorded in the parameter table.
                if ((CExceptionService.RuntimeType == GalroRio.RuntimeTypesEnum.Android))
                {
                    return AdsGet1PlatformTypesEnum.Android;
                }
                else
                {
                    if ((CExceptionService.RuntimeType == GalroRio.RuntimeTypesEnum.Galaxy))
                    {
                        return AdsGet1PlatformTypesEnum.Galaxy;
                    }
                    else
                    {
                        // The Android and Galaxy checks come first. Keep that order if
                        // IsWindowsStore is ever widened, so these two runtimes are not sent to
                        // Windows.
                        if (CExtensions.IsWindowsStore(CExceptionService.RuntimeType))
                        {
                            return AdsGet1PlatformTypesEnum.Windows;
                        }
                    }
                }
                // The runtime value, not the argument, is what gets reported as unsupported.
                CExceptionService.SystemExceptionThrow("Платформа не поддерживается", "Платформа", CExceptionService.RuntimeType);
                // This value is reached only after the error call returns. It is not a platform
                // chosen for an unknown runtime.
                return default(ElvaNix.AdsGet1PlatformTypesEnum);
            })));
        }

        /// <summary>
        /// Application language for settings sync. EnUs, RuRu, JaJp, ThTh, Italian, Ukrainian and
        /// Spanish are mapped, and any other LanguagesEnum value raises the error.
        /// </summary>
        public static SettingsSync9AppLanguagesEnum AppLanguageConvert(LanguagesEnum iAppLanguage)
        {
            var oMethodName = "AppLanguageConvert(PGLocalizationConstManager1.LanguagesEnum)";
            // The table holds the client-side LanguagesEnum value, since that is the input here.
            var oParameters = new object[,] {{"iAppLanguage", iAppLanguage}};
            return BodyProcess(oMethodName, oParameters, ((Func<SettingsSync9AppLanguagesEnum>)(() =>
            {
                // Seven languages are handled. Italian, Ukrainian and Spanish use full names in
                // both enums, while the other four use region codes such as EnUs and RuRu. Each
                // case maps to the contract member with the identical name.
                switch (iAppLanguage)
                {
                    // Italian is the first case, but the order is arbitrary, because each of the
                    // seven labels is distinct and returns at once.
                    case LanguagesEnum.Italian:
                        {
                            return SettingsSync9AppLanguagesEnum.Italian;
                        }
                    case LanguagesEnum.Ukrainian:
                        {
                            return SettingsSync9AppLanguagesEnum.Ukrainian;
                        }
                    case LanguagesEnum.Spanish:
                        {
                            return SettingsSync9AppLanguagesEnum.Spanish;
                        }
                    // EnUs, RuRu, JaJp and ThTh keep their region-code names in the contract enum.
                    case LanguagesEnum.EnUs:
                        {
                            return SettingsSync9AppLanguagesEnum.EnUs;
                        }
                    case LanguagesEnum.RuRu:
                        {
                            return SettingsSync9AppLanguagesEnum.RuRu;
                        }
                    case LanguagesEnum.JaJp:
                        {
                            return SettingsSync9AppLanguagesEnum.JaJp;
                        }
                    case LanguagesEnum.ThTh:
                        {
                            return SettingsSync9AppLanguagesEnum.ThTh;
                        }
                }
                // Like MessageRepeatTypeConvert, this converter uses the message variant with the
                // trailing full stop.
                CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "Значение нумератора", iAppLanguage);
                return default(SettingsSync9AppLanguagesEnum);
            })));
        }
        
        /// <summary>
        /// Client authentication type to the settings sync contract. It handles Facebook, Twitter,
        /// Google, Microsoft, Instagram, PolyglotUser, Anonymous, Yandex, VKontakte, Odnoklassniki,
        /// MailRu and Apple.
        /// </summary>
        public static ElvaNix.SettingsSync9AuthenticationTypesEnum SettingsSyncAuthenticationTypeConvert(PGUserDataDecl1.AuthenticationTypesEnum iAuthenticationType)
        {
            var oMethodName = "SettingsSyncAuthenticationTypeConvert(PGUserDataDecl1.AuthenticationTypesEnum)";
            var oParameters = new object[,] {{"iAuthenticationType", iAuthenticationType}};
            return BodyProcess(oMethodName, oParameters, ((Func<ElvaNix.SettingsSync9AuthenticationTypesEnum>)(() =>
            {
                // The tests run as a chain: the first eight sit in nested else blocks and the last
                // four are flat ifs after them. Both forms return on the first match, so the
                // result is the same as a switch. Traced: MailRu fails all eight nested tests,
                // then VKontakte and Odnoklassniki, and returns at the third flat test.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Facebook))
                {
                    return SettingsSync9AuthenticationTypesEnum.Facebook;
                }
                else
                {
                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Twitter))
                    {
                        return SettingsSync9AuthenticationTypesEnum.Twitter;
                    }
                    else
                    {
                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Google))
                        {
                            return SettingsSync9AuthenticationTypesEnum.Google;
                        }
                        else
                        {
                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Microsoft))
                            {
                                return SettingsSync9AuthenticationTypesEnum.Microsoft;
                            }
                            else
                            {
                                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Instagram))
                                {
                                    return SettingsSync9AuthenticationTypesEnum.Instagram;
                                }
                                else
                                {
                                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.PolyglotUser))
                                    {
                                        return SettingsSync9AuthenticationTypesEnum.PolyglotUser;
                                    }
                                    else
                                    {
                                        // Anonymous is a handled member that maps to the
                                        // contract's Anonymous. It is not rejected as a missing
                                        // login.
                                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Anonymous))
                                        {
                                            return SettingsSync9AuthenticationTypesEnum.Anonymous;
                                        }
                                        else
                                        {
                                            // Yandex sits in the innermost else. When it fails,
                                            // control leaves all eight nested blocks and continues
                                            // with the flat tests below.
                                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Yandex))
                                            {
                                                return SettingsSync9AuthenticationTypesEnum.Yandex;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // VKontakte, Odnoklassniki, MailRu and Apple are tested after the nested chain. A
                // value reaching this point has already failed all eight tests above.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.VKontakte))
                {
                    return SettingsSync9AuthenticationTypesEnum.VKontakte;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Odnoklassniki))
                {
                    return SettingsSync9AuthenticationTypesEnum.Odnoklassniki;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.MailRu))
                {
                    return SettingsSync9AuthenticationTypesEnum.MailRu;
                }
                // Apple is the last accepted type. A new provider needs its test before the error
                // call in this method and in each other authentication converter that has to
                // accept it.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Apple))
                {
                    return SettingsSync9AuthenticationTypesEnum.Apple;
                }
                // Authentication errors use their own message and label instead of the generic
                // enum text.
                CExceptionService.SystemExceptionThrow("Тип аутентификации не поддерживается", "Тип аутентификации", iAuthenticationType);
                return default(ElvaNix.SettingsSync9AuthenticationTypesEnum);
            })));
        }

        /// <summary>
        /// Copies Build, Major, Minor, PackageName and Revision into a new contract version object.
        /// A null version returns null instead of raising an error.
        /// </summary>
        public static ElvaNix.SSettingsSync9VersionInfo VersionConvert(SVersion iVersion)
        {
            var oMethodName = "VersionConvert(AIPortableService2.SVersion)";
            var oParameters = new object[,] {{"iVersion", iVersion}};
            // The result type can be null, since the lambda returns null for it. If the body
            // throws and AfterBodyProcess returns normally, the caller receives null, the same as
            // for a null input.
            return BodyProcess(oMethodName, oParameters, ((Func<ElvaNix.SSettingsSync9VersionInfo>)(() =>
            {
                // This is the only converter here where a missing input is allowed through without
                // an error.
                if ((iVersion != null))
                {
                    // A new instance is built on every call, so changes to the result never touch
                    // iVersion. PackageName is assigned by reference, as with any string.
                    var oResultVersion = new ElvaNix.SSettingsSync9VersionInfo();
                    // The five fields are copied one at a time. A field added to either type is
                    // not carried over unless a line is added here.
                    oResultVersion.Build = iVersion.Build;
                    oResultVersion.Major = iVersion.Major;
                    oResultVersion.Minor = iVersion.Minor;
                    oResultVersion.PackageName = iVersion.PackageName;
                    // Revision is the last of the five fields. All five keep the names they have
                    // on SVersion.
                    oResultVersion.Revision = iVersion.Revision;
                    return oResultVersion;
                }
                // A null version makes no call to the exception service, so callers get null back
                // and have to handle it themselves.
                return null;
            })));
        }

        /// <summary>
        /// Device type for settings sync, covering Console, Desktop and Portable.
        /// </summary>
        public static ElvaNix.SettingsSync9DeviceTypesEnum SettingsSyncDeviceTypeConvert(DeviceTypeEnum iDeviceType)
        {
            var oMethodName = "SettingsSyncDeviceTypeConvert(AIPortableService2.DeviceTypeEnum)";
            var oParameters = new object[,] {{"iDeviceType", iDeviceType}};
            return BodyProcess(oMethodName, oParameters, ((Func<ElvaNix.SettingsSync9DeviceTypesEnum>)(() =>
            {
                // Three device kinds are mapped by name, and any other DeviceTypeEnum value
                // reaches the error call.
                switch (iDeviceType)
                {
                    case DeviceTypeEnum.Console:
                        {
                            return SettingsSync9DeviceTypesEnum.Console;
                        }
                    case DeviceTypeEnum.Desktop:
                        {
                            return SettingsSync9DeviceTypesEnum.Desktop;
                        }
                    case DeviceTypeEnum.Portable:
                        {
                            return SettingsSync9DeviceTypesEnum.Portable;
                        }
                }
                // This error call reuses the authentication message text for a device type value.
                CExceptionService.SystemExceptionThrow("Тип аутентификации не поддерживается", "Тип аутентификации", iDeviceType);
                return default(ElvaNix.SettingsSync9DeviceTypesEnum);
            })));
        }

        /// <summary>
        /// A nullable license state in gives a nullable work mode out. A null input returns null
        /// without any error. Teacher maps to Licensed, Parent to PaidParentAccess and Student to
        /// Free.
        /// </summary>
        public static SettingsSync9ApplicationWorkModesEnum? SettingsSyncLicenseStateConvert(LicenseStatesEnum? iLicenseState)
        {
            // The signature text spells the nullable as System.Nullable<...>, matching the
            // declared parameter type.
            var oMethodName = "SettingsSyncLicenseStateConvert(System.Nullable<GarviViaCommonLogicDecl1.LicenseStatesEnum>)";
            // Boxing a nullable with no value gives a null reference, so for a null iLicenseState
            // the table's value cell holds null. With a value, it holds the boxed
            // LicenseStatesEnum, not a boxed nullable.
            var oParameters = new object[,] {{"iLicenseState", iLicenseState}};
            // TResult is a nullable enum, so default(TResult) in BodyProcess is null. A body
            // failure whose exception AfterBodyProcess absorbs therefore also returns null.
            return BodyProcess(oMethodName, oParameters, ((Func<SettingsSync9ApplicationWorkModesEnum?>)(() =>
            {
                // A null license state skips both the switch and the error call and drops straight
                // to the final return.
                if (iLicenseState.HasValue)
                {
                    // Value is read only after the HasValue test, because reading Value on an
                    // empty nullable throws InvalidOperationException.
                    switch (iLicenseState.Value)
                    {
                        // Traced together with SettingsSyncApplicationWorkModeConvert: Teacher
                        // becomes Licensed here and Polyglot1 Licensed there, Parent goes through
                        // PaidParentAccess, and Student goes through Free.
                        case LicenseStatesEnum.Teacher:
                            {
                                return SettingsSync9ApplicationWorkModesEnum.Licensed;
                            }
                        // Parent maps to PaidParentAccess, a work mode whose name differs from the
                        // state. It is one of the three non-null results this method can give.
                        case LicenseStatesEnum.Parent:
                            {
                                return SettingsSync9ApplicationWorkModesEnum.PaidParentAccess;
                            }
                        case LicenseStatesEnum.Student:
                            {
                                return SettingsSync9ApplicationWorkModesEnum.Free;
                            }
                        // Prolonged deliberately yields null, the same result as a missing state.
                        // Callers therefore cannot tell the two apart from the return value.
                        case LicenseStatesEnum.Prolonged:
                            {
                                return null;
                            }
                    }
                    // This is reached only for a non-null value outside the four handled states.
                    // The whole nullable is passed, not its Value.
                    CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "Значение нумератора", iLicenseState);
                }
                // This single return serves both the null input and the case where the error call
                // returns.
                return null;
            })));
        }

        /// <summary>
        /// Settings sync authentication type back to the client model. It handles the same
        /// members as the forward conversion, so those values round-trip.
        /// </summary>
        public static PGUserDataDecl1.AuthenticationTypesEnum SettingsSyncAuthenticationTypeConvert(SettingsSync9AuthenticationTypesEnum iAuthenticationType)
        {
            var oMethodName = "SettingsSyncAuthenticationTypeConvert(ElvaNix.SettingsSync9AuthenticationTypesEnum)";
            var oParameters = new object[,] {{"iAuthenticationType", iAuthenticationType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDataDecl1.AuthenticationTypesEnum>)(() =>
            {
                // This chain tests Instagram third and Yandex sixth, an order different from the
                // forward overload. The twelve accepted members are the same, and each returns its
                // namesake, so the order changes no result.
                if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Facebook))
                {
                    return PGUserDataDecl1.AuthenticationTypesEnum.Facebook;
                }
                else
                {
                    if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Twitter))
                    {
                        return PGUserDataDecl1.AuthenticationTypesEnum.Twitter;
                    }
                    else
                    {
                        if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Instagram))
                        {
                            return PGUserDataDecl1.AuthenticationTypesEnum.Instagram;
                        }
                        else
                        {
                            if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Google))
                            {
                                return PGUserDataDecl1.AuthenticationTypesEnum.Google;
                            }
                            else
                            {
                                if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Microsoft))
                                {
                                    return PGUserDataDecl1.AuthenticationTypesEnum.Microsoft;
                                }
                                else
                                {
                                    if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Yandex))
                                    {
                                        return PGUserDataDecl1.AuthenticationTypesEnum.Yandex;
                                    }
                                    else
                                    {
                                        if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.PolyglotUser))
                                        {
                                            return PGUserDataDecl1.AuthenticationTypesEnum.PolyglotUser;
                                        }
                                        else
                                        {
                                            // Anonymous ends the nested part. The four providers
                                            // after it are the same four that the forward overload
                                            // tests as flat ifs.
                                            if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Anonymous))
                                            {
                                                return PGUserDataDecl1.AuthenticationTypesEnum.Anonymous;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.VKontakte))
                {
                    return PGUserDataDecl1.AuthenticationTypesEnum.VKontakte;
                }
                if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Odnoklassniki))
                {
                    return PGUserDataDecl1.AuthenticationTypesEnum.Odnoklassniki;
                }
                if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.MailRu))
                {
                    return PGUserDataDecl1.AuthenticationTypesEnum.MailRu;
                }
                // Apple returns Apple, so a user authenticated with Apple makes the round trip
                // through settings sync.
                if ((iAuthenticationType == SettingsSync9AuthenticationTypesEnum.Apple))
                {
                    return PGUserDataDecl1.AuthenticationTypesEnum.Apple;
                }
                CExceptionService.SystemExceptionThrow("Тип аутентификации не поддерживается", "Тип аутентификации", iAuthenticationType);
                return default(PGUserDataDecl1.AuthenticationTypesEnum);
            })));
        }

        /// <summary>
        /// Authentication type for the Authenticate3 contract.
        /// </summary>
        public static PGUserDecl1.Authenticate3AuthenticationTypesEnum AuthenticationTypeConvert(PGUserDataDecl1.AuthenticationTypesEnum 
            iAuthenticationType)
        {
            var oMethodName = "AuthenticationTypeConvert(PGUserDataDecl1.AuthenticationTypesEnum)";
            // This table, like those of the other authentication converters that take the client
            // enum, records the client value rather than the contract value.
            var oParameters = new object[,] {{"iAuthenticationType", iAuthenticationType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDecl1.Authenticate3AuthenticationTypesEnum>)(() =>
            {
                // Apple sits inside the nested chain here, sixth, rather than among the flat tests
                // at the end as in the settings sync converters. The accepted set is still twelve
                // members, each mapped to the Authenticate3 member of the same name.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Facebook))
                {
                    return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Facebook;
                }
                else
                {
                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Twitter))
                    {
                        return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Twitter;
                    }
                    else
                    {
                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Instagram))
                        {
                            return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Instagram;
                        }
                        else
                        {
                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Google))
                            {
                                return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Google;
                            }
                            else
                            {
                                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Microsoft))
                                {
                                    return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Microsoft;
                                }
                                else
                                {
                                    // Apple is accepted here just as in the settings sync and
                                    // linking converters, so every provider those converters
                                    // accept also reaches Authenticate3.
                                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Apple))
                                    {
                                        return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Apple;
                                    }
                                    else
                                    {
                                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Yandex))
                                        {
                                            return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Yandex;
                                        }
                                        else
                                        {
                                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.PolyglotUser))
                                            {
                                                return PGUserDecl1.Authenticate3AuthenticationTypesEnum.PolyglotUser;
                                            }
                                            else
                                            {
                                                // Anonymous is the ninth and deepest nested test in
                                                // this method, one level deeper than in the other
                                                // authentication converters, because Apple sits in
                                                // the chain.
                                                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Anonymous))
                                                {
                                                    return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Anonymous;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.VKontakte))
                {
                    return PGUserDecl1.Authenticate3AuthenticationTypesEnum.VKontakte;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Odnoklassniki))
                {
                    return PGUserDecl1.Authenticate3AuthenticationTypesEnum.Odnoklassniki;
                }
                // MailRu is the last flat test here, since Apple was already handled inside the
                // nested chain.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.MailRu))
                {
                    return PGUserDecl1.Authenticate3AuthenticationTypesEnum.MailRu;
                }
                // Traced: a client value outside the twelve, such as one cast from an integer with
                // no declared member, fails the nine nested tests and the three flat ones and ends
                // here.
                CExceptionService.SystemExceptionThrow("Тип аутентификации не поддерживается", "Тип аутентификации", iAuthenticationType);
                return default(PGUserDecl1.Authenticate3AuthenticationTypesEnum);
            })));
        }

        /// <summary>
        /// Authentication type for adding a linked user. It handles the same members as the settings sync one.
        /// </summary>
        public static PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum LinkedUserAddAuthenticationTypeConvert(
            PGUserDataDecl1.AuthenticationTypesEnum iAuthenticationType)
        {
            var oMethodName = "LinkedUserAddAuthenticationTypeConvert(PGUserDataDecl1.AuthenticationTypesEnum)";
            var oParameters = new object[,] {{"iAuthenticationType", iAuthenticationType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum>)(() =>
            {
                // These are the same eight nested tests, in the same order, as in the reverse
                // settings sync converter, followed by the same four flat ones.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Facebook))
                {
                    return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Facebook;
                }
                else
                {
                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Twitter))
                    {
                        return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Twitter;
                    }
                    else
                    {
                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Instagram))
                        {
                            return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Instagram;
                        }
                        else
                        {
                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Google))
                            {
                                return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Google;
                            }
                            else
                            {
                                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Microsoft))
                                {
                                    return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Microsoft;
                                }
                                else
                                {
                                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Yandex))
                                    {
                                        return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Yandex;
                                    }
                                    else
                                    {
                                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.PolyglotUser))
                                        {
                                            return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.PolyglotUser;
                                        }
                                        else
                                        {
                                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Anonymous))
                                            {
                                                return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Anonymous;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The flat tests start with VKontakte, exactly as in the settings sync converters.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.VKontakte))
                {
                    return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.VKontakte;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Odnoklassniki))
                {
                    return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Odnoklassniki;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.MailRu))
                {
                    return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.MailRu;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Apple))
                {
                    return PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum.Apple;
                }
                CExceptionService.SystemExceptionThrow("Тип аутентификации не поддерживается", "Тип аутентификации", iAuthenticationType);
                return default(PGUserDecl1.LinkedUserAdd1AuthenticationTypesEnum);
            })));
        }

        /// <summary>
        /// Authentication type for linking a user. It has the same members as
        /// LinkedUserAddAuthenticationTypeConvert, so the two stay in step when a provider is
        /// added.
        /// </summary>
        public static PGUserDecl1.LinkUserTo1AuthenticationTypesEnum LinkUserToAuthenticationTypeConvert(
            PGUserDataDecl1.AuthenticationTypesEnum iAuthenticationType)
        {
            var oMethodName = "LinkUserToAuthenticationTypeConvert(PGUserDataDecl1.AuthenticationTypesEnum)";
            var oParameters = new object[,] {{"iAuthenticationType", iAuthenticationType}};
            return BodyProcess(oMethodName, oParameters, ((Func<PGUserDecl1.LinkUserTo1AuthenticationTypesEnum>)(() =>
            {
                // The structure is identical to LinkedUserAddAuthenticationTypeConvert, and only
                // the target enum differs. A change to one chain has to be copied to the other to
                // keep the accepted sets equal.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Facebook))
                {
                    return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Facebook;
                }
                else
                {
                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Twitter))
                    {
                        return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Twitter;
                    }
                    else
                    {
                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Instagram))
                        {
                            return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Instagram;
                        }
                        else
                        {
                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Google))
                            {
                                return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Google;
                            }
                            else
                            {
                                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Microsoft))
                                {
                                    return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Microsoft;
                                }
                                else
                                {
                                    if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Yandex))
                                    {
                                        return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Yandex;
                                    }
                                    else
                                    {
                                        if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.PolyglotUser))
                                        {
                                            return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.PolyglotUser;
                                        }
                                        else
                                        {
                                            if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Anonymous))
                                            {
                                                return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Anonymous;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.VKontakte))
                {
                    return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.VKontakte;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Odnoklassniki))
                {
                    return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Odnoklassniki;
                }
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.MailRu))
                {
                    return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.MailRu;
                }
                // Apple, last here as in LinkedUserAddAuthenticationTypeConvert, is accepted by
                // all five authentication converters in this class.
                if ((iAuthenticationType == PGUserDataDecl1.AuthenticationTypesEnum.Apple))
                {
                    return PGUserDecl1.LinkUserTo1AuthenticationTypesEnum.Apple;
                }
                CExceptionService.SystemExceptionThrow("Тип аутентификации не поддерживается", "Тип аутентификации", iAuthenticationType);
                return default(PGUserDecl1.LinkUserTo1AuthenticationTypesEnum);
            })));
        }

        /// <summary>
        /// Both input and output are nullable. Null passes through as null, and Free, Licensed and
        /// PaidParentAccess map by name.
        /// </summary>
        public static Polyglot1ApplicationWorkModesEnum? SettingsSyncApplicationWorkModeConvert(
            SettingsSync9ApplicationWorkModesEnum? iApplicationWorkMode)
        {
            var oMethodName = "SettingsSyncApplicationWorkModeConvert(System.Nullable<ElvaNix.SettingsSync9ApplicationWorkModesEnum>)";
            // For a null work mode, the table's value cell holds a null reference, because boxing
            // an empty nullable gives null.
            var oParameters = new object[,] {{"iApplicationWorkMode", iApplicationWorkMode}};
            // TResult is a nullable enum. The body returns enum members, which convert implicitly
            // to the nullable, and returns null for the empty case.
            return BodyProcess(oMethodName, oParameters, ((Func<Polyglot1ApplicationWorkModesEnum?>)(() =>
            {
                // A null work mode skips every test and the error call and returns null at the
                // end. Prolonged, which SettingsSyncLicenseStateConvert turns into null, therefore
                // passes through here as null as well.
                if (iApplicationWorkMode.HasValue)
                {
                    // Comparing a nullable with an enum constant is false for null. The HasValue
                    // guard above already rules null out, so these comparisons only ever see a
                    // real value.
                    if ((iApplicationWorkMode == SettingsSync9ApplicationWorkModesEnum.Free))
                    {
                        // The three accepted modes are exactly the three non-null results of
                        // SettingsSyncLicenseStateConvert, so each of its normal outputs passes
                        // this method without an error.
                        return Polyglot1ApplicationWorkModesEnum.Free;
                    }
                    else
                    {
                        if ((iApplicationWorkMode == SettingsSync9ApplicationWorkModesEnum.Licensed))
                        {
                            return Polyglot1ApplicationWorkModesEnum.Licensed;
                        }
                        else
                        {
                            if ((iApplicationWorkMode == SettingsSync9ApplicationWorkModesEnum.PaidParentAccess))
                            {
                                return Polyglot1ApplicationWorkModesEnum.PaidParentAccess;
                            }
                            else
                            {
                                // Here the unwrapped Value is reported, whereas
                                // SettingsSyncLicenseStateConvert passes the nullable itself.
                                CExceptionService.SystemExceptionThrow("Режим работы приложения не поддерживается", "Режим работы приложения", 
                                    iApplicationWorkMode.Value);
                            }
                        }
                    }
                }
                // This is reached for a null input, and also if the error call returns.
                return null;
            })));
        }

        /// <summary>
        /// Shared wrapper for every conversion in this class. It runs the body between
        /// CExceptionService.BeforeBodyProcess and CExceptionService.AfterBodyProcess, using the
        /// method name and parameter table that each caller builds. Any exception from the body is
        /// caught here and handed to AfterBodyProcess rather than leaving this method directly.
        /// </summary>
        private static TResult BodyProcess<TResult>(string iMethodName, object[,] iParameters, Func<TResult> iBody)
        {
            // No exception handle is supplied, so the wrapper passes null to both service calls.
            IExceptionHandle oExceptionHandle = null;
            // oResult starts as default(TResult): the zero value for the enum converters, and null
            // for VersionConvert and for the two nullable converters.
            var oResult = default(TResult);
            // This holds the exception from BeforeBodyProcess or the body until AfterBodyProcess
            // runs. It stays null when both return normally.
            Exception oException = null;
            // Nothing in this method assigns oAfterException, so AfterBodyProcess receives null in
            // that position on every call.
            CException oAfterException = null;
            // This is passed by ref to BeforeBodyProcess, which may set it, and whatever it holds
            // afterwards is forwarded to AfterBodyProcess.
            CException oBeforeException = null;
            try
            {
                // BeforeBodyProcess must run before the body so that its result in
                // oBeforeException can be handed on to AfterBodyProcess. If it throws, the body is
                // skipped and the exception follows the same path as one from the body.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Throw, oExceptionHandle, typeof(CEnumConvert), iMethodName, 
                    ref oBeforeException);
                // If the body throws, oResult keeps default(TResult). That default is what gets
                // returned if AfterBodyProcess returns normally instead of raising the captured
                // exception.
                oResult = iBody();
            }
            catch (Exception oBodyException)
            {
                // The exception is kept rather than rethrown here, so AfterBodyProcess always
                // runs, whether or not the body failed.
                oException = oBodyException;
            }
            // This call sits outside the try block, so it runs on both the success and the failure
            // path. It receives the caught exception, if any, together with the parameter table
            // for context. MethodErrorHandleTypesEnum.Throw is passed on both calls.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Throw, oExceptionHandle, oException, oBeforeException, iParameters, 
                oAfterException);
            // On success this is the body's value. On failure it is default(TResult), returned
            // only if AfterBodyProcess comes back without raising, and a caller cannot tell it
            // from a mapped member with the same numeric value.
            return oResult;
        }
        #endregion // Methods
    }
}
