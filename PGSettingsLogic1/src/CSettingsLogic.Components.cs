/*
 * Builds the application's startup settings object, SApplicationData, from local, roaming and
 * installed file maps. InternalSettingsGet picks a caption from CApplicationInfo.ApplicationType
 * and attaches the cheer-up phrase lists and version data. It then reads the local record through
 * mclsNewSettingsLogic. If a LocalApplicationData2 record exists, its IDs and stored lists are
 * copied; otherwise new IDs are created and only server files and version come from the older
 * LocalApplicationData. The current user and each linked user are loaded through
 * InternalUserSettingsGet, and the running statistics session is added. Side effects:
 * mdicServerFiles is replaced, mclsStatistics.CurrentDeviceID is set and mblnIsSettingsUpdated is
 * cleared.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using PGContentDataDecl1;
using PGContentDecl1;
using PGDataLoader3;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using PGUserDataDecl1;
using CALTARIOClientLibraryDecl1;

namespace PGSettingsLogic1
{
  public partial class CSettingsLogic
  {
    /// <summary>
    /// Builds a new list on each call, so a caller can change its copy without affecting another
    /// caller's. Phrases are added in the order written and repeats are kept as separate entries.
    /// For example, "Checkmate" and "Delicious" are each added twice, and "Well done " with a
    /// trailing space is a string distinct from "Well done". Count is therefore larger than the
    /// number of distinct phrases.
    /// </summary>
    private static List<string> EvveVoCheerUpsGet()
    {
      List<string> lclsEvveVoCheerUps = default;

      // The method is static, so null is passed where the instance methods pass this. The list is
      // built inside the registrator's using scope, which ends before the return.
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        null, typeof(CSettingsLogic), nameof(EvveVoCheerUpsGet), MethodErrorHandleTypesEnum.FullSupportWithGlobalLogError))
      {
        lclsEvveVoCheerUps = new List<string>();

        lclsEvveVoCheerUps.Add("Absolute perfection");
        lclsEvveVoCheerUps.Add("Awesome");
        lclsEvveVoCheerUps.Add("Bingo");
        lclsEvveVoCheerUps.Add("Correct");
        lclsEvveVoCheerUps.Add("Exactly right");
        lclsEvveVoCheerUps.Add("Faultless");
        lclsEvveVoCheerUps.Add("First-rate");
        lclsEvveVoCheerUps.Add("Good one");
        lclsEvveVoCheerUps.Add("Great");
        lclsEvveVoCheerUps.Add("Impeccable");
        lclsEvveVoCheerUps.Add("Lovely");
        lclsEvveVoCheerUps.Add("Nice");
        lclsEvveVoCheerUps.Add("Nice one");
        lclsEvveVoCheerUps.Add("Nice work");
        lclsEvveVoCheerUps.Add("Outstanding");
        lclsEvveVoCheerUps.Add("Peachy");
        lclsEvveVoCheerUps.Add("Perfect");
        lclsEvveVoCheerUps.Add("Perfection");
        lclsEvveVoCheerUps.Add("Right on the button");
        lclsEvveVoCheerUps.Add("Right on the nose");
        lclsEvveVoCheerUps.Add("Splendid");
        lclsEvveVoCheerUps.Add("Spot on");
        lclsEvveVoCheerUps.Add("Spotless");
        lclsEvveVoCheerUps.Add("Superb");
        lclsEvveVoCheerUps.Add("Terrific");
        lclsEvveVoCheerUps.Add("That’s good");
        lclsEvveVoCheerUps.Add("That’s right");
        lclsEvveVoCheerUps.Add("That’s the ticket");
        lclsEvveVoCheerUps.Add("Top-notch");
        lclsEvveVoCheerUps.Add("Wonderful");
        lclsEvveVoCheerUps.Add("Yes, you’re correct");
        lclsEvveVoCheerUps.Add("You aced it");
        lclsEvveVoCheerUps.Add("You chose wisely");
        lclsEvveVoCheerUps.Add("You got it");
        lclsEvveVoCheerUps.Add("You nailed it");
        lclsEvveVoCheerUps.Add("You’re right");
        lclsEvveVoCheerUps.Add("Flawless");
        lclsEvveVoCheerUps.Add("That's great");
        lclsEvveVoCheerUps.Add("Keep it up");
        lclsEvveVoCheerUps.Add("Doing great");
        lclsEvveVoCheerUps.Add("Nailed it");
        lclsEvveVoCheerUps.Add("That's it");
        lclsEvveVoCheerUps.Add("First-class");
        lclsEvveVoCheerUps.Add("Shine on");
        lclsEvveVoCheerUps.Add("Exactly");
        lclsEvveVoCheerUps.Add("Right you are");
        lclsEvveVoCheerUps.Add("Diamonds");
        lclsEvveVoCheerUps.Add("Done");
        lclsEvveVoCheerUps.Add("Push it");
        lclsEvveVoCheerUps.Add("Dig deeper");
        lclsEvveVoCheerUps.Add("Yeah");
        lclsEvveVoCheerUps.Add("Earned it");
        lclsEvveVoCheerUps.Add("You earned it");
        lclsEvveVoCheerUps.Add("Of course");
        lclsEvveVoCheerUps.Add("Certainly");
        lclsEvveVoCheerUps.Add("Sure");
        lclsEvveVoCheerUps.Add("Sure, you're right");
        lclsEvveVoCheerUps.Add("Definitely");
        lclsEvveVoCheerUps.Add("You bet");
        lclsEvveVoCheerUps.Add("You have it");
        lclsEvveVoCheerUps.Add("You own it");
        lclsEvveVoCheerUps.Add("Right");
        lclsEvveVoCheerUps.Add("Pretty-pretty good");
        lclsEvveVoCheerUps.Add("Great work");
        lclsEvveVoCheerUps.Add("You're right there");
        lclsEvveVoCheerUps.Add("You are right");
        lclsEvveVoCheerUps.Add("Powerful");
        lclsEvveVoCheerUps.Add("This is it");
        lclsEvveVoCheerUps.Add("Wonders");
        lclsEvveVoCheerUps.Add("No doubts");
        lclsEvveVoCheerUps.Add("No doubt about it");
        lclsEvveVoCheerUps.Add("Well done");
        lclsEvveVoCheerUps.Add("Nicely done");
        lclsEvveVoCheerUps.Add("It’s a performance");
        lclsEvveVoCheerUps.Add("You perform nice");
        lclsEvveVoCheerUps.Add("There you go");
        lclsEvveVoCheerUps.Add("It's a hit");
        lclsEvveVoCheerUps.Add("Never miss");
        lclsEvveVoCheerUps.Add("Keep focused");
        lclsEvveVoCheerUps.Add("You've got it");
        lclsEvveVoCheerUps.Add("You are wonders");
        lclsEvveVoCheerUps.Add("Solid");
        lclsEvveVoCheerUps.Add("Good");
        lclsEvveVoCheerUps.Add("Just splendid");
        lclsEvveVoCheerUps.Add("Right on time");
        lclsEvveVoCheerUps.Add("You're right, lovely");
        lclsEvveVoCheerUps.Add("It's just great");
        lclsEvveVoCheerUps.Add("You're good");
        lclsEvveVoCheerUps.Add("You rock");
        lclsEvveVoCheerUps.Add("Yes");
        lclsEvveVoCheerUps.Add("Excellent");
        lclsEvveVoCheerUps.Add("Great job");
        lclsEvveVoCheerUps.Add("Impressive");
        lclsEvveVoCheerUps.Add("You are improving");
        lclsEvveVoCheerUps.Add("Pretty good");
        lclsEvveVoCheerUps.Add("Well done ");
        lclsEvveVoCheerUps.Add("Wow");
        lclsEvveVoCheerUps.Add("Brilliant");
        lclsEvveVoCheerUps.Add("Magnificent");
        lclsEvveVoCheerUps.Add("You rule");
        lclsEvveVoCheerUps.Add("Amazing");
        lclsEvveVoCheerUps.Add("So wit");
        lclsEvveVoCheerUps.Add("You are great");
        lclsEvveVoCheerUps.Add("Exceptional");
        lclsEvveVoCheerUps.Add("Fantastic");
        lclsEvveVoCheerUps.Add("Good work");
        lclsEvveVoCheerUps.Add("Fantabulous");
        lclsEvveVoCheerUps.Add("Awesome work");
        lclsEvveVoCheerUps.Add("Sweet");
        lclsEvveVoCheerUps.Add("Very good");

        // This second group is appended after the first. Several of its phrases, such as
        // "Brilliant", "Certainly" and "Obviously", already occur above or repeat within the
        // group.
        lclsEvveVoCheerUps.Add("Brilliant");
        lclsEvveVoCheerUps.Add("Certainly");
        lclsEvveVoCheerUps.Add("Obviously");
        lclsEvveVoCheerUps.Add("Naturally");
        lclsEvveVoCheerUps.Add("Precisely");
        lclsEvveVoCheerUps.Add("Checkmate");
        lclsEvveVoCheerUps.Add("Incredible");
        lclsEvveVoCheerUps.Add("Greetings");
        lclsEvveVoCheerUps.Add("Marvelous");
        lclsEvveVoCheerUps.Add("Checkmate");
        lclsEvveVoCheerUps.Add("Touchdown");
        lclsEvveVoCheerUps.Add("Godspeed");
        lclsEvveVoCheerUps.Add("Congrats");
        lclsEvveVoCheerUps.Add("Absolutely");
        lclsEvveVoCheerUps.Add("Unimaginable");
        lclsEvveVoCheerUps.Add("Delicious");
        lclsEvveVoCheerUps.Add("Undoubtedly");
        lclsEvveVoCheerUps.Add("Insanity");
        lclsEvveVoCheerUps.Add("Delicious");
        lclsEvveVoCheerUps.Add("Obviously");
        lclsEvveVoCheerUps.Add("Hallelujah");
        lclsEvveVoCheerUps.Add("Bullseye");
        lclsEvveVoCheerUps.Add("Beautiful");
        lclsEvveVoCheerUps.Add("Congratulations");
      }

      return lclsEvveVoCheerUps;
    }

    /// <summary>
    /// Returns a freshly built SApplicationData. The three file maps and the exception list are
    /// only passed through to the loaders and settings readers called here.
    /// </summary>
    private SApplicationData InternalSettingsGet(Dictionary<string, SFileInfo> iLocalFiles,
      Dictionary<string, SFileInfo> iRoamingFiles, Dictionary<string, SFileInfo> iInstalledFiles,
      List<SFileSystemException> iFileSystemExceptions)
    {
      SApplicationData lclsResult = default;

      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(InternalSettingsGet),
        MethodErrorHandleTypesEnum.FullSupportWithGlobalLogError,
        new object[,]
        {
          {nameof(iLocalFiles), iLocalFiles},
          {nameof(iRoamingFiles), iRoamingFiles},
          {nameof(iInstalledFiles), iInstalledFiles},
          {nameof(iFileSystemExceptions), iFileSystemExceptions}
        }))
      {
        lclsResult = new SApplicationData();

        // Extended gets its own name and EN1632 gets APPLICATION_NAME_GALMEVAN. Every other listed
        // type shares APPLICATION_NAME.
        switch (CApplicationInfo.ApplicationType)
        {
          case ApplicationTypesEnum.Extended:
            lclsResult.ApplicationCaption = CConstManager.PolyglotLogic.EXTENDED_APPLICATION_NAME;
            break;
          case ApplicationTypesEnum.Defaults:
          case ApplicationTypesEnum.Academic:
          case ApplicationTypesEnum.LanguageLearning:
          case ApplicationTypesEnum.BirthBaby:
          case ApplicationTypesEnum.English:
          case ApplicationTypesEnum.Russian:
          case ApplicationTypesEnum.PolyglotUkrainian:
          case ApplicationTypesEnum.PolyglotItalian:
          case ApplicationTypesEnum.Polyglot16Spanish:
            lclsResult.ApplicationCaption = CConstManager.PolyglotLogic.APPLICATION_NAME;
            break;
          case ApplicationTypesEnum.EN1632:
            lclsResult.ApplicationCaption = CConstManager.PolyglotLogic.APPLICATION_NAME_GALMEVAN;
            break;
          default:
            // Any ApplicationType not listed above is reported through
            // CExceptionService.SystemExceptionThrow, with the enum name and the offending value,
            // instead of leaving ApplicationCaption unset.
            CExceptionService.SystemExceptionThrow(
              $"Указано нераспознанное значение нумератора {nameof(ApplicationTypesEnum)}.",
              $"{nameof(CApplicationInfo)}.{nameof(CApplicationInfo.ApplicationType)}", CApplicationInfo.ApplicationType);
            break;
        }

        // Both phrase lists are rebuilt on every settings load, not shared between loads.
        lclsResult.EvveVoCheerUps = EvveVoCheerUpsGet();
        lclsResult.InevveVoCheerUps = InevveVoCheerUpsGet();
        lclsResult.ChoiceButtonsMaxCount = 12;
        // Version data comes from local and installed files only, not roaming ones. Its
        // InternalCurrencyVersion is used later for the new session entry.
        lclsResult.ApplicationVersionData = CContentDataLogic.ApplicationVersionDataLoad(mclsStatistics, iLocalFiles,
          iInstalledFiles);

        // A null result means no LocalApplicationData2 record was found and selects the new-record
        // branch below. The same null test is passed to InternalUserSettingsGet for the current
        // user.
        SLocalApplicationData2 lclsLocalApplicationData2 = mclsNewSettingsLogic.LocalApplicationData2Get(iLocalFiles,
          iFileSystemExceptions);

        Guid lguidCurrentUserID;

        if (lclsLocalApplicationData2 == null)
        {
          // In Debug runtime with CSettingsLogicConst.DEBUD_USERID set, that fixed ID becomes the
          // current user ID in both branches.
          if (CApplication.RuntimeMode == RuntimeModesEnum.Debug && CSettingsLogicConst.DEBUD_USERID != null)
          {
            lguidCurrentUserID = CSettingsLogicConst.DEBUD_USERID.Value;
          }
          else
          {
            // With no existing record and no debug override, a new random user ID is created. It
            // also becomes DefaultUserID.
            lguidCurrentUserID = Guid.NewGuid();
          }

          lclsResult.DefaultUserID = lguidCurrentUserID;
          lclsResult.DeviceID = Guid.NewGuid();
          // A new record gets the current UTC time as InstallDate and a default (zero)
          // ServerDateMinusClientDate offset.
          lclsResult.InstallDate = DateTime.UtcNow;
          lclsResult.ServerDateMinusClientDate = default;

          // The older LocalApplicationData record is consulted only here, when no newer record
          // exists. It supplies just ServerFiles and Version.
          SLocalApplicationData lclsLocalApplicationData = mclsNewSettingsLogic.LocalApplicationDataGet(iLocalFiles,
            iFileSystemExceptions);

          if (lclsLocalApplicationData == null)
          {
            // With neither record present, mdicServerFiles becomes an empty map.
            mdicServerFiles = new Dictionary<string, Guid>();
          }
          else
          {
            mdicServerFiles = lclsLocalApplicationData.ServerFiles;
            lclsResult.LocalSettingsVersion = lclsLocalApplicationData.Version;
          }
        }
        else
        {
          mdicServerFiles = lclsLocalApplicationData2.ServerFiles;

          if (CApplication.RuntimeMode == RuntimeModesEnum.Debug && CSettingsLogicConst.DEBUD_USERID != null)
          {
            lguidCurrentUserID = CSettingsLogicConst.DEBUD_USERID.Value;
            // Under the debug override, the loaded record's DefaultUserID is cleared and
            // UncorrentUserIDFix is skipped. lclsResult.DefaultUserID is left at its default.
            lclsLocalApplicationData2.DefaultUserID = null;
          }
          else
          {
            // UncorrentUserIDFix runs before CurrentUserID and DefaultUserID are read, so the
            // values copied next are the ones it leaves on the record.
            UncorrentUserIDFix(lclsLocalApplicationData2, iLocalFiles, iFileSystemExceptions);
            lguidCurrentUserID = lclsLocalApplicationData2.CurrentUserID;
            lclsResult.DefaultUserID = lclsLocalApplicationData2.DefaultUserID;
          }

          // Device ID, install date, version and the stored lists are reused from the record, so a
          // device keeps the same DeviceID across loads.
          lclsResult.DeviceID = lclsLocalApplicationData2.DeviceID;
          lclsResult.InstallDate = lclsLocalApplicationData2.InstallDate;
          lclsResult.LocalSettingsVersion = lclsLocalApplicationData2.Version;
          lclsResult.Authentications = lclsLocalApplicationData2.Authentications;
          lclsResult.LastApplicationVersion = lclsLocalApplicationData2.LastApplicationVersion;
          lclsResult.OldestApplicationVersion = lclsLocalApplicationData2.OldestApplicationVersion;
          lclsResult.CriticalApplicationVersions = lclsLocalApplicationData2.CriticalApplicationVersions;
          lclsResult.SpecialOffers = lclsLocalApplicationData2.SpecialOffers;
          lclsResult.SimpleNotifications = lclsLocalApplicationData2.SimpleNotifications;
          lclsResult.SimpleNotificationShows = lclsLocalApplicationData2.SimpleNotificationShows;
          lclsResult.SpecialOfferNotifications = lclsLocalApplicationData2.SpecialOfferNotifications;
          lclsResult.SpecialOfferNotificationShows = lclsLocalApplicationData2.SpecialOfferNotificationShows;
          lclsResult.Ratings = lclsLocalApplicationData2.Ratings;

          // A missing CriticalApplicationVersions list becomes an empty list. The other copied
          // lists are assigned as stored.
          if (lclsResult.CriticalApplicationVersions == null)
          {
            lclsResult.CriticalApplicationVersions = new List<SVersion>();
          }

          // ServerDateMinusClientDate is nullable on the record. Null maps to default, the same
          // value a new record gets.
          if (lclsLocalApplicationData2.ServerDateMinusClientDate != null)
          {
            lclsResult.ServerDateMinusClientDate = lclsLocalApplicationData2.ServerDateMinusClientDate.Value;
          }
          else
          {
            lclsResult.ServerDateMinusClientDate = default;
          }
        }

        // The current user is loaded with the chosen user ID, this device's ID, the
        // no-LocalApplicationData2 flag, mstrDefaultContentShortID and false. Linked users below
        // pass false and true in those two flag positions.
        lclsResult.CurrentUser = InternalUserSettingsGet(lguidCurrentUserID,
          lclsResult.DeviceID, lclsLocalApplicationData2 == null,
          mstrDefaultContentShortID, false, mclsNewSettingsLogic, mclsOldSettingsLogic, iLocalFiles, iRoamingFiles,
          iFileSystemExceptions);

        // Each linked user is loaded separately, using a default content short ID derived from its
        // LinkedUserApplicationID rather than mstrDefaultContentShortID. Results are appended to
        // lclsResult.LinkedUsers in the enumeration order of the LinkedUsers values.
        foreach (SLinkedUser lstrLinkedUser in lclsResult.CurrentUser.LinkedUsers.Values)
        {
          string lstrLinkedUserDefaultContentShortID = CPolyglotConst.DefaultContentShortIDGet(
            lstrLinkedUser.LinkedUserApplicationID);

          SUserData lclsLinkedUserData = InternalUserSettingsGet(lstrLinkedUser.LinkedUserID,
            lclsResult.DeviceID, false, lstrLinkedUserDefaultContentShortID, true, mclsNewSettingsLogic,
            mclsOldSettingsLogic, iLocalFiles, iRoamingFiles, iFileSystemExceptions);

          lclsResult.LinkedUsers.Add(lclsLinkedUserData);
        }

        // The statistics object takes the device ID chosen above, whether newly created or reused.
        mclsStatistics.CurrentDeviceID = lclsResult.DeviceID;

        // A session entry for mclsStatistics.SessionID is added only if the current user has none
        // keyed by that ID. Repeated loads within one session therefore keep a single entry.
        if (lclsResult.CurrentUser != null && (!lclsResult.CurrentUser.Sessions.ContainsKey(new SGuid(
          mclsStatistics.SessionID))))
        {
          SUserSessionData lclsSession = new SUserSessionData();

          lclsSession.ID = mclsStatistics.SessionID;
          lclsSession.DeviceID = lclsResult.DeviceID;
          lclsSession.BeginDate = mclsStatistics.StartDate;
          // A new session starts with LastUpdateDate equal to BeginDate and both durations at
          // zero.
          lclsSession.LastUpdateDate = lclsSession.BeginDate;
          lclsSession.ActivityDuration = TimeSpan.Zero;
          lclsSession.AccountedActivityDuration = TimeSpan.Zero;
          // A null InternalCurrencyVersion in the version data falls back to the default value of
          // its type.
          lclsSession.InternalCurrencyVersion = lclsResult.ApplicationVersionData.InternalCurrencyVersion ??
                                                default;

          lclsResult.CurrentUser.Sessions.Add(new SGuid(lclsSession.ID), lclsSession);
        }

        // The freshly built settings are marked as not updated.
        mblnIsSettingsUpdated = false;
      }

      return lclsResult;
    }
  }
}
