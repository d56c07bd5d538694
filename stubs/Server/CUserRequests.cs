// Stands in for the app's own server: users, devices, sign-ins and sessions - GarviViaServerLogic1
// (SettingsSync9, ServerDateGet1, DebugParamsGet1, InstallInfoSave1) and PGUserManager1
// (Authenticate3, LinkedUserAdd1, LinkUserTo1). A user belongs to one application (the ID the client
// sends); a sign-in is a (type, other system's user ID) pair, or a login and password for the app's own
// accounts. The protocol carries no token to check, so the client's word about a sign-in is taken.
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaNix;
using PGUserDecl1;

namespace Server
{
	internal sealed class CUserRequests
	{
		private readonly CStore mclsStore;

		private CUserRequests(CStore iStore)
		{
			mclsStore = iStore;
		}

		public static void Register(CRequestDispatcher iDispatcher, CStore iStore)
		{
			CUserRequests clsRequests = new CUserRequests(iStore);
			iDispatcher.Register<SSettingsSync9Params>("GarviViaServerLogic1.CSettingsSync9UniqueRequest", clsRequests.SettingsSync9);
			iDispatcher.Register<object>("GarviViaServerLogic1.CServerDateGet1UniqueRequest", iParams => new SServerDateGet1Result { ServerDate = DateTime.UtcNow });
			iDispatcher.Register<SDebugParamsGet1Params>("GarviViaServerLogic1.CDebugParamsGet1UniqueRequest", clsRequests.DebugParamsGet1);
			iDispatcher.Register<SInstallInfoSave1Params>("GarviViaServerLogic1.CInstallInfoSave1UniqueRequest", clsRequests.InstallInfoSave1);
			iDispatcher.Register<SAuthenticate3Params>("PGUserManager1.CAuthenticate3UniqueRequest", clsRequests.Authenticate3);
			iDispatcher.Register<SLinkedUserAdd1Params>("PGUserManager1.CLinkedUserAdd1UniqueRequest", clsRequests.LinkedUserAdd1);
			iDispatcher.Register<SLinkUserTo1Params>("PGUserManager1.CLinkUserTo1UniqueRequest", clsRequests.LinkUserTo1);
		}

