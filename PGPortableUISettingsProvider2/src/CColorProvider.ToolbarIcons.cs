/*
 * Builds and returns a new SToolBarColors2 filled with fixed colour values, with no input and no
 * shared state. For each of thirty IconTypesEnum keys it sets Foreground and Background for the
 * states enabled, focussed, pressed, selected and disabled, plus a Border for disabled only. It
 * then fills the separate OverlayColors table, which is keyed by state alone. The body runs
 * between GalroRio.CExceptionService.BeforeBodyProcess and AfterBodyProcess: any exception in
 * between is caught into a local and handed to AfterBodyProcess, and whatever lResultValue holds
 * at that point is returned.
 */
using System;

namespace PGPortableUISettingsProvider2
{
	public static partial class CColorProvider
	{
		/// <summary>
		/// Takes no arguments and writes only into the object it creates, so each caller gets its
		/// own instance and changing one result cannot alter another. A complete run performs 340
		/// property writes: 30 icon blocks of 11 writes each, which is 330, plus 10 overlay writes.
		/// Every call repeats all of this work and sets the same values.
		/// </summary>
		public static SToolBarColors2 ToolBarColors2Get()
		{
			// Passed as the handler argument to both exception-service calls. It is never assigned
			// in this method, so both calls receive null.
			GalroRio.IExceptionHandle lThrowExceptionHandle = null;
			// Never assigned here. It reaches AfterBodyProcess as null, so this method passes no
			// extra log parameters of its own.
			object[,] lExceptionLogParams = null;
			// Identifies the declaring type to BeforeBodyProcess. Because typeof is evaluated
			// without running any body code, this line cannot throw before the try starts.
			Type lCurrentType = typeof(CColorProvider);
			// Method label handed to BeforeBodyProcess. It is a plain string literal, so renaming
			// the method does not update it; it has to be edited by hand to keep matching the
			// method name.
			string lCurrentMethodName = "ToolBarColors2Get()";
			// Stays null until the try body constructs the object. If BeforeBodyProcess throws
			// first, null is what reaches the final return.
			SToolBarColors2 lResultValue = null;
			// Holds the exception caught from the try body, or stays null on success. Passing it
			// to AfterBodyProcess is the only route by which an error leaves this method, since
			// the catch block itself does not rethrow.
			Exception lFException = null;
			// Given to AfterBodyProcess as its last argument and never set in this method, so it
			// always arrives there as null.
			GalroRio.CException lThrowException = null;
			// Passed by ref into BeforeBodyProcess, which may fill it. Whatever it holds
			// afterwards is forwarded to AfterBodyProcess, and that is the only value linking the
			// two service calls besides the shared handling mode.
			GalroRio.CException lLException = null;
			// The try also covers BeforeBodyProcess. An exception from that call is therefore
			// caught and forwarded exactly like one thrown by the colour assignments.
			try
			{
				// Must run before anything else in the body, because it is the only place
				// lLException can be set before AfterBodyProcess reads it. The same CompleteHandle
				// mode is passed to AfterBodyProcess at the end.
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.CompleteHandle, lThrowExceptionHandle, lCurrentType, 
						lCurrentMethodName, ref lLException);

				// Created before any indexing. Every following line writes into entries reached
				// through the ButtonColors and OverlayColors indexers without creating them, so a
				// writable entry must already be supplied for each icon and state used. If any
				// lookup throws, the catch takes over and every later block keeps its constructed
				// values.
				lResultValue = new SToolBarColors2();

				// Each icon block has the same shape of eleven writes: five Foreground, five
				// Background, and one Border for disabled. Home shows the common scheme that 27 of
				// the 30 icons repeat. Border is never written for enabled, focussed, pressed or
				// selected, on any icon, so those keep whatever the entry held after construction.
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				// These literals exceed int.MaxValue (2,147,483,647), so C# types them as uint.
				// Foreground, Background and Border must therefore accept a uint without a cast.
				// Only disabled departs from the Background shared by the other four states.
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				// Every icon block, including the three with their own enabled Background, uses
				// 0xFFCECECE for the disabled Background. Only the five named states are written
				// anywhere in this method, so a state not listed here receives nothing from it.
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				// 0xFFB2B2B2 is used for the disabled Border on all thirty icons. The same value
				// appears again as the disabled overlay Background at the end. These are separate
				// literals, so keeping them equal means editing both.
				lResultValue.ButtonColors[IconTypesEnum.Home][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Synopsis repeats Home's eleven values exactly. The blocks share no named
				// constant, so changing the common scheme means editing each of the 27 blocks that
				// use it.
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// LessonList follows the common scheme. Each icon and state key is written exactly
				// once in the whole method, so the order of the blocks does not change a finished
				// result. Order only decides how far filling gets if an exception interrupts it.
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.LessonList][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// CabinetNotAuthorized, CabinetAuthorized and CabinetHasMessages get identical
				// values in every state. The table alone therefore gives these three keys the same
				// appearance.
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// CabinetAuthorized matches the block before it line for line. Giving it a
				// distinct look through this table would mean changing its own Background lines,
				// since Foreground is the shared 0xFFFFFFFF.
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// CabinetHasMessages uses the common 0xFF0078D3 Background here. The overlay table
				// written at the end uses 0xFFEE433F instead, and the two tables are set
				// independently.
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Settings follows the common scheme. Settings_2 further down is a separate key
				// written with the same numbers, so the two are configured independently.
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Settings][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// SignOut follows the common scheme. Exit, written later, gets the identical
				// eleven values under its own key.
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.SignOut][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Backspace follows the common scheme. Backspace_2 later repeats the same numbers,
				// and editing one block leaves the other unchanged.
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Backspace][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// LightBulb uses the common 0xFF0078D3 Background. LightBulb_2 further down gets
				// its own Background value, so the two keys differ in the four non-disabled
				// states.
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Help follows the common scheme, with no value that differs from Home.
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Help][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// WithServerSync, WithServerSyncError and WithServerSyncProcess share all eleven
				// values. The table gives these three keys the same appearance in every state.
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSync][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// WithServerSyncError also uses Background 0xFF0078D3, not the 0xFFEE433F written
				// for RewardedVideo and for the overlay.
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncError][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// WithServerSyncProcess completes the trio with the same common values. Nothing in
				// this table differs among the three keys.
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.WithServerSyncProcess][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Home_2 is written independently of Home with identical numbers. A value changed
				// in one block has no effect on the other.
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Home_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// LessonList_2 likewise mirrors LessonList under its own key, with the common
				// scheme in all eleven writes.
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.LessonList_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// RewardedVideo is one of three icons, with Points and LightBulb_2, whose
				// Background for enabled, focussed, pressed and selected departs from 0xFF0078D3.
				// Its Foreground, disabled Background and disabled Border stay the common values.
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				// 0xFFEE433F here equals the overlay Background used for the four non-disabled
				// states at the end of the method. The two are separate literals and are not tied
				// together.
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFFEE433F;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFFEE433F;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFFEE433F;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFFEE433F;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.RewardedVideo][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Points is the second icon with its own non-disabled Background. Its Foreground
				// stays 0xFFFFFFFF in all five states, as on every other icon.
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				// 0xFF04A863 appears only in this block, so changing it affects no other key.
				// Disabled still falls back to the shared 0xFFCECECE.
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF04A863;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF04A863;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF04A863;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF04A863;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Points][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// LightBulb_2 is the third and last icon with its own non-disabled Background. Its
				// Foreground and disabled values match the common scheme.
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				// 0xFFF68727 appears only here. In the disabled state all three exceptional icons
				// end up with the same values as every other icon, so their difference shows only
				// in the other four states.
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFFF68727;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFFF68727;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFFF68727;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFFF68727;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.LightBulb_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Settings_2 returns to the common scheme, identical to Settings but stored under
				// a separate key.
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Settings_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// PersonalArea follows the common scheme with no deviation in any of its eleven
				// writes.
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.PersonalArea][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// LockOpened follows the common scheme. LockClosedBig, next, gets the same values,
				// so the table does not distinguish between them.
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.LockOpened][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// LockClosedBig repeats LockOpened's values exactly, under its own key.
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.LockClosedBig][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Manual follows the common scheme.
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Manual][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Exit follows the common scheme, matching SignOut value for value.
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Exit][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// CabinetNotAuthorized_2, CabinetAuthorized_2 and CabinetHasMessages_2 repeat the
				// earlier cabinet trio under separate keys. All three use the same common values.
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.CabinetNotAuthorized_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// CabinetAuthorized_2 matches CabinetNotAuthorized_2 exactly, so the table gives
				// the two the same appearance in every state.
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.CabinetAuthorized_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// CabinetHasMessages_2 also uses 0xFF0078D3 rather than the overlay's 0xFFEE433F,
				// consistent with CabinetHasMessages above.
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.CabinetHasMessages_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Backspace_2 repeats Backspace's common values under its own key.
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Backspace_2][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// Synopsis_3 is the last icon block. Only the thirty keys named in these blocks
				// are written, so any other IconTypesEnum value keeps its entry's constructed
				// values.
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;

				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.selected].Background = 0xFF0078D3;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFCECECE;
				lResultValue.ButtonColors[IconTypesEnum.Synopsis_3][AIPortableService2.ButtonStatesEnum.disabled].Border = 0xFFB2B2B2;


				// OverlayColors is indexed by state only. These five entries are therefore set
				// once and do not depend on any icon block above. The four non-disabled states get
				// Background 0xFFEE433F, the same value as RewardedVideo's button Background.
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.enabled].Background = 0xFFEE433F;
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.focussed].Background = 0xFFEE433F;
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.pressed].Background = 0xFFEE433F;
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.selected].Background = 0xFFEE433F;
				// The disabled overlay Background is 0xFFB2B2B2, the value used for button
				// borders, not the 0xFFCECECE used for disabled button backgrounds.
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.disabled].Background = 0xFFB2B2B2;

				// Overlay Foreground is 0xFFFFFFFF in all five states. No overlay Border is
				// written, so it keeps whatever it held after construction.
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.enabled].Foreground = 0xFFFFFFFF;
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.focussed].Foreground = 0xFFFFFFFF;
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.pressed].Foreground = 0xFFFFFFFF;
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.selected].Foreground = 0xFFFFFFFF;
				lResultValue.OverlayColors[AIPortableService2.ButtonStatesEnum.disabled].Foreground = 0xFFFFFFFF;
			}
			catch(Exception lECI)
			{
				// The exception is stored, not rethrown, and control falls through to
				// AfterBodyProcess. Assignments already made remain in place, so lResultValue can
				// be a partly filled object. It can also be null, if the error came from
				// BeforeBodyProcess or from the constructor.
				lFException = lECI;
			}

			// Runs on both success and failure, because it sits after the try/catch rather than
			// inside it. It receives the caught exception (null on success) and whatever
			// BeforeBodyProcess put in lLException. If it throws, the return below is skipped. If
			// it returns after an error, the caller receives the partial or null result.
			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.CompleteHandle, lThrowExceptionHandle, 
					lFException, lLException, lExceptionLogParams, lThrowException);

			// After a run without exceptions this is the fully filled instance, with all 330
			// button writes and 10 overlay writes applied. No other code holds a reference to it.
			return lResultValue;
		}

	}
}
