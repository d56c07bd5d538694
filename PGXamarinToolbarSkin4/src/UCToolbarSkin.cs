/*
 * Wraps a UCToolBar as a page caption toolbar skin. SettingsApply stores the caption settings,
 * creates the toolbar once and turns each caption button into a tool and a skin entry via
 * ToolbarSettingsCreate, ButtonSkinSettingsCreate and IconTypeGet. IconTypeGet's icon type is the
 * key for the size, colour and graphic providers. mclsSettings.Buttons is the shared state:
 * ButtonEnabledSet and Resize change it, and the size queries rebuild and reapply the whole
 * toolbar settings from it before measuring. A tool click reports a position, which mdicButtons
 * turns back into the button type for OnButtonClickInvoke. Every method runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess and hands any caught exception to
 * AfterBodyProcess.
 */
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using PGXamarinBaseToolbarSkin4;
using System;
using System.Collections.Generic;
using System.Linq;
using XAToolBar1;

namespace PGXamarinToolbarSkin4
{
    /// <summary>
    /// Holds one UCToolBar child, the caption settings it was built from, and a map from tool
    /// position to button type. SettingsApply must run before the other members, because they use
    /// mclsSettings and mclsToolbar without checking them for null.
    /// </summary>
    public class UCToolbarSkin: AToolbarSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Created on the first SettingsApply and kept across later calls, so its handlers are
        /// attached once. ChildObjectsDispose sets it to null, and after that only SettingsApply
        /// creates a new one.
        /// </summary>
        private UCToolBar mclsToolbar;
        /// <summary>
        /// The Buttons list and its button objects are shared with the caller's settings.
        /// ButtonEnabledSet writes IsDisabled into those buttons and Resize sorts that list in
        /// place, so the caller sees both changes.
        /// </summary>
        private SPageCaptionToolbarSkinSettings mclsSettings;
        /// <summary>
        /// Maps each button's Position to its Type, because a tool click reports only a position.
        /// Each SettingsApply rebuilds it from scratch, and no other method updates it.
        /// </summary>
        private Dictionary<long, PageCaptionToolbarButtonTypesEnum> mdicButtons;