		/// <summary>
		/// Records the user (kept under the client's ID, created with the client's date), its sign-ins,
		/// the device and the sessions with their earned coins, and answers with the user as the server
		/// holds it. The client stops its sync round when this answer is missing.
		/// </summary>
		private object SettingsSync9(SSettingsSync9Params iParams)
		{
			DateTime dtmNow = DateTime.UtcNow;
			lock (mclsStore.Lock)
			{
				SUserRecord clsUser = mclsStore.UserGet(iParams.UserData.ID);
				if (clsUser == null)
				{
					clsUser = new SUserRecord { ID = iParams.UserData.ID, ApplicationID = iParams.RequestInfo.ApplicationID, CreateDate = iParams.UserData.CreateDate };
				}
				foreach (Guid uidDeviceID in iParams.UserData.Polyglot1DeviceIDs)
				{
					if (!clsUser.Polyglot1DeviceIDs.Contains(uidDeviceID))
					{
						clsUser.Polyglot1DeviceIDs.Add(uidDeviceID);
					}
				}
				foreach (SSettingsSync9UserAuthenticationInfo clsInfo in iParams.UserData.Authentications)
				{
					SAuthenticationRecord clsAuthentication = AuthenticationFind(clsUser, clsInfo.Type, clsInfo.OtherSystemUserID);
					if (clsAuthentication == null)
					{
						// A sign-in that another user of the application already holds stays with that user.
						if (UserByAuthenticationFind(clsUser.ApplicationID, clsInfo.Type, clsInfo.OtherSystemUserID, null) != null)
						{
							continue;
						}
						clsAuthentication = new SAuthenticationRecord { Type = clsInfo.Type, OtherSystemUserID = clsInfo.OtherSystemUserID, CreateDate = clsInfo.CreateDate ?? dtmNow };
						clsUser.Authentications.Add(clsAuthentication);
					}
					clsAuthentication.FirstName = clsInfo.FirstName;
					clsAuthentication.LastName = clsInfo.LastName;
					clsAuthentication.Email = clsInfo.Email;
					if (clsInfo.LastAuthenticationDate > clsAuthentication.LastAuthenticationDate || clsAuthentication.LastAuthenticationDate == null)
					{
						clsAuthentication.LastAuthenticationDate = clsInfo.LastAuthenticationDate;
					}
				}
				Guid uidDevice = iParams.DeviceInfo != null ? iParams.DeviceInfo.DeviceID : iParams.RequestInfo.DeviceID;
				if (!clsUser.DeviceIDs.Contains(uidDevice))
				{
					clsUser.DeviceIDs.Add(uidDevice);
				}
				foreach (SSettingsSync9SessionInfo clsInfo in iParams.Sessions)
				{
					if (!clsUser.Sessions.TryGetValue(clsInfo.SessionID, out SSessionRecord clsSession))
					{
						clsSession = new SSessionRecord { ID = clsInfo.SessionID };
						clsUser.Sessions.Add(clsSession.ID, clsSession);
					}
					clsSession.DeviceID = uidDevice;
					clsSession.AppVersion = clsInfo.AppVersion;
					clsSession.BeginDate = clsInfo.SessionBeginDate;
					clsSession.ClientDate = clsInfo.ClientDate;
					clsSession.ActivityDuration = clsInfo.SessionActivityDuration;
					clsSession.AnswerInternalCurrency = clsInfo.AnswerInternalCurrency;
					clsSession.RewardVideoInternalCurrency = clsInfo.RewardVideoInternalCurrency;
					clsSession.InternalCurrencyVersion = clsInfo.InternalCurrencyVersion;
				}
				mclsStore.UserSave(clsUser);

				SDeviceRecord clsDevice = mclsStore.DeviceGet(uidDevice) ?? new SDeviceRecord { ID = uidDevice, FirstSyncDate = dtmNow };
				clsDevice.LastSyncDate = dtmNow;
				if (!clsDevice.UserIDs.Contains(clsUser.ID))
				{
					clsDevice.UserIDs.Add(clsUser.ID);
				}
				clsDevice.PlatformType = iParams.PlatformType;
				clsDevice.AppLanguage = iParams.AppLanguage;
				clsDevice.ApplicationVersion = iParams.RequestInfo.ApplicationVersion;
				if (iParams.DeviceInfo != null)
				{
					clsDevice.InstallDate = iParams.DeviceInfo.InstallDate;
					clsDevice.DeviceType = iParams.DeviceInfo.DeviceType;
					clsDevice.ScreenDiagonal = iParams.DeviceInfo.ScreenDiagonal;
					clsDevice.DeviceModelID = iParams.DeviceInfo.DeviceModelID;
					clsDevice.SystemLanguage = iParams.DeviceInfo.SystemLanguage;
					clsDevice.OSVersion = iParams.DeviceInfo.OSVersion == null ? null :
						iParams.DeviceInfo.OSVersion.Major + "." + iParams.DeviceInfo.OSVersion.Minor + "." + iParams.DeviceInfo.OSVersion.Build + "." + iParams.DeviceInfo.OSVersion.Revision;
					clsDevice.XML = iParams.DeviceInfo.XML;
				}
				if (iParams.LicenseInfo != null)
				{
					clsDevice.License = new SLicenseRecord
					{
						InstallDate = iParams.LicenseInfo.InstallDate,
						Polyglot1PurchaseDate = iParams.LicenseInfo.Polyglot1PurchaseDate,
						Polyglot1LicenseState = iParams.LicenseInfo.Polyglot1LicenseState,
						ProductTransactionIDs = iParams.LicenseInfo.ProductTransactionIDs ?? new List<string>(),
						XML = iParams.LicenseInfo.XML,
					};
				}
				mclsStore.DeviceSave(clsDevice);

				SSettingsSync9ResultUserInfo clsResultUser = new SSettingsSync9ResultUserInfo
				{
					ID = clsUser.ID,
					CreateDate = clsUser.CreateDate,
					IsActive = clsUser.IsActive,
					Polyglot1ApplicationWorkMode = clsUser.WorkMode,
				};
				clsResultUser.Polyglot1DeviceIDs.AddRange(clsUser.Polyglot1DeviceIDs);
				foreach (SAuthenticationRecord clsAuthentication in clsUser.Authentications)
				{
					clsResultUser.Authentications.Add(new SSettingsSync9UserAuthenticationInfo
					{
						Type = clsAuthentication.Type,
						OtherSystemUserID = clsAuthentication.OtherSystemUserID,
						FirstName = clsAuthentication.FirstName,
						LastName = clsAuthentication.LastName,
						Email = clsAuthentication.Email,
						CreateDate = clsAuthentication.CreateDate,
						LastAuthenticationDate = clsAuthentication.LastAuthenticationDate,
					});
				}
				clsResultUser.LinkedUsers.AddRange(clsUser.LinkedUsers.Select(clsLink => new SSettingsSync9LinkedUser { LinkedUserID = clsLink.UserID, LinkedUserApplicationID = clsLink.ApplicationID }));
				clsResultUser.LinkUserTo.AddRange(clsUser.LinkUserTo.Select(clsLink => new SSettingsSync9LinkedUser { LinkedUserID = clsLink.UserID, LinkedUserApplicationID = clsLink.ApplicationID }));
				return new SSettingsSync9Result { UserData = clsResultUser };
			}
		}

