/*
 * Decides, at points on the question page, whether to show a one-time reward-video note, a
 * full-screen interstitial, or a purchase offer in place of an ad, and it also opens the purchase
 * page. The three frequency-limited checks share one path. AdModeCheck gates on the ad manager,
 * AddShowConditionCheck compares the task counter and last-ad time against the limits, and AdShow
 * shows the ad or offer and updates the counters. Those counters are owned by the caller and
 * passed by ref, so the caller must pass the same variables back on later calls for the limits to
 * hold. The three interstitial-only methods skip the limits and go through InsterstitialAdShow.
 */
using System;
using System.Linq;
using GarviViaCommonLogicDecl1;
using GalroRio;
using GarviViaCommonLogic1;
using PGUserDataDecl1;
using PGContentDataDecl1;
using PGSettingsLogic1;
using AIPortableApplicationService1;
using AIPortableService2;

namespace PGQuestionPage1
{
  /// <summary>
  /// Decides when the question page shows full-screen ads, a purchase offer instead of an ad, or a
  /// one-time note on how reward videos unlock lessons.
  /// </summary>
  public static class CPageCommonLogic
  {
    /// <summary>
    /// Shows at most one reward-video note per call, and only when the feature is unavailable or
    /// available only through ads. Returns true if a note was shown.
    /// </summary>
    public static bool RewardVideoEnableMessageBoxShow(SApplicationData iApplicationData, string iContentShortID,
      SFunctionalityTypeCheckResult iFunctionalityTypeCheckResult, bool iCheckRewardVideoNMinus1Case)
    {
      IExceptionHandle lExceptionHandle = default;
      // Name and value pairs of the arguments are handed to AfterBodyProcess for exception
      // reporting. Value-type arguments are boxed here, so the array keeps their values as they
      // were on entry.
      object[,] lInputExceptionInformation = {{nameof(iApplicationData), iApplicationData},
        {nameof(iContentShortID), iContentShortID}, {nameof(iFunctionalityTypeCheckResult), iFunctionalityTypeCheckResult},
        {nameof(iCheckRewardVideoNMinus1Case), iCheckRewardVideoNMinus1Case}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      // This text is the signature passed to BeforeBodyProcess to identify the method. It must be
      // edited by hand if the parameter list changes, since nothing derives it.
      string lCurrentMethodName = "RewardVideoEnableMessageBoxShow(GarviViaCommonLogicDecl1.SApplicationData, System.String, " + 
        "GarviViaCommonLogicDecl1.SFunctionalityTypeCheckResult, System.Boolean)";
      // The result stays false on every path that shows nothing. That includes a disabled reward
      // video, a currency whose note was already recorded, and a currency above 3 without the N-1
      // check.
      bool rMessageBoxShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        // Every method here wraps its body the same way. An exception is caught and passed to
        // AfterBodyProcess, and the method returns whatever its result held at that point.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // A fully available feature needs no hint about unlocking. For example, Available true
        // with OnlyViewAdAvailable false skips the whole body and returns false.
        if (!iFunctionalityTypeCheckResult.Available || iFunctionalityTypeCheckResult.OnlyViewAdAvailable)
        {
          // When reward videos are turned off for this application data, no note of any kind is
          // shown.
          bool lRewardVideoIsDisabled = CPolyglotCommonLogic.RewardVideoIsDisabledGet(iApplicationData);

          if (!lRewardVideoIsDisabled)
          {
            // The currency count picks the note. Each of the values 0 to 3 has its own message
            // type.
            long lTotalRewardVideoCurrency = CPolyglotCommonLogic.TotalRewardVideoCurrencyGet(iApplicationData);

            // The branches are exclusive, so at most one note per call. A currency of 4 or more
            // falls through to the N-1 case, which runs only if the caller asked for it.
            if (lTotalRewardVideoCurrency == 0)
            {
              // Each of these notes is shown once per user. Its message type is recorded in
              // SystemMessageShows, and a record already there suppresses it for good.
              SClientUserSystemMessageShow lSystemMessageShow = iApplicationData.CurrentUser.SystemMessageShows.FirstOrDefault(
                clsMessage => clsMessage.MessageType == SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2);

              // A null result means no earlier record of this message type exists, so the note has
              // never been shown to this user.
              if (lSystemMessageShow == null)
              {
                // Currencies 0 and 1 use SRewardVideoEnableMessageBox. Currencies 2 and 3 use the
                // WithoutManual box type.
                CMessageBoxProvider.FirstRewardVideoMessageShow(new SRewardVideoEnableMessageBox());

                lSystemMessageShow = new SClientUserSystemMessageShow();

                lSystemMessageShow.MessageType = SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2;
                // The show time is stored in UTC, like the ad times in AdShow.
                lSystemMessageShow.Date = DateTime.UtcNow;

                // The record is added only after the note is shown, so a failed show leaves it
                // eligible next time.
                iApplicationData.CurrentUser.SystemMessageShows.Add(lSystemMessageShow);

                rMessageBoxShown = true;
              }
            }
            else if (lTotalRewardVideoCurrency == 1)
            {
              // Each currency value looks up its own message type. A user who already saw the
              // currency-0 note will still get this one the first time their currency is 1.
              SClientUserSystemMessageShow lSystemMessageShow = iApplicationData.CurrentUser.SystemMessageShows.FirstOrDefault(
                clsMessage => clsMessage.MessageType == SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2_INSTEAD);

              if (lSystemMessageShow == null)
              {
                // This is the second provider call, paired with the _INSTEAD message type of the
                // first note.
                CMessageBoxProvider.SecondRewardVideoMessageShow(new SRewardVideoEnableMessageBox());

                lSystemMessageShow = new SClientUserSystemMessageShow();

                lSystemMessageShow.MessageType = SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2_INSTEAD;
                lSystemMessageShow.Date = DateTime.UtcNow;

                iApplicationData.CurrentUser.SystemMessageShows.Add(lSystemMessageShow);

                rMessageBoxShown = true;
              }
            }
            else if (lTotalRewardVideoCurrency == 2)
            {
              // From a currency of 2 on, the box type changes to
              // SRewardVideoEnableWithoutManualMessageBox.
              SClientUserSystemMessageShow lSystemMessageShow = iApplicationData.CurrentUser.SystemMessageShows.FirstOrDefault(
                clsMessage => clsMessage.MessageType == SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2_WITHOUT_MANUAL);

              if (lSystemMessageShow == null)
              {
                CMessageBoxProvider.ThirdRewardVideoMessageShow(new SRewardVideoEnableWithoutManualMessageBox());

                lSystemMessageShow = new SClientUserSystemMessageShow();

                lSystemMessageShow.MessageType = SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2_WITHOUT_MANUAL;
                lSystemMessageShow.Date = DateTime.UtcNow;

                iApplicationData.CurrentUser.SystemMessageShows.Add(lSystemMessageShow);

                rMessageBoxShown = true;
              }
            }
            else if (lTotalRewardVideoCurrency == 3)
            {
              // This is the last once-only note. Any higher currency reaches only the N-1 branch
              // below.
              SClientUserSystemMessageShow lSystemMessageShow = iApplicationData.CurrentUser.SystemMessageShows.FirstOrDefault(
                clsMessage => clsMessage.MessageType == SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2_WITHOUT_MANUAL_INSTEAD);

              if (lSystemMessageShow == null)
              {
                CMessageBoxProvider.FourthRewardVideoMessageShow(new SRewardVideoEnableWithoutManualMessageBox());

                lSystemMessageShow = new SClientUserSystemMessageShow();

                lSystemMessageShow.MessageType = SystemMessageTypesEnum.ADVICE_REWARDVIDEOENABLE_2_WITHOUT_MANUAL_INSTEAD;
                lSystemMessageShow.Date = DateTime.UtcNow;

                iApplicationData.CurrentUser.SystemMessageShows.Add(lSystemMessageShow);

                rMessageBoxShown = true;
              }
            }
            else if (iCheckRewardVideoNMinus1Case)
            {
              // Asks about the lesson that one more reward video would unlock. For example, a
              // currency of 5 checks against 6.
              long lTotalRewardVideoNext = CPolyglotCommonLogic.TotalRewardVideoCurrencyGet(iApplicationData) + 1;
              // The content ID and the next currency value go to StrongAvailableLessonCheck. Only
              // a non-null result leads to a note.
              var lTaskTime = CPolyglotCommonLogic.StrongAvailableLessonCheck(iApplicationData, iContentShortID, lTotalRewardVideoNext);

              // This note writes no SystemMessageShows record. It can therefore appear again on
              // any later call where the check is non-null.
              if (lTaskTime != null)
              {
                // The next currency value is passed to the message. With a currency of 5, the note
                // is given 6.
                CMessageBoxProvider.RewardVideoNMinus1MessageShow(new SRewardVideoNMinus1MessageBox(), lTotalRewardVideoNext);

                rMessageBoxShown = true;
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        // The exception is only stored here. The finally block hands it on, and the stored value
        // is null when the body completed.
        lExceptionForHandle = e;
      }
      finally
      {
        // This runs on success and on failure alike. A null exception argument marks the normal
        // path.
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      // Whatever was set before any failure is returned, so a note shown just before an exception
      // still reports true.
      return rMessageBoxShown;
    }

    /// <summary>
    /// Shows an interstitial ad or the purchase offer once enough tasks and enough time have passed
    /// since the last ad. The counters passed by ref carry this state between calls.
    /// </summary>
    public static bool ContentDictionaryAdShowCheck(string iContentShortID, long iAdFrequency, TimeSpan iAdTimeFrequency, long iBuyMessageShowFrequency,
      SFunctionalityTypeCheckResult iFunctionalityTypeCheckResult, ref long ioFromLastAdTasksCount, ref DateTime? ioLastAdShowDate,
      ref long ioFullScreenAdShowCount)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iContentShortID), iContentShortID}, {nameof(iAdFrequency), iAdFrequency}, 
        {nameof(iAdTimeFrequency), iAdTimeFrequency}, {nameof(iBuyMessageShowFrequency), iBuyMessageShowFrequency}, 
        {nameof(iFunctionalityTypeCheckResult), iFunctionalityTypeCheckResult}, {nameof(ioFromLastAdTasksCount), ioFromLastAdTasksCount},
        {nameof(ioLastAdShowDate), ioLastAdShowDate}, {nameof(ioFullScreenAdShowCount), ioFullScreenAdShowCount}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "ContentDictionaryAdShowCheck(System.String, System.Int64, System.TimeSpan, System.Int64, " +
        "GarviViaCommonLogicDecl1.SFunctionalityTypeCheckResult, System.Int64, System.Nullable<System.DateTime>, System.Int64)";
      // This is overwritten to true at the start of the body, so false is returned only when
      // AdShow reports that it showed something.
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // Starts as true, so the result stays true when no ad is due or ads are not initialized.
        rInterstitialAdShown = true;

        // Ads are not considered at all until the ad manager is initialized.
        bool lNeedAdShow = AdModeCheck() && AddShowConditionCheck(iAdFrequency, iAdTimeFrequency, ioFromLastAdTasksCount, ioLastAdShowDate);

        // For example, with iAdFrequency 5, a counter of 5 and no earlier ad, the condition holds
        // and AdShow runs.
        if (lNeedAdShow)
        {
          // The result is the inverse of AdShow's. When an ad or the offer is shown, this returns
          // false, and when AdShow shows nothing, it returns true. The ref counters go straight
          // through, so AdShow's updates reach the caller.
          rInterstitialAdShown = !AdShow(iFunctionalityTypeCheckResult, iBuyMessageShowFrequency, ref ioFromLastAdTasksCount,
            ref ioLastAdShowDate, ref ioFullScreenAdShowCount);
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// Same flow as the dictionary check, but the caller supplies the lesson's availability result.
    /// </summary>
    public static bool ContentLessonsLessonAdShowCheck(SLesson iLesson, string iContentShortID, long iAdFrequency, TimeSpan iAdTimeFrequency, 
      long iBuyMessageShowFrequency, SFunctionalityTypeCheckResult iFunctionalityTypeCheckResult,
      ref long ioFromLastAdTasksCount, ref DateTime? ioLastAdShowDate, ref long ioFullScreenAdShowCount)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iLesson), iLesson}, {nameof(iContentShortID), iContentShortID},
        {nameof(iAdFrequency), iAdFrequency}, {nameof(iAdTimeFrequency), iAdTimeFrequency}, {nameof(iBuyMessageShowFrequency), iBuyMessageShowFrequency},
        {nameof(iFunctionalityTypeCheckResult), iFunctionalityTypeCheckResult}, {nameof(ioFromLastAdTasksCount), ioFromLastAdTasksCount},
        {nameof(ioLastAdShowDate), ioLastAdShowDate}, {nameof(ioFullScreenAdShowCount), ioFullScreenAdShowCount}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "ContentLessonsLessonAdShowCheck(PGContentDataDecl1.SLesson, System.String, System.Int64, System.TimeSpan, " +
        "System.Int64, GarviViaCommonLogicDecl1.SFunctionalityTypeCheckResult, System.Int64, System.Nullable<System.DateTime>, System.Int64)";
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // This is the same starting value as in the dictionary check, so with no ad due the result
        // is true.
        rInterstitialAdShown = true;

        // The counters are read here but not changed. Only AdShow writes them.
        bool lNeedAdShow = AdModeCheck() && AddShowConditionCheck(iAdFrequency, iAdTimeFrequency, ioFromLastAdTasksCount, ioLastAdShowDate);

        if (lNeedAdShow)
        {
          // The caller's iFunctionalityTypeCheckResult decides between ad, offer, or counter
          // reset, and no lookup is made in this method.
          rInterstitialAdShown = !AdShow(iFunctionalityTypeCheckResult, iBuyMessageShowFrequency, ref ioFromLastAdTasksCount,
            ref ioLastAdShowDate, ref ioFullScreenAdShowCount);
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// Exam variant of the frequency-limited check. It takes no availability result from the caller
    /// and otherwise follows the same gate, AdShow call, and inverted result as the dictionary
    /// check.
    /// </summary>
    public static bool ContentLessonsExamAdShowCheck(string iContentShortID, long iAdFrequency, TimeSpan iAdTimeFrequency, 
      long iBuyMessageShowFrequency, ref long ioFromLastAdTasksCount, ref DateTime? ioLastAdShowDate, ref long ioFullScreenAdShowCount)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iContentShortID), iContentShortID}, {nameof(iAdFrequency), iAdFrequency},
        {nameof(iAdTimeFrequency), iAdTimeFrequency}, {nameof(iBuyMessageShowFrequency), iBuyMessageShowFrequency},
        {nameof(ioFromLastAdTasksCount), ioFromLastAdTasksCount}, {nameof(ioLastAdShowDate), ioLastAdShowDate},
        {nameof(ioFullScreenAdShowCount), ioFullScreenAdShowCount}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "ContentLessonsExamAdShowCheck(System.String, System.Int64, System.TimeSpan, System.Int64, System.Int64, " +
        "System.Nullable<System.DateTime>, System.Int64)";
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // The result starts true, so an uninitialized ad manager or an unmet limit returns true
        // without the availability lookup.
        rInterstitialAdShown = true;

        bool lNeedAdShow = AdModeCheck() && AddShowConditionCheck(iAdFrequency, iAdTimeFrequency, ioFromLastAdTasksCount, ioLastAdShowDate);

        if (lNeedAdShow)
        {
          // Availability for the exam is looked up here, and only when an ad is actually due.
          SFunctionalityTypeCheckResult lFunctionalityTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
            PurchaseFunctionalityTypesEnum.CONTENT_EXAM, iContentShortID, null, false);

          // The exam's own result drives AdShow, so an exam that is fully available only resets
          // the task counter, provided store information was received.
          rInterstitialAdShown = !AdShow(lFunctionalityTypeCheckResult, iBuyMessageShowFrequency, ref ioFromLastAdTasksCount,
            ref ioLastAdShowDate, ref ioFullScreenAdShowCount);
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// For ad-only users, shows the purchase offer every iBuyMessageShowFrequency ads, and
    /// otherwise shows a loaded interstitial. Users with other access only have their task counter
    /// reset.
    /// </summary>
    private static bool AdShow(SFunctionalityTypeCheckResult iFunctionalityTypeCheckResult, long iBuyMessageShowFrequency,
      ref long ioFromLastAdTasksCount, ref DateTime? ioLastAdShowDate, ref long ioFullScreenAdShowCount)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iFunctionalityTypeCheckResult), iFunctionalityTypeCheckResult}, 
        {nameof(iBuyMessageShowFrequency), iBuyMessageShowFrequency}, {nameof(ioFromLastAdTasksCount), ioFromLastAdTasksCount},
        {nameof(ioLastAdShowDate), ioLastAdShowDate}, {nameof(ioFullScreenAdShowCount), ioFullScreenAdShowCount}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "AdShow(GarviViaCommonLogicDecl1.SFunctionalityTypeCheckResult, System.Int64, System.Int64, " +
        "System.Nullable<System.DateTime>, System.Int64)";
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        // The private helpers pass MethodMessageShow to the exception service, whereas the public
        // checks pass MethodExceptionRethrowInCaldeLix.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // Only ad-only access shows anything. Other access can at most reset the task counter in
        // the final branch.
        if (iFunctionalityTypeCheckResult.OnlyViewAdAvailable)
        {
          // For example, with a frequency of 3 and 3 ads already shown, the offer replaces the ad
          // and the count restarts at 0.
          if (ioFullScreenAdShowCount >= iBuyMessageShowFrequency)
          {
            // The count is reset even if the offer is not shown later because store data is
            // missing or there are no products.
            ioFullScreenAdShowCount = 0;

            // License info is fetched only when the offer is due, and it decides whether the offer
            // can be shown at all.
            SApplicationLicenseInfo lCurrentLicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();

            // If store data is missing, the ad count was still reset but the task counter was not.
            // The next call therefore takes the interstitial branch, because the count is now 0.
            if (CPurchaseLogic.Current.IsStoreInformationReceivedGet(lCurrentLicenseInfo) &&
              lCurrentLicenseInfo.Products.Count > 0)
            {
              // The task gap restarts only when the offer is really shown.
              ioFromLastAdTasksCount = 0;

              CMessageBoxProvider.AdRemoveMessageBoxShow(new SAdRemoveMessage());

              // The offer changes neither ioLastAdShowDate nor ioFullScreenAdShowCount. The time
              // limit keeps counting from the last real interstitial.
              rInterstitialAdShown = true;
            }
          }
          else
          {
            // With no ad unit configured, the task gap still restarts, so the check does not fire
            // on every task.
            if (CPolyglotConst.INTERSTITIAL_ADUNITID == null)
            {
              ioFromLastAdTasksCount = 0;
            }
            else if (CAdManager.IsFullScreenAdLoaded(CPolyglotConst.INTERSTITIAL_ADUNITID, false))
            {
              ioFromLastAdTasksCount = 0;
              // This time is stored in UTC and compared against UtcNow in AddShowConditionCheck.
              ioLastAdShowDate = DateTime.UtcNow;
              // Only shown interstitials increase this count, and it is what the offer test above
              // compares. For example, with a frequency of 3, the fourth due ad becomes the offer.
              ioFullScreenAdShowCount++;

              // Counters and result are set before the show call, so the counters stay updated
              // even if that call throws.
              rInterstitialAdShown = true;

              CAdManager.FullScreenAdShow(CPolyglotConst.INTERSTITIAL_ADUNITID);
            }
          }
        }
        else if (iFunctionalityTypeCheckResult.StoreInformationReceived)
        {
          ioFromLastAdTasksCount = 0;
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// True only when both limits are met: the task count has reached iAdFrequency, and strictly
    /// more than iAdTimeFrequency has passed. With no earlier ad, the time limit is skipped.
    /// </summary>
    private static bool AddShowConditionCheck(long iAdFrequency, TimeSpan iAdTimeFrequency, long iFromLastAdTasksCount, DateTime? iLastAdShowDate)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iAdFrequency), iAdFrequency}, {nameof(iAdTimeFrequency), iAdTimeFrequency},
        {nameof(iFromLastAdTasksCount), iFromLastAdTasksCount}, {nameof(iLastAdShowDate), iLastAdShowDate}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "AddShowConditionCheck(System.Int64, System.TimeSpan, System.Int64, System.Nullable<System.DateTime>)";
      // False is the default, so both an unmet task count and a too-recent ad leave it unchanged.
      bool rAdShowConditionSatisfied = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // For example, iAdFrequency 5 with 4 tasks fails at once and the time limit is never read.
        // An iAdFrequency of 0 or less passes on any count.
        if (iFromLastAdTasksCount >= iAdFrequency)
        {
          if (iLastAdShowDate != null)
          {
            DateTime lUTCNow = DateTime.UtcNow;

            // For example, an ad 3 minutes ago with a 2-minute limit passes, while exactly 2
            // minutes fails. A date of Unspecified kind is treated as local time by
            // ToUniversalTime.
            if (lUTCNow.Subtract(iLastAdShowDate.Value.ToUniversalTime()) > iAdTimeFrequency)
            {
              rAdShowConditionSatisfied = true;
            }
          }
          else
          {
            // A null date means no interstitial has been recorded yet, so the task count alone
            // decides.
            rAdShowConditionSatisfied = true;
          }
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      // This method only reads its arguments. Counters change only in AdShow.
      return rAdShowConditionSatisfied;
    }

    /// <summary>
    /// Shows an interstitial for dictionary use, with no frequency limits, only when dictionary
    /// access is ad-only.
    /// </summary>
    public static bool ContentDictionaryInsterstitialAdShow(string iContentShortID)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iContentShortID), iContentShortID}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "ContentDictionaryInsterstitialAdShow(System.String)";
      // The result stays false when the ad manager is not initialized, when access is not ad-only,
      // or when no ad is loaded.
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // No counters or time limits are consulted. The ad shows on every call where these checks
        // and a loaded ad allow it.
        if (AdModeCheck())
        {
          // Dictionary interstitials have their own functionality type. No lesson ID is passed, so
          // the check is made for the content as a whole.
          SFunctionalityTypeCheckResult lFunctionalityTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
            PurchaseFunctionalityTypesEnum.CONTENT_DICTIONARY_INSTERSTITIAL_AD, iContentShortID, null, false);

          if (lFunctionalityTypeCheckResult.OnlyViewAdAvailable)
          {
            // The result comes straight from InsterstitialAdShow: true only if an ad was already
            // loaded and its show was started.
            rInterstitialAdShown = InsterstitialAdShow();
          }
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// Lesson variant of the unlimited interstitial. It checks ad-only access for this lesson of
    /// the content and shows a loaded ad if there is one.
    /// </summary>
    public static bool ContentLessonsLessonInsterstitialAdShow(SLesson iLesson, string iContentShortID)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iLesson), iLesson}, {nameof(iContentShortID), iContentShortID}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "ContentLessonsLessonInsterstitialAdShow(PGContentDataDecl1.SLesson, System.String)";
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        if (AdModeCheck())
        {
          // The lesson's MainData.ID must hold a value.
          SFunctionalityTypeCheckResult lFunctionalityTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
            PurchaseFunctionalityTypesEnum.LESSON_INSTERSTITIAL_AD, iContentShortID, iLesson.MainData.ID.Value, false);

          // Users with other access to the lesson get no ad, and the method returns false.
          if (lFunctionalityTypeCheckResult.OnlyViewAdAvailable)
          {
            rInterstitialAdShown = InsterstitialAdShow();
          }
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// Exam variant of the unlimited interstitial. It uses the CONTENT_EXAM type, the same one that
    /// ContentLessonsExamAdShowCheck looks up.
    /// </summary>
    public static bool ContentLessonsExamInsterstitialAdShow(string iContentShortID)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iContentShortID), iContentShortID}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "ContentLessonsExamInsterstitialAdShow(System.String)";
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        if (AdModeCheck())
        {
          // No lesson ID is given, so availability is checked for the content's exam as a whole.
          SFunctionalityTypeCheckResult lFunctionalityTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
            PurchaseFunctionalityTypesEnum.CONTENT_EXAM, iContentShortID, null, false);

          if (lFunctionalityTypeCheckResult.OnlyViewAdAvailable)
          {
            rInterstitialAdShown = InsterstitialAdShow();
          }
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExceptionRethrowInCaldeLix, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// Opens the purchase page for the old-generation pages, which hand over the purchase page's
    /// skin manager. Settings are saved before leaving the page.
    /// </summary>
    public static void PurchasePageShow(SApplicationData iApplicationData, SClientStoreProductsListData iStoreProductList,
      SDynamicReference iSkinManager, IContentManagerCallbacks iContentManagerCallbacks)
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = {{nameof(iApplicationData), iApplicationData}, {nameof(iStoreProductList), iStoreProductList},
        {nameof(iSkinManager), iSkinManager}, {nameof(iContentManagerCallbacks), iContentManagerCallbacks}};
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "PurchasePageShow(GarviViaCommonLogicDecl1.SApplicationData, PGContentDataDecl1.SClientStoreProductsListData, " +
        "AIPortableService2.SDynamicReference, AIPortableApplicationService1.IContentManagerCallbacks)";
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        // This method uses the Simple handling mode and returns nothing, so the caller gets no
        // sign of whether navigation happened.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Simple, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // Settings are saved first, so the current application data is written before the purchase
        // page replaces this one.
        CSettingsLogic.Current.SettingsUpdate(iApplicationData);

        // The old pages name no content, so no content's special offer replaces the products.
        PGPurchasePageDecl1.SPurchasePageSettings lPurchasePageSettings = CPolyglotCommonLogic.PurchasePageSettingsGet(iApplicationData, null, iStoreProductList);

        // The skin manager handed in by the caller replaces whatever PurchasePageSettingsGet put
        // there. The purchase page then uses the old page's skin.
        lPurchasePageSettings.SkinManager = iSkinManager;
        // The target is named by assembly and type strings, and the settings travel inside the
        // reference. Both strings must match the purchase page's actual names.
        iContentManagerCallbacks.Navigate(new SDynamicReference("PGPurchasePage1", "PGPurchasePage1.UCPurchasePage", lPurchasePageSettings), true);
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Simple, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }
    }

    /// <summary>
    /// Returns true only if an ad unit is set and its ad is already loaded. Nothing is loaded here.
    /// </summary>
    private static bool InsterstitialAdShow()
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = default;
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "InsterstitialAdShow()";
      // The result stays false when the ID is unset or no ad is loaded. Callers then report that
      // nothing was shown.
      bool rInterstitialAdShown = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // Whitespace IDs count as unset here, while AdShow checks only for null.
        if (!string.IsNullOrWhiteSpace(CPolyglotConst.INTERSTITIAL_ADUNITID) && CAdManager.IsFullScreenAdLoaded(CPolyglotConst.INTERSTITIAL_ADUNITID, false))
        {
          // The result is set before the show call, so a show that starts but fails still counts
          // here as shown.
          rInterstitialAdShown = true;

          CAdManager.FullScreenAdShow(CPolyglotConst.INTERSTITIAL_ADUNITID);
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rInterstitialAdShown;
    }

    /// <summary>
    /// Ads are considered only after the ad manager has been initialized.
    /// </summary>
    private static bool AdModeCheck()
    {
      IExceptionHandle lExceptionHandle = default;
      object[,] lInputExceptionInformation = default;
      Type lCurrentMethodClassType = typeof(CPageCommonLogic);
      string lCurrentMethodName = "AdModeCheck()";
      // The result defaults to false, so an uninitialized manager makes every ad path in this
      // class show nothing.
      bool rAdModeEnable = false;
      Exception lExceptionForHandle = default;
      CException lOriginalException = default;
      CException lNewException = default;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lCurrentMethodClassType, 
          lCurrentMethodName, out lNewException);

        // Only the current state is read. Nothing here initializes the ad manager.
        if (CAdManager.IsInitialized())
        {
          rAdModeEnable = true;
        }
      }
      catch (Exception e)
      {
        lExceptionForHandle = e;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodMessageShow, lExceptionHandle, lExceptionForHandle, lNewException,
          lInputExceptionInformation, lOriginalException);
      }

      return rAdModeEnable;
    }
  }
}
