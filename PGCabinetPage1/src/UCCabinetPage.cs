/*
 * Builds and lays out an account page made of a background, a caption, two toolbars, a user info
 * panel, a navigator list of update and message items, and an activity indicator overlay.
 * SettingsApply creates each skin child only when it is missing, attaches it and sends its errors
 * to one handler. Navigating in refreshes the user info, the left toolbar buttons and the
 * navigator items, and Resize stacks the children from skin offsets, caching the size so a
 * repeated size is skipped. Toolbar and navigator clicks first call CSettingsLogic.SettingsUpdate
 * and then go back, rebuild items, open the authentication page, show a message or sign out.
 * mdicMessages links the navigator items from the latest NavigatorRefresh back to their messages.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using AIPortableApplicationService1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using AIThreadingManager1;
using PGLocalizationConstManager1;
using PGSettingsLogic1;
using PGUserDataDecl1;
using PGAuthenticationPageDecl1;

namespace PGCabinetPage1
{
	/// <summary>
	/// Overrides of APageContent are the entry points; the private helpers report errors through
	/// RethrowErrorForInherited, while the overrides and event handlers use
	/// OnErrorOccurredNotIsolationHandle.
	/// </summary>
	public class UCCabinetPage : APageContent, IChildObjectsDisposeMethod
	{
		#region Private fields

		/// <summary>
		/// Cast from the SettingsApply argument; its ApplicationData is read by the refresh, click
		/// and sign-out code.
		/// </summary>
		private SCabinetPageSettings mclsSettings;
		private ASkinManager mclsSkinManager;
		private ABackgroundSkin mclsBackground;
		private APageCaptionSkin mclsPageCaption;
		private AToolbarSkin mclsLeftToolbar;
		private AToolbarSkin mclsRightToolbar;
		private AUserInfoSkin mclsUserInfo;
		private ANavigatorSkin2 mclsNavigator;
		/// <summary>
		/// Last size given to Resize; null means no layout since SettingsApply or OnNavigatedTo, so
		/// the next Resize lays out even for unchanged dimensions, and OnMessageBoxClosed only
		/// re-lays out when it is set.
		/// </summary>
		private SSize?  mclsSize;
		/// <summary>
		/// Computed by InternalResize and applied by NavigatorResize, so the navigator can be sized
		/// later than the other children.
		/// </summary>
		private SRect mclsNavigatorRect;
		/// <summary>
		/// When true, NavigatorRefresh disables the navigator, shows the indicator and fills it
		/// from a scheduled task, and InternalResize leaves the navigator unsized; NavigatorResize
		/// sets it back to false.
		/// </summary>
		private Boolean mblnDelayedNavigatorResize = false;
		/// <summary>
		/// Stays false until the first AfterNavigatedTo, which is why the first arrival skips the
		/// server sync.
		/// </summary>
		private Boolean mblnNotFirstNavigate = false;
		/// <summary>
		/// Filled by NavigatorRefresh with one entry per message item; Navigator_OnClick looks the
		/// clicked item up here, and SettingsApply clears it.
		/// </summary>
		private Dictionary<SNavigatorSkinItemData2, SUserMessageData> mdicMessages;
		private AActivityIndicatorSkin mclsActivityIndicator;

		#endregion Private fields

		#region Public methods

		public override void SettingsApply(Object iSettings)
		{
			try
			{
				// Clearing the size makes the next Resize lay out again; clearing the map leaves
				// message clicks unresolved until NavigatorRefresh runs.
				mclsSize = null;
				mdicMessages = null;

				// The exception thrown here is caught below and reported, so no child is created
				// for null settings.
				if (iSettings == null)
				{
					CExceptionService.SystemExceptionThrow("Настройки не заданы.");
				}

				this.mclsSettings = (SCabinetPageSettings)iSettings;
				// Each child is created only when its field is null, so repeated calls keep the
				// existing children, their subscriptions and the right toolbar button, while the
				// settings object and caption text are replaced.
				if (this.mclsSkinManager == null)
				{
					this.mclsSkinManager = CSkinService.SkinManagerGet<ASkinManager>(ComponentSkinEnum.SkinManager, this.mclsSettings.SkinManagerSettings);
				}
				this.mclsSkinManager.OnErrorOccurred += this.Handler_OnErrorOccurred;

				if (this.mclsBackground == null)
				{
					this.mclsBackground = CSkinService.ComponentGet<ABackgroundSkin>(ComponentSkinEnum.BackgroundSkin);
					this.ChildAppend(this.mclsBackground);
					this.mclsBackground.OnErrorOccurred += this.Handler_OnErrorOccurred;
				}

				if (this.mclsPageCaption == null)
				{
					this.mclsPageCaption = CSkinService.ComponentGet<APageCaptionSkin>(ComponentSkinEnum.PageCaptionSkin);
					this.ChildAppend(this.mclsPageCaption);
					this.mclsPageCaption.OnErrorOccurred += this.Handler_OnErrorOccurred;
				}
				// Set on every call, also when the caption already existed.
				this.mclsPageCaption.CaptionSet(CConstManager.CabinetPage.PAGE_CAPTION);

				if (this.mclsLeftToolbar == null)
				{
					this.mclsLeftToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.ToolbarSkin);
					this.ChildAppend(this.mclsLeftToolbar);
					this.mclsLeftToolbar.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.mclsLeftToolbar.OnButtonClick += this.Toolbar_OnButtonClick;
				}

				if (this.mclsRightToolbar == null)
				{
					this.mclsRightToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.ToolbarSkin);
					this.ChildAppend(this.mclsRightToolbar);
					this.mclsRightToolbar.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.mclsRightToolbar.OnButtonClick += this.Toolbar_OnButtonClick;

					// The right toolbar gets one fixed button, SignOut; Position takes the current
					// button count, so each position equals the button's index in the list.
					SPageCaptionToolbarSkinSettings clsSettings = new SPageCaptionToolbarSkinSettings();
					SPageCaptionToolbarButtonSkinSettings clsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
					clsButtonSettings.Position = clsSettings.Buttons.Count;
					clsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.SignOut;
					clsSettings.Buttons.Add(clsButtonSettings);
					this.mclsRightToolbar.SettingsApply(clsSettings);
				}

				if (this.mclsUserInfo == null)
				{
					// User info and navigator come from the skin manager rather than CSkinService,
					// so the skin manager must be created first.
					this.mclsUserInfo = this.mclsSkinManager.UserInfoSkinGet();
					this.ChildAppend(this.mclsUserInfo);
					this.mclsUserInfo.OnErrorOccurred += this.Handler_OnErrorOccurred;
				}

				if (this.mclsNavigator == null)
				{
					this.mclsNavigator = this.mclsSkinManager.NavigatorSkinGet();
					this.ChildAppend(this.mclsNavigator);
					this.mclsNavigator.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.mclsNavigator.OnClick += this.Navigator_OnClick;
				}

				if (this.mclsActivityIndicator == null)
				{
					// The indicator uses settings from the skin manager, starts inactive and is
					// made input transparent, so it does not take input while it lies over the
					// page.
					Object clsSettings = this.mclsSkinManager.ActivityIndicatorSkinSettingsGet();
					this.mclsActivityIndicator = CSkinService.ComponentGet<AActivityIndicatorSkin>(ComponentSkinEnum.ActivityIndicatorSkin, clsSettings);
					this.mclsActivityIndicator.IsActiveSet(false);
					this.mclsActivityIndicator.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.ChildAppend(this.mclsActivityIndicator);
					this.mclsActivityIndicator.InputTransparentSet(true);
				}
			}
			catch (Exception iExc)
			{
				// Errors are reported here rather than passed to the caller.
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		public override void OnNavigatedFrom(Object iUserData)
		{
			try
			{
				// Stops the indicator on leaving, for example when a sign-out in progress
				// navigates back.
				this.mclsActivityIndicator.IsActiveSet(false);
			}
			catch (Exception iExc)
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		/// <summary>
		/// iUserData tells which box closed: for an update box a Yes opens the store purchase page
		/// for this application, and for a message box DoNotAskMe marks the message so
		/// NavigatorRefresh drops it; both cases rebuild the controls, while other user data does
		/// nothing.
		/// </summary>
		public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, Object iUserData)
		{
			try
			{
				Boolean blnRefreshDataRequer = false;

				if (iUserData is SUpdateMessageShowMessageBoxInfo)
				{
					if (iButton.ButtonType == MessageBoxButtonsEnum.Yes)
					{
						StorePageModesEnum enmStorePageMode = StorePageModesEnum.Purchase;
						CApplicationService.Current.Store.StorePageShow(CApplicationService.Current.Application.StoreAppIDGet(), enmStorePageMode);
					}
					blnRefreshDataRequer = true;
				}
				else if (iUserData is SMessageShowMessageBoxInfo)
				{
					SMessageShowMessageBoxInfo clsInfo = (SMessageShowMessageBoxInfo)iUserData;
					if (iButton.ButtonType == MessageBoxButtonsEnum.DoNotAskMe)
					{
						clsInfo.MessageData.DoNotAskMe = true;
						// Set together with DoNotAskMe so the hidden state is not marked for
						// sending to the server.
						clsInfo.MessageData.IsSendToServer = false;
					}
					blnRefreshDataRequer = true;
				}

				if (blnRefreshDataRequer == true)
				{
					ControlsDataRefresh();
					// Layout is redone only when a size is known; after OnNavigatedTo cleared it,
					// the next Resize does the layout instead.
					if (this.mclsSize != null)
					{
						InternalResize(this.mclsSize.Value);
						LayoutUpdate();
					}
				}
			}
			catch (Exception iExc)
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		/// <summary>
		/// Refreshes the data before the first layout; clearing the size makes the next Resize
		/// recompute positions even if the dimensions match, since the new buttons and items feed
		/// the minimum sizes.
		/// </summary>
		public override void OnNavigatedTo(Object iUserData)
		{
			try
			{
				ControlsDataRefresh();
				this.mclsSize = null;
			}
			catch (Exception iExc)
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		/// <summary>
		/// The first arrival only sets the flag; each later arrival, such as a return from the
		/// authentication page, syncs local settings with the server.
		/// </summary>
		public override void AfterNavigatedTo(Object iUserData)
		{
			try
			{
				if (this.mblnNotFirstNavigate == true)
				{
					CSettingsLogic.Current.LocalSettingsWithServerSync(this.mclsSettings.ApplicationData, true);
				}
				else
				{
					this.mblnNotFirstNavigate = true;
				}
			}
			catch (Exception iExc)
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		/// <summary>
		/// Lays out only when the size changes or none is cached: Resize(800, 600) twice runs
		/// InternalResize once.
		/// </summary>
		public override void Resize(Double iWidth, Double iHeight)
		{
			try
			{
				SSize clsSize = new SSize(iWidth, iHeight);
				if ((this.mclsSize == null) || (this.mclsSize.Value != clsSize))
				{
					this.mclsSize = clsSize;
					InternalResize(this.mclsSize.Value);
				}
			}
			catch (Exception iExc)
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		/// <summary>
		/// Settings are pushed first; a message item is resolved through mdicMessages, so an item
		/// missing from the map throws and is reported by the catch, and IDs other than Message and
		/// UpdateApplication raise an error.
		/// </summary>
		private void Navigator_OnClick(SNavigatorSkinItemData2 iItem)
		{
			try
			{
				CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

				switch (iItem.ID)
				{
					case NavigatorItemTypesEnum.Message:
						CMessageBoxProvider.MessagePageShow(mdicMessages[iItem]);
						break;
					case NavigatorItemTypesEnum.UpdateApplication:
						CMessageBoxProvider.UpdateMessagePageShow(mclsSettings.ApplicationData);
						break;
					default:
						CExceptionService.SystemExceptionThrow("Нераспознанное значение типа элемента навигатора.",
																"iItem.Type",
																iItem.Type);
						break;
				}
			}
			catch (Exception iExc)
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		/// <summary>
		/// Both toolbars share this handler, so the action depends only on the button type, not on
		/// which toolbar raised it.
		/// </summary>
		private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
		{
			try
			{
				CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

				switch (iButton)
				{
					case PageCaptionToolbarButtonTypesEnum.Back:
						this.Callbacks.Back(null);
						break;
					case PageCaptionToolbarButtonTypesEnum.Refresh:
						NavigatorRefresh();
						break;
					case PageCaptionToolbarButtonTypesEnum.En32LinkedUserAdd:
						En32LinkedUserAdd();
						break;
					case PageCaptionToolbarButtonTypesEnum.SignOut:
						this.SignOut();
						break;
					default:
						CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора PageCaptionToolbarButtonTypesEnum.",
																"iButton",
																iButton);
						break;
				}
			}
			catch (Exception iExc)
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iExc);
			}
		}

		/// <summary>
		/// Rebuilds the whole left toolbar: Back at 0 and Refresh at 1, plus En32LinkedUserAdd at 2
		/// only in client runtime mode when the current user has no linked users.
		/// </summary>
		private void LeftToolbarRefresh()
		{
			try
			{
				SPageCaptionToolbarSkinSettings clsSettings = new SPageCaptionToolbarSkinSettings();
				SPageCaptionToolbarButtonSkinSettings clsButtonSettings;	

				clsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
				clsButtonSettings.Position = clsSettings.Buttons.Count;
				clsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Back;
				clsSettings.Buttons.Add(clsButtonSettings);

				clsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
				clsButtonSettings.Position = clsSettings.Buttons.Count;
				clsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Refresh;
				clsSettings.Buttons.Add(clsButtonSettings);

				if ((CApplication.RuntimeMode == RuntimeModesEnum.Client) && (this.mclsSettings.ApplicationData.CurrentUser.LinkedUsers.Count == 0))
				{
					clsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
					clsButtonSettings.Position = clsSettings.Buttons.Count;
					clsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.En32LinkedUserAdd;
					clsSettings.Buttons.Add(clsButtonSettings);
				}

				mclsLeftToolbar.SettingsApply(clsSettings);
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		/// <summary>
		/// Opens the authentication page by assembly and type name, passing settings that select
		/// the new linked user mode.
		/// </summary>
		private void En32LinkedUserAdd()
		{
			try
			{
				SAuthenticationPageSettings clsSettings = this.AuthentcationPageSettingsGet();
				SDynamicReference clsNavigate = new SDynamicReference("PGAuthenticationPage1", "PGAuthenticationPage1.UCAuthenticationPage", clsSettings);
				this.Callbacks.Navigate(clsNavigate, true);
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		private SAuthenticationPageSettings AuthentcationPageSettingsGet()
		{
			SAuthenticationPageSettings clsResult = null;
			try
			{
				// ApplicationData is handed over from this page's settings together with the
				// working mode.
				clsResult = new SAuthenticationPageSettings();
				clsResult.ApplicationData = this.mclsSettings.ApplicationData;
				clsResult.WorkingMode = AuthenticationPageWorkingModesEnum.NewLinkedUserAdd;
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
			return clsResult;
		}

		/// <summary>
		/// Shows the indicator, deauthenticates with the service of the last sign-in, then syncs
		/// settings and purchases on a work thread and finishes on the main thread; if the page is
		/// no longer active by then, the local sign-out and the back navigation are skipped.
		/// </summary>
		private void SignOut()
		{
			try
			{
				this.mclsActivityIndicator.IsActiveSet(true);
				// Without a last authentication the deauthentication step is skipped, but the sync
				// and local sign-out still run.
				if (this.mclsSettings.ApplicationData.CurrentUser.LastAuthentication != null)
				{
					AAuthenticator clsAuthenticator = null;
					// Each authentication type picks the authentication service of the same kind;
					// an unrecognized type throws before Deauthenticate, so the sync below never
					// starts.
					switch (this.mclsSettings.ApplicationData.CurrentUser.LastAuthentication.Type)
					{
						case AuthenticationTypesEnum.Email:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Email);
							break;
						case AuthenticationTypesEnum.Facebook:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Facebook);
							break;
						case AuthenticationTypesEnum.AnonymousInSocialNetwork:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.AnonymousInSocialNetwork);
							break;
						case AuthenticationTypesEnum.Twitter:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Twitter);
							break;
						case AuthenticationTypesEnum.Google:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Google);
							break;
						case AuthenticationTypesEnum.Yandex:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Yandex);
							break;
						case AuthenticationTypesEnum.Vk:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Vk);
							break;
						case AuthenticationTypesEnum.Ok:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.OK);
							break;
						case AuthenticationTypesEnum.Microsoft:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Microsoft);
							break;
						case AuthenticationTypesEnum.MailRu:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.MailRu);
							break;
						case AuthenticationTypesEnum.Apple:
							clsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(AuthenticationServicesEnum.Apple);
							break;
						default:
							CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора AuthenticationTypesEnum.",
																	"mclsSettings.ApplicationData.CurrentUser.LastAuthentication.Type",
																	this.mclsSettings.ApplicationData.CurrentUser.LastAuthentication.Type);
							break;
					}

					clsAuthenticator.Deauthenticate("");
					clsAuthenticator = null;
				}

				// The settings and purchase sync runs off the main thread, and the UI steps are
				// sent back with AsyncMainThreadCodeExecute.
				CThreadingManager.WorkThreadCodeExecute(this,
					delegate()
					{
						CSettingsLogic.Current.LocalSettingsWithServerSync(this.mclsSettings.ApplicationData, false);
						CPurchaseLogic.Current.SyncPurchasesSync();
						CThreadingManager.AsyncMainThreadCodeExecute(this, true,
							delegate()
							{
								if (this.mblnIsActive == true)
								{
									CSettingsLogic.Current.SignOut(this.mclsSettings.ApplicationData);
									this.mclsActivityIndicator.IsActiveSet(false);
									this.Callbacks.Back(null);
								}
							});
					});
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		/// <summary>
		/// Clamps the size to the children's minimums, fills it with the background and places the
		/// caption and toolbars across the full width. The content area below them is capped by
		/// MaxContentWidth and MaxContentHeight and centered: width 1000 with a maximum of 600 puts
		/// it at x = floor(400 / 2) = 200. User info goes at the top of that area, the navigator
		/// under it.
		/// </summary>
		private void InternalResize(SSize iSize)
		{
			try
			{
				Double dblTop = 0;
				Double dblLeft = 0;
				Double dblBottom = 0;
				SOffsets clsOffsets = this.mclsSkinManager.OffsetsGet();
				Double dblMinWidth = this.InternalMinWidthGet(clsOffsets);
				// The minimum height is measured at the requested width, not at the clamped width.
				Double dblMinHeight = this.InternalMinHeightGet(iSize.Width, clsOffsets);
				Double dblWidth = Math.Max(iSize.Width, dblMinWidth);
				Double dblHeight = Math.Max(iSize.Height, dblMinHeight);
				dblBottom = dblHeight;

				SRect clsBackgroundRect = CControlSizeLogic.ControlPositionGet(0, 0, dblWidth, (dblHeight - dblTop), clsOffsets.BackgroundOffsets, this.mclsBackground);
				this.mclsBackground.SizeAndPositionSet(clsBackgroundRect);
				this.mclsBackground.Resize(clsBackgroundRect.Width, clsBackgroundRect.Height);

				// With no MaxContentWidth the fallback is the full width, giving an offset of 0.
				Double dblMaxWidth = Math.Min(dblWidth, clsOffsets.MaxContentWidth.GetValueOrDefault(dblWidth));
				Double dblContentPanelX = Math.Floor((dblWidth - dblMaxWidth) / 2);

				SRect clsPageCaptionRect = new SRect();
				if (this.mclsPageCaption != null)
				{
					clsPageCaptionRect = CControlSizeLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, (dblHeight - dblTop), clsOffsets.PageCaptionOffsets, this.mclsPageCaption);
					this.mclsPageCaption.SizeAndPositionSet(clsPageCaptionRect);
					this.mclsPageCaption.Resize(clsPageCaptionRect.Width, clsPageCaptionRect.Height);
				}

				SRect clsLeftToolbarRect = CControlSizeLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, (dblHeight - dblTop), clsOffsets.LeftToolbarOffsets, this.mclsLeftToolbar);
				this.mclsLeftToolbar.SizeAndPositionSet(clsLeftToolbarRect);
				this.mclsLeftToolbar.Resize(clsLeftToolbarRect.Width, clsLeftToolbarRect.Height);

				SRect clsRightToolbarRect = CControlSizeLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, (dblHeight - dblTop), clsOffsets.RightToolbarOffsets, this.mclsRightToolbar);
				this.mclsRightToolbar.SizeAndPositionSet(clsRightToolbarRect);
				this.mclsRightToolbar.Resize(clsRightToolbarRect.Width, clsRightToolbarRect.Height);

				// Content starts below the lowest of the caption and both toolbars.
				dblTop = Math.Max(clsPageCaptionRect.Bottom, Math.Max(clsLeftToolbarRect.Bottom, clsRightToolbarRect.Bottom));

				Double dblMaxHeight = Math.Min(dblHeight - dblTop, clsOffsets.MaxContentHeight.GetValueOrDefault(dblHeight - dblTop));
				// Vertical centering: height 900 with headers ending at 100 leaves 800; a
				// MaxContentHeight of 500 moves the top to 100 + floor(300 / 2) = 250.
				dblTop = dblTop + Math.Floor((dblHeight - dblTop - dblMaxHeight) / 2);

				SRect clsUserInfoRect = CControlSizeLogic.ControlPositionGet(dblContentPanelX, dblTop, dblMaxWidth, (dblHeight - dblTop), clsOffsets.UserNameOffsets, this.mclsUserInfo);
				this.mclsUserInfo.SizeAndPositionSet(clsUserInfoRect);
				this.mclsUserInfo.Resize(clsUserInfoRect.Width, clsUserInfoRect.Height);

				dblTop = clsUserInfoRect.Bottom;

				// The indicator covers the requested size, not the clamped one.
				SRect rect = new SRect(0, 0, iSize.Width, iSize.Height);
				this.mclsActivityIndicator.SizeAndPositionSet(rect);
				this.mclsActivityIndicator.Resize(rect.Width, rect.Height);

				this.mclsNavigatorRect = CControlSizeLogic.ControlPositionGet(dblContentPanelX, dblTop, dblMaxWidth, (dblHeight - dblTop), clsOffsets.NavigatorOffsets, this.mclsNavigator);
				// The navigator rectangle is widened by the scrollbar width beyond its
				// offset-based width.
				this.mclsNavigatorRect.Width += clsOffsets.ScrollbarWidth;

				// When sizing is delayed, the rectangle is only stored, and the scheduled refresh
				// applies it.
				if (this.mblnDelayedNavigatorResize == false)
				{
					this.NavigatorResize(false);
				}
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		/// <summary>
		/// Applies the stored navigator rectangle, optionally updates the layout, and clears the
		/// delayed flag so later InternalResize calls size the navigator directly.
		/// </summary>
		private void NavigatorResize(Boolean iLayoutUpdate)
		{
			try
			{
				this.mclsNavigator.SizeAndPositionSet(this.mclsNavigatorRect);
				this.mclsNavigator.Resize(this.mclsNavigatorRect.Width, this.mclsNavigatorRect.Height);

				if (iLayoutUpdate == true)
				{
					LayoutUpdate();
				}
				this.mblnDelayedNavigatorResize = false;
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		/// <summary>
		/// The caption and toolbars share the top row, so the tallest of them counts, stacked with
		/// user info and navigator: 40, 50 and 44 with 80 and 200 gives 50 + 80 + 200 = 330, then
		/// raised to the background minimum if that is larger.
		/// </summary>
		private Double InternalMinHeightGet(Double iWidth, SOffsets iOffsets)
		{
			Double dblResult = 0;
			try
			{
				Double dblMinHeight = this.mclsBackground.MinHeightGet(iWidth);
				Double dblPageCaptionMinHeight = CControlSizeLogic.ControlMinHeightGet(this.mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
				Double dblLeftToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);
				Double dblRightToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsRightToolbar.MinHeightGet(iWidth), iOffsets.RightToolbarOffsets);
				Double dblUserNameMinHeight = CControlSizeLogic.ControlMinHeightGet(this.mclsUserInfo.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
				Double dblNavigatorMinHeight = CControlSizeLogic.ControlMinHeightGet(this.mclsNavigator.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);

				dblResult = Math.Max(dblPageCaptionMinHeight, Math.Max(dblLeftToolbarMinHeight, dblRightToolbarMinHeight)) + dblUserNameMinHeight + dblNavigatorMinHeight;
				dblResult = Math.Max(dblResult, dblMinHeight);
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
			return dblResult;
		}

		/// <summary>
		/// The toolbars sit side by side, so their widths are summed, and every other child counts
		/// alone: background 300, caption 250, toolbars 120 + 150, navigator 320, user info 280
		/// give 320.
		/// </summary>
		private Double InternalMinWidthGet(SOffsets iOffsets)
		{
			Double dblResult = 0;
			try
			{
				Double dblMinWidth = this.mclsBackground.MinWidthGet();
				Double dblPageCaptionMinWidth = CControlSizeLogic.ControlMinWidthGet(this.mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
				Double dblLeftToolbarMinWidth = CControlSizeLogic.ControlMinWidthGet(this.mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);
				Double dblRightToolbarMinWidth = CControlSizeLogic.ControlMinWidthGet(this.mclsRightToolbar.MinWidthGet(), iOffsets.RightToolbarOffsets);
				Double dblNavigatorMinWidth = CControlSizeLogic.ControlMinWidthGet(this.mclsNavigator.MinWidthGet(), iOffsets.NavigatorOffsets);
				Double dblUserNameMinWidth = CControlSizeLogic.ControlMinWidthGet(this.mclsUserInfo.MinWidthGet(), iOffsets.NavigatorOffsets);

				dblResult = Math.Max(dblResult, dblMinWidth);
				dblResult = Math.Max(dblResult, dblPageCaptionMinWidth);
				dblResult = Math.Max(dblResult, dblLeftToolbarMinWidth + dblRightToolbarMinWidth);
				dblResult = Math.Max(dblResult, dblNavigatorMinWidth);
				dblResult = Math.Max(dblResult, dblUserNameMinWidth);
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
			return dblResult;
		}

		/// <summary>
		/// Refreshes user info, the left toolbar buttons and the navigator items, in that order.
		/// </summary>
		private void ControlsDataRefresh()
		{
			try
			{
				this.mclsUserInfo.UserInfoSet(this.mclsSettings.ApplicationData.CurrentUser.LastAuthentication);
				this.LeftToolbarRefresh();
				this.NavigatorRefresh();
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		/// <summary>
		/// Builds the navigator items: an update item first when the known latest version is newer
		/// than the running one, then the visible messages newest first, each item's Position
		/// following the item count, so an update item and two messages take positions 0, 1 and 2.
		/// </summary>
		private void NavigatorRefresh()
		{
			try
			{
				if (this.mblnDelayedNavigatorResize == true)
				{
					this.mclsNavigator.Enabled = false;
					this.mclsActivityIndicator.IsActiveSet(true);
				}

				SNavigatorSkinItemData2 clsItemData = null;
				SNavigatorSkinData2 clsNavigatorSkinData = new SNavigatorSkinData2();

				SNavigatorSkinItemButtonData2 clsButtonData = null;
				if ((mclsSettings.ApplicationData.LastApplicationVersion != null) &&
								(mclsSettings.ApplicationData.LastApplicationVersion > CApplication.Version))
				{
					clsItemData = new SNavigatorSkinItemData2();
					clsItemData.Position = clsNavigatorSkinData.Items.Count;
					clsItemData.Type = NavigatorItemTypesEnum2.CustomButton;
					clsItemData.ID = NavigatorItemTypesEnum.UpdateApplication;
					clsButtonData = new SNavigatorSkinItemButtonData2();
					// The update item is Available when the user's stored ask-me version equals
					// the latest version, and UnavailableButExpandableNow otherwise.
					if (mclsSettings.ApplicationData.CurrentUser.LastApplicationVersionAskMe == mclsSettings.ApplicationData.LastApplicationVersion)
					{
						clsButtonData.State = NavigatorItemStatesEnum.Available;
					}
					else
					{
						clsButtonData.State = NavigatorItemStatesEnum.UnavailableButExpandableNow;
					}
					clsButtonData.LongText = true;
					clsItemData.CustomSkinItemData = clsButtonData;
					clsNavigatorSkinData.Items.Add(clsItemData);
				}

				DateTime dtmNow = DateTime.Now;
				List<SUserMessageData> clsMessages = new List<SUserMessageData>();
				// Matching messages are copied under a lock on the collection, so sorting and item
				// building work on the copy outside the lock.
				lock (this.mclsSettings.ApplicationData.CurrentUser.Messages)
				{
					foreach (SUserMessageData clsData in this.mclsSettings.ApplicationData.CurrentUser.Messages.Values)
					{
						if (clsData.DoNotAskMe == false)
						{
							// Messages already shown stay listed regardless of dates; never-shown
							// ones appear only while now lies within BeginDate to EndDate, both
							// ends included.
							if (clsData.Shows.Count > 0)
							{
								clsMessages.Add(clsData);
							}
							else if ((clsData.BeginDate <= dtmNow) && (clsData.EndDate >= dtmNow))
							{
								clsMessages.Add(clsData);
							}
						}
					}
				}
				clsMessages.Sort(delegate (SUserMessageData iFirstValue, SUserMessageData iSecondValue)
					{
						// Negating the comparison sorts by ReceiveServerDate descending, so the
						// newest message comes first.
						return -1 * (iFirstValue.ReceiveServerDate.CompareTo(iSecondValue.ReceiveServerDate));
					});

				// A new map per refresh; items from an earlier refresh are no longer in it.
				this.mdicMessages = new Dictionary<SNavigatorSkinItemData2, SUserMessageData>();
				foreach (SUserMessageData clsData in clsMessages)
				{
					clsItemData = new SNavigatorSkinItemData2();
					clsItemData.Position = clsNavigatorSkinData.Items.Count;
					clsItemData.Type = NavigatorItemTypesEnum2.CustomButton;
					clsItemData.ID = NavigatorItemTypesEnum.Message;
					
					clsButtonData = new SNavigatorSkinItemButtonData2();
					clsButtonData.LongText = true;
					clsItemData.CustomSkinItemData = clsButtonData;

					clsButtonData.Caption = clsData.Caption;
					if (clsData.Shows.Count == 0)
					{
						// A message never shown is marked IsNew, one shown before is marked
						// Available.
						clsButtonData.State = NavigatorItemStatesEnum.IsNew;
					}
					else
					{
						clsButtonData.State = NavigatorItemStatesEnum.Available;
					}
					clsNavigatorSkinData.Items.Add(clsItemData);

					this.mdicMessages.Add(clsItemData, clsData);
				}

				if (this.mblnDelayedNavigatorResize == true)
				{
					// In delayed mode the built data is captured and applied from a scheduled task
					// on the main thread, which then shows and re-enables the navigator and stops
					// the indicator.
					CTask.NewTaskSchedule(delegate()
					{
						CThreadingManager.AsyncMainThreadCodeExecute(this, true,
							delegate()
							{
								this.mclsNavigator.DataRefresh(clsNavigatorSkinData);
								this.mclsNavigator.Visible = true;
								this.mclsActivityIndicator.IsActiveSet(false);
								this.mclsNavigator.Enabled = true;
								// The navigator is sized only when InternalResize has already
								// produced a rectangle with non-zero width and height.
								if ((this.mclsNavigatorRect.Width > 0) && (this.mclsNavigatorRect.Height > 0))
								{
									this.NavigatorResize(true);
								}
							});
					});
				}
				else
				{
					this.mclsNavigator.DataRefresh(clsNavigatorSkinData);
				}
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		/// <summary>
		/// Disposes each child and nulls its field; the skin manager is disposed after the
		/// children, including the user info and navigator it supplied.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			try
			{
				CExceptionService.ObjectDispose(this.mclsActivityIndicator, true);
				this.mclsActivityIndicator = null;
				CExceptionService.ObjectDispose(this.mclsBackground, true);
				this.mclsBackground = null;
				CExceptionService.ObjectDispose(this.mclsPageCaption, true);
				this.mclsPageCaption = null;
				CExceptionService.ObjectDispose(this.mclsLeftToolbar, true);
				this.mclsLeftToolbar = null;
				CExceptionService.ObjectDispose(this.mclsRightToolbar, true);
				this.mclsRightToolbar = null;
				CExceptionService.ObjectDispose(this.mclsUserInfo, true);
				this.mclsUserInfo = null;
				CExceptionService.ObjectDispose(this.mclsNavigator, true);
				this.mclsNavigator = null;
				CExceptionService.ObjectDispose(this.mclsSkinManager, true);
				this.mclsSkinManager = null;
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForDisposeMethod(this, iExc);
			}
		}

		/// <summary>
		/// Errors raised by any child are passed to the page's own error handling, the same path as
		/// the page's own exceptions.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			try
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception iExc)
			{
				CExceptionService.RethrowErrorForInherited(this, iExc);
			}
		}

		#endregion Puplic methods
	}
}
