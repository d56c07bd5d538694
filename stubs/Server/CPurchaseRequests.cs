// Stands in for the app's own server: purchases - PGPurchaseManager1 (PurchaseCreate3: a lesson bought
// with the coins the user earned; PurchaseSync8 is in CPurchaseSync8Request.cs) and PGPromoCodeManager1
// (PromoCodeCheck3: the codes of promocodes.json, none by default). The server never grants a purchase
// by itself: it keeps what the client reports from its store (PurchaseSync8) and what the user pays for
// with earned coins.
// A user's coins: what its sessions earned (answers and reward videos, as SettingsSync9 reports them)
// less the coins of its active purchases, each amount taken into the asked currency version with the
// weight coefficients of the ApplicationVersion data (as 047 CPolyglotCommonLogic converts them).
using System;
using System.Collections.Generic;
using System.Linq;
using PGContentDataDecl1;
using PGPromoCodeDecl1;
using PGPurchaseDecl1;

namespace Server
{
	/// <summary>An entry of promocodes.json.</summary>
	public sealed class SPromoCodeRecord
	{
		public Guid ID;
		public string Code;
		public PromoCodeCheck3PromoCodeTypesEnum Type;
		public DateTime? BeginDate;
		public DateTime? EndDate;
		public bool IsPaused;
		/// <summary>How many users may use the code; no limit when null.</summary>
		public long? MaxConsumersCount;
		public List<SPromoCodeCheck3ResultStoreProductData> StoreProducts = new List<SPromoCodeCheck3ResultStoreProductData>();
	}

	internal sealed partial class CPurchaseRequests
	{
		private readonly CStore mclsStore;

		private CPurchaseRequests(CStore iStore)
		{
			mclsStore = iStore;
		}

		public static void Register(CRequestDispatcher iDispatcher, CStore iStore)
		{
			CPurchaseRequests clsRequests = new CPurchaseRequests(iStore);
			iDispatcher.Register<SPurchaseCreate3Params>("PGPurchaseManager1.CPurchaseCreate3UniqueRequest", clsRequests.PurchaseCreate3);
			iDispatcher.Register<SPromoCodeCheck3Params>("PGPromoCodeManager1.CPromoCodeCheck3UniqueRequest", clsRequests.PromoCodeCheck3);
			iDispatcher.Register<SPurchaseSync8Params>("PGPurchaseManager1.CPurchaseSync8UniqueRequest", clsRequests.PurchaseSync8);
		}

		/// <summary>The user's coins in currency version iVersion.</summary>
		public static long InternalCurrencyBalanceGet(SUserRecord iUser, long iVersion, List<SClientInternalCurrencyWeightCoefficient> iCoefficients)
		{
			long lngEarned = 0;
			foreach (SSessionRecord clsSession in iUser.Sessions.Values)
			{
				lngEarned += InternalCurrencyConvert(clsSession.AnswerInternalCurrency, clsSession.InternalCurrencyVersion, iVersion, iCoefficients, clsCoefficient => clsCoefficient.AnswerInternalCurrencyWeightCoefficient);
				lngEarned += InternalCurrencyConvert(clsSession.RewardVideoInternalCurrency, clsSession.InternalCurrencyVersion, iVersion, iCoefficients, clsCoefficient => clsCoefficient.RewardVideoInternalCurrencyWeightCoefficient);
			}
			long lngSpent = 0;
			foreach (SPurchaseRecord clsPurchase in iUser.Purchases.Values.Where(clsItem => clsItem.IsActive && clsItem.InternalCurrencySum.HasValue))
			{
				lngSpent += InternalCurrencyConvert(clsPurchase.InternalCurrencySum.Value, clsPurchase.InternalCurrencyVersion, iVersion, iCoefficients, clsCoefficient => clsCoefficient.RewardVideoInternalCurrencyWeightCoefficient);
			}
			return lngEarned - lngSpent;
		}

