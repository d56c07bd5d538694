/*
 * Builds one app-side user record from per-device roaming records, and prepares a lesson's content
 * and dictionary data for the current user. UserDataFromUserRoamingDataGet sorts the records
 * newest first. It copies sessions and lesson progress from every device, takes settings,
 * messages, ratings and system-message shows only from the current device, and takes purchases
 * from the current device or, on request, all devices. It merges per-content lesson progress
 * through UserContentLessonsDataAdd. ContentLessonsLessonDataPrepare refreshes local files and
 * loads lesson, dictionary and exam data; while old local settings exist it processes every
 * lesson, saves, then deletes them. It then calls LessonDataToDictionaryDataAdd to carry the
 * lesson's dictionary answers into the user's dictionary state.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using GalroRio;
using PGApplicationDecl1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using ElvaNix;
using PGFileDecl1;
using PGRatingDecl1;
using PGMessageDecl1;
using PGContentDecl1;
using PGSpecialOfferDecl1;
using PGUserDecl1;
using PGNotificationDecl1;
using PGPurchaseDecl1;

using System.Security.Authentication;
using PGLocalizationConstManager1;
using AIPortableApplicationService1;
using PGDataLoader3;
using AIPortableService2;

namespace PGSettingsLogic1
{
    public partial class CSettingsLogic : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        #region  Private Static Methods

        /// <summary>
        /// Merges roaming records that share a user into one SUserData. It reads records newest
        /// first, so where a later duplicate is skipped, the more recently edited record's value
        /// stays. iCurrentDeviceID decides which record supplies per-device settings.
        /// iDefaultContentShortID files rewards and lesson progress that carry no content ID of
        /// their own. iAddPurchasesFromAllDevices widens purchase copying beyond the current
        /// device. If no record belongs to the current device, the settings come from
        /// UserDefaultSettingsSet instead.
        /// </summary>
        private static SUserData UserDataFromUserRoamingDataGet(Guid iCurrentDeviceID, List<SUserRoamingData> iUserRoamingDatas, string iDefaultContentShortID, bool iAddPurchasesFromAllDevices)
        {
            // The signature text and the name/value table of arguments go to CExceptionService
            // before and after the body, together with any exception caught. SenderObject is null
            // because the method is static and has no instance to pass.
            const string METHOD_NAME = "UserDataFromUserRoamingDataGet(System.Guid, System.Collections.Generic.List<PGUserDataDecl1.SUserRoamingData>, System.String, System.Boolean)";
            IExceptionHandle SenderObject = null;
            object[,] ParametersData = new object[,] { { "iCurrentDeviceID", iCurrentDeviceID },
                                                       { "iUserRoamingDatas", iUserRoamingDatas },
                                                       { "iDefaultContentShortID", iDefaultContentShortID },                                            
                                                       { "iAddPurchasesFromAllDevices", iAddPurchasesFromAllDevices } };

            // pclsException stays null in this method, and BeforeBodyProcess fills
            // pclsExceptionAdd by reference; both are handed on to AfterBodyProcess.
            CException pclsException = null;
            CException pclsExceptionAdd = null;

            SUserData retValue = null;
            // Holds the exception from the body, if any, instead of rethrowing it. The single
            // AfterBodyProcess call after the try then handles both the success and the failure
            // path.
            Exception exException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch, SenderObject, typeof(CSettingsLogic), METHOD_NAME, ref pclsExceptionAdd);

                retValue = new SUserData();
                // The ID is read from the first record as passed in, before sorting, and no other
                // record's UserID is compared. An empty list makes this index throw, which lands
                // in the catch with only an empty SUserData created.
                retValue.ID = iUserRoamingDatas[0].UserID;

                DateTime dtmNow = DateTime.UtcNow;


                // Ordering ascending by elapsed time since LastEditDate puts the newest edit
                // first. For example, records edited 1 hour and 5 hours ago give spans of 1h and
                // 5h, so the 1-hour record is processed first.
                var usersRoamingData = iUserRoamingDatas.OrderBy(clsUserRoamingData => dtmNow.Subtract(clsUserRoamingData.LastEditDate.ToUniversalTime())).ToList<SUserRoamingData>();

                // Set when any record matches the current device. If it stays false, the settings
                // fields below are never assigned and defaults are applied after the loop.
                bool CurrentDeviceDataLoaded = false;
                foreach (SUserRoamingData clsUserRoamingData in usersRoamingData)
                {
                    // Sessions are copied from every device, not just the current one, and each
                    // copy is tagged with the DeviceID of the record it came from.
                    foreach (SUserSession clsSession in clsUserRoamingData.Sessions.Values)
                    {
                        SUserSessionData clsSessionData = new SUserSessionData();

                        clsSessionData.AccountedActivityDuration = clsSession.AccountedActivityDuration;

                        // Item rewards without a content ID are filed under
                        // iDefaultContentShortID, with each SGuid key unwrapped to its Value. They
                        // go in first, so AnswersReward entries below for the same content ID
                        // merge into this same inner dictionary.
                        if (clsSession.ContentItemsReward != null)
                        {
                            clsSessionData.AnswersReward.Add(iDefaultContentShortID, clsSession.ContentItemsReward.ToDictionary(clsContentItem => clsContentItem.Key.Value,
                                                                                                                                clsContentItem => clsContentItem.Value));
                        }

                        if (clsSession.AnswersReward != null)
                        {
                            // Rewards are grouped by content short ID, then by content item. A
                            // missing inner dictionary is created on first use, so the order of
                            // entries in the session does not matter.
                            foreach (SUserSessionAnswersReward clsRewardData in clsSession.AnswersReward)
                            {
                                Dictionary<Guid, long> dicReward;
                                if (!clsSessionData.AnswersReward.TryGetValue(clsRewardData.ContentShortID, out dicReward))
                                {
                                    dicReward = new Dictionary<Guid, long>();
                                    clsSessionData.AnswersReward.Add(clsRewardData.ContentShortID, dicReward);
                                }

                                // Repeated rewards for one item are summed. For example, two
                                // entries for the same content and item with rewards 3 and 5 leave
                                // 8.
                                if (dicReward.ContainsKey(clsRewardData.ContentItemID))
                                {
                                    dicReward[clsRewardData.ContentItemID] += clsRewardData.Reward;
                                }
                                else
                                {
                                    dicReward.Add(clsRewardData.ContentItemID, clsRewardData.Reward);
                                }
                            }
                        }

                        // Each reward video is copied as a new SUserSessionRewardVideoData holding
                        // only its date and reward.
                        foreach (SUserSessionRewardVideo clsRewardVideo in clsSession.RewardVideos)
                        {
                            SUserSessionRewardVideoData clsVideo = new SUserSessionRewardVideoData();
                            clsVideo.Date = clsRewardVideo.Date;
                            clsVideo.Reward = clsRewardVideo.Reward;

                            clsSessionData.RewardVideos.Add(clsVideo);


                        }

                        // The currency total is derived from the videos copied just above, not
                        // read from the session. For example, videos rewarding 10 and 15 give 25,
                        // and a session without videos gives 0.
                        clsSessionData.RewardVideoInternalCurrency = clsSessionData.RewardVideos.Sum(clsRewardVideo => clsRewardVideo.Reward);


                        // A null version in the roaming session becomes the default value of its
                        // type.
                        clsSessionData.InternalCurrencyVersion = clsSession.InternalCurrencyVersion.GetValueOrDefault();


                        clsSessionData.ActivityDuration = clsSession.ActivityDuration;
                        clsSessionData.BeginDate = clsSession.BeginDate;
                        clsSessionData.ID = clsSession.ID;
                        // The device comes from the enclosing roaming record, since the session
                        // itself is not read for a device.
                        clsSessionData.DeviceID = clsUserRoamingData.DeviceID;
                        clsSessionData.LastUpdateDate = clsSession.LastUpdateDate;
                        clsSessionData.SendToServerDate = clsSession.SendToServerDate;

                        // Sessions are keyed by an SGuid built from the session ID.
                        retValue.Sessions.Add(new SGuid(clsSessionData.ID), clsSessionData);
                    }


                    // Everything in this block is personal to the device: links, preferences,
                    // messages, ratings and system-message shows are taken only from records whose
                    // DeviceID equals iCurrentDeviceID.
                    if (clsUserRoamingData.DeviceID == iCurrentDeviceID)
                    {
                        CurrentDeviceDataLoaded = true;

                        if (clsUserRoamingData.LinkedUserIDs != null)
                        {
                            foreach (SLinkedUser clsLinkedUser in clsUserRoamingData.LinkedUserIDs)
                            {
                                // Only the first link per LinkedUserID is kept. Because records
                                // are newest first, a later record cannot replace an entry already
                                // taken.
                                if (!retValue.LinkedUsers.ContainsKey(clsLinkedUser.LinkedUserID))
                                {
                                    retValue.LinkedUsers.Add(clsLinkedUser.LinkedUserID, clsLinkedUser);
                                }
                            }
                        }

                        if (clsUserRoamingData.LinkUserToIDs != null)
                        {
                            foreach (SLinkedUser clsLinkedUser in clsUserRoamingData.LinkUserToIDs)
                            {
                                if (!retValue.LinkUserTo.ContainsKey(clsLinkedUser.LinkedUserID))
                                {
                                    retValue.LinkUserTo.Add(clsLinkedUser.LinkedUserID, clsLinkedUser);
                                }
                            }
                        }

                        // These scalar settings are assigned again by every matching record. With
                        // more than one record for this device, the last one in sorted order, the
                        // oldest, is the one left in place.
                        retValue.AutoGoToNextTask = clsUserRoamingData.AutoGoToNextTask;
                        retValue.SayAnswerMode = clsUserRoamingData.SayAnswerMode;
                        retValue.SayAnswerTwice = clsUserRoamingData.SayAnswerTwice;

                        // A missing nullable preference is stored as false rather than left unset.
                        // HapticFeedback and WriteReviewDoNotAskMe below follow the same rule.
                        if (clsUserRoamingData.UseContraction != null)
                        {
                            retValue.UseContraction = clsUserRoamingData.UseContraction.Value;
                        }
                        else
                        {
                            retValue.UseContraction = false;
                        }

                        if (clsUserRoamingData.HapticFeedback != null)
                        {
                            retValue.HapticFeedback = clsUserRoamingData.HapticFeedback.Value;
                        }
                        else
                        {
                            retValue.HapticFeedback = false;
                        }

                        retValue.LastApplicationVersionDoNotAskMe = clsUserRoamingData.LastApplicationVersionDoNotAskMe;
                        retValue.LastApplicationVersionAskMe = clsUserRoamingData.LastApplicationVersionAskMe;

                        retValue.LastWorkContentShortID = clsUserRoamingData.LastWorkContentShortID;

                        if (clsUserRoamingData.WriteReviewDoNotAskMe != null)
                        {
                            retValue.WriteReviewDoNotAskMe = clsUserRoamingData.WriteReviewDoNotAskMe.Value;
                        }
                        else
                        {
                            retValue.WriteReviewDoNotAskMe = false;
                        }

                        retValue.WriteReviewMessageLastShowDate = clsUserRoamingData.WriteReviewMessageLastShowDate;
                        retValue.Authentications = clsUserRoamingData.Authentications;
                        retValue.LastAuthentication = clsUserRoamingData.LastAuthentication;

                        retValue.CreateDate = clsUserRoamingData.CreateDate;
                        retValue.Polyglot1ApplicationWorkMode = clsUserRoamingData.Polyglot1ApplicationWorkMode;

                        // A missing game time becomes TimeSpan.Zero.
                        if (clsUserRoamingData.GameTime != null)
                        {
                            retValue.GameTime = clsUserRoamingData.GameTime.Value;
                        }
                        else
                        {
                            retValue.GameTime = TimeSpan.Zero;
                        }

                        // Each message is rebuilt as SUserMessageData, with its show history
                        // copied entry by entry. Messages are keyed by an SGuid of the message ID.
                        foreach (SUserMessage clsUserMessage in clsUserRoamingData.Messages.Values)
                        {
                            SUserMessageData clsUserMessageData = new SUserMessageData();

                            clsUserMessageData.BeginDate = clsUserMessage.BeginDate;
                            clsUserMessageData.Caption = clsUserMessage.Caption;
                            clsUserMessageData.EndDate = clsUserMessage.EndDate;
                            clsUserMessageData.ID = clsUserMessage.ID;
                            clsUserMessageData.IsSendToServer = clsUserMessage.IsSendToServer;
                            clsUserMessageData.ReceiveServerDate = clsUserMessage.ReceiveServerDate;
                            clsUserMessageData.RepeatFrequency = clsUserMessage.RepeatFrequency;
                            clsUserMessageData.RepeatType = clsUserMessage.RepeatType;
                            clsUserMessageData.Text = clsUserMessage.Text;
                            clsUserMessageData.DoNotAskMe = clsUserMessage.DoNotAskMe;

                            // A null EnforcedShow is stored as false.
                            if (clsUserMessage.EnforcedShow != null)
                            {
                                clsUserMessageData.EnforcedShow = clsUserMessage.EnforcedShow.Value;
                            }
                            else
                            {
                                clsUserMessageData.EnforcedShow = false;
                            }


                            foreach (SUserMessageShow clsUserMessageShow in clsUserMessage.Shows)
                            {
                                SUserMessageShowData clsUserMessageShowData = new SUserMessageShowData();

                                clsUserMessageShowData.Date = clsUserMessageShow.Date;
                                clsUserMessageShowData.IsSendToServer = clsUserMessageShow.IsSendToServer;

                                clsUserMessageData.Shows.Add(clsUserMessageShowData);
                            }

                            retValue.Messages.Add(new SGuid(clsUserMessageData.ID), clsUserMessageData);

                        }

                        // Each rating is added to retValue before its items are filled in. The
                        // items are then appended to clsData.RatingItems, with the roaming
                        // CurrentValue stored as Value.
                        foreach (SUserRating clsUserRating in clsUserRoamingData.Ratings)
                        {
                            SClientUserRatingData clsData = new SClientUserRatingData();

                            clsData.AllUserRatingsCount = clsUserRating.AllUserRatingsCount;
                            clsData.ContentItemID = clsUserRating.ContentItemID;
                            clsData.RatingCurrentValue = clsUserRating.RatingCurrentValue;
                            clsData.RatingID = clsUserRating.RatingID;
                            clsData.UserRatingsLessCurrentValue = clsUserRating.UserRatingsLessCurrentValue;

                            retValue.Ratings.Add(clsData);

                            foreach (SUserRatingItem clsRatingItem in clsUserRating.RatingItems)
                            {
                                SClientUserRatingItemData clsItem = new SClientUserRatingItemData();
                                clsItem.BeginDate = clsRatingItem.BeginDate;
                                clsItem.Value = clsRatingItem.CurrentValue;
                                clsItem.EndDate = clsRatingItem.EndDate;
                                clsItem.ID = clsRatingItem.ID;
                                clsItem.IsSendToServer = clsRatingItem.IsSendToServer;

                                clsData.RatingItems.Add(clsItem);
                            }
                        }


                        // System-message shows are deduplicated on the triple MessageType,
                        // ContentShortID and ContentItemID. For a repeated triple only the latest
                        // Date is kept: shows dated 3 May and 7 May for the same triple leave one
                        // entry dated 7 May.
                        foreach (SUserSystemMessageShow clsSystemMessageShow in clsUserRoamingData.SystemMessageShows)
                        {
                            SClientUserSystemMessageShow ClientMessageShow =
                                retValue.SystemMessageShows.FirstOrDefault(clsMessage => clsMessage.MessageType == clsSystemMessageShow.MessageType &&
                                                                                         clsMessage.ContentShortID == clsSystemMessageShow.ContentShortID &&
                                                                                         clsMessage.ContentItemID == clsSystemMessageShow.ContentItemID);
                            if (ClientMessageShow == null)
                            {
                                ClientMessageShow = new SClientUserSystemMessageShow();
                                ClientMessageShow.MessageType = clsSystemMessageShow.MessageType;
                                ClientMessageShow.ContentShortID = clsSystemMessageShow.ContentShortID;
                                ClientMessageShow.ContentItemID = clsSystemMessageShow.ContentItemID;
                                ClientMessageShow.Date = clsSystemMessageShow.Date;

                                retValue.SystemMessageShows.Add(ClientMessageShow);
                            }
                            else
                            {
                                if (ClientMessageShow.Date < clsSystemMessageShow.Date)
                                {
                                    ClientMessageShow.Date = clsSystemMessageShow.Date;
                                }
                            }
                        }
                    }

                    // Purchases always come from the current device. They come from other devices
                    // only when iAddPurchasesFromAllDevices is true.
                    if (clsUserRoamingData.DeviceID == iCurrentDeviceID || iAddPurchasesFromAllDevices)
                    {
                        foreach (SUserPurchase clsUserPurchase in clsUserRoamingData.Purchases.Values)
                        {
                            SGuid PurchaseID = new SGuid(clsUserPurchase.ID);

                            // A purchase ID already present is skipped. With newest-first order,
                            // the copy from the most recently edited record wins; for example, the
                            // same purchase on records edited 1h and 5h ago keeps the 1h copy.
                            if (!retValue.Purchases.ContainsKey(PurchaseID))
                            {
                                SUserPurchaseData clsPurchase = new SUserPurchaseData();

                                clsPurchase.ClientLastUpdateDate = clsUserPurchase.ClientLastUpdateDate;
                                clsPurchase.SendToServer = clsUserPurchase.SendToServer;
                                clsPurchase.DeviceID = clsUserPurchase.DeviceID;
                                clsPurchase.FunctionalityType = clsUserPurchase.FunctionalityType;
                                clsPurchase.ContentShortID = clsUserPurchase.ShortContentID;
                                clsPurchase.ContentItemID = clsUserPurchase.ContentItemID;

                                // When the roaming sum is null, InternalCurrencySum is left at
                                // whatever a new SUserPurchaseData holds.
                                if (clsUserPurchase.InternalCurrencySum != null)
                                {
                                    clsPurchase.InternalCurrencySum = clsUserPurchase.InternalCurrencySum.Value;
                                }

                                // A null currency version becomes the default value of its type,
                                // as in the session copy above.
                                clsPurchase.InternalCurrencyVersion = clsUserPurchase.InternalCurrencyVersion.GetValueOrDefault();

                                clsPurchase.GameTime = clsUserPurchase.GameTime;

                                clsPurchase.ID = clsUserPurchase.ID;
                                clsPurchase.IsActive = clsUserPurchase.IsActive;
                                clsPurchase.IsConsumed = clsUserPurchase.IsConsumed;
                                clsPurchase.PromoCodeID = clsUserPurchase.PromoCodeID;
                                clsPurchase.PurchaseDate = clsUserPurchase.PurchaseDate;
                                clsPurchase.EndDate = clsUserPurchase.EndDate;
                                clsPurchase.ServerLastUpdateDate = clsUserPurchase.ServerLastUpdateDate;
                                clsPurchase.SourceType = clsUserPurchase.SourceType;
                                clsPurchase.StoreProductID = clsUserPurchase.StoreProductID;
                                clsPurchase.StorePurchaseID = clsUserPurchase.StorePurchaseID;
                                clsPurchase.Sum = clsUserPurchase.Sum;

                                retValue.Purchases.Add(new SGuid(clsPurchase.ID), clsPurchase);
                            }
                        }
                    }



                    // Lesson progress is merged from every device, grouped by content short ID.
                    // The first record to mention a content creates its
                    // SAppUserContentLessonsData, and later records add into the same object.
                    if (clsUserRoamingData.ContentLessons != null)
                    {
                        foreach (SUserContentLessonsData clsContentLessonsData in clsUserRoamingData.ContentLessons.Values)
                        {
                            SAppUserContentLessonsData clsAppContentLessonsData;
                            if (!retValue.ContentLessons.TryGetValue(clsContentLessonsData.ContentShortID, out clsAppContentLessonsData))
                            {
                                clsAppContentLessonsData = new SAppUserContentLessonsData();
                                clsAppContentLessonsData.ContentShortID = clsContentLessonsData.ContentShortID;

                                retValue.ContentLessons.Add(clsAppContentLessonsData.ContentShortID, clsAppContentLessonsData);
                            }

                            // Only the current device's record is allowed to set the last-worked
                            // lesson and exam. Other devices contribute lessons, dictionaries,
                            // exams and statistics only.
                            bool IsCurrentDeviceData = (clsUserRoamingData.DeviceID == iCurrentDeviceID);

                            UserContentLessonsDataAdd(IsCurrentDeviceData, clsContentLessonsData.LastWorkExam, clsContentLessonsData.LastWorkLessonID,
                                                      clsContentLessonsData.Dictionaries, clsContentLessonsData.Lessons, clsContentLessonsData.Exams,
                                                      clsContentLessonsData.ExamStatistics, clsAppContentLessonsData);

                        }

                    }

                    // Records with no per-content lessons keep their progress in top-level fields.
                    // That progress is filed under iDefaultContentShortID, and nothing is filed
                    // when that ID is null.
                    if (iDefaultContentShortID != null)
                    {
                        if (clsUserRoamingData.ContentLessons == null || clsUserRoamingData.ContentLessons.Count == 0)
                        {
                            SAppUserContentLessonsData clsAppContentLessonsData;
                            if (!retValue.ContentLessons.TryGetValue(iDefaultContentShortID, out clsAppContentLessonsData))
                            {
                                clsAppContentLessonsData = new SAppUserContentLessonsData();
                                clsAppContentLessonsData.ContentShortID = iDefaultContentShortID;

                                retValue.ContentLessons.Add(clsAppContentLessonsData.ContentShortID, clsAppContentLessonsData);
                            }

                            bool IsCurrentDeviceData = (clsUserRoamingData.DeviceID == iCurrentDeviceID);

                            UserContentLessonsDataAdd(IsCurrentDeviceData, clsUserRoamingData.LastWorkExam, clsUserRoamingData.LastWorkLessonID,
                                                        clsUserRoamingData.Dictionaries, clsUserRoamingData.Lessons, clsUserRoamingData.Exams,
                                                        clsUserRoamingData.ExamStatistics, clsAppContentLessonsData);
                        }
                    }
                }



                // When no record came from the current device, the settings fields were never
                // assigned in the loop, so the object is handed to UserDefaultSettingsSet.
                if (!CurrentDeviceDataLoaded)
                {
                    UserDefaultSettingsSet(retValue);
                }

            }
            catch (Exception ex)
            {
                // The exception is only recorded here; AfterBodyProcess receives it below.
                exException = ex;

            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Catch, SenderObject, exException, pclsExceptionAdd, ParametersData, pclsException);

            // Returns whatever retValue holds when the body finished or stopped, provided
            // AfterBodyProcess returns normally.
            return retValue;
        }



        /// <summary>
        /// Adds one device's lesson progress for one content into iAppUserContentLessonsData, which
        /// the caller keeps across devices. Lessons, dictionaries and exams go one by one through
        /// the CCommon sync methods. Exam statistics are appended to a shared aggregation. Any of
        /// the collections may be null, in which case it is skipped.
        /// </summary>
        private static void UserContentLessonsDataAdd(bool iIsCurrentDeviceData, bool? iLastWorkExam, Guid? iLastWorkLessonID, Dictionary<SGuid, SUserNewDictionary> iDictionaries, 
                                                                                                                                Dictionary<SGuid, SUserLesson> iLessons, 
                                                                                                                                Dictionary<SGuid, SUserExam> iExams, 
                                                                                                                                SUserLessonStatisticsAggregation iExamStatistics,
                                                                                                                                SAppUserContentLessonsData iAppUserContentLessonsData)
        {
            const string METHOD_NAME = "UserContentLessonsDataAdd(System.Boolean, System.Nullable<System.Boolean>, System.Nullable<System.Guid>, System.Collections.Generic.Dictionary<AIPortableService2.SGuid, PGUserDataDecl1.SUserNewDictionary>, System.Collections.Generic.Dictionary<AIPortableService2.SGuid, PGUserDataDecl1.SUserLesson>, System.Collections.Generic.Dictionary<AIPortableService2.SGuid, PGUserDataDecl1.SUserExam>, PGUserDataDecl1.SUserLessonStatisticsAggregation, GarviViaCommonLogicDecl1.SAppUserContentLessonsData)";
            // SenderObject is null because the method is static; the name and argument table serve
            // the CExceptionService calls only.
            IExceptionHandle SenderObject = null;
            object[,] ParametersData = new object[,] { { "iIsCurrentDeviceData", iIsCurrentDeviceData },
                                                       { "iLastWorkExam", iLastWorkExam },
                                                       { "iLastWorkLessonID", iLastWorkLessonID },
                                                       { "iDictionaries", iDictionaries }, 
                                                       { "iLessons", iLessons },
                                                       { "iExams", iExams },
                                                       {"iExamStatistics", iExamStatistics },
                                                       { "iAppUserContentLessonsData", iAppUserContentLessonsData } };

            CException pclsException = null;
            CException pclsExceptionAdd = null;

            Exception exException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch, SenderObject, typeof(CSettingsLogic), METHOD_NAME, ref pclsExceptionAdd);

                // Only the current device's data sets the last-worked fields. LastWorkExam changes
                // only when a value is given, while LastWorkLessonID is assigned even when null
                // and so can clear an earlier value.
                if (iIsCurrentDeviceData)
                {
                    if (iLastWorkExam != null)
                    {
                        iAppUserContentLessonsData.LastWorkExam = iLastWorkExam.Value;
                    }

                    iAppUserContentLessonsData.LastWorkLessonID = iLastWorkLessonID;
                }


                // Lessons are synced first, then dictionaries, then exams, each item passed with
                // the shared target object.
                if (iLessons != null)
                {
                    foreach (SUserLesson clsUserLesson in iLessons.Values)
                    {
                        CCommon.UserLessonSync(iAppUserContentLessonsData, clsUserLesson);
                    }

                }

                if (iDictionaries != null)
                {
                    foreach (SUserNewDictionary clsUserNewDictionary in iDictionaries.Values)
                    {
                        CCommon.UserDictionarySync(iAppUserContentLessonsData, clsUserNewDictionary);
                    }
                }

                if (iExams != null)
                {
                    foreach (SUserExam clsUserExam in iExams.Values)
                    {
                        CCommon.UserExamSync(iAppUserContentLessonsData, clsUserExam);
                    }
                }

                // The aggregation object is created on first use, with LessonID null, and each
                // later device's statistics are appended to that same object by
                // CStatisticsLogic.StatisticsAppend.
                if (iExamStatistics != null)
                {
                    if (iAppUserContentLessonsData.ExamAggregatedStatistics == null)
                    {
                        iAppUserContentLessonsData.ExamAggregatedStatistics = new SRTUserLessonStatisticsAggregation();
                        iAppUserContentLessonsData.ExamAggregatedStatistics.LessonID = null;
                    }

                    CStatisticsLogic.StatisticsAppend(iExamStatistics, iAppUserContentLessonsData.ExamAggregatedStatistics);
                }
            }
            catch (Exception ex)
            {
                exException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Catch, SenderObject, exException, pclsExceptionAdd, ParametersData, pclsException);
        }






        /// <summary>
        /// Applies a lesson's dictionary answers to the user's dictionary. It uses only the
        /// lesson's dictionary word forms that map to a word meaning, and marks a meaning as
        /// remembered when its word form has enough answers in a row. It then recalculates the
        /// dictionary's learn state when no learn rounds exist, and moves a not-learned lesson to
        /// in-progress once the dictionary is no longer not learned.
        /// </summary>
        private void LessonDataToDictionaryDataAdd(SApplicationContentLessonsData iApplicationContentLessoonsData, SUserDictionaryData iDictionaryData, SUserLessonData iLessonData, HashSet<SGuid> iLessonDictionaryWordForms)
        {
            const string METHOD_NAME = "LessonDataToDictionaryDataAdd(GarviViaCommonLogicDecl1.SApplicationContentLessonsData, GarviViaCommonLogicDecl1.SUserDictionaryData, GarviViaCommonLogicDecl1.SUserLessonData, System.Collections.Generic.HashSet<AIPortableService2.SGuid>)";
            IExceptionHandle SenderObject = this;
            object[,] ParametersData = new object[,] { { "iApplicationContentLessoonsData", iApplicationContentLessoonsData },
                                                       { "iDictionaryData", iDictionaryData },
                                                       { "iLessonData", iLessonData },
                                                       { "iLessonDictionaryWordForms", iLessonDictionaryWordForms }  };

            CException pclsException = null;
            CException pclsExceptionAdd = null;

            Exception exException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch, SenderObject, typeof(CSettingsLogic), METHOD_NAME, ref pclsExceptionAdd);

                // Each dictionary answer is looked at on its own. An answer is skipped when it
                // yields no word form ID, when the word form has no meaning in the content, or
                // when the word form is not in iLessonDictionaryWordForms.
                foreach (SUserAnswerData clsUserAnswerData in iLessonData.DetailsData.DictionaryAnswers.Values)
                {
                    Guid? WordFormID = CCommon.DictionaryAnswerWordFormIDGet(clsUserAnswerData);
                    SDictionaryWordMeaning clsWordMeaning;
                    if (WordFormID != null && iApplicationContentLessoonsData.DictionaryWordMeaningByWordFormID.TryGetValue(new SGuid(WordFormID.Value), out clsWordMeaning))
                    {
                        if (iLessonDictionaryWordForms.Contains(new SGuid(WordFormID.Value)))
                        {
                            //Нужно ко всем такам ответам применить то же изучение, что и в UpdateDictionaryWordMeaningState, т.к. оно не учитывает словоформы

                            SDictionaryWordMeaningStatistics clsWordMeaningStatistics = null;
                            // A missing statistics entry leaves clsWordMeaningStatistics null,
                            // which the next check treats like NotLearned.
                            iDictionaryData.DetailsData.WordMeaningStatistics.TryGetValue(clsWordMeaning.ID.Value, out clsWordMeaningStatistics);

                            // Meanings already past NotLearned are left alone, so this step can
                            // raise a meaning's state but never lower or reset it.
                            if (clsWordMeaningStatistics == null || clsWordMeaningStatistics.State == LessonStatesEnum.NotLearned)
                            {
                                //Действует логика из UpdateDictionaryWordMeaningState

                                if (iLessonData.DetailsData.WordStatistics[new SGuid(WordFormID.Value)].EvveVosInARowCount >= CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
                                {
                                    // The statistics entry is created only once the threshold is
                                    // met. Word forms below it leave no new entry behind.
                                    if (clsWordMeaningStatistics == null)
                                    {
                                        clsWordMeaningStatistics = new SDictionaryWordMeaningStatistics();
                                        clsWordMeaningStatistics.WordMeaningID = clsWordMeaning.ID.Value;
                                        iDictionaryData.DetailsData.WordMeaningStatistics.Add(clsWordMeaningStatistics.WordMeaningID, clsWordMeaningStatistics);
                                    }

                                    // A qualifying meaning is set to Remembered, with one remember
                                    // count and one word card, in the three-day repeat mode.
                                    // Because the test is >=, a count exactly equal to
                                    // DICTIONARY_EVVEVOSINAROW_COUNT already qualifies.
                                    clsWordMeaningStatistics.RememberNotRememberCount = 1;
                                    clsWordMeaningStatistics.State = LessonStatesEnum.Remembered;
                                    clsWordMeaningStatistics.WordCardCount = 1;
                                    clsWordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.QuestionToAnswer_3DaysRepeat;
                                }

                            }


                        }
                    }
                }


                // The learn state is recalculated from the dictionary and its meaning statistics
                // only while no learn rounds exist. Once a round exists, LearnState is left as it
                // is.
                if (iDictionaryData.DetailsData.LearnRounds.Count == 0)
                {
                    // The dictionary is read with an indexer, so a DictionaryID missing from the
                    // content throws and ends the method through the catch below.
                    SDictionary clsDictionary = iApplicationContentLessoonsData.Dictionaries[new SGuid(iDictionaryData.DictionaryID)];

                    iDictionaryData.LearnState = CPolyglotCommonLogic.DictionaryLearnStateCalculate(clsDictionary, iDictionaryData.DetailsData.WordMeaningStatistics);
                }


                // A lesson only moves forward: a NotLearned lesson becomes InProgress when its
                // dictionary has any state other than NotLearned, and other lesson states are not
                // touched.
                if (iLessonData.LessonState == LessonStatesEnum.NotLearned)
                {
                    if (iDictionaryData.LearnState != LessonStatesEnum.NotLearned)
                    {
                        iLessonData.LessonState = LessonStatesEnum.InProgress;
                    }
                }

            }
            catch (Exception ex)
            {
                exException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Catch, SenderObject, exException, pclsExceptionAdd, ParametersData, pclsException);
        }


        /// <summary>
        /// The name the pages call ContentLessonsLessonDataPrepare by.
        /// </summary>
        public void LessonDataPrepare(SApplicationData iApplicationData, string iContentShortID, Guid iLessonID)
        {
            // Passes the arguments through unchanged, so both names do the same work.
            ContentLessonsLessonDataPrepare(iApplicationData, iContentShortID, iLessonID);
        }

        /// <summary>
        /// Prepares one lesson of a content for the current user. It reloads local files, loads the
        /// lesson, its dictionary and its word forms, then applies the lesson's dictionary answers
        /// to the user's dictionary data. When old local settings exist, every lesson on the
        /// content's main page and its exams are prepared, the application data is saved and the
        /// old settings are deleted.
        /// </summary>
        public void ContentLessonsLessonDataPrepare(SApplicationData iApplicationData, string iContentShortID, Guid iLessonID)
        {
            const string METHOD_NAME = "ContentLessonsLessonDataPrepare(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Guid)";
            // SenderObject is this instance, unlike the static merge methods above.
            IExceptionHandle SenderObject = this;
            object[,] ParametersData = new object[,] { { "iApplicationData", iApplicationData },
                                                       { "iContentShortID", iContentShortID },
                                                       { "iLessonID", iLessonID }};

            CException pclsException = null;
            CException pclsExceptionAdd = null;

            Exception exException = null;

            List<SFileSystemException> FileSystemExceptions = null;
            try
            {
                // FinallyWithTimeOut pairs with AfterFinalizerProcess in the finally block below,
                // not with AfterBodyProcess as in the other methods here.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FinallyWithTimeOut, SenderObject, typeof(CSettingsLogic), METHOD_NAME, ref pclsExceptionAdd);

                // The event is held reset while the body runs and set again in the finally block
                // whatever happened, so the pair always matches.
                mclsDisposeEvent.Reset();

                // File-system errors from the loading calls are gathered in this list rather than
                // thrown. The finally block sends them when any were collected.
                FileSystemExceptions = new List<SFileSystemException>();
                //Параметры в файловой системе могли обновиться - загрузить данные
                LocalFilesRefresh(FileSystemExceptions);

                // ContentLessonsCheck supplies the content's lesson data for iContentShortID,
                // which the lesson and dictionary lookups below rely on.
                SApplicationContentLessonsData clsContentLessonsData = ContentLessonsCheck(iApplicationData, iContentShortID);


                // The indexer requires a main file entry for iContentShortID; without one it
                // throws and the body ends in the catch.
                SFilesGroupData FilesGroupData = mdicContentMainFile[iContentShortID];

                // Will hold the word forms of the requested lesson, later passed to
                // LessonDataToDictionaryDataAdd.
                HashSet<SGuid> Resullt = null;
                // With old local settings present, every lesson on the main page is prepared in
                // one pass, followed by the exams, a save and removal of the old settings.
                if (mclsOldSettingsLogic.LocalSettingsExist())
                {
                    //Запускаем алгоритм загрузки объектов курса
                    foreach (SLessonMainPageData clsLessonMainPage in clsContentLessonsData.ContentMainData.LessonMainPageData.Values)
                    {
                        CContentLessonsLogic.ContentLessonsLessonContentPrepare(mclsStatistics, FilesGroupData, mdicFilesCache, iApplicationData,
                                                                            iContentShortID, mdicLocalFiles, mdicInstalledFiles, clsLessonMainPage.ID.Value);

                        SLesson Lesson = clsContentLessonsData.Lessons[new SGuid(clsLessonMainPage.ID.Value)];

                        HashSet<SGuid> ClearResult;
                        // Lessons without a DictionaryID get word forms from the lesson itself.
                        // Lessons with one have their dictionary prepared first and then read from
                        // clsContentLessonsData.Dictionaries.
                        if (Lesson.DictionaryID == null)
                        {
                            ClearResult = CCommon.OldDictionaryWordFormsGet(Lesson);
                        }
                        else
                        {
                            CContentLessonsLogic.ContentLessonsDictionaryDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, FilesGroupData, mdicFilesCache, iApplicationData,
                                                                             iContentShortID, mdicLocalFiles, mdicInstalledFiles, FileSystemExceptions, Lesson.DictionaryID.Value);


                            ClearResult = CCommon.NewDictionaryWordFormsGet(clsContentLessonsData.Dictionaries[Lesson.DictionaryID]);

                        }


                        // Each lesson is prepared with its own word form set, computed just above.
                        CContentLessonsLogic.ContentLessonsLessonDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, FilesGroupData, mdicFilesCache, iApplicationData,
                                                                      iContentShortID, mdicLocalFiles,
                                                                      mdicInstalledFiles, FileSystemExceptions, clsLessonMainPage.ID.Value, ClearResult);

                        // Only the set for the requested lesson is kept. If iLessonID is not among
                        // the main-page lessons, Resullt stays null after the loop.
                        if (clsLessonMainPage.ID.Value == iLessonID)
                        {
                            Resullt = ClearResult;
                        }

                    }

                    CContentLessonsLogic.ContentLessonsExamsDataLoad(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, FilesGroupData, mdicFilesCache, iApplicationData,
                                                                      iContentShortID, mdicLocalFiles, mdicInstalledFiles, FileSystemExceptions);

                    // The save comes before the delete. If saving throws, the delete is skipped,
                    // and the next call finds the old settings and runs this pass again.
                    InternalApplicationDataSave(iApplicationData, mdicLocalFiles, FileSystemExceptions);

                    mclsOldSettingsLogic.LocalSettingsDelete();
                }
                else
                {
                    // Without old settings, only the requested lesson is prepared, with the same
                    // dictionary and word form steps as in the loop.
                    CContentLessonsLogic.ContentLessonsLessonContentPrepare(mclsStatistics, FilesGroupData, mdicFilesCache, iApplicationData,
                                                                  iContentShortID, mdicLocalFiles, mdicInstalledFiles, iLessonID);


                    SLesson Lesson = clsContentLessonsData.Lessons[new SGuid(iLessonID)];


                    if (Lesson.DictionaryID == null)
                    {
                        Resullt = CCommon.OldDictionaryWordFormsGet(Lesson);
                    }
                    else
                    {
                        CContentLessonsLogic.ContentLessonsDictionaryDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, FilesGroupData, mdicFilesCache, iApplicationData,
                                                                                 iContentShortID, mdicLocalFiles, mdicInstalledFiles, FileSystemExceptions, Lesson.DictionaryID.Value);

                        Resullt = CCommon.NewDictionaryWordFormsGet(clsContentLessonsData.Dictionaries[Lesson.DictionaryID]);

                    }

                    CContentLessonsLogic.ContentLessonsLessonDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, FilesGroupData, mdicFilesCache, iApplicationData,
                                                                    iContentShortID, mdicLocalFiles,
                                                                    mdicInstalledFiles, FileSystemExceptions, iLessonID, Resullt);

                }



                // Runs after either branch. Only dictionary-based lessons have their answers
                // carried into the user's dictionary data.
                SLesson clsLesson = clsContentLessonsData.Lessons[new SGuid(iLessonID)];

                if (clsLesson.DictionaryID != null)
                {
                    // Both the dictionary data and the lesson data are found by indexers on the
                    // current user's content lessons. If either key is missing, the indexer throws
                    // and the catch below records the failure.
                    LessonDataToDictionaryDataAdd(clsContentLessonsData, iApplicationData.CurrentUser.ContentLessons[iContentShortID].Dictionaries[clsLesson.DictionaryID.Value],
                                                                         iApplicationData.CurrentUser.ContentLessons[iContentShortID].Lessons[new SGuid(iLessonID)], Resullt);
                }
            }
            catch (Exception ex)
            {
                // Unlike the static methods, the failure is turned into a method exception right
                // away, and that exception goes to AfterFinalizerProcess.
                pclsException = CExceptionService.MethodExceptionCreate(SenderObject, ex);
            }
            finally
            {
                try
                {
                    // Errors raised while cleaning up are added to this composite exception. Each
                    // cleanup step has its own try, so a failure in one step does not skip the
                    // next.
                    pclsExceptionAdd = CExceptionService.CompositeExceptionOpen();

                    try
                    {
                        // File errors are sent only when disposal has not begun and at least one
                        // error was collected. mblnDisposeBeginning is passed by reference to the
                        // sending call.
                        if (!mblnDisposeBeginning)
                        {
                            if (FileSystemExceptions != null && FileSystemExceptions.Count > 0)
                            {
                                CCommon.FileSystemExceptionsSend(this, mclsStatistics, FileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        CExceptionService.CompositeExceptionElementAdd(pclsExceptionAdd, ex1);
                    }
                    try
                    {

                        //To finish this method
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception ex2)
                    {
                        CExceptionService.CompositeExceptionElementAdd(pclsExceptionAdd, ex2);
                    }
                }
                catch (Exception Ex)
                {
                    // Holds only a failure in the cleanup handling itself, such as opening the
                    // composite exception.
                    exException = Ex;
                }

                // Receives the body's exception, the composite cleanup errors and any cleanup
                // failure together, under the same FinallyWithTimeOut mode used at the start.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FinallyWithTimeOut, SenderObject, pclsException, pclsExceptionAdd, exException, ParametersData);


            }
        }
        #endregion

    }
}