        /// <summary>
        /// Stores the settings, makes sure the toolbar exists, rebuilds the position map and pushes
        /// freshly built toolbar settings to the toolbar. A second call with other settings reuses
        /// the same toolbar and replaces the map.
        /// </summary>
        public override void SettingsApply(SPageCaptionToolbarSkinSettings iSettings)
        {
            const string lstrProcedureName = "SettingsApply(GarviViaCommonLogicDecl1.SPageCaptionToolbarSkinSettings)";

            IExceptionHandle lclsThis = this;
            // Name and value pairs, one row per parameter. They go to AfterBodyProcess together
            // with any exception the body caught.
            object[,] lpobjMethodParameters = new object[,] { { "iSettings", iSettings } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            Exception lclsMethodException = null;
            // Stays null throughout this method and is passed to AfterBodyProcess as it is; the
            // other methods follow the same pattern.
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;
            SToolBarSettings lclsToolbarSettings = null;

            try
            {
                // Runs before the body. Its result comes back through ref in
                // lclsMethodQueryObjectFreeResult and is later handed to AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                mclsSettings = iSettings;
                // A new map replaces the old one before it is filled, so no position from earlier
                // settings survives. If filling fails partway, the map holds only the buttons
                // added before the failure.
                mdicButtons = new Dictionary<long, PageCaptionToolbarButtonTypesEnum>();

                // The toolbar is built and wired only once. Without this check, each SettingsApply
                // would append another child and attach another pair of handlers.
                if (mclsToolbar == null)
                {
                    mclsToolbar = new UCToolBar();
                    // The handlers are attached only here, together with the creation, so the same
                    // toolbar never gets them twice.
                    mclsToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsToolbar.OnToolClick += mclsToolbar_OnToolClick;
                    ChildAppend(mclsToolbar);
                }

                foreach (var lclsButton in mclsSettings.Buttons)
                {
                    // Dictionary.Add throws ArgumentException when two buttons share a Position.
                    // The catch takes that exception and the two steps below are skipped, so the
                    // toolbar keeps its previous settings. Example: positions 0, 1, 1 add two
                    // entries and fail on the third.
                    mdicButtons.Add(lclsButton.Position, lclsButton.Type);
                }
                
                // Built after the map, so the toolbar's tools and the map come from the same
                // button list.
                lclsToolbarSettings = ToolbarSettingsCreate();
                mclsToolbar.SettingsApply(lclsToolbarSettings);
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            // Gets null as the exception when the body completed, and the caught exception
            // otherwise.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
        }

        /// <summary>
        /// Returns the first button in the current settings whose Type equals iButton. The returned
        /// object is the element held in mclsSettings.Buttons, so changes made to it are seen by
        /// ButtonEnabledSet and ToolbarSettingsCreate.
        /// </summary>
        public SPageCaptionToolbarButtonSkinSettings ButtonSkinSettingsGet(PageCaptionToolbarButtonTypesEnum iButton)
        {
            const string lstrProcedureName = "ButtonSkinSettingsGet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iButton", iButton } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            SPageCaptionToolbarButtonSkinSettings lclsMethodResult = null;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                // Only the first match counts when several buttons share a type. Before the first
                // SettingsApply, mclsSettings is null and this line throws NullReferenceException,
                // which the catch takes.
                lclsMethodResult = mclsSettings.Buttons.FirstOrDefault(clsButton => clsButton.Type == iButton);

                // A missing type leaves the result null. After the error is raised, the method
                // still returns that null if AfterBodyProcess lets control come back.
                if (lclsMethodResult == null)
                {
                    CExceptionService.SystemExceptionThrow("Указанная кнопка отсутствует в тулбаре.",  "Тип кнопки", iButton);
                }               
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lclsMethodResult;
        }

        /// <summary>
        /// Requires a button of type iButton in the current settings, then redraws one tool's
        /// content and sets its enabled state from iSettings.
        /// </summary>
        public void ButtonSkinSettingsSet(PageCaptionToolbarButtonTypesEnum iButton, SPageCaptionToolbarButtonSkinSettings iSettings)
        {
            const string lstrProcedureName = "ButtonSkinSettingsSet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum, GarviViaCommonLogicDecl1.SPageCaptionToolbarButtonSkinSettings)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iButton", iButton }, { "iSettings", iSettings } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;


            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                // This lookup only decides which branch runs. The found object is not used past
                // the null check.
                var lclsButton = mclsSettings.Buttons.FirstOrDefault(clsButton => clsButton.Type == iButton);

                if (lclsButton == null)
                {
                    CExceptionService.SystemExceptionThrow("Указанная кнопка отсутствует в тулбаре.", "Тип кнопки", iButton);
                }
                else
                {
                    // From this line the local refers to iSettings. The tool addressed below is
                    // therefore iSettings.Position, its enabled state comes from
                    // iSettings.IsDisabled, and mclsSettings.Buttons and mdicButtons are left as
                    // they were.
                    lclsButton = iSettings;
                    // Builds the full look of the button (sizes, colours, SVG and text) from the
                    // icon type of iSettings.Type.
                    var lclsButtonSkinSettings = ButtonSkinSettingsCreate(lclsButton);
                    // Position is a long and ButtonContentRefresh takes an int, so positions used
                    // here must fit in an int.
                    mclsToolbar.ButtonContentRefresh((int)lclsButton.Position, lclsButtonSkinSettings);
                    // Enabled is the inverse of IsDisabled: a button whose IsDisabled is false
                    // gives an enabled tool.
                    mclsToolbar.ToolEnableSet(lclsButton.Position, !lclsButton.IsDisabled);
                }
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
        }

