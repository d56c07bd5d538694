/*
 * Builds the pixel sizes for several Forms UI elements: the toolbar's icons, buttons, tap zones
 * and offsets, two toggle switch variants, the message box and the graph legend. Each method
 * creates a fresh size object on every call, fills it with base-unit numbers converted through
 * CUnitConverter, and returns it. The toolbar and message box methods also read CDeviceInformation
 * and pick a portrait or landscape set of numbers. Every method wraps its body in the same
 * CExceptionService pattern: BeforeBodyProcess before the body, any exception caught and stored,
 * then AfterBodyProcess, and finally the result is returned.
 */
using System;

using GalroRio;
using AIPortableService2;
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;

namespace PGPortableUISettingsProvider2
{
	/// <summary>
	/// Provides access, depending on display resolution and orientation,
	/// to sizes of various elements in Forms UI.
	/// </summary>
	public static partial class CSizeProvider
	{
		#region Public static methods
		/// <summary>
		/// Gets sizes of toolbar.
		/// </summary>
		/// <returns>Sizes of toolbar.</returns>
		public static SToolbarSkinSizes2	ToolbarSkinSizes2Get()
		{
			// Of these scaffolding values only methodType, thisObjType and methodName carry data;
			// throwException, inParams and handledException stay default and are passed unchanged
			// to both CExceptionService calls.
			var methodType = MethodErrorHandleTypesEnum.ReturnNoneNone;
			IExceptionHandle throwException = default;
			object[,] inParams = default;
			var thisObjType = typeof(CSizeProvider);
			var methodName = "ToolbarSkinSizes2Get()";
			// Starts as default, so if anything throws before the object is constructed below,
			// this default value is what the method returns.
			var sToolbarSkinSizes2 = default(SToolbarSkinSizes2);
			// Holds any exception caught from the body so that AfterBodyProcess, which runs
			// outside the try, can receive it.
			var originalEx = default(Exception);
			// BeforeBodyProcess fills this by ref, and the same variable is handed on to
			// AfterBodyProcess, so the two calls must stay paired and in this order.
			CException previousException = default;
			CException handledException = default;

			try
			{
				// Called inside the try, so a failure in this call is caught and stored like any
				// failure in the body.
				CExceptionService.BeforeBodyProcess(methodType, throwException, thisObjType, methodName, ref previousException);

				#region Toolbar

				// Every assignment below writes into this one new object, so an exception partway
				// through leaves it partly filled and that partial object is still returned.
				sToolbarSkinSizes2 = new SToolbarSkinSizes2();

				// These three values are assigned directly, unlike most values below, which are
				// passed through CUnitConverter first.
				sToolbarSkinSizes2.BorderWidth = 0;
				sToolbarSkinSizes2.RadiusX = 6;
				sToolbarSkinSizes2.RadiusY = 6;

				// Home button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Home] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(20, 36));
				// Each of the first fourteen toolbar buttons, Home through WithServerSyncProcess,
				// gets the same 64 by 51 base button size through the plain converter, while its
				// icon size differs and goes through the uniform converter. To change one button's
				// footprint, edit only its own line.
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Home] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// LessonList button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.LessonList] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(42, 30));
				// Same 64 by 51 base button size as Home; only the icon size, 42 by 30, differs.
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.LessonList] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// CabinetNotAuthorized_1 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.CabinetNotAuthorized] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(55, 64));
				// The three Cabinet states share both the icon size, 55 by 64, and the button
				// size, so they occupy the same space when one replaces another.
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.CabinetNotAuthorized] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// CabinetAuthorized button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.CabinetAuthorized] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(55, 64));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.CabinetAuthorized] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// CabinetHasMessages button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.CabinetHasMessages] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(55, 64));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.CabinetHasMessages] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// Settings button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Settings] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(38, 38));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Settings] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// SignOut button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.SignOut] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(32, 36));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.SignOut] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// Backspace button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Backspace] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(51, 36));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Backspace] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// Synopsis_1 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Synopsis] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(34, 36));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Synopsis] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// LightBulb_1 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.LightBulb] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(25, 36));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.LightBulb] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// Help_1 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Help] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Help] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// WithServerSync button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.WithServerSync] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
				// The three WithServerSync states share a 36 by 36 icon and the common button
				// size.
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.WithServerSync] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// WithServerSyncError button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.WithServerSyncError] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.WithServerSyncError] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// WithServerSyncProcess button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.WithServerSyncProcess] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(36, 36));
				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.WithServerSyncProcess] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(64, 51));

				// Home_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Home_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(16, 22));

				// LessonList_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.LessonList_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(24, 24));

				// RewardedVideo button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.RewardedVideo] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(24, 22));

				// Points button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Points] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(26, 24));

				// LightBulb_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.LightBulb_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(22, 32));

				// Settings_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Settings_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(32, 32));

				// PersonalArea button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.PersonalArea] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(26, 32));

				// LockOpened button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.LockOpened] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(34, 26));

				// LockClosedBig button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.LockClosedBig] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(18, 26));

				// Manual button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Manual] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(32, 32));

				// Exit button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Exit] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(23, 24));

				// CabinetAuthorized_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.CabinetAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(26, 32));

				// CabinetNotAuthorized_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.CabinetNotAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(26, 32));

				// CabinetHasMessages_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.CabinetHasMessages_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(26, 32));

				// Synopsis_3 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Synopsis_3] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(28, 20));

				// Backspace_2 button.

				sToolbarSkinSizes2.IconSizes[IconTypesEnum.Backspace_2] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(34, 24));

				// Layout values for the second set of toolbar buttons. The branch below assigns
				// every one of them except iconY, which is computed after the branch from two of
				// these values.
				var buttonWidth = default(double);
				var buttonActiveZoneWidth = default(double);
				var buttonHeight = 50d;
				var activeZoneHeight = 62d;
				var iconFieldWidth = default(double);
				var textMarginLeft = default(double);
				var iconX = default(double);
				var iconY = default(double);
				var homeX = default(double);
				var textX = default(double);
				var lockClosedBigX = default(double);
				var settingsX = default(double);

				// Device information is read on each call, so the result reflects the orientation
				// at the moment of the call; an object obtained before a rotation keeps the
				// numbers of the branch that was taken then.
				var deviceInformation = CDeviceInformation.DeviceInformation;

				// Portrait values are used when the orientation is Portrait or PortraitFlipped, or
				// when the page is narrower than it is tall, whatever the reported orientation.
				// For example, a 600 by 900 page reported as landscape still takes this branch,
				// while an 800 by 800 page in a landscape orientation takes the else branch.
				if ((deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait)
					|| (deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped)
					|| (deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height))
				{
					// Portrait set. The same names are used below as follows: buttonWidth sizes
					// RewardedVideo and Points, iconX is their active zone width, iconFieldWidth
					// and textMarginLeft are active zone widths for the other buttons, and homeX,
					// textX, lockClosedBigX and settingsX are horizontal offsets.
					buttonWidth = 154;
					buttonActiveZoneWidth = 88;
					buttonHeight = 50;
					activeZoneHeight = 62;
					iconFieldWidth = 85;
					textMarginLeft = 75;
					iconX = 160;
					homeX = 12;
					textX = 10;
					lockClosedBigX = 3;
					settingsX = 11;

					// The text button icon field is 62 base units here and 84 in landscape; of the
					// four text margin values only the third differs, 12 here against 20 in
					// landscape.
					sToolbarSkinSizes2.TextButtonIconFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(62);
					sToolbarSkinSizes2.TextButtonTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, -1, 12, 0));
				}
				else
				{
					// Landscape set. buttonActiveZoneWidth and buttonHeight are the same as in
					// portrait, so the vertical offset computed below is the same in both
					// orientations.
					buttonWidth = 196;
					buttonActiveZoneWidth = 88;
					buttonHeight = 50;
					activeZoneHeight = 84;
					iconFieldWidth = 114;
					textMarginLeft = 114;
					iconX = 210;
					homeX = 14;
					textX = 23;
					lockClosedBigX = 7;
					settingsX = 15;

					sToolbarSkinSizes2.TextButtonIconFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(84);
					sToolbarSkinSizes2.TextButtonTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, -1, 20, 0));
				}

				// Worked example: both branches set buttonActiveZoneWidth to 88 and buttonHeight
				// to 50, so iconY is (88 - 50) / 2 = 19 base units, the vertical offset shared by
				// every button below.
				iconY = (buttonActiveZoneWidth - buttonHeight) / 2d;

				// Home_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Home_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				// Home_2 in portrait: button size 62 by 50, active zone 85 by 88, offset (12, 19).
				// In landscape the same lines give 84 by 50, 114 by 88 and (14, 19).
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.Home_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.Home_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(homeX, iconY));

				// LessonList_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.LessonList_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				// LessonList_2 uses textMarginLeft for its active zone width and textX for its
				// offset, like LockOpened and LockClosedBig. In portrait this gives a zone of 75
				// by 88 at (10, 19).
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.LessonList_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(textMarginLeft, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.LessonList_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(textX, iconY));

				// RewardedVideo.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.RewardedVideo] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(buttonWidth, buttonHeight));
				// RewardedVideo and Points are the only buttons sized with buttonWidth and zoned
				// with iconX. In portrait: 154 by 50, zone 160 by 88, offset (3, 19). In
				// landscape: 196 by 50, zone 210 by 88, offset (7, 19).
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.RewardedVideo] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconX, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.RewardedVideo] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(lockClosedBigX, iconY));

				// Points.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Points] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(buttonWidth, buttonHeight));
				// Identical to RewardedVideo in every value, so a change meant for both must be
				// made in both places.
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.Points] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconX, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.Points] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(lockClosedBigX, iconY));

				// LightBulb_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.LightBulb_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				// LightBulb_2 combines the textMarginLeft zone width with the lockClosedBigX
				// offset, as Manual does.
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.LightBulb_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(textMarginLeft, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.LightBulb_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(lockClosedBigX, iconY));

				// Settings_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Settings_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				// Settings_2 shares iconFieldWidth and settingsX with Exit, Synopsis_3 and
				// Backspace_2, giving in portrait a zone of 85 by 88 at (11, 19).
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.Settings_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.Settings_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(settingsX, iconY));

				// PersonalArea.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.PersonalArea] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.PersonalArea] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				// PersonalArea takes the same zone and homeX offset as Home_2 and the three
				// Cabinet_2 states.
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.PersonalArea] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(homeX, iconY));

				// LockOpened.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.LockOpened] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.LockOpened] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(textMarginLeft, buttonActiveZoneWidth));
				// LockOpened and LockClosedBig take identical values in every field, so swapping
				// one for the other leaves the layout unchanged.
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.LockOpened] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(textX, iconY));

				// LockClosedBig.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.LockClosedBig] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.LockClosedBig] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(textMarginLeft, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.LockClosedBig] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(textX, iconY));

				// Manual.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Manual] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.Manual] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(textMarginLeft, buttonActiveZoneWidth));
				// Manual in landscape: size 84 by 50, zone 114 by 88, offset (7, 19).
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.Manual] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(lockClosedBigX, iconY));

				// Exit.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Exit] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.Exit] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				// Exit matches Settings_2 field for field.
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.Exit] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(settingsX, iconY));

				// CabinetNotAuthorized_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.CabinetNotAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.CabinetNotAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				// The three Cabinet_2 states get identical size, zone and offset, so switching
				// between them at runtime keeps the button in place.
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.CabinetNotAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(homeX, iconY));

				// CabinetAuthorized_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.CabinetAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.CabinetAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.CabinetAuthorized_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(homeX, iconY));

				// CabinetHasMessages_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.CabinetHasMessages_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.CabinetHasMessages_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.CabinetHasMessages_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(homeX, iconY));

				// Synopsis_3.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Synopsis_3] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.Synopsis_3] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				// Synopsis_3 and Backspace_2 repeat the Settings_2 values.
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.Synopsis_3] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(settingsX, iconY));

				// Backspace_2.

				sToolbarSkinSizes2.ButtonSizes[IconTypesEnum.Backspace_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(activeZoneHeight, buttonHeight));
				sToolbarSkinSizes2.ButtonActiveZones[IconTypesEnum.Backspace_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(iconFieldWidth, buttonActiveZoneWidth));
				sToolbarSkinSizes2.ButtonOffsets[IconTypesEnum.Backspace_2] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(settingsX, iconY));

				// Overlay.

				sToolbarSkinSizes2.OverlaySize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(30, 30));
				// The overlay size goes through the uniform converter like the icons, while its
				// offset of -5 and 5 goes through the plain converter like the button offsets.
				sToolbarSkinSizes2.OverlayOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(-5, 5));

				// Other.

				sToolbarSkinSizes2.TextButtonSeparatorWidth = 1;

				// Margins: none around any button.

				foreach (IconTypesEnum iconType in sToolbarSkinSizes2.ButtonSizes.Keys)
				{
					sToolbarSkinSizes2.Margins[iconType] = new SOffset(0, 0, 0, 0);
				}

				#endregion
			}
			catch (Exception ex)
			{
				// The exception is only stored here; what becomes of it is decided by
				// AfterBodyProcess together with methodType.
				originalEx = ex;
			}

			// Runs on both the success and the failure path, because it sits after the try and
			// catch rather than inside them.
			CExceptionService.AfterBodyProcess(methodType, throwException, originalEx, previousException, inParams, handledException);

			// If AfterBodyProcess returns normally after a failure, this returns whatever was
			// built before the exception, or the default value if the failure came before
			// construction.
			return sToolbarSkinSizes2;
		}

		/// <summary>
		/// Gets toggle switch skin sizes.
		/// </summary>
		/// <returns>Toggle switch skin sizes.</returns>
		public static SToggleSwitchSkinSizes	ToggleSwitchSkinSizesGet()
		{
			// Same exception scaffolding as the toolbar method, with only the method name changed.
			var methodType = MethodErrorHandleTypesEnum.ReturnNoneNone;
			IExceptionHandle throwException = default;
			object[,] inParams = default;
			var thisObjType = typeof(CSizeProvider);
			var methodName = "ToggleSwitchSkinSizesGet()";
			var sToggleSwitchSkinSizes = default(SToggleSwitchSkinSizes);
			var originalEx = default(Exception);
			CException previousException = default;
			CException handledException = default;

			try
			{
				CExceptionService.BeforeBodyProcess(methodType, throwException, thisObjType, methodName, ref previousException);

				#region ToggleSwitch

				// Unlike the toolbar and message box methods, this one reads no device
				// orientation, so the base numbers are the same on every call and only the
				// conversions can change the result.
				sToggleSwitchSkinSizes = new SToggleSwitchSkinSizes();

				// Thickness and knob width use the width converter, while both radii are given as
				// square sizes through the uniform converter.
				sToggleSwitchSkinSizes.BorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert(4);
				sToggleSwitchSkinSizes.ExternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(3, 3));
				sToggleSwitchSkinSizes.InternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(1, 1));
				sToggleSwitchSkinSizes.KnobWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(50);

				// Icons.

				sToggleSwitchSkinSizes.IconSizes[IconTypesEnum.SwitchOn] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(18, 16));
				sToggleSwitchSkinSizes.IconSizes[IconTypesEnum.SwitchOff] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(14, 16));

				#endregion
			}
			catch (Exception ex)
			{
				originalEx = ex;
			}

			// The exception handling pattern matches the toolbar method exactly.
			CExceptionService.AfterBodyProcess(methodType, throwException, originalEx, previousException, inParams, handledException);

			return sToggleSwitchSkinSizes;
		}

		/// <summary>
		/// Gets toggle switch skin sizes 2.
		/// </summary>
		/// <returns>Toggle switch skin sizes 2.</returns>
		public static SToggleSwitchSkinSizes	ToggleSwitchSkinSizes2Get()
		{
			// Same scaffolding again; only the method name differs.
			var methodType = MethodErrorHandleTypesEnum.ReturnNoneNone;
			IExceptionHandle throwException = default;
			object[,] inParams = default;
			var thisObjType = typeof(CSizeProvider);
			var methodName = "ToggleSwitchSkinSizes2Get()";
			var sToggleSwitchSkinSizes = default(SToggleSwitchSkinSizes);
			var originalEx = default(Exception);
			CException previousException = default;
			CException handledException = default;

			try
			{
				CExceptionService.BeforeBodyProcess(methodType, throwException, thisObjType, methodName, ref previousException);

				#region ToggleSwitch

				// Differs from ToggleSwitchSkinSizesGet in only two values: the external radius is
				// 2 instead of 3 and the knob width is 58 instead of 50. Border thickness,
				// internal radius and both icon sizes match.
				sToggleSwitchSkinSizes = new SToggleSwitchSkinSizes();

				sToggleSwitchSkinSizes.BorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert(4);
				sToggleSwitchSkinSizes.ExternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(2, 2));
				sToggleSwitchSkinSizes.InternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(1, 1));
				// With a 58 base-unit knob, this variant's knob is 8 base units wider than the
				// first variant's 50.
				sToggleSwitchSkinSizes.KnobWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(58);

				// Icons.

				sToggleSwitchSkinSizes.IconSizes[IconTypesEnum.SwitchOn] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(18, 16));
				sToggleSwitchSkinSizes.IconSizes[IconTypesEnum.SwitchOff] = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(14, 16));

				#endregion
			}
			catch (Exception ex)
			{
				originalEx = ex;
			}

			// The returned object is the same type as the first variant's, so callers can use
			// either one interchangeably.
			CExceptionService.AfterBodyProcess(methodType, throwException, originalEx, previousException, inParams, handledException);

			return sToggleSwitchSkinSizes;
		}

		/// <summary>
		/// Gets message box sizes.
		/// </summary>
		/// <returns>Message box sizes.</returns>
		public static SMessageBoxSkinSizes	MessageBoxSkinSizesGet()
		{
			// Same scaffolding as the other size getters.
			var methodType = MethodErrorHandleTypesEnum.ReturnNoneNone;
			IExceptionHandle throwException = default;
			object[,] inParams = default;
			var thisObjType = typeof(CSizeProvider);
			var methodName = "MessageBoxSkinSizesGet()";
			var sMessageBoxSkinSizes = default(SMessageBoxSkinSizes);
			var originalEx = default(Exception);
			CException previousException = default;
			CException handledException = default;

			try
			{
				CExceptionService.BeforeBodyProcess(methodType, throwException, thisObjType, methodName, ref previousException);

				#region Sizes

				// The fields set before the orientation test are the same in both orientations;
				// only the four fields inside the branch change.
				sMessageBoxSkinSizes = new SMessageBoxSkinSizes();

				// The three separator values are assigned directly, while heights use the height
				// converter and widths the width converter.
				sMessageBoxSkinSizes.TopSeparatorHeight = 1;
				sMessageBoxSkinSizes.BottomSeparatorHeight = 1;
				sMessageBoxSkinSizes.ButtonSeparatorWidth = 1;
				// Button and caption heights share the same base of 134.
				sMessageBoxSkinSizes.ButtonHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
				sMessageBoxSkinSizes.MessageBoxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(780);
				sMessageBoxSkinSizes.CaptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(134);
				sMessageBoxSkinSizes.MessageFromCaptionOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(82);

				// Uses the same portrait test as the toolbar method, so a page narrower than it is
				// tall counts as portrait even when the reported orientation is landscape.
				var deviceInformation = CDeviceInformation.DeviceInformation;

				if ((deviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait)
					|| (deviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped)
					|| (deviceInformation.PageRectLogicalPixels.Width < deviceInformation.PageRectLogicalPixels.Height))
				{
					// Portrait.

					sMessageBoxSkinSizes.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(640);
					// Portrait limits: 640 by 1136 base units, with a 464-unit top separator and a
					// 42-unit text margin.
					sMessageBoxSkinSizes.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1136);
					sMessageBoxSkinSizes.TopSeparatorWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(464);
					sMessageBoxSkinSizes.TextMarginWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(42);
				}
				else
				{
					// Landscape.

					sMessageBoxSkinSizes.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1304);
					// Landscape limits: 1304 by 1080 base units, with a 900-unit top separator and
					// a 168-unit text margin, so the text margin is four times the portrait one.
					sMessageBoxSkinSizes.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1080);
					sMessageBoxSkinSizes.TopSeparatorWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(900);
					sMessageBoxSkinSizes.TextMarginWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(168);
				}

				#endregion
			}
			catch (Exception ex)
			{
				originalEx = ex;
			}

			CExceptionService.AfterBodyProcess(methodType, throwException, originalEx, previousException, inParams, handledException);

			// The exception and return behaviour match the toolbar method.
			return sMessageBoxSkinSizes;
		}

		/// <summary>
		/// Gets graph sizes.
		/// </summary>
		/// <returns>Graph sizes.</returns>
		public static SGraphSizes	GraphSizesGet()
		{
			// Same scaffolding as the other size getters.
			var methodType = MethodErrorHandleTypesEnum.ReturnNoneNone;
			IExceptionHandle throwException = default;
			object[,] inParams = default;
			var thisObjType = typeof(CSizeProvider);
			var methodName = "GraphSizesGet()";
			var sGraphSizes = default(SGraphSizes);
			var originalEx = default(Exception);
			CException previousException = default;
			CException handledException = default;

			try
			{
				CExceptionService.BeforeBodyProcess(methodType, throwException, thisObjType, methodName, ref previousException);

				#region Graph

				// Reads no device orientation, so the base numbers are the same on every call.
				sGraphSizes = new SGraphSizes();

				// Legend columns.

				sGraphSizes.LegendMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 10));
				// The legend bar is a 44 by 44 square, converted with the plain converter rather
				// than the uniform one.
				sGraphSizes.LegendBar = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(44, 44));

				// Each legend column pairs a width, converted on the width axis, with margins; the
				// number column has all-zero margins, while the percent column has 15 in its first
				// and third margin values.
				sGraphSizes.NumberWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(80);
				sGraphSizes.NumberMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

				sGraphSizes.PercentWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(180);
				sGraphSizes.PercentMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(15, 0, 15, 0));

				// Sizes.

				sGraphSizes.RowDistance = CUnitConverter.HeightBaseToPhysicalPixelsConvert(18);
				sGraphSizes.GraphHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(42);
				sGraphSizes.TopSeparatorHeight = 0;
				sGraphSizes.BottomSeparatorHeight = 1;

				#endregion
			}
			catch (Exception ex)
			{
				originalEx = ex;
			}

			// The exception handling pattern matches the other methods, so a failure returns the
			// partly filled or default object if AfterBodyProcess returns.
			CExceptionService.AfterBodyProcess(methodType, throwException, originalEx, previousException, inParams, handledException);

			return sGraphSizes;
		}
		#endregion
	}
}