		/// <summary>An amount of one currency version in another; nothing when a version has no coefficient.</summary>
		private static long InternalCurrencyConvert(long iAmount, long iFromVersion, long iToVersion, List<SClientInternalCurrencyWeightCoefficient> iCoefficients,
			Func<SClientInternalCurrencyWeightCoefficient, double> iWeight)
		{
			if (iFromVersion == iToVersion)
			{
				return iAmount;
			}
			SClientInternalCurrencyWeightCoefficient clsFrom = iCoefficients.FirstOrDefault(clsItem => clsItem.InternalCurrencyVersion == iFromVersion);
			SClientInternalCurrencyWeightCoefficient clsTo = iCoefficients.FirstOrDefault(clsItem => clsItem.InternalCurrencyVersion == iToVersion);
			if (clsFrom == null || clsTo == null || iWeight(clsTo) == 0)
			{
				return 0;
			}
			return Convert.ToInt64(Math.Ceiling(iAmount * iWeight(clsFrom) / iWeight(clsTo)));
		}

		private List<SClientInternalCurrencyWeightCoefficient> CoefficientsGet()
		{
			SClientApplicationVersionData clsData = mclsStore.Content.ApplicationVersionsGet().FirstOrDefault();
			return clsData?.InternalCurrencyWeightCoefficients ?? new List<SClientInternalCurrencyWeightCoefficient>();
		}

		/// <summary>
		/// ALREADY_CREATED when the user holds an active purchase of the item; NOT_ENOUGH_INTERNAL_CURRENCY
		/// (with the shortfall) when its coins do not cover the price; otherwise SUCCESS with the new
		/// purchase, whose coins count as spent from now on.
		/// </summary>
		private object PurchaseCreate3(SPurchaseCreate3Params iParams)
		{
			PurchaseSync8FunctionalityTypesEnum enmFunctionalityType = CEnumMap.Map<PurchaseSync8FunctionalityTypesEnum>(iParams.FunctionalityType);
			List<SClientInternalCurrencyWeightCoefficient> lstCoefficients = CoefficientsGet();
			lock (mclsStore.Lock)
			{
				SUserRecord clsUser = mclsStore.UserGet(iParams.RequestInfo.UserID);
				if (clsUser == null)
				{
					throw new InvalidOperationException("Unknown user " + iParams.RequestInfo.UserID + ": it has not synced its settings.");
				}
				SPurchaseRecord clsExisting = clsUser.Purchases.Values.FirstOrDefault(clsItem => clsItem.IsActive && clsItem.ContentShortID == iParams.ContentShortID &&
					clsItem.ContentItemID == iParams.ContentItemID && clsItem.FunctionalityType == enmFunctionalityType);
				if (clsExisting != null)
				{
					return new SPurchaseCreate3Result { Result = PurchaseCreate3Result.ALREADY_CREATED, PurchaseData = PurchaseDataGet(clsExisting) };
				}
				long lngBalance = InternalCurrencyBalanceGet(clsUser, iParams.InternalCurrencyVersion, lstCoefficients);
				if (lngBalance < iParams.InternalCurrencyPrice)
				{
					return new SPurchaseCreate3Result { Result = PurchaseCreate3Result.NOT_ENOUGH_INTERNAL_CURRENCY, NotEnoughInternalCurrency = iParams.InternalCurrencyPrice - lngBalance };
				}
				DateTime dtmNow = DateTime.UtcNow;
				SPurchaseRecord clsPurchase = new SPurchaseRecord
				{
					ID = Guid.NewGuid(),
					IsActive = true,
					DeviceID = iParams.RequestInfo.DeviceID,
					PurchaseDate = dtmNow,
					ClientLastUpdateDate = dtmNow,
					ServerLastUpdateDate = dtmNow,
					FunctionalityType = enmFunctionalityType,
					SourceType = PurchaseSync8PurchaseSourceTypesEnum.InternalCurrency,
					ContentShortID = iParams.ContentShortID,
					ContentItemID = iParams.ContentItemID,
					InternalCurrencySum = iParams.InternalCurrencyPrice,
					InternalCurrencyVersion = iParams.InternalCurrencyVersion,
				};
				clsUser.Purchases.Add(clsPurchase.ID, clsPurchase);
				mclsStore.UserSave(clsUser);
				return new SPurchaseCreate3Result { Result = PurchaseCreate3Result.SUCCESS, PurchaseData = PurchaseDataGet(clsPurchase) };
			}
		}

