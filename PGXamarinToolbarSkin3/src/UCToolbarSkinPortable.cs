/*
 * Turns a page caption toolbar description into a XAToolBar1.UCToolBar and keeps the two in step.
 * SettingsApply must run first: it creates the toolbar once, builds one tool and one skin entry
 * per button, and records which button type sits at each position in mdicButtons. That
 * position-to-type map is the shared state the other members read. Clicks are turned back into a
 * button type through it, and ButtonEnabledSet searches it by type. Resize reuses the stored
 * settings to redraw every button's icon, and the fixed size is derived from the button size and
 * count.
 */
namespace PGXamarinToolbarSkin3
{
	using GalroRio;
	using GarviViaCommonLogicDecl1;
	using PGPortableUISettingsProvider2;
	using System;
	using System.Collections.Generic;			public class UCToolbarSkin : global::GarviViaCommonLogic1.AToolbarSkin, IChildObjectsDisposeMethod
	{
		//Элементы диалога.
		// тулбар
		private global::XAToolBar1.UCToolBar mclsToolbar;

		//Переменные сеттингов.
		// Настройки
		private global::GarviViaCommonLogicDecl1.SPageCaptionToolbarSkinSettings mclsSettings;

		// Словарь кнопок (позиция и тип).
		private Dictionary<long, GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum> mdicButtons;

		#region IAToolbarSkin

		public override void SettingsApply(GarviViaCommonLogicDecl1.SPageCaptionToolbarSkinSettings iSettings)
		{
				// The settings are kept because Resize and FixedWidthGet read their Buttons list
				// later. The map is rebuilt on every call, so positions from an earlier call do
				// not survive.
				mclsSettings = iSettings;

				mdicButtons = new Dictionary<long, GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum>();

				// The toolbar is created and subscribed only once, and later calls reuse it. After
				// ChildObjectsDispose sets the field to null, the next call builds a fresh one.
				if (mclsToolbar == null)
				{
					mclsToolbar = new global::XAToolBar1.UCToolBar();
					mclsToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsToolbar.OnToolClick += mclsToolbar_OnToolClick; 
					ChildAppend(mclsToolbar);
				}
				
				global::XAToolBar1.SToolBarSettings lclsToolBarSettings = new global::XAToolBar1.SToolBarSettings();
				lclsToolBarSettings.Tools = new List<XAToolBar1.SToolSettings>();				
				
				PGXamarinBaseToolbarSkin3.SToolbarSkinSettings lclsToolbarSkinSettings = new global::PGXamarinBaseToolbarSkin3.SToolbarSkinSettings();

				// Инициализация данных о размерах.
				SToolbarSkinSizes lstrcSizes = CSizeProvider.ToolbarSkinSizesGet();

				//Инициализация данных о цвете.
				SToolBarColors lstrcToolBarColors = CColorProvider.ToolBarColorsGet();

				lclsToolbarSkinSettings.ButtonSkinSettings = new List<global::PGXamarinBaseToolbarSkin3.SToolbarButtonSkinSettings>();

				// Each button yields two entries with the same Position: a SToolSettings for the
				// toolbar, carrying the enabled flag, and a SToolbarButtonSkinSettings for the
				// skin manager, carrying the icon, icon size and colours. Both are added to their
				// lists before being filled in.
				foreach (GarviViaCommonLogicDecl1.SPageCaptionToolbarButtonSkinSettings lstrcButtonSkinSettings in iSettings.Buttons)
				{
					global::PGXamarinBaseToolbarSkin3.SToolbarButtonSkinSettings lclsSkinButtonSettings = new global::PGXamarinBaseToolbarSkin3.SToolbarButtonSkinSettings();

					lclsToolbarSkinSettings.ButtonSkinSettings.Add(lclsSkinButtonSettings);

					lclsSkinButtonSettings.Position = lstrcButtonSkinSettings.Position;
					
					global::XAToolBar1.SToolSettings lstrcToolSettings = new global::XAToolBar1.SToolSettings();

					lclsToolBarSettings.Tools.Add(lstrcToolSettings);

					// A button is enabled exactly when its IsDisabled flag is false.
					lstrcToolSettings.IsEnabled = lstrcButtonSkinSettings.IsDisabled == false;
					lstrcToolSettings.Position = lstrcButtonSkinSettings.Position;

					IconTypesEnum lenmIconType = IconTypeGet(lstrcButtonSkinSettings.Type);
					lclsSkinButtonSettings.ContentSettings.SvgSettings = CGraphicProvider.SvgSettingsGet(lenmIconType);
					lclsSkinButtonSettings.ContentSettings.IconSize = lstrcSizes.IconSizes[lenmIconType];
					lclsSkinButtonSettings.ContentSettings.Colors = lstrcToolBarColors.ButtonColors;
					
					// Dictionary.Add throws ArgumentException if two buttons share a Position, so
					// positions must be unique within one settings object.
					mdicButtons.Add(lstrcButtonSkinSettings.Position, lstrcButtonSkinSettings.Type);
				}

				// The skin manager is named by assembly and type name rather than referenced
				// directly, and carries the per-button skin settings built in the loop.
				lclsToolBarSettings.SkinManager = new global::AIPortableService2.SDynamicReference(
					"PGXamarinBaseToolbarSkin3",
					"PGXamarinBaseToolbarSkin3.CToolbarSkinManager",
					lclsToolbarSkinSettings);

				// Applied only after the loop, so the toolbar receives the complete tool list and
				// skin manager at once.
				mclsToolbar.SettingsApply(lclsToolBarSettings);
		}

		/// <summary>
		/// Maps a page caption button type to the icon drawn for it. Most names match one to one,
		/// but Back draws the Home icon and CabinetNoMessages draws the CabinetAuthorized icon.
		/// Unknown values go to CExceptionService.SystemExceptionThrow, and the default icon value
		/// is returned only if that call comes back.
		/// </summary>
		private IconTypesEnum IconTypeGet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum iButtonType)
		{
			IconTypesEnum lenmResult = default(IconTypesEnum);

				switch (iButtonType)
				{
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Cancel: lenmResult = IconTypesEnum.IconCancel;  break;

					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Ok: lenmResult = IconTypesEnum.IconOK;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Add: lenmResult = IconTypesEnum.Add;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Edit: lenmResult = IconTypesEnum.Edit;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Delete: lenmResult = IconTypesEnum.Delete;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.ExportExcel: lenmResult = IconTypesEnum.Excel;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.ExportWord: lenmResult = IconTypesEnum.Word;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Addition: lenmResult = IconTypesEnum.Ellipsis;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Print: lenmResult = IconTypesEnum.Print;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Save: lenmResult = IconTypesEnum.Save;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Saveas: lenmResult = IconTypesEnum.SaveAs;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Send: lenmResult = IconTypesEnum.Send;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.ContentCopy: lenmResult = IconTypesEnum.ContentCopy;  break;

					// The course app's buttons, drawn with the icons ToolbarSkinSizesGet sizes.
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Back: lenmResult = IconTypesEnum.Home;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.LessonList: lenmResult = IconTypesEnum.LessonList;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.CabinetNotAuthorized: lenmResult = IconTypesEnum.CabinetNotAuthorized;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.CabinetNoMessages: lenmResult = IconTypesEnum.CabinetAuthorized;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.CabinetHasMessages: lenmResult = IconTypesEnum.CabinetHasMessages;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Settings: lenmResult = IconTypesEnum.Settings;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.SignOut: lenmResult = IconTypesEnum.SignOut;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Backspace: lenmResult = IconTypesEnum.Backspace;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Synopsis: lenmResult = IconTypesEnum.Synopsis;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.Help: lenmResult = IconTypesEnum.Help;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.WithServerSync: lenmResult = IconTypesEnum.WithServerSync;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.WithServerSyncProcess: lenmResult = IconTypesEnum.WithServerSyncProcess;  break;
					case GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum.WithServerSyncError: lenmResult = IconTypesEnum.WithServerSyncError;  break;

					default: CExceptionService.SystemExceptionThrow
						("Указано нераспознанное значение нумератора PageCaptionToolbarButtonTypesEnum.");  break;
				}
			
			return lenmResult;
		}