        /// <summary>
        /// Builds toolbar settings from mclsSettings.Buttons in list order: one tool per button
        /// with its position and enabled state, and one skin entry with its look. The i-th tool and
        /// the i-th skin entry therefore describe the same button. Example: Back at 0 and a
        /// disabled Help at 1 give tools (0, enabled) and (1, disabled), with skin entries keyed by
        /// BACK_TOOLBAR_ICON and HELP_TOOLBAR_ICON.
        /// </summary>
        private SToolBarSettings ToolbarSettingsCreate()
        {
            const string lstrProcedureName = "ToolbarSettingsCreate()";

            IExceptionHandle lclsThis = this;
            // The method takes no parameters, so null is passed as the parameter table.
            object[,] lpobjMethodParameters = null;
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            SToolBarSettings lclsMethodResult = null;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;
            SToolbarSkinSettings lclsSkinSettings;
            SToolbarButtonSkinSettings lclsButtonSkinSettings;
            SToolSettings lclsToolSettings;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                lclsMethodResult = new SToolBarSettings();
                lclsMethodResult.Tools = new List<SToolSettings>();

                lclsSkinSettings = new SToolbarSkinSettings();
                lclsSkinSettings.ButtonSkinSettings = new List<SToolbarButtonSkinSettings>();

                // The order of this loop fixes the tool order. After Resize has run, that order
                // follows Position, because Resize sorts this same list.
                foreach (var lclsButton in mclsSettings.Buttons)
                {
                    lclsButtonSkinSettings = ButtonSkinSettingsCreate(lclsButton);

                    // The skin entry and the tool are added in the same pass, which keeps the two
                    // lists the same length.
                    lclsSkinSettings.ButtonSkinSettings.Add(lclsButtonSkinSettings);

                    lclsToolSettings = new SToolSettings();
                    lclsMethodResult.Tools.Add(lclsToolSettings);
                    lclsToolSettings.IsEnabled = !lclsButton.IsDisabled;
                    lclsToolSettings.Position = lclsButton.Position;
                }

                // The skin manager is named by assembly name and full type name as strings, with
                // the skin settings attached, not by a type reference. Renaming that assembly or
                // class also requires changing these two strings.
                lclsMethodResult.SkinManager = new SDynamicReference("PGXamarinBaseToolbarSkin4", 
                                                                 "PGXamarinBaseToolbarSkin4.CToolbarSkinManager", lclsSkinSettings);

            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lclsMethodResult;
        }

        /// <summary>
        /// Turns one caption button into a toolbar button skin. The icon type, derived from the
        /// button type, keys the margins, button size, icon size, colours and SVG settings;
        /// position, HasText and Text are taken from the button unchanged. Example: a Help button
        /// at position 3 gets Position 3 and every entry stored under HELP_TOOLBAR_ICON.
        /// </summary>
        private SToolbarButtonSkinSettings ButtonSkinSettingsCreate(SPageCaptionToolbarButtonSkinSettings iButton)
        {
            const string lstrProcedureName = "ButtonSkinSettingsCreate(GarviViaCommonLogicDecl1.SPageCaptionToolbarButtonSkinSettings)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iButton", iButton } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            SToolbarButtonSkinSettings lclsMethodResult = null;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;
            SToolbarSkinSizes2 lclsSizes;
            SToolBarColors2 lclsColors;
            IconTypesEnum lenIconType;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                lclsMethodResult = new SToolbarButtonSkinSettings();

                // Every table read below is indexed by the icon type. A button type newly mapped
                // in IconTypeGet therefore needs its icon type present in the margin, button size,
                // icon size and colour tables.
                lclsSizes = CSizeProvider.ToolbarSkinSizes2Get();
                lclsColors = CColorProvider.ToolBarColors2Get();
                // Computed once and reused as the key for each lookup below.
                lenIconType = IconTypeGet(iButton.Type);

                lclsMethodResult.Position = iButton.Position;
                lclsMethodResult.Margins = lclsSizes.Margins[lenIconType];
                lclsMethodResult.Sizes = lclsSizes.ButtonSizes[lenIconType];
                lclsMethodResult.IconType = lenIconType;