		/// <summary>
		/// Finds the user of the application that holds the sign-in (the app's own accounts: login, then
		/// password); without one, the sign-in goes to the client's default user, created when the
		/// server does not know it yet.
		/// </summary>
		private object Authenticate3(SAuthenticate3Params iParams)
		{
			DateTime dtmNow = DateTime.UtcNow;
			SAuthenticate3UserAuthenticationInfo clsInfo = iParams.AuthenticationData;
			SettingsSync9AuthenticationTypesEnum enmType = CEnumMap.Map<SettingsSync9AuthenticationTypesEnum>(clsInfo.Type);
			bool blnOwnAccount = enmType == SettingsSync9AuthenticationTypesEnum.PolyglotUser;
			lock (mclsStore.Lock)
			{
				SUserRecord clsUser = blnOwnAccount ?
					UserByLoginFind(iParams.ApplicationID, clsInfo.PolyglotLogin) :
					UserByAuthenticationFind(iParams.ApplicationID, enmType, clsInfo.OtherSystemUserID, null);
				SAuthenticationRecord clsAuthentication;
				if (clsUser != null)
				{
					clsAuthentication = blnOwnAccount ? LoginFind(clsUser, clsInfo.PolyglotLogin) : AuthenticationFind(clsUser, enmType, clsInfo.OtherSystemUserID);
					if (blnOwnAccount && clsAuthentication.PolyglotPassword != clsInfo.PolyglotPassword)
					{
						return new SAuthenticate3Result { ResultType = Authenticate3AuthenticateResultsEnum.InvalidPolyglotPassword };
					}
					if (!clsUser.IsActive)
					{
						return new SAuthenticate3Result { ResultType = Authenticate3AuthenticateResultsEnum.InActiveUser };
					}
				}
				else
				{
					clsUser = mclsStore.UserGet(iParams.DefaultUserData.ID);
					if (clsUser == null)
					{
						clsUser = new SUserRecord { ID = iParams.DefaultUserData.ID, ApplicationID = iParams.ApplicationID, CreateDate = iParams.DefaultUserData.CreateDate, IsActive = iParams.DefaultUserData.IsActive };
						clsUser.Polyglot1DeviceIDs.AddRange(iParams.DefaultUserData.Polyglot1DeviceIDs.Select(clsDeviceID => clsDeviceID.Value));
					}
					clsAuthentication = new SAuthenticationRecord
					{
						Type = enmType,
						OtherSystemUserID = clsInfo.OtherSystemUserID,
						PolyglotLogin = clsInfo.PolyglotLogin,
						PolyglotPassword = clsInfo.PolyglotPassword,
						CreateDate = clsInfo.CreateDate ?? dtmNow,
					};
					clsUser.Authentications.Add(clsAuthentication);
				}
				clsAuthentication.FirstName = clsInfo.FirstName ?? clsAuthentication.FirstName;
				clsAuthentication.LastName = clsInfo.LastName ?? clsAuthentication.LastName;
				clsAuthentication.Email = clsInfo.Email ?? clsAuthentication.Email;
				clsAuthentication.LastAuthenticationDate = clsInfo.LastAuthenticationDate ?? dtmNow;
				mclsStore.UserSave(clsUser);

				SAuthenticate3UserInfo clsResultUser = new SAuthenticate3UserInfo
				{
					ID = clsUser.ID,
					CreateDate = clsUser.CreateDate,
					IsActive = clsUser.IsActive,
					Polyglot1ApplicationWorkMode = clsUser.WorkMode == null ? (Authenticate3ApplicationWorkModesEnum?)null : CEnumMap.Map<Authenticate3ApplicationWorkModesEnum>(clsUser.WorkMode.Value),
				};
				foreach (SAuthenticationRecord clsItem in clsUser.Authentications)
				{
					clsResultUser.Authentications.Add(new SAuthenticate3UserAuthenticationInfo
					{
						Type = CEnumMap.Map<Authenticate3AuthenticationTypesEnum>(clsItem.Type),
						OtherSystemUserID = clsItem.OtherSystemUserID,
						PolyglotLogin = clsItem.PolyglotLogin,
						FirstName = clsItem.FirstName,
						LastName = clsItem.LastName,
						Email = clsItem.Email,
						CreateDate = clsItem.CreateDate,
						LastAuthenticationDate = clsItem.LastAuthenticationDate,
					});
				}
				foreach (Guid uidDeviceID in clsUser.Polyglot1DeviceIDs)
				{
					clsResultUser.Polyglot1DeviceIDs.Add(new AIPortableService2.SGuid(uidDeviceID));
				}
				return new SAuthenticate3Result { ResultType = Authenticate3AuthenticateResultsEnum.OK, UserData = clsResultUser };
			}
		}