		/// <summary>
		/// The toolbar reports only a position, and the dictionary built in SettingsApply turns it
		/// back into the button type for OnButtonClickInvoke. A position with no entry makes the
		/// Dictionary indexer throw KeyNotFoundException.
		/// </summary>
		private void mclsToolbar_OnToolClick(global::XAToolBar1.UCToolBar iSender, long iPosition)
		{
				OnButtonClickInvoke(mdicButtons[iPosition]);
		}

		public override void ButtonEnabledSet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum iButton, bool iIsEnabled)
		{
				// The value passed on to the toolbar is the stored Position of the first entry in
				// the dictionary that has this type. If a type appears more than once, only the
				// first match is affected.
				int lintPosition = -1;
				foreach (KeyValuePair<long, GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum> lpairButton in mdicButtons)
				{
					if (lpairButton.Value == iButton) { lintPosition = (int)lpairButton.Key; break; }
				}

				// A value still at -1 means no entry of the requested type was found, and this is
				// reported through CExceptionService.
				if(lintPosition<0)
				{
					CExceptionService.SystemExceptionThrow("Кнопка не найдена.");
				}

				// ToolEnableSet takes an int, so the long Position key was narrowed by the cast in
				// the loop.
				mclsToolbar.ToolEnableSet(lintPosition, iIsEnabled);
		}

		/// <summary>
		/// Relies on SettingsApply having stored mclsSettings and created mclsToolbar. Sizes and
		/// colours are read from the providers on each call rather than kept from SettingsApply, so
		/// every button's content is rebuilt with the current values.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
				// Инициализация данных о размерах.
				SToolbarSkinSizes lstrcSizes = CSizeProvider.ToolbarSkinSizesGet();

				// Отсортировали кнопки по их позициям. Чтобы "нулевая" была первой по порядку в списке.
				mclsSettings.Buttons.Sort((SPageCaptionToolbarButtonSkinSettings iButton1, SPageCaptionToolbarButtonSkinSettings iButton2)
					=> { return iButton1.Position.CompareTo(iButton2.Position); });
				//Инициализация данных о цвете.
				SToolBarColors lstrcToolBarColors = CColorProvider.ToolBarColorsGet();

				// Пересоздаём отображение кнопок со новыми размерами.
				foreach (SPageCaptionToolbarButtonSkinSettings lstrcUCButton in mclsSettings.Buttons)
				{
					// The stored list was sorted in place above, so buttons are refreshed in
					// ascending Position order and the list keeps that order afterwards. Only the
					// content is rebuilt; enabled state and the position map stay as SettingsApply
					// left them.
					PGXamarinBaseToolbarSkin3.SToolbarButtonSkinContentSettings lpgcSButtonSkinContentSetting = new global::PGXamarinBaseToolbarSkin3.SToolbarButtonSkinContentSettings();

					IconTypesEnum lpgcIconType = IconTypeGet(lstrcUCButton.Type);

					lpgcSButtonSkinContentSetting.SvgSettings = CGraphicProvider.SvgSettingsGet(lpgcIconType);
					lpgcSButtonSkinContentSetting.IconSize = lstrcSizes.IconSizes[lpgcIconType];
					lpgcSButtonSkinContentSetting.Colors = lstrcToolBarColors.ButtonColors;

					mclsToolbar.ButtonContentRefresh((int)lstrcUCButton.Position, lpgcSButtonSkinContentSetting);
				}

				// The toolbar is placed at the skin's origin and given the full width and height
				// before its own Resize runs.
				mclsToolbar.SizeAndPositionSet(0, 0, iWidth, iHeight);

				mclsToolbar.Resize(iWidth, iHeight);

		}

		#endregion IAToolbarSkin

		#region Обработчики событий

		/// <summary>
		/// Errors raised inside the toolbar are passed to CExceptionService with this skin as the
		/// sender.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
		}

		/// <summary>
		/// Disposes the toolbar through CExceptionService and clears the field, so a later
		/// SettingsApply would create and subscribe a new toolbar.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
				CExceptionService.ObjectDispose(mclsToolbar, true);
				mclsToolbar = null;
		}

		#endregion Обработчики событий

		#region Методы

		public override bool IsFixedWidth() => true;

		public override bool IsFixedHeight() => true;

		/// <summary>
		/// The width is one button width per configured button: with a button width of 40 and 3
		/// buttons, the skin is 120 wide. The count comes from the last settings applied, not from
		/// the toolbar.
		/// </summary>
		public override double FixedWidthGet() => (double)CSizeProvider.ToolbarSkinSizesGet().ButtonSize.Width * mclsSettings.Buttons.Count;

		/// <summary>
		/// The height is a single button height, whatever width is passed; iWidth is not used.
		/// </summary>
		public override double FixedHeightGet(double iWidth) => CSizeProvider.ToolbarSkinSizesGet().ButtonSize.Height;

		/// <summary>
		/// Minimum sizes are zero in both directions.
		/// </summary>
		public override double MinWidthGet() => 0;

		public override double MinHeightGet(double iWidth) => 0;

		#endregion Методы
	}
}