		private static SPurchaseCreate3PurchaseData PurchaseDataGet(SPurchaseRecord iPurchase)
		{
			return new SPurchaseCreate3PurchaseData
			{
				ID = iPurchase.ID,
				IsActive = iPurchase.IsActive,
				DeviceID = iPurchase.DeviceID,
				PurchaseDate = iPurchase.PurchaseDate,
				EndDate = iPurchase.EndDate,
				GameTime = iPurchase.GameTime,
				IsConsumed = iPurchase.IsConsumed,
				PromoCodeID = iPurchase.PromoCodeID,
				StoreProductID = iPurchase.StoreProductID,
				StorePurchaseID = iPurchase.StorePurchaseID,
				Sum = iPurchase.Sum,
				ClientLastUpdateDate = iPurchase.ClientLastUpdateDate,
				ServerLastUpdateDate = iPurchase.ServerLastUpdateDate,
				FunctionalityType = CEnumMap.Map<PurchaseCreate3FunctionalityTypesEnum>(iPurchase.FunctionalityType),
				ContentShortID = iPurchase.ContentShortID,
				ContentItemID = iPurchase.ContentItemID,
				InternalCurrencySum = iPurchase.InternalCurrencySum,
				InternalCurrencyVersion = iPurchase.InternalCurrencyVersion,
			};
		}

		/// <summary>
		/// The code of promocodes.json (case and surrounding blanks aside): NotFound, LessBeginDate,
		/// GreatEndDate, Pause, ReachConsumersMaxCount when its users are as many as it allows (a user who
		/// had it counts once), or OK with its store products.
		/// </summary>
		private object PromoCodeCheck3(SPromoCodeCheck3Params iParams)
		{
			DateTime dtmNow = DateTime.UtcNow;
			lock (mclsStore.Lock)
			{
				string strCode = (iParams.PromoCode ?? "").Trim();
				SPromoCodeRecord clsCode = (mclsStore.DataGet<List<SPromoCodeRecord>>("promocodes.json") ?? new List<SPromoCodeRecord>())
					.FirstOrDefault(clsItem => string.Equals(clsItem.Code?.Trim(), strCode, StringComparison.OrdinalIgnoreCase));
				if (clsCode == null || strCode.Length == 0)
				{
					return new SPromoCodeCheck3Result { ResultType = PromoCodeCheck3ResultTypesEnum.NotFound };
				}
				if (clsCode.BeginDate > dtmNow)
				{
					return new SPromoCodeCheck3Result { ResultType = PromoCodeCheck3ResultTypesEnum.LessBeginDate };
				}
				if (clsCode.EndDate < dtmNow)
				{
					return new SPromoCodeCheck3Result { ResultType = PromoCodeCheck3ResultTypesEnum.GreatEndDate };
				}
				if (clsCode.IsPaused)
				{
					return new SPromoCodeCheck3Result { ResultType = PromoCodeCheck3ResultTypesEnum.Pause };
				}
				SUserRecord clsUser = mclsStore.UserGet(iParams.UserID);
				bool blnHadIt = clsUser != null && clsUser.CheckedPromoCodes.Contains(clsCode.ID);
				if (!blnHadIt && clsCode.MaxConsumersCount.HasValue && mclsStore.Users.Count(clsItem => clsItem.CheckedPromoCodes.Contains(clsCode.ID)) >= clsCode.MaxConsumersCount.Value)
				{
					return new SPromoCodeCheck3Result { ResultType = PromoCodeCheck3ResultTypesEnum.ReachConsumersMaxCount };
				}
				if (clsUser != null && !blnHadIt)
				{
					clsUser.CheckedPromoCodes.Add(clsCode.ID);
					mclsStore.UserSave(clsUser);
				}
				SPromoCodeCheckResult3PromoCodeData clsData = new SPromoCodeCheckResult3PromoCodeData { ID = clsCode.ID, Type = clsCode.Type };
				clsData.StoreProducts.AddRange(clsCode.StoreProducts);
				return new SPromoCodeCheck3Result { ResultType = PromoCodeCheck3ResultTypesEnum.OK, PromoCodeData = clsData };
			}
		}
	}
}