                // The graphic settings use the same icon type as the sizes and colours, so all
                // three come from one mapping.
                lclsMethodResult.ContentSettings.SvgSettings = CGraphicProvider.SvgSettingsGet(lenIconType);
                lclsMethodResult.ContentSettings.IconSize = lclsSizes.IconSizes[lenIconType];
                lclsMethodResult.ContentSettings.Colors = lclsColors.ButtonColors[lenIconType];
                lclsMethodResult.ContentSettings.HasText = iButton.HasText;
                lclsMethodResult.ContentSettings.Text = iButton.Text;
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lclsMethodResult;
        }

        /// <summary>
        /// Maps each caption button type to the icon type that keys the graphics, sizes and
        /// colours. Several button types share an icon: Manual and GOOGLE_PLAY both give Manual;
        /// WithServerSync and Refresh both give WithServerSync; LessonList, ShowStatisticsTasks,
        /// ShowStatisticsExam and DictionaryPuzzle all give LessonList_2.
        /// </summary>
        private IconTypesEnum IconTypeGet(PageCaptionToolbarButtonTypesEnum iButtonType)
        {
            const string lstrProcedureName = "IconTypeGet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iButtonType", iButtonType } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            // Starts at the enum default. That default is what comes back if the switch reaches
            // its default branch and AfterBodyProcess lets control return.
            IconTypesEnum lstrMethodResult = default(IconTypesEnum);
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                // A new button type needs a case here. Otherwise it falls into the default branch,
                // which raises an error through SystemExceptionThrow.
                switch (iButtonType)
                {
                    case PageCaptionToolbarButtonTypesEnum.OpenFolderExplorer:
                        {
                            lstrMethodResult = IconTypesEnum.OPEN_FOLDER_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Back:
                        {
                            lstrMethodResult = IconTypesEnum.BACK_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.NavigateBack:
                        {
                            lstrMethodResult = IconTypesEnum.NAVIGATE_BACK_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Toolbar:
                        {
                            lstrMethodResult = IconTypesEnum.TOOLBAR_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.AddMessage:
                        {
                            lstrMethodResult = IconTypesEnum.ADD_MESSAGE_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.AddRecord:
                        {
                            lstrMethodResult = IconTypesEnum.ADD_RECORD_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.AddComment:
                        {
                            lstrMethodResult = IconTypesEnum.ADD_COMMENT_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.AddFolder:
                        {
                            lstrMethodResult = IconTypesEnum.ADD_FOLDER_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Sort:
                        {
                            lstrMethodResult = IconTypesEnum.SORT_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.DocumentAttachments:
                        {
                            lstrMethodResult = IconTypesEnum.DOCUMENT_ATTACHMENTS_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.MoveTo:
                        {
                            lstrMethodResult = IconTypesEnum.MOVE_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.CodeActivities:
                        {
                            lstrMethodResult = IconTypesEnum.CODE_ACTIVITIES_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.CompanyMessageBox:
                        {
                            lstrMethodResult = IconTypesEnum.COMPANY_MESSAGE_BOX_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Help:
                        {
                            lstrMethodResult = IconTypesEnum.HELP_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Create:
                        {
                            lstrMethodResult = IconTypesEnum.CREATE_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.OpenSettingsFolder:
                        {
                            lstrMethodResult = IconTypesEnum.OPEN_SETTINGS_FOLDER_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Home:
                        {
                            lstrMethodResult = IconTypesEnum.HOME_TOOLBAR_ICON;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Profile:
                        {
                            lstrMethodResult = IconTypesEnum.PROFILE_TOOLBAR_ICON;
                            break;
                        }
                    // The course app's own buttons (their icons have sizes and colours in the
                    // provider tables).
                    case PageCaptionToolbarButtonTypesEnum.Settings:
                        {
                            lstrMethodResult = IconTypesEnum.Settings_2;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.LessonList:
                        {
                            lstrMethodResult = IconTypesEnum.LessonList_2;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.CabinetNotAuthorized:
                        {
                            lstrMethodResult = IconTypesEnum.CabinetNotAuthorized_2;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.CabinetNoMessages:
                        {
                            // CabinetNoMessages shows the authorised cabinet icon; of the three
                            // cabinet types, only CabinetHasMessages has a messages icon.
                            lstrMethodResult = IconTypesEnum.CabinetAuthorized_2;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.CabinetHasMessages:
                        {
                            lstrMethodResult = IconTypesEnum.CabinetHasMessages_2;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Backspace:
                        {
                            lstrMethodResult = IconTypesEnum.Backspace_2;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Synopsis:
                        {
                            lstrMethodResult = IconTypesEnum.Synopsis_3;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Points:
                        {
                            lstrMethodResult = IconTypesEnum.Points;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.RewardedVideo:
                        {
                            lstrMethodResult = IconTypesEnum.RewardedVideo;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.LockOpened:
                        {
                            lstrMethodResult = IconTypesEnum.LockOpened;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Manual:
                        {
                            lstrMethodResult = IconTypesEnum.Manual;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Exit:
                        {
                            lstrMethodResult = IconTypesEnum.Exit;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.SignOut:
                        {
                            lstrMethodResult = IconTypesEnum.SignOut;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.WithServerSync:
                        {
                            lstrMethodResult = IconTypesEnum.WithServerSync;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.WithServerSyncProcess:
                        {
                            lstrMethodResult = IconTypesEnum.WithServerSyncProcess;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.WithServerSyncError:
                        {
                            lstrMethodResult = IconTypesEnum.WithServerSyncError;
                            break;
                        }
                    // The lesson page's disabled last button of the currency bar, where the
                    // lesson list has its disabled Manual button.
                    case PageCaptionToolbarButtonTypesEnum.GOOGLE_PLAY:
                        {
                            lstrMethodResult = IconTypesEnum.Manual;
                            break;
                        }
                    // The buttons of the cabinet and the authentication page.
                    case PageCaptionToolbarButtonTypesEnum.Cancel:
                        {
                            // Cancel uses Home_2, not HOME_TOOLBAR_ICON, which the Home button
                            // uses.
                            lstrMethodResult = IconTypesEnum.Home_2;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.Refresh:
                        {
                            // Refresh shares the sync icon with WithServerSync, so both get the
                            // same sizes and colours.
                            lstrMethodResult = IconTypesEnum.WithServerSync;
                            break;
                        }
                    case PageCaptionToolbarButtonTypesEnum.En32LinkedUserAdd:
                        {
                            // En32LinkedUserAdd is drawn with the PersonalArea icon.
                            lstrMethodResult = IconTypesEnum.PersonalArea;
                            break;
                        }
                    // The last button of the centre toolbar on the question and word pages (it names the
                    // page's kind and has no action): the lesson list icon.
                    case PageCaptionToolbarButtonTypesEnum.ShowStatisticsTasks:
                    case PageCaptionToolbarButtonTypesEnum.ShowStatisticsExam:
                    case PageCaptionToolbarButtonTypesEnum.DictionaryPuzzle:
                        {
                            lstrMethodResult = IconTypesEnum.LessonList_2;
                            break;
                        }
                    // Reached by any value without a case above, including a number cast to the
                    // enum that has no named member.
                    default:
                        {
                            CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора PageCaptionToolbarButtonTypesEnum.");
                            break;
                        }
                }

            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lstrMethodResult;
        }

        /// <summary>
        /// Turns the clicked tool's position into a button type through mdicButtons and passes it
        /// to OnButtonClickInvoke. A position with no entry in the map throws KeyNotFoundException,
        /// which the catch takes, so OnButtonClickInvoke is not called for that click.
        /// </summary>
        private void mclsToolbar_OnToolClick(UCToolBar iSender, long iPosition)
        {
            const string lstrProcedureName = "mclsToolbar_OnToolClick(XAToolBar1.UCToolBar, System.Int64)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iSender", iSender }, { "iPosition", iPosition } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);
                            
                // The map reflects the last SettingsApply only. A position given later through
                // ButtonSkinSettingsSet is found here only if it was already among the applied
                // buttons.
                OnButtonClickInvoke(mdicButtons[iPosition]);
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
        }

        /// <summary>
        /// Changes one button's enabled state on the toolbar and records it in the shared settings.
        /// </summary>
        public override void ButtonEnabledSet(PageCaptionToolbarButtonTypesEnum iButton, bool iIsEnabled)
        {
            const string lstrProcedureName = "ButtonEnabledSet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum, System.Boolean)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iButton", iButton }, { "iIsEnabled", iIsEnabled } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                // The index is the place of the first button in mclsSettings.Buttons with the
                // requested type. The toolbar tool is addressed by that button's Position.
                // If two buttons share a type, only the first is changed.
                int lintIndex = mclsSettings.Buttons.FindIndex(clsButton => clsButton.Type == iButton);

                // A negative index means no button of that type is in the settings.
                // SystemExceptionThrow stops the method before the toolbar or the settings are
                // touched.
                if (lintIndex < 0)
                {
                    CExceptionService.SystemExceptionThrow("Кнопка не найдена.");
                }

                // The toolbar is changed first. If this call throws, IsDisabled in the settings
                // keeps its old value.
                mclsToolbar.ToolEnableSet(mclsSettings.Buttons[lintIndex].Position, iIsEnabled);
                // Storing the state matters because the size queries rebuild the toolbar settings
                // from mclsSettings.Buttons. Without this line, the next FixedWidthGet or
                // MinHeightGet would apply the old enabled state again.
                mclsSettings.Buttons[lintIndex].IsDisabled = !iIsEnabled;
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
        }

        /// <summary>
        /// Updates each button's icon size from the size provider, then places the toolbar at this
        /// skin's origin with the given size and resizes it.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            const string lstrProcedureName = "Resize(System.Double, System.Double)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                SToolbarButtonSkinContentSettings lclsContentSettings;
                // Icon sizes are read once here for all buttons of this pass.
                SToolbarSkinSizes2 lclsSizes = CSizeProvider.ToolbarSkinSizes2Get();
                // Sorts the shared Buttons list in place. After the first Resize, both the order
                // ToolbarSettingsCreate builds tools in and the index FindIndex returns follow
                // Position, not the order the caller supplied. Example: positions 2, 0, 1 become
                // 0, 1, 2.
                mclsSettings.Buttons.Sort((iButton1, iButton2) => iButton1.Position.CompareTo(iButton2.Position));
                SToolBarColors2 lclsColors = CColorProvider.ToolBarColors2Get();


                foreach (var lclsButton in mclsSettings.Buttons)
                {
                    IconTypesEnum lenIconType = IconTypeGet(lclsButton.Type);
                    // Reads the toolbar's current content for the button and changes only its icon
                    // size, so colours, text and SVG settings stay as they were. The cast throws
                    // InvalidCastException if the toolbar returns content of another type.
                    lclsContentSettings = (SToolbarButtonSkinContentSettings) mclsToolbar.ButtonContentGet((int)lclsButton.Position);
                    lclsContentSettings.IconSize = lclsSizes.IconSizes[lenIconType];
                    mclsToolbar.ButtonContentRefresh((int)lclsButton.Position, lclsContentSettings);
                }

                // Size and position are set before Resize is called on the toolbar. The position
                // passed is always 0 and 0.
                mclsToolbar.SizeAndPositionSet(0, 0, iWidth, iHeight);
                mclsToolbar.Resize(iWidth, iHeight);
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
        }

        /// <summary>
        /// Returns true once BeforeBodyProcess returns normally. The false default comes back only
        /// if BeforeBodyProcess throws and control returns from AfterBodyProcess.
        /// </summary>
        public override bool IsFixedWidth()
        {
            const string lstrProcedureName = "IsFixedWidth()";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = null;
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            bool lblnMethodResult = false;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                lblnMethodResult = true;
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lblnMethodResult;
        }

        /// <summary>
        /// Works like IsFixedWidth: this skin reports a fixed height.
        /// </summary>
        public override bool IsFixedHeight()
        {
            const string lstrProcedureName = "IsFixedHeight()";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = null;
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            bool lblnMethodResult = false;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                lblnMethodResult = true;
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lblnMethodResult;
        }

        /// <summary>
        /// Rebuilds the toolbar settings from mclsSettings and applies them before measuring, so
        /// the width reflects the current buttons and enabled states. The result is the toolbar's
        /// minimum width, computed the same way as in MinWidthGet.
        /// </summary>
        public override double FixedWidthGet()
        {
            const string lstrProcedureName = "FixedWidthGet()";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = null;
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            double lstrMethodResult = 0;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                SToolBarSettings lclsSettings = ToolbarSettingsCreate();
                mclsToolbar.SettingsApply(lclsSettings);
                lstrMethodResult = mclsToolbar.MinWidthGet();
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lstrMethodResult;
        }

        /// <summary>
        /// Reapplies freshly built settings and returns the toolbar's fixed height; MinHeightGet
        /// computes its result the same way.
        /// </summary>
        public override double FixedHeightGet(double iWidth)
        {
            const string lstrProcedureName = "FixedHeightGet(System.Double)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iWidth", iWidth } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            double lstrMethodResult = 0;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);
                
                SToolBarSettings lclsSettings = ToolbarSettingsCreate();
                mclsToolbar.SettingsApply(lclsSettings);
                lstrMethodResult = mclsToolbar.FixedHeightGet();
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lstrMethodResult;
        }

        /// <summary>
        /// Like every size query here, this rebuilds and applies the full toolbar settings on each
        /// call, so several queries in a row repeat the whole rebuild. Before SettingsApply has
        /// run, the null settings or toolbar make it throw, and the catch takes the exception.
        /// </summary>
        public override double MinWidthGet()
        {
            const string lstrProcedureName = "MinWidthGet()";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = null;
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            double lstrMethodResult = 0;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                SToolBarSettings lclsSettings = ToolbarSettingsCreate();
                mclsToolbar.SettingsApply(lclsSettings);
                lstrMethodResult = mclsToolbar.MinWidthGet();
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lstrMethodResult;
        }

        /// <summary>
        /// Returns the toolbar's fixed height after reapplying the settings, so the minimum height
        /// equals the fixed height.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            const string lstrProcedureName = "MinHeightGet(System.Double)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iWidth", iWidth } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            double lstrMethodResult = 0;
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                SToolBarSettings lclsSettings = ToolbarSettingsCreate();
                mclsToolbar.SettingsApply(lclsSettings);
                lstrMethodResult = mclsToolbar.FixedHeightGet();
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
            return lstrMethodResult;
        }

        /// <summary>
        /// Receives errors raised by the toolbar and passes them on to
        /// CExceptionService.OnErrorOccurredNotIsolationHandle with this skin, not the toolbar, as
        /// the first argument.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            const string lstrProcedureName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
        }

        /// <summary>
        /// Disposes the toolbar through CExceptionService.ObjectDispose and clears the field; being
        /// an explicit implementation, it is reached only through IChildObjectsDisposeMethod.
        /// Afterwards SettingsApply builds and wires a new toolbar, while members that use
        /// mclsToolbar throw NullReferenceException, which their catch blocks take.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            const string lstrProcedureName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            IExceptionHandle lclsThis = this;
            object[,] lpobjMethodParameters = null;
            Type lclsExceptionOwner = typeof(UCToolbarSkin);
            Exception lclsMethodException = null;
            CException lclsMethodExceptionHandleResult = null;
            CException lclsMethodQueryObjectFreeResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Dispose, lclsThis, lclsExceptionOwner, lstrProcedureName, ref lclsMethodQueryObjectFreeResult);

                CExceptionService.ObjectDispose(mclsToolbar, true);
                // Clearing the field is what lets a later SettingsApply create a fresh toolbar
                // instead of reusing the disposed one.
                mclsToolbar = null;
            }
            catch (Exception lclsMethodException_)
            {
                lclsMethodException = lclsMethodException_;
            }
            IExceptionHandle lclsThis_ = lclsThis;
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Dispose, lclsThis_, lclsMethodException, lclsMethodQueryObjectFreeResult, lpobjMethodParameters, lclsMethodExceptionHandleResult);
        }
    }
}
