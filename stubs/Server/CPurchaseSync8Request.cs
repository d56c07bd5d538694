// Stands in for the app's own server: PGPurchaseManager1.CPurchaseSync8UniqueRequest, as 061
// CPurchaseLogic.InternalPurchasesSync sends and reads it. The purchases the client sends in full (those
// it has not yet sent: store purchases, promo codes) are kept under their IDs, a newer client edit
// replacing an older one; a purchase it sends by ID only that the server does not hold comes back
// deleted. The answer carries all the user's purchases, the sent sessions as accounted (their activity
// counts against the game time of the purchases that have one) and the game time left.
using System;
using System.Linq;
using PGPurchaseDecl1;

namespace Server
{
	internal sealed partial class CPurchaseRequests
	{
		/// <summary>
		/// The game time left: for every active purchase that has one, its game time less the accounted
		/// activity of the sessions begun since it was bought (never below nothing).
		/// </summary>
		public static TimeSpan GameTimeGet(SUserRecord iUser)
		{
			TimeSpan tmsResult = TimeSpan.Zero;
			foreach (SPurchaseRecord clsPurchase in iUser.Purchases.Values.Where(clsItem => clsItem.IsActive && clsItem.GameTime.HasValue))
			{
				TimeSpan tmsPlayed = TimeSpan.FromTicks(iUser.Sessions.Values.Where(clsSession => clsPurchase.PurchaseDate == null || clsSession.BeginDate >= clsPurchase.PurchaseDate.Value)
					.Sum(clsSession => clsSession.AccountedActivityDuration.Ticks));
				if (clsPurchase.GameTime.Value > tmsPlayed)
				{
					tmsResult += clsPurchase.GameTime.Value - tmsPlayed;
				}
			}
			return tmsResult;
		}

		private object PurchaseSync8(SPurchaseSync8Params iParams)
		{
			DateTime dtmNow = DateTime.UtcNow;
			SPurchaseSync8Result clsResult = new SPurchaseSync8Result();
			lock (mclsStore.Lock)
			{
				SUserRecord clsUser = mclsStore.UserGet(iParams.RequestInfo.UserID);
				if (clsUser == null)
				{
					throw new InvalidOperationException("Unknown user " + iParams.RequestInfo.UserID + ": it has not synced its settings.");
				}
				foreach (SPurchaseSync8PurchaseData clsSent in iParams.Purchases)
				{
					clsUser.Purchases.TryGetValue(clsSent.ID, out SPurchaseRecord clsPurchase);
					if (clsSent.ClientLastUpdateDate == null)
					{
						if (clsPurchase == null)
						{
							clsResult.Purchases.Add(new SPurchaseSync8PurchaseData { ID = clsSent.ID, IsDeleted = true });
						}
						continue;
					}
					if (clsPurchase == null)
					{
						clsPurchase = new SPurchaseRecord { ID = clsSent.ID };
						clsUser.Purchases.Add(clsPurchase.ID, clsPurchase);
					}
					else if (clsPurchase.ClientLastUpdateDate > clsSent.ClientLastUpdateDate)
					{
						continue;
					}
					clsPurchase.IsActive = clsSent.IsActive;
					clsPurchase.DeviceID = clsSent.DeviceID;
					clsPurchase.PurchaseDate = clsSent.PurchaseDate;
					clsPurchase.EndDate = clsSent.EndDate;
					clsPurchase.GameTime = clsSent.GameTime;
					clsPurchase.IsConsumed = clsSent.IsConsumed;
					clsPurchase.PromoCodeID = clsSent.PromoCodeID;
					clsPurchase.StoreProductID = clsSent.StoreProductID;
					clsPurchase.StorePurchaseID = clsSent.StorePurchaseID;
					clsPurchase.Sum = clsSent.Sum;
					clsPurchase.ClientLastUpdateDate = clsSent.ClientLastUpdateDate;
					clsPurchase.ServerLastUpdateDate = dtmNow;
					clsPurchase.FunctionalityType = clsSent.FunctionalityType;
					clsPurchase.SourceType = clsSent.SourceType;
					clsPurchase.ContentShortID = clsSent.ContentShortID;
					clsPurchase.ContentItemID = clsSent.ContentItemID;
					clsPurchase.InternalCurrencySum = clsSent.InternalCurrencySum;
					clsPurchase.InternalCurrencyVersion = clsSent.InternalCurrencyVersion;
				}
				foreach (SPurchaseSync8ParamsSessionData clsSent in iParams.Sessions)
				{
					if (!clsUser.Sessions.TryGetValue(clsSent.ID, out SSessionRecord clsSession))
					{
						clsSession = new SSessionRecord { ID = clsSent.ID, DeviceID = iParams.RequestInfo.DeviceID, ClientDate = clsSent.LastUpdateDate };
						clsUser.Sessions.Add(clsSession.ID, clsSession);
					}
					clsSession.BeginDate = clsSent.BeginDate;
					clsSession.LastUpdateDate = clsSent.LastUpdateDate;
					clsSession.ActivityDuration = clsSent.ActivityDuration;
					clsSession.AccountedActivityDuration = clsSent.ActivityDuration;
					clsResult.AccountedSessions.Add(new SPurchaseSync8ResultSessionData { ID = clsSession.ID, AccountedActivityDuration = clsSession.AccountedActivityDuration });
				}
				mclsStore.UserSave(clsUser);
				foreach (SPurchaseRecord clsPurchase in clsUser.Purchases.Values)
				{
					clsResult.Purchases.Add(new SPurchaseSync8PurchaseData
					{
						ID = clsPurchase.ID,
						IsActive = clsPurchase.IsActive,
						DeviceID = clsPurchase.DeviceID,
						PurchaseDate = clsPurchase.PurchaseDate,
						EndDate = clsPurchase.EndDate,
						GameTime = clsPurchase.GameTime,
						IsConsumed = clsPurchase.IsConsumed,
						SourceType = clsPurchase.SourceType,
						PromoCodeID = clsPurchase.PromoCodeID,
						StoreProductID = clsPurchase.StoreProductID,
						StorePurchaseID = clsPurchase.StorePurchaseID,
						Sum = clsPurchase.Sum,
						ClientLastUpdateDate = clsPurchase.ClientLastUpdateDate,
						ServerLastUpdateDate = clsPurchase.ServerLastUpdateDate,
						FunctionalityType = clsPurchase.FunctionalityType,
						ContentShortID = clsPurchase.ContentShortID,
						ContentItemID = clsPurchase.ContentItemID,
						InternalCurrencySum = clsPurchase.InternalCurrencySum,
						InternalCurrencyVersion = clsPurchase.InternalCurrencyVersion,
					});
				}
				clsResult.UserGameTime = GameTimeGet(clsUser);
			}
			return clsResult;
		}
	}
}