		/// <summary>
		/// The current user takes the user of another application (found by its sign-in, created when that
		/// application has none yet) as a linked user: a family member's account on the current one.
		/// </summary>
		private object LinkedUserAdd1(SLinkedUserAdd1Params iParams)
		{
			SettingsSync9AuthenticationTypesEnum enmType = CEnumMap.Map<SettingsSync9AuthenticationTypesEnum>(iParams.AuthenticationType);
			lock (mclsStore.Lock)
			{
				SUserRecord clsCurrentUser = mclsStore.UserGet(iParams.RequestInfo.UserID);
				if (clsCurrentUser == null)
				{
					return new SLinkedUserAdd1Result { ResultType = LinkedUserAdd1ResultsEnum.CurrentUserNotFound };
				}
				SUserRecord clsLinkedUser = LinkedUserGetOrCreate(iParams.LinkedUserApplicationID, enmType, iParams.OtherSystemUserID);
				if (clsCurrentUser.LinkedUsers.Any(clsLink => clsLink.UserID == clsLinkedUser.ID))
				{
					return new SLinkedUserAdd1Result { ResultType = LinkedUserAdd1ResultsEnum.LinkedAlreadyExists, LinkedUserID = clsLinkedUser.ID };
				}
				if (!clsLinkedUser.IsActive)
				{
					return new SLinkedUserAdd1Result { ResultType = LinkedUserAdd1ResultsEnum.Inactive };
				}
				clsCurrentUser.LinkedUsers.Add(new SUserLinkRecord { UserID = clsLinkedUser.ID, ApplicationID = clsLinkedUser.ApplicationID });
				clsLinkedUser.LinkUserTo.Add(new SUserLinkRecord { UserID = clsCurrentUser.ID, ApplicationID = clsCurrentUser.ApplicationID });
				mclsStore.UserSave(clsLinkedUser);
				mclsStore.UserSave(clsCurrentUser);
				return new SLinkedUserAdd1Result { ResultType = LinkedUserAdd1ResultsEnum.OK, LinkedUserID = clsLinkedUser.ID };
			}
		}

