/*
 * Keeps a user's rating totals on the client. UserRatingsChange adds earned internal currency to
 * an open item of the current period and closes items left open from earlier periods;
 * AllUserRatingItemsClose closes every open item; UserRatingInfoGet adds unsent items of the
 * current period to the server value. All period arithmetic goes through PreviousBoundDateGet and
 * NextBoundDateGet, which snap a date to the start of its hour, day, Monday-based week, month or
 * year. Each changed item has IsSendToServer set to false. Every method runs its body between
 * BeforeBodyProcess, given its parameter names and values, and AfterBodyProcess, passing a null
 * handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using GarviViaCommonLogicDecl1;
using GarviViaMetadataDecl2;
using PGUserDataDecl1;

namespace GarviViaCommonLogic1
{
    #region Класс - CRatingLogic
    /// <summary>
    /// Holds no state: every method works only on the SApplicationData, SUserData and dates it is
    /// given, and a method that needs the current time reads UtcNow once.
    /// </summary>
    public static class CRatingLogic
    {
        #region Методы

        #region Рейтинги
        //Внесение в рейтинги данных о начислении внутренней валюты контента пользователю
        public static void UserRatingsChange(SApplicationData iApplicationData, string iContentShortID, Guid? iContentItemID, long iAddedInternalCurrency)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle,
                new object[,] { { "iApplicationData", iApplicationData }, {"iContentShortID", iContentShortID}, {"iContentItemID", iContentItemID}, 
                {"iAddedInternalCurrency", iAddedInternalCurrency}},
                ref clsComponentException);

            // Read once so the window checks, the period bounds and a new item's BeginDate all use
            // one instant; a second read could fall into the next period.
            DateTime dtmNow = DateTime.UtcNow;

            // Index of all ratings by ID for the closing pass below; Dictionary.Add throws if two
            // ratings share an ID.
            Dictionary<Guid, SRating> clsTempRatings = new Dictionary<Guid, SRating>();
            foreach (SRating clsRating in iApplicationData.Ratings)
            {
                clsTempRatings.Add(clsRating.ID, clsRating);

                // When the amount is zero or negative, nothing is added, but the loop still fills
                // the index, so the closing pass always runs.
                if (iAddedInternalCurrency > 0 && clsRating.ContentShortID == iContentShortID)
                {
                    // A given content item must be listed in the rating's ContentItemIDs; a null
                    // content item is accepted only when the rating sets SupportNullContentItemID.
                    if ((iContentItemID != null && clsRating.ContentItemIDs.Contains(iContentItemID.Value)) ||
                        (iContentItemID == null && clsRating.SupportNullContentItemID == true))
                    {
                        // Only Regular ratings whose window contains now are credited; both ends
                        // are inclusive and a null EndDate means the window has no end.
                        if (clsRating.Type == RatingTypesEnum.Regular && clsRating.BeginDate <= dtmNow && (clsRating.EndDate == null || clsRating.EndDate.Value >= dtmNow))
                        {
                            // A user holds one entry per pair of rating and content item;
                            // comparing the nullable IDs with != makes a null ContentItemID match
                            // only a null one.
                            SClientUserRatingData clsCurrentUserRating = iApplicationData.CurrentUser.Ratings.FirstOrDefault(clsUserRating =>
                                {
                                    if (clsUserRating.RatingID == clsRating.ID)
                                    {
                                        if (clsUserRating.ContentItemID != iContentItemID)
                                        {
                                            return false;
                                        }
                                        else
                                        {
                                            return true;
                                        }
                                    }

                                    return false;
                                }
                            );

                            //Добавление нового рейтинга
                            if (clsCurrentUserRating == null)
                            {
                                // The entry is added to CurrentUser.Ratings before its items are
                                // searched, so the closing pass below visits it as well.
                                clsCurrentUserRating = new SClientUserRatingData()
                                {
                                    RatingID = clsRating.ID,
                                    ContentItemID = iContentItemID
                                };

                                iApplicationData.CurrentUser.Ratings.Add(clsCurrentUserRating);
                            }

                            // PreviousBoundDateGet with count 0 gives the start of the period
                            // holding now, and NextBoundDateGet gives the start of the next one,
                            // so the current period is the half-open range between them; for a Day
                            // rating at 14:37 that is today 00:00 up to tomorrow 00:00.
                            PGRatingPeriodItemTypesEnum iPeriodItemType = PeriodItemTypeConvert(clsRating.PeriodItemType);

                            //Получаем границы текущего периода для запуска интерпретации
                            DateTime dtmPeriodItemTypeBeginDate = PreviousBoundDateGet(iPeriodItemType, dtmNow, 0);
                            DateTime dtmPeriodItemTypeEndDate = NextBoundDateGet(iPeriodItemType, dtmNow);

                            // Reuses the open item begun in the current period and not after now.
                            // An item already closed in this period, for example by
                            // AllUserRatingItemsClose, is not reused, so a new item is started.
                            SClientUserRatingItemData clsRatingItem = clsCurrentUserRating.RatingItems.FirstOrDefault(clsItem =>
                                {
                                    return clsItem.EndDate == null && clsItem.BeginDate >= dtmPeriodItemTypeBeginDate && clsItem.BeginDate < dtmPeriodItemTypeEndDate && clsItem.BeginDate <= dtmNow;
                                }
                            );

                            //Добавление нового элемента рейтинга
                            if (clsRatingItem == null)
                            {
                                // The new item begins at now rather than at the period start, so a
                                // later call in the same period finds it within the range.
                                clsRatingItem = new SClientUserRatingItemData()
                                {
                                    BeginDate = dtmNow,
                                    ID = Guid.NewGuid()
                                };

                                clsCurrentUserRating.RatingItems.Add(clsRatingItem);
                            }

                            // Adds to the item's running total and marks it unsent, which lets
                            // UserRatingInfoGet add it on top of the server value.
                            clsRatingItem.Value += iAddedInternalCurrency;
                            clsRatingItem.IsSendToServer = false;
                        }
                    }
                }
            }

            //Обработка рейтингов с незакрытыми элементами, которые не закрылись на клиенте. Закрытие таких элементов
            foreach (SClientUserRatingData clsUserRatingData in iApplicationData.CurrentUser.Ratings)
            {
                SRating clsRatingData;
                // User entries whose RatingID has no matching rating in the application data are
                // left as they are.
                if (clsTempRatings.TryGetValue(clsUserRatingData.RatingID, out clsRatingData) == true)
                {
                    // Period bounds are computed only when at least one item of this entry is
                    // still open.
                    if (clsUserRatingData.RatingItems.Any(clsItem => { return clsItem.EndDate == null; }) == true)
                    {
                        //Границы текущего периода рейтинга
                        PGRatingPeriodItemTypesEnum iPeriodItemType = PeriodItemTypeConvert(clsRatingData.PeriodItemType);
                        // Only the start of the current period is needed: open items begun at or
                        // after it, including any created by the loop above, stay open.
                        DateTime dtmPeriodItemTypeBeginDate = PreviousBoundDateGet(iPeriodItemType, dtmNow, 0);

                        foreach (SClientUserRatingItemData clsItem in clsUserRatingData.RatingItems)
                        {
                            if (clsItem.EndDate == null && clsItem.BeginDate < dtmPeriodItemTypeBeginDate)
                            {
                                // A stale item is closed at the last millisecond of its own
                                // period, not of the current one: a Day item begun at 10:00 on a
                                // Monday and seen on Wednesday gets next bound Tuesday 00:00 and
                                // EndDate Monday 23:59:59.999.
                                DateTime dtmNextBoundDate = NextBoundDateGet(iPeriodItemType, clsItem.BeginDate);
                                clsItem.EndDate = dtmNextBoundDate.AddMilliseconds(-1);
                                clsItem.IsSendToServer = false;
                            }
                        }
                    }
                }
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle, clsComponentException);
        }
        #endregion

        //Закрытие элементов рейтинга у пользователя, если они не закрылись по каким-либо причинам (трагическое гроханье клиентского приложения и т.д.)
        public static void AllUserRatingItemsClose(SApplicationData iApplicationData, SUserData iUserData)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle,
            new object[,] { { "iApplicationData", iApplicationData }, { "iUserData", iUserData } },
            ref clsComponentException);

            //Вся информация о действиях с рейтингами пользователем должна относился либо к текущей дате, либо к прошлым датам. Поэтому закрываем все не закрытые элементы
            DateTime dtmNow = DateTime.UtcNow;

            // The same ID index as in UserRatingsChange; Add throws on a duplicate rating ID.
            Dictionary<Guid, SRating> clsTempRatings = new Dictionary<Guid, SRating>();
            foreach (SRating clsRating in iApplicationData.Ratings)
            {
                clsTempRatings.Add(clsRating.ID, clsRating);
            }

            // Works on the SUserData passed in rather than on CurrentUser, and unlike the closing
            // pass in UserRatingsChange it also closes open items of the current period.
            foreach (SClientUserRatingData clsUserRatingData in iUserData.Ratings)
            {
                SRating clsRatingData;
                if (clsTempRatings.TryGetValue(clsUserRatingData.RatingID, out clsRatingData) == true)
                {
                    PGRatingPeriodItemTypesEnum iPeriodItemType = PeriodItemTypeConvert(clsRatingData.PeriodItemType);

                    foreach (SClientUserRatingItemData clsItem in clsUserRatingData.RatingItems)
                    {
                        if (clsItem.EndDate == null)
                        {
                            // Each open item first gets the last millisecond of its own period as
                            // its EndDate: NextBoundDateGet on its BeginDate, minus 1 ms.
                            DateTime dtmNextBoundDate = NextBoundDateGet(iPeriodItemType, clsItem.BeginDate);
                            clsItem.EndDate = dtmNextBoundDate.AddMilliseconds(-1);

                            //С грустью удодонтируем, если дата окончания вы
                            if (clsItem.BeginDate <= dtmNow && clsItem.EndDate.Value > dtmNow)
                            {
                                // An item of the current period would otherwise end in the future,
                                // so it is cut at now. Hour example at 14:20: an item begun at
                                // 14:05 has bound 14:59:59.999, which is later than now, so
                                // EndDate becomes 14:20, while an item begun at 13:10 keeps
                                // 13:59:59.999. An item whose BeginDate is after now keeps its
                                // period end.
                                clsItem.EndDate = dtmNow;
                            }
                            
                            // Each item closed here is marked unsent. Because UserRatingsChange
                            // reuses only open items, its next credit starts a new item.
                            clsItem.IsSendToServer = false;
                        }
                    }
                }
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle, clsComponentException);
        }

        #region Получение информации о состоянии рейтинга пользователя
        /// <summary>
        /// Returns the user's state for one rating and content item. Counts and value are copied
        /// from the matching user entry, and CurrentValue is raised by the unsent items of the
        /// current period. With no matching entry, only RatingID and ContentItemID are set.
        /// </summary>
        public static SUserRatingInfo UserRatingInfoGet(SApplicationData iApplicationData, SUserData iUserData, Guid iRatingID, Guid? iContentItemID)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle,
                new object[,] { { "iApplicationData", iApplicationData }, {"iUserData", iUserData}, {"iRatingID", iRatingID}, {"iContentItemID", iContentItemID}},
                ref clsComponentException);

            SUserRatingInfo clsResult = new SUserRatingInfo();

            clsResult.RatingID = iRatingID;
            clsResult.ContentItemID = iContentItemID;

            // First throws when no rating has iRatingID; it runs before the user entry is looked
            // up, so an unknown ID fails even for a user with no data.
            SRating clsRating = iApplicationData.Ratings.First(clsRatingData => { return clsRatingData.ID == iRatingID; });

            // Uses the same pair match as UserRatingsChange: equal RatingID and equal
            // ContentItemID, with null matching only null.
            SClientUserRatingData clsUserRating = iUserData.Ratings.FirstOrDefault(clsUserRatingData =>
                {
                    if (clsUserRatingData.RatingID == iRatingID)
                    {
                        if (clsUserRatingData.ContentItemID != iContentItemID)
                        {
                            return false;
                        }

                        return true;
                    }

                    return false;
                }
            );

            //Если есть данные о состоянии рейтинга пользователя
            if (clsUserRating != null)
            {
                clsResult.AllUserRatingsCount = clsUserRating.AllUserRatingsCount;
                clsResult.UserRatingsLessCurrentValue = clsUserRating.UserRatingsLessCurrentValue;
                // A null server value counts as 0.
                clsResult.CurrentValue = clsUserRating.RatingCurrentValue.GetValueOrDefault();

                DateTime dtmNow = DateTime.UtcNow;

                //Границы текущего периода рейтинга
                PGRatingPeriodItemTypesEnum iPeriodItemType = PeriodItemTypeConvert(clsRating.PeriodItemType);
                DateTime dtmPeriodItemTypeBeginDate = PreviousBoundDateGet(iPeriodItemType, dtmNow, 0);
                DateTime dtmPeriodItemTypeEndDate = NextBoundDateGet(iPeriodItemType, dtmNow);

                // Sums the unsent items begun at or after the start of the current period. With
                // RatingCurrentValue 100 and unsent items of 5 and 7 in this period, CurrentValue
                // becomes 112; an unsent item from an earlier period is left out.
                long lngComponentValue = clsUserRating.RatingItems.Where(clsItem =>
                {
                    return clsItem.IsSendToServer == false && clsItem.BeginDate >= dtmPeriodItemTypeBeginDate;
                }
                ).Sum(clsItem => { return clsItem.Value; });

                clsResult.CurrentValue += lngComponentValue;
            }//if(clsUserRating != null)

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle, clsComponentException);

            return clsResult;
        }
        #endregion

        #region Вспомогательные
        /// <summary>
        /// Maps the metadata period type to the PG enum used by the bound methods, one case per
        /// unit; any other value is passed to SystemExceptionThrow, with iResult left at 0.
        /// </summary>
        private static PGRatingPeriodItemTypesEnum PeriodItemTypeConvert(RatingPeriodItemTypesEnum iPeriodItemType)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemHandle, clsExceptionHandle,
                new object[,] { {"iPeriodItemType", iPeriodItemType}},
                ref clsComponentException);

            PGRatingPeriodItemTypesEnum iResult = 0;
            switch (iPeriodItemType)
            {
                case RatingPeriodItemTypesEnum.Hour:
                    iResult = PGRatingPeriodItemTypesEnum.Hour;
                    break;
                case RatingPeriodItemTypesEnum.Day:
                    iResult = PGRatingPeriodItemTypesEnum.Day;
                    break;
                case RatingPeriodItemTypesEnum.Week:
                    iResult = PGRatingPeriodItemTypesEnum.Week;
                    break;
                case RatingPeriodItemTypesEnum.Month:
                    iResult = PGRatingPeriodItemTypesEnum.Month;
                    break;
                case RatingPeriodItemTypesEnum.Year:
                    iResult = PGRatingPeriodItemTypesEnum.Year;
                    break;
                default:
                    CExceptionService.SystemExceptionThrow("Неизвестный тип элемента периода", "Тип элемента периода", iPeriodItemType);
                    break;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemHandle, clsExceptionHandle, clsComponentException);

            return iResult;
        }

        /// <summary>
        /// Numbers weekdays from Monday: Monday is 1 and Sunday 7, so Wednesday gives 3.
        /// </summary>
        public static int DayOfWeekNumberGet(DayOfWeek iDayOfWeek)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle,
                new object[,] { { "iDayOfWeek", iDayOfWeek } },
                ref clsComponentException);

            int iResult = InternalDayOfWeekNumberGet(iDayOfWeek);

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle, clsComponentException);

            return iResult;
        }

        /// <summary>
        /// Values outside the seven DayOfWeek members give 0. The Week branch of
        /// InternalPreviousBoundDateGet calls this directly rather than through the public wrapper.
        /// </summary>
        private static int InternalDayOfWeekNumberGet(DayOfWeek iDayOfWeek)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemHandle, clsExceptionHandle,
                new object[,] { { "iDayOfWeek", iDayOfWeek } },
                ref clsComponentException);

            int iResult = 0;

            switch (iDayOfWeek)
            {
                case DayOfWeek.Monday:
                    iResult = 1;
                    break;
                case DayOfWeek.Tuesday:
                    iResult = 2;
                    break;
                case DayOfWeek.Wednesday:
                    iResult = 3;
                    break;
                case DayOfWeek.Thursday:
                    iResult = 4;
                    break;
                case DayOfWeek.Friday:
                    iResult = 5;
                    break;
                case DayOfWeek.Saturday:
                    iResult = 6;
                    break;
                case DayOfWeek.Sunday:
                    iResult = 7;
                    break;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemHandle, clsExceptionHandle, clsComponentException);

            return iResult;
        }
        #endregion Вспомогательные

        #region Границы периодов рейтингов
        //Границы периодов должны использоваться так:
        // 1. Если необходимо узнать дату конца понедельника 1 января 2012 года. То уменьшаем дату на 1 период - PreviousBoundDateGet(добавим ms - получим конец понедельника 1 января 2012 года.
        public static DateTime PreviousBoundDateGet(PGRatingPeriodItemTypesEnum iPeriodItemType, DateTime iDate, int iPreviousBoundsCount)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle,
                new object[,] { { "iPeriodItemType", iPeriodItemType}, {"iDate", iDate}, {"iPreviousBoundsCount", iPreviousBoundsCount}},
                ref clsComponentException);

            DateTime dtmResult = default(DateTime);

            // Gives the start of the period containing iDate, moved back iPreviousBoundsCount
            // whole periods. A count of 0 gives the current period's start, and a negative count
            // moves forward. Day example: 14:37 with count 1 gives yesterday 00:00.
            dtmResult = InternalPreviousBoundDateGet(iPeriodItemType, iDate, iPreviousBoundsCount);

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle, clsComponentException);

            return dtmResult;
        }

        /// <summary>
        /// Shared by both bound methods; NextBoundDateGet passes -1 so that the same shift steps
        /// one period forward.
        /// </summary>
        private static DateTime InternalPreviousBoundDateGet(PGRatingPeriodItemTypesEnum iPeriodItemType, DateTime iDate, int iPreviousBoundsCount)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemHandle, clsExceptionHandle,
                new object[,] { { "iPeriodItemType", iPeriodItemType}, {"iDate", iDate}, {"iPreviousBoundsCount", iPreviousBoundsCount}},
                ref clsComponentException);

            DateTime dtmResult = default(DateTime);

            switch (iPeriodItemType)
            {
                case PGRatingPeriodItemTypesEnum.Hour:
                    //Обрезаем минуты и секунды
                    DateTime dtmTemp = iDate.Date;
                    // Keeps the date and the whole hour and drops the minutes, seconds and
                    // milliseconds: 14:37:12 becomes 14:00, and count 1 then gives 13:00.
                    dtmTemp = dtmTemp.AddHours(iDate.Hour);

                    dtmResult = dtmTemp.AddHours(-1 * iPreviousBoundsCount);
                    break;
                case PGRatingPeriodItemTypesEnum.Day:
                    dtmResult = iDate.Date.AddDays(-1 * iPreviousBoundsCount);
                    break;
                case PGRatingPeriodItemTypesEnum.Week:
                    // Weeks start on Monday: Wednesday has number 3, so two days are subtracted to
                    // reach Monday 00:00; Sunday, number 7, goes back six days.
                    int iDayOfWeekNumber = InternalDayOfWeekNumberGet(iDate.DayOfWeek);

                    dtmTemp = iDate.Date;
                    dtmTemp = dtmTemp.AddDays(-1 * (iDayOfWeekNumber - 1)); //Выставляем начало недели неделю

                    dtmResult = dtmTemp.AddDays(-7 * iPreviousBoundsCount);
                    break;
                case PGRatingPeriodItemTypesEnum.Month:
                    // new DateTime gives Kind Unspecified here and in the Year branch, while the
                    // Hour, Day and Week branches keep the Kind of iDate. DateTime comparisons
                    // ignore Kind, so checks against UtcNow still compare ticks.
                    DateTime dtmMonthBeginDate = new DateTime(iDate.Year, iDate.Month, 1);
                    // Starting from day 1, AddMonths never has to clamp a day of the month, so
                    // every step lands on a month start.
                    dtmResult = dtmMonthBeginDate.AddMonths(-1 * iPreviousBoundsCount);
                    break;
                case PGRatingPeriodItemTypesEnum.Year:
                    DateTime dtmYearBeginDate = new DateTime(iDate.Year, 1, 1);
                    dtmResult = dtmYearBeginDate.AddYears(-1 * iPreviousBoundsCount);
                    break;
                default:
                    // Any other period type is passed to SystemExceptionThrow, and dtmResult stays
                    // default(DateTime).
                    CExceptionService.SystemExceptionThrow("Тип элемента периода рейтинга не поддерживается", "Тип элемента периода", iPeriodItemType);
                    break;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemHandle, clsExceptionHandle, clsComponentException);

            return dtmResult;
        }

        //Границы периодов должны использоваться так:
        // 2. Если необходимо узнать дату конца понедельника 1 января 2012 года. Нужно увеличить дату на 1 период(конечная ось). Затем вычесть 1 мс к полученной дате, получим конец периода
        public static DateTime NextBoundDateGet(PGRatingPeriodItemTypesEnum iPeriodItemType, DateTime iDate)
        {
            IExceptionHandle clsExceptionHandle = null;
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle,
                new object[,] { { "iPeriodItemType", iPeriodItemType}, {"iDate", iDate}},
                ref clsComponentException);

            DateTime dtmResult = default(DateTime);

            // A count of -1 steps one period forward from the start of iDate's period, giving the
            // first instant of the next period. A Week date on a Wednesday gives the following
            // Monday 00:00, and a Month date on the 31st gives the 1st of the next month.
            dtmResult = InternalPreviousBoundDateGet(iPeriodItemType, iDate, -1);

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, clsExceptionHandle, clsComponentException);

            return dtmResult;
        }
        #endregion Границы периодов рейтингов

        #endregion Методы
    }
    #endregion Класс - CRatingLogic
}
