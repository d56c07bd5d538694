/*
 * Declares callback signatures for three account operations (checking authentication, linking a
 * user and adding a linked user) and the file names of the roaming and local user settings. Each
 * callback receives the SAuthentication it answers, the operation's result enum value and an
 * optional user ID.
 */
#region using

using System;
using PGApplicationDecl1;
using PGContentDataDecl1;
using PGContentDecl1;
using PGFileDecl1;
using GalroRio;
using PGMessageDecl1;
using PGNotificationDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGUserDataDecl1;
using PGUserDecl1;
using PGRatingDecl1;
using PGLocalizationConstManager1;
using GarviViaLogic1;
using GarviViaLogicDecl1;
using PGPurchaseDecl1;
using PGSpecialOfferDecl1;
using PGDataLoader3;
using AIThreadingManager1;

#endregion

namespace PGSettingsLogic1
  {
  /// <summary>
  /// The user ID is nullable, so handlers must accept a call that carries no ID.
  /// </summary>
  public delegate void AuthenticationCheckResultDelegate(SAuthentication iAuthentication,
                                                         Authenticate3AuthenticateResultsEnum iResult,
                                                         System.Guid?                         iUserID);

  public delegate void LinkUserToResultDelegate(SAuthentication            iAuthentication,
                                                LinkUserTo1ResultsEnum     iResult,
                                                System.Guid?               iLinkedUserID);

  public delegate void LinkedUserAddResultDelegate(SAuthentication iAuthentication,
    LinkedUserAdd1ResultsEnum iResult,
    Guid? iLinkedUserID);

  /// <summary>
  /// Константы для Settings_Logic
  /// </summary>
  public static class COldSettingsLogicConst
    {
    /// <summary>
    /// Holds only a file name with no folder part; local settings use a separate file.
    /// </summary>
    public const string SETTINGS_FILE_NAME_ROAMING = @"RoamingUserSettings.xml";
    public const string SETTINGS_FILE_NAME_LOCAL = @"LocalUserSettings.xml";
    }
  }