		/// <summary>
		/// The current user links itself to the user of another application (found by its sign-in,
		/// created when that application has none yet). A user is linked to one user at a time; with
		/// UnlinkFromOtherUsers its earlier links are dropped, otherwise they refuse the new one.
		/// </summary>
		private object LinkUserTo1(SLinkUserTo1Params iParams)
		{
			SettingsSync9AuthenticationTypesEnum enmType = CEnumMap.Map<SettingsSync9AuthenticationTypesEnum>(iParams.AuthenticationType);
			lock (mclsStore.Lock)
			{
				SUserRecord clsCurrentUser = mclsStore.UserGet(iParams.RequestInfo.UserID);
				if (clsCurrentUser == null)
				{
					return new SLinkUserTo1Result { ResultType = LinkUserTo1ResultsEnum.CurrentUserNotFound };
				}
				SUserRecord clsOwnerUser = LinkedUserGetOrCreate(iParams.LinkedUserApplicationID, enmType, iParams.OtherSystemUserID);
				if (!clsOwnerUser.IsActive)
				{
					return new SLinkUserTo1Result { ResultType = LinkUserTo1ResultsEnum.Inactive };
				}
				List<SUserLinkRecord> lstOtherLinks = clsCurrentUser.LinkUserTo.Where(clsLink => clsLink.UserID != clsOwnerUser.ID).ToList();
				if (lstOtherLinks.Count > 0)
				{
					if (!iParams.UnlinkFromOtherUsers)
					{
						return new SLinkUserTo1Result { ResultType = LinkUserTo1ResultsEnum.LinkedToUsers };
					}
					foreach (SUserLinkRecord clsLink in lstOtherLinks)
					{
						clsCurrentUser.LinkUserTo.Remove(clsLink);
						SUserRecord clsOtherUser = mclsStore.UserGet(clsLink.UserID);
						if (clsOtherUser != null)
						{
							clsOtherUser.LinkedUsers.RemoveAll(clsOtherLink => clsOtherLink.UserID == clsCurrentUser.ID);
							mclsStore.UserSave(clsOtherUser);
						}
					}
				}
				if (!clsCurrentUser.LinkUserTo.Any(clsLink => clsLink.UserID == clsOwnerUser.ID))
				{
					clsCurrentUser.LinkUserTo.Add(new SUserLinkRecord { UserID = clsOwnerUser.ID, ApplicationID = clsOwnerUser.ApplicationID });
					clsOwnerUser.LinkedUsers.Add(new SUserLinkRecord { UserID = clsCurrentUser.ID, ApplicationID = clsCurrentUser.ApplicationID });
				}
				mclsStore.UserSave(clsOwnerUser);
				mclsStore.UserSave(clsCurrentUser);
				return new SLinkUserTo1Result { ResultType = LinkUserTo1ResultsEnum.OK, LinkedUserID = clsOwnerUser.ID };
			}
		}

		/// <summary>The debug parameters of debugparams.json (name -> value); none when there is no such file.</summary>
		private object DebugParamsGet1(SDebugParamsGet1Params iParams)
		{
			SDebugParamsGet1Result clsResult = new SDebugParamsGet1Result();
			lock (mclsStore.Lock)
			{
				Dictionary<string, string> dicParams = mclsStore.DataGet<Dictionary<string, string>>("debugparams.json");
				if (dicParams != null)
				{
					foreach (KeyValuePair<string, string> clsParam in dicParams)
					{
						clsResult.DebugParams.Add(clsParam.Key, clsParam.Value);
					}
				}
			}
			return clsResult;
		}

