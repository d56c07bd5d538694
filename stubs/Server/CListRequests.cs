// Stands in for the app's own server: what it hands out from lists kept in the data folder -
// PGMessageManager1 (MessagesSync1: messages.json, the inbox of the cabinet page), PGNotificationManager1
// (NotificationsGet1: notifications.json), PGSpecialOfferManager1 (SpecialOffersGet4: specialoffers.json)
// and PGRatingManager1 (RatingsGet1: ratings.json; RatingsSync1 and RatingCurrentValueGet1 keep and
// compare the users' rating items). A list file that is missing means an empty list. notifications.json,
// specialoffers.json and ratings.json hold the result types (SNotificationsGet1Result ...) as JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using PGMessageDecl1;
using PGNotificationDecl1;
using PGRatingDecl1;
using PGSpecialOfferDecl1;

namespace Server
{
	/// <summary>An entry of messages.json: a message, for every user of every application unless narrowed.</summary>
	public sealed class SMessageRecord
	{
		public Guid ID;
		public Guid? ApplicationID;
		public List<Guid> UserIDs;
		public DateTime BeginDate;
		public DateTime EndDate;
		public bool EnforcedShow;
		public string Caption;
		public string Text;
		public MessagesSync1MessageRepeatTypesEnum RepeatType;
		public long? RepeatFrequency;
	}

	internal sealed class CListRequests
	{
		private readonly CStore mclsStore;

		private CListRequests(CStore iStore)
		{
			mclsStore = iStore;
		}

		public static void Register(CRequestDispatcher iDispatcher, CStore iStore)
		{
			CListRequests clsRequests = new CListRequests(iStore);
			iDispatcher.Register<SMessagesSync1Params>("PGMessageManager1.CMessagesSync1UniqueRequest", clsRequests.MessagesSync1);
			iDispatcher.Register<SNotificationsGet1Params>("PGNotificationManager1.CNotificationsGet1UniqueRequest", clsRequests.NotificationsGet1);
			iDispatcher.Register<SSpecialOffersGet4Params>("PGSpecialOfferManager1.CSpecialOffersGet4UniqueRequest", clsRequests.SpecialOffersGet4);
			iDispatcher.Register<SRatingsGet1Params>("PGRatingManager1.CRatingsGet1UniqueRequest", clsRequests.RatingsGet1);
			iDispatcher.Register<SRatingsSync1Params>("PGRatingManager1.CRatingsSync1UniqueRequest", clsRequests.RatingsSync1);
			iDispatcher.Register<SRatingCurrentValueGet1Params>("PGRatingManager1.CRatingCurrentValueGet1UniqueRequest", clsRequests.RatingCurrentValueGet1);
		}

		/// <summary>
		/// Records which messages the client has received and when it showed them, and answers with the
		/// messages for this user that have not ended and that the client has not yet reported received.
		/// </summary>
		private object MessagesSync1(SMessagesSync1Params iParams)
		{
			DateTime dtmNow = DateTime.UtcNow;
			SMessagesSync1Result clsResult = new SMessagesSync1Result { ServerDate = dtmNow };
			lock (mclsStore.Lock)
			{
				SUserRecord clsUser = mclsStore.UserGet(iParams.UserID);
				if (clsUser != null && iParams.Messages.Count > 0)
				{
					foreach (SMessagesSync1ParamsMessageData clsMessage in iParams.Messages)
					{
						clsUser.ReceivedMessages[clsMessage.MessageID] = clsMessage.ReceiveServerDate;
						if (!clsUser.MessageShows.TryGetValue(clsMessage.MessageID, out List<DateTime> lstShows))
						{
							lstShows = new List<DateTime>();
							clsUser.MessageShows.Add(clsMessage.MessageID, lstShows);
						}
						lstShows.AddRange(clsMessage.MessageShows.Select(clsShow => clsShow.Date).Where(dtmShow => !lstShows.Contains(dtmShow)));
					}
					mclsStore.UserSave(clsUser);
				}
				foreach (SMessageRecord clsMessage in mclsStore.DataGet<List<SMessageRecord>>("messages.json") ?? new List<SMessageRecord>())
				{
					if (clsMessage.EndDate >= dtmNow &&
						(clsMessage.ApplicationID == null || clsMessage.ApplicationID == iParams.ApplicationID) &&
						(clsMessage.UserIDs == null || clsMessage.UserIDs.Count == 0 || clsMessage.UserIDs.Contains(iParams.UserID)) &&
						(clsUser == null || !clsUser.ReceivedMessages.ContainsKey(clsMessage.ID)) &&
						!iParams.Messages.Any(clsReceived => clsReceived.MessageID == clsMessage.ID))
					{
						clsResult.Messages.Add(new SMessagesSync1ResultMessageData
						{
							ID = clsMessage.ID,
							BeginDate = clsMessage.BeginDate,
							EndDate = clsMessage.EndDate,
							EnforcedShow = clsMessage.EnforcedShow,
							Caption = clsMessage.Caption,
							Text = clsMessage.Text,
							RepeatType = clsMessage.RepeatType,
							RepeatFrequency = clsMessage.RepeatFrequency,
						});
					}
				}
			}
			return clsResult;
		}

		private object NotificationsGet1(SNotificationsGet1Params iParams)
		{
			lock (mclsStore.Lock)
			{
				return mclsStore.DataGet<SNotificationsGet1Result>("notifications.json") ?? new SNotificationsGet1Result();
			}
		}

		private object SpecialOffersGet4(SSpecialOffersGet4Params iParams)
		{
			lock (mclsStore.Lock)
			{
				return mclsStore.DataGet<SSpecialOffersGet4Result>("specialoffers.json") ?? new SSpecialOffersGet4Result();
			}
		}

		private object RatingsGet1(SRatingsGet1Params iParams)
		{
			SRatingsGet1Result clsResult;
			lock (mclsStore.Lock)
			{
				clsResult = mclsStore.DataGet<SRatingsGet1Result>("ratings.json") ?? new SRatingsGet1Result();
			}
			if (iParams.OnlyActive)
			{
				DateTime dtmNow = DateTime.UtcNow;
				clsResult.Ratings.RemoveAll(clsRating => clsRating.BeginDate > dtmNow || clsRating.EndDate < dtmNow);
			}
			return clsResult;
		}

		/// <summary>Keeps the user's closed rating items (by item ID) and reports each one kept.</summary>
		private object RatingsSync1(SRatingsSync1Params iParams)
		{
			SRatingsSync1Result clsResult = new SRatingsSync1Result();
			lock (mclsStore.Lock)
			{
				SUserRecord clsUser = mclsStore.UserGet(iParams.RequestInfo.UserID);
				if (clsUser == null)
				{
					throw new InvalidOperationException("Unknown user " + iParams.RequestInfo.UserID + ".");
				}
				foreach (SRatingsSync1RatingData clsRating in iParams.Ratings)
				{
					foreach (SRatingsSync1RatingItemData clsItem in clsRating.RatingItems)
					{
						clsUser.RatingItems.RemoveAll(clsStored => clsStored.ID == clsItem.ID);
						clsUser.RatingItems.Add(new SRatingItemRecord { RatingID = clsRating.RatingID, ContentItemID = clsRating.ContentItemID, ID = clsItem.ID, BeginDate = clsItem.BeginDate, EndDate = clsItem.EndDate, Value = clsItem.Value });
						clsResult.SavedRatingItems.Add(new SRatingsSync1SavedRatingItemData { RatingID = clsRating.RatingID, ContentItemID = clsRating.ContentItemID, UserRatingItemID = clsItem.ID });
					}
				}
				mclsStore.UserSave(clsUser);
			}
			return clsResult;
		}

		/// <summary>
		/// A user's value in a rating is the sum of its items there; the answer also counts the users with
		/// a value in that rating and those whose value is below the user's.
		/// </summary>
		private object RatingCurrentValueGet1(SRatingCurrentValueGet1Params iParams)
		{
			SRatingCurrentValueGet1Result clsResult = new SRatingCurrentValueGet1Result();
			lock (mclsStore.Lock)
			{
				foreach (SRatingCurrentValueGet1ParamsRatingData clsRating in iParams.Ratings)
				{
					Dictionary<Guid, long> dicValues = new Dictionary<Guid, long>();
					foreach (SUserRecord clsUser in mclsStore.Users)
					{
						List<SRatingItemRecord> lstItems = clsUser.RatingItems.Where(clsItem => clsItem.RatingID == clsRating.RatingID && clsItem.ContentItemID == clsRating.ContentItemID).ToList();
						if (lstItems.Count > 0)
						{
							dicValues.Add(clsUser.ID, lstItems.Sum(clsItem => clsItem.Value));
						}
					}
					dicValues.TryGetValue(iParams.RequestInfo.UserID, out long lngValue);
					clsResult.Ratings.Add(new SRatingCurrentValueGet1ResultRatingData
					{
						RatingID = clsRating.RatingID,
						ContentItemID = clsRating.ContentItemID,
						RatingCurrentValue = lngValue,
						AllUserRatingsCount = dicValues.Count,
						UserRatingsLessCurrentValue = dicValues.Values.Count(lngOther => lngOther < lngValue),
					});
				}
			}
			return clsResult;
		}
	}
}