		/// <summary>Keeps the install info (advertising ID, referrer params) with the device's install records.</summary>
		private object InstallInfoSave1(SInstallInfoSave1Params iParams)
		{
			lock (mclsStore.Lock)
			{
				string strFile = System.IO.Path.Combine("installs", iParams.RequestInfo.DeviceID + ".json");
				SInstallRecord clsRecord = mclsStore.DataGet<SInstallRecord>(strFile) ?? new SInstallRecord();
				clsRecord.InstallInfos.Add(new SInstallInfoRecord
				{
					ReceiveDate = DateTime.UtcNow,
					UserID = iParams.RequestInfo.UserID,
					ApplicationVersion = iParams.RequestInfo.ApplicationVersion,
					AdvertisingID = iParams.InstallInfoAdvertisingID,
					LimitAdvertisingIDUsage = iParams.InstallInfoLimitAdvertisingIDUsage,
					CreationTimestamp = iParams.InstallInfoCreationTimestamp,
					FirstAppVersion = iParams.InstallInfoFirstAppVersion,
					Params = (iParams.InstallInfoParams ?? new List<SInstallInfoSave1ParamsInstallParamData>()).ToDictionary(clsParam => clsParam.ParamName, clsParam => clsParam.ParamValue),
				});
				mclsStore.DataSave(strFile, clsRecord);
			}
			return null;
		}

		private SUserRecord LinkedUserGetOrCreate(Guid iApplicationID, SettingsSync9AuthenticationTypesEnum iType, string iOtherSystemUserID)
		{
			SUserRecord clsUser = UserByAuthenticationFind(iApplicationID, iType, iOtherSystemUserID, null);
			if (clsUser == null)
			{
				DateTime dtmNow = DateTime.UtcNow;
				clsUser = new SUserRecord { ID = Guid.NewGuid(), ApplicationID = iApplicationID, CreateDate = dtmNow };
				clsUser.Authentications.Add(new SAuthenticationRecord { Type = iType, OtherSystemUserID = iOtherSystemUserID, CreateDate = dtmNow });
			}
			return clsUser;
		}

		private SUserRecord UserByAuthenticationFind(Guid iApplicationID, SettingsSync9AuthenticationTypesEnum iType, string iOtherSystemUserID, SUserRecord iExcept)
		{
			return mclsStore.Users.FirstOrDefault(clsUser => clsUser != iExcept && clsUser.ApplicationID == iApplicationID && AuthenticationFind(clsUser, iType, iOtherSystemUserID) != null);
		}

		private SUserRecord UserByLoginFind(Guid iApplicationID, string iLogin)
		{
			return mclsStore.Users.FirstOrDefault(clsUser => clsUser.ApplicationID == iApplicationID && LoginFind(clsUser, iLogin) != null);
		}

		private static SAuthenticationRecord AuthenticationFind(SUserRecord iUser, SettingsSync9AuthenticationTypesEnum iType, string iOtherSystemUserID)
		{
			return iUser.Authentications.FirstOrDefault(clsItem => clsItem.Type == iType && clsItem.OtherSystemUserID == iOtherSystemUserID);
		}

		private static SAuthenticationRecord LoginFind(SUserRecord iUser, string iLogin)
		{
			return iUser.Authentications.FirstOrDefault(clsItem => clsItem.Type == SettingsSync9AuthenticationTypesEnum.PolyglotUser && iLogin != null &&
				string.Equals(clsItem.PolyglotLogin, iLogin, StringComparison.OrdinalIgnoreCase));
		}
	}

	public sealed class SInstallInfoRecord
	{
		public DateTime ReceiveDate;
		public Guid UserID;
		public string ApplicationVersion;
		public string AdvertisingID;
		public bool LimitAdvertisingIDUsage;
		public DateTime CreationTimestamp;
		public string FirstAppVersion;
		public Dictionary<string, string> Params;
	}

	public sealed class SInstallRecord
	{
		public List<SInstallInfoRecord> InstallInfos = new List<SInstallInfoRecord>();
	}
}
