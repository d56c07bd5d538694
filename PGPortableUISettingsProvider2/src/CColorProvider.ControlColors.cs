/*
 * Builds fixed colour sets for UI controls: message boxes, separators, toggle switches and toolbar
 * buttons. Each getter creates a new top-level object, fills the fields it sets with hard-coded
 * packed 32-bit colour literals and returns it, so no state is shared between calls.
 * MessageBoxColors2Get is the only method that builds on another: it fills its three message-kind
 * slots from the private MessageBoxTypeColors2Get. Every method uses the same
 * GalroRio.CExceptionService frame: a before call, a catch that only records the exception, and an
 * after call that receives it.
 */
using System;
using GalroRio;
using AIPortableApplicationService1;

namespace PGPortableUISettingsProvider2
{
    public static partial class CColorProvider
    {
        /// <summary>
        /// Fills the colour set for one message-box kind. It has the same field layout as
        /// MessageBoxTypeColors2Get but uses foreground 0xFF003366 and accent 0xFF4CAF50 where that
        /// method uses 0xFF1C3664 and 0xFF04A863. It passes the DoNothing handling mode rather than
        /// Throw.
        /// </summary>
        private static SMessageBoxTypeColors MessageBoxTypeColorsGet()
        {
            // callerType and callerName are only passed to BeforeBodyProcess to identify this
            // method, so callerName should keep matching the method's name.
            System.Type callerType = typeof(CColorProvider);
            string callerName = "MessageBoxTypeColorsGet()";

            // Starts as null, so if the constructor throws, null is what gets returned, provided
            // AfterBodyProcess returns normally.
            SMessageBoxTypeColors result = null;

            System.Exception localException = null;

            GalroRio.CException internalException = null;
            GalroRio.CException localCException = null;

            try
            {
                // BeforeBodyProcess sits inside the try, so an exception it raises is caught and
                // handed on like one from the body. internalException goes in by ref, so this call
                // may set it, and whatever it holds is later passed to AfterBodyProcess.
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.DoNothing, null, callerType, callerName, ref internalException);

                result = new SMessageBoxTypeColors();


                // All four button states get the same three values, so a plain button looks the
                // same whether normal, pressed, hot or hot-pressed. Giving one state a distinct
                // value here is what would make it change on screen.
                result.ButtonColors.Normal.Background = 0xFFFFFFFF;
                result.ButtonColors.Normal.Foreground = 0xFF003366;
                result.ButtonColors.Normal.Border = 0xFFD2D2D2;
                result.ButtonColors.Pressed.Background = 0xFFFFFFFF;
                result.ButtonColors.Pressed.Foreground = 0xFF003366;
                result.ButtonColors.Pressed.Border = 0xFFD2D2D2;
                result.ButtonColors.Hot.Background = 0xFFFFFFFF;
                result.ButtonColors.Hot.Foreground = 0xFF003366;
                result.ButtonColors.Hot.Border = 0xFFD2D2D2;
                result.ButtonColors.HotPressed.Background = 0xFFFFFFFF;
                result.ButtonColors.HotPressed.Foreground = 0xFF003366;
                result.ButtonColors.HotPressed.Border = 0xFFD2D2D2;

                // The default button repeats the plain button's background and border and differs
                // only in its foreground, 0xFF4CAF50, which is also the caption border below.
                result.DefaultButtonColors.Normal.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.Normal.Foreground = 0xFF4CAF50;
                result.DefaultButtonColors.Normal.Border = 0xFFD2D2D2;
                result.DefaultButtonColors.Pressed.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.Pressed.Foreground = 0xFF4CAF50;
                result.DefaultButtonColors.Pressed.Border = 0xFFD2D2D2;
                result.DefaultButtonColors.Hot.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.Hot.Foreground = 0xFF4CAF50;
                result.DefaultButtonColors.Hot.Border = 0xFFD2D2D2;
                result.DefaultButtonColors.HotPressed.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.HotPressed.Foreground = 0xFF4CAF50;
                result.DefaultButtonColors.HotPressed.Border = 0xFFD2D2D2;

                // The text foreground 0xFF003366 matches the plain-button foreground above, so
                // body text and ordinary button labels share one colour.
                result.TextColors.Background = 0xFFFFFFFF;
                result.TextColors.Foreground = 0xFF003366;

                // The caption foreground 0xFFEE1E26 appears nowhere else in this method, while the
                // caption border reuses the default-button accent.
                result.CaptionColors.Background = 0xFFFFFFFF;
                result.CaptionColors.Foreground = 0xFFEE1E26;
                result.CaptionColors.Border = 0xFF4CAF50;

                // This is the only literal in the method whose top byte is 0xB2; every other value
                // set here starts with 0xFF.
                result.BackgroundColors.Background = 0xB2000000;

            }
            catch (System.Exception callerException)
            {
                // The exception is only stored. result keeps whatever fields were set before the
                // failure and is still returned after AfterBodyProcess.
                localException = callerException;
            }

            // This runs whether or not the body failed. It gets the caught exception, the by-ref
            // internalException and localCException, which nothing in this method assigns, so it
            // always arrives as null. It uses the same mode as the before call.
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.DoNothing, null, localException, internalException, null, localCException);

            // On success this is a fully filled set. After a failure, if AfterBodyProcess returns,
            // it is null or a partly filled set.
            return (result);
        }

        /// <summary>
        /// Builds the message-box colour container and fills its info, warning and error slots from
        /// MessageBoxTypeColors2Get, so all three kinds share one palette. This public method
        /// passes Throw, while the helper it calls passes DoNothing, so each level hands its own
        /// mode to CExceptionService.
        /// </summary>
        public static SMessageBoxColors MessageBoxColors2Get()
        {
            System.Type callerType = typeof(CColorProvider);
            string callerName = "MessageBoxColors2Get()";

            SMessageBoxColors result = null;

            System.Exception localException = null;

            GalroRio.CException internalException = null;
            GalroRio.CException localCException = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.Throw, null, callerType, callerName, ref internalException);

                result = new SMessageBoxColors();

                // Each helper call constructs a separate SMessageBoxTypeColors, so the three slots
                // hold equal values but distinct objects, and recolouring WarningColors leaves
                // InfoColors and ErrorColors untouched. If one helper call fails and still
                // returns, its slot gets whatever that call returns while the others are filled
                // normally.
                result.InfoColors = MessageBoxTypeColors2Get();
                result.WarningColors = MessageBoxTypeColors2Get();
                result.ErrorColors = MessageBoxTypeColors2Get();
            }
            catch (System.Exception callerException)
            {
                localException = callerException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.Throw, null, localException, internalException, null, localCException);

            return (result);
        }

        /// <summary>
        /// Per-kind colour set that MessageBoxColors2Get calls three times, once for each of info,
        /// warning and error. It has the same field layout as MessageBoxTypeColorsGet but uses its
        /// own foreground and accent values.
        /// </summary>
        private static SMessageBoxTypeColors MessageBoxTypeColors2Get()
        {
            System.Type callerType = typeof(CColorProvider);
            string callerName = "MessageBoxTypeColors2Get()";

            SMessageBoxTypeColors result = null;

            System.Exception localException = null;

            GalroRio.CException internalException = null;
            GalroRio.CException localCException = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.DoNothing, null, callerType, callerName, ref internalException);

                result = new SMessageBoxTypeColors();


                // As in MessageBoxTypeColorsGet, the four button states are identical. Only a
                // state given different values here would look different.
                result.ButtonColors.Normal.Background = 0xFFFFFFFF;
                result.ButtonColors.Normal.Foreground = 0xFF1C3664;
                result.ButtonColors.Normal.Border = 0xFFD2D2D2;
                result.ButtonColors.Pressed.Background = 0xFFFFFFFF;
                result.ButtonColors.Pressed.Foreground = 0xFF1C3664;
                result.ButtonColors.Pressed.Border = 0xFFD2D2D2;
                result.ButtonColors.Hot.Background = 0xFFFFFFFF;
                result.ButtonColors.Hot.Foreground = 0xFF1C3664;
                result.ButtonColors.Hot.Border = 0xFFD2D2D2;
                result.ButtonColors.HotPressed.Background = 0xFFFFFFFF;
                result.ButtonColors.HotPressed.Foreground = 0xFF1C3664;
                result.ButtonColors.HotPressed.Border = 0xFFD2D2D2;

                // The accent 0xFF04A863 is set as the default-button foreground here, as the
                // caption border below, and as the on-state colour in ToggleSwitchColors2Get, so a
                // palette change has to touch all of them.
                result.DefaultButtonColors.Normal.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.Normal.Foreground = 0xFF04A863;
                result.DefaultButtonColors.Normal.Border = 0xFFD2D2D2;
                result.DefaultButtonColors.Pressed.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.Pressed.Foreground = 0xFF04A863;
                result.DefaultButtonColors.Pressed.Border = 0xFFD2D2D2;
                result.DefaultButtonColors.Hot.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.Hot.Foreground = 0xFF04A863;
                result.DefaultButtonColors.Hot.Border = 0xFFD2D2D2;
                result.DefaultButtonColors.HotPressed.Background = 0xFFFFFFFF;
                result.DefaultButtonColors.HotPressed.Foreground = 0xFF04A863;
                result.DefaultButtonColors.HotPressed.Border = 0xFFD2D2D2;

                result.TextColors.Background = 0xFFFFFFFF;
                result.TextColors.Foreground = 0xFF1C3664;

                result.CaptionColors.Background = 0xFFFFFFFF;
                result.CaptionColors.Foreground = 0xFFEE1E26;
                result.CaptionColors.Border = 0xFF04A863;

                // Same 0xB2-topped value as in MessageBoxTypeColorsGet; it is the only literal
                // here not starting with 0xFF.
                result.BackgroundColors.Background = 0xB2000000;

            }
            catch (System.Exception callerException)
            {
                localException = callerException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.DoNothing, null, localException, internalException, null, localCException);

            return (result);
        }

        /// <summary>
        /// Returns colours for the two separator edges. The top edge is built from separate bytes,
        /// and the bottom edge has 0xFF in every byte.
        /// </summary>
        public static SSeparatorColors SeparatorColorsGet()
        {
            System.Type callerType = typeof(CColorProvider);
            string callerName = "SeparatorColorsGet()";

            SSeparatorColors result = null;

            System.Exception localException = null;

            GalroRio.CException internalException = null;
            GalroRio.CException localCException = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                    null,
                    callerType, callerName, ref internalException);

                result = new SSeparatorColors();

                // Tracing the shifts: 0xFF<<24 is 0xFF000000, 0xD2<<16 is 0x00D20000, 0xD2<<8 is
                // 0x0000D200, and adding 0xD2 gives 0xFFD2D2D2 once OR'd together. That is the
                // same grey the message-box and toggle-switch methods use for borders.
                result.TopBorder = (0xFFu)<<24 | (0xD2)<<16 | (0xD2)<<8 | (0xD2); // right side (red, green, blue)
                // The same construction with 0xFF in every position yields 0xFFFFFFFF.
                result.BottomBorder = (0xFFu) << 24 | (0xFF) << 16 | (0xFF) << 8 | (0xFF);
            }
            catch (System.Exception callerException)
            {
                localException = callerException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                null,
                localException, internalException, null, localCException);

            return (result);
        }

        /// <summary>
        /// Sets toggle-switch colours through named per-state properties for four groups: control
        /// and knob, each in on and off positions, across Normal, Pressed, Hot, HotPressed and
        /// Disabled. ToggleSwitchColors2Get covers the same groups through an indexer and uses
        /// other values.
        /// </summary>
        public static SToggleSwitchColors ToggleSwitchColorsGet()
        {
            System.Type callerType = typeof(CColorProvider);
            string callerName = "ToggleSwitchColorsGet()";

            SToggleSwitchColors result = null;

            System.Exception localException = null;

            GalroRio.CException internalException = null;
            GalroRio.CException localCException = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                    null,
                    callerType, callerName, ref internalException);

                result = new SToggleSwitchColors();

                // In the enabled on states the control's border and background are both
                // 0xFF4CAF50, the message-box default-button accent. The knob border matches it,
                // and the knob background is 0xFFFFFFFF in every state and position.
                result.ControlOnColors.Normal.Border = 0xFF4CAF50;
                result.ControlOnColors.Normal.Background = 0xFF4CAF50;
                result.KnobOnColors.Normal.Border = 0xFF4CAF50;
                result.KnobOnColors.Normal.Background = 0xFFFFFFFF;

                result.ControlOnColors.Pressed.Border = 0xFF4CAF50;
                result.ControlOnColors.Pressed.Background = 0xFF4CAF50;
                result.KnobOnColors.Pressed.Border = 0xFF4CAF50;
                result.KnobOnColors.Pressed.Background = 0xFFFFFFFF;

                result.ControlOnColors.Hot.Border = 0xFF4CAF50;
                result.ControlOnColors.Hot.Background = 0xFF4CAF50;
                result.KnobOnColors.Hot.Border = 0xFF4CAF50;
                result.KnobOnColors.Hot.Background = 0xFFFFFFFF;

                result.ControlOnColors.HotPressed.Border = 0xFF4CAF50;
                result.ControlOnColors.HotPressed.Background = 0xFF4CAF50;
                result.KnobOnColors.HotPressed.Border = 0xFF4CAF50;
                result.KnobOnColors.HotPressed.Background = 0xFFFFFFFF;

                // Disabled is the only on-state entry that leaves the accent: the border and
                // background turn to 0xFFD2D2D2, while the knob background stays 0xFFFFFFFF.
                result.ControlOnColors.Disabled.Border = 0xFFD2D2D2;
                result.ControlOnColors.Disabled.Background = 0xFFD2D2D2;
                result.KnobOnColors.Disabled.Border = 0xFFD2D2D2;
                result.KnobOnColors.Disabled.Background = 0xFFFFFFFF;

                // The enabled off states use 0xFFAAAAAA for the control border, the control
                // background and the knob border.
                result.ControlOffColors.Normal.Border = 0xFFAAAAAA;
                result.ControlOffColors.Normal.Background = 0xFFAAAAAA;
                result.KnobOffColors.Normal.Border = 0xFFAAAAAA;
                result.KnobOffColors.Normal.Background = 0xFFFFFFFF;

                result.ControlOffColors.Pressed.Border = 0xFFAAAAAA;
                result.ControlOffColors.Pressed.Background = 0xFFAAAAAA;
                result.KnobOffColors.Pressed.Border = 0xFFAAAAAA;
                result.KnobOffColors.Pressed.Background = 0xFFFFFFFF;

                result.ControlOffColors.Hot.Border = 0xFFAAAAAA;
                result.ControlOffColors.Hot.Background = 0xFFAAAAAA;
                result.KnobOffColors.Hot.Border = 0xFFAAAAAA;
                result.KnobOffColors.Hot.Background = 0xFFFFFFFF;

                result.ControlOffColors.HotPressed.Border = 0xFFAAAAAA;
                result.ControlOffColors.HotPressed.Background = 0xFFAAAAAA;
                result.KnobOffColors.HotPressed.Border = 0xFFAAAAAA;
                result.KnobOffColors.HotPressed.Background = 0xFFFFFFFF;

                // The disabled off values equal the disabled on values exactly, so a disabled
                // switch looks the same in either position.
                result.ControlOffColors.Disabled.Border = 0xFFD2D2D2;
                result.ControlOffColors.Disabled.Background = 0xFFD2D2D2;
                result.KnobOffColors.Disabled.Border = 0xFFD2D2D2;
                result.KnobOffColors.Disabled.Background = 0xFFFFFFFF;
            }
            catch (System.Exception callerException)
            {
                localException = callerException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                null,
                localException, internalException, null, localCException);

            return (result);
        }

        /// <summary>
        /// Covers the same roles as ToggleSwitchColorsGet but writes each state through an indexer
        /// keyed by AIPortableService2.ButtonStatesEnum. The assignments are grouped by field
        /// rather than by state, so every field lists all five states in turn.
        /// </summary>
        public static SToggleSwitchColors2 ToggleSwitchColors2Get()
        {
            System.Type callerType = typeof(CColorProvider);
            string callerName = "ToggleSwitchColors2Get()";

            SToggleSwitchColors2 result = null;

            System.Exception localException = null;

            GalroRio.CException internalException = null;
            GalroRio.CException localCException = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                    null,
                    callerType, callerName, ref internalException);

                // An exception from any indexer lookup or property write below lands in the catch
                // like any other, and the fields after it stay as the constructor left them.
                result = new SToggleSwitchColors2();

                // The enabled on states use 0xFF04A863, the accent shared with
                // MessageBoxTypeColors2Get, for control border, control background and knob
                // border.
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Normal].Border = 0xFF04A863;
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Pressed].Border = 0xFF04A863;
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Hot].Border = 0xFF04A863;
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.HotPressed].Border = 0xFF04A863;
                // In Disabled, the borders and control background are 0xFFF0F0F0 for both on and
                // off, so a disabled switch shows the same colours in either position.
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Disabled].Border = 0xFFF0F0F0;

                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Normal].Background = 0xFF04A863;
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Pressed].Background = 0xFF04A863;
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Hot].Background = 0xFF04A863;
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.HotPressed].Background = 0xFF04A863;
                result.ControlOnColors[AIPortableService2.ButtonStatesEnum.Disabled].Background = 0xFFF0F0F0;

                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Normal].Border = 0xFF04A863;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Pressed].Border = 0xFF04A863;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Hot].Border = 0xFF04A863;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.HotPressed].Border = 0xFF04A863;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Disabled].Border = 0xFFF0F0F0;

                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Normal].Background = 0xFFFFFFFF;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Pressed].Background = 0xFFFFFFFF;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Hot].Background = 0xFFFFFFFF;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.HotPressed].Background = 0xFFFFFFFF;
                result.KnobOnColors[AIPortableService2.ButtonStatesEnum.Disabled].Background = 0xFFFFFFFF;

                // The enabled off states use 0xFFCECECE for control border, control background and
                // knob border.
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Normal].Border = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Pressed].Border = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Hot].Border = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.HotPressed].Border = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Disabled].Border = 0xFFF0F0F0;

                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Normal].Background = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Pressed].Background = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Hot].Background = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.HotPressed].Background = 0xFFCECECE;
                result.ControlOffColors[AIPortableService2.ButtonStatesEnum.Disabled].Background = 0xFFF0F0F0;

                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Normal].Border = 0xFFCECECE;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Pressed].Border = 0xFFCECECE;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Hot].Border = 0xFFCECECE;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.HotPressed].Border = 0xFFCECECE;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Disabled].Border = 0xFFF0F0F0;
                
                // The knob background is 0xFFFFFFFF in all five states and both positions, as in
                // ToggleSwitchColorsGet.
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Normal].Background = 0xFFFFFFFF;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Pressed].Background = 0xFFFFFFFF;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Hot].Background = 0xFFFFFFFF;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.HotPressed].Background = 0xFFFFFFFF;
                result.KnobOffColors[AIPortableService2.ButtonStatesEnum.Disabled].Background = 0xFFFFFFFF;
            }
            catch (System.Exception callerException)
            {
                localException = callerException;
            }

            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                null,
                localException, internalException, null, localCException);

            return (result);
        }

        /// <summary>
        /// Sets only the Foreground and Background of the five toolbar button states. Any other
        /// field keeps the value the SToolBarColors constructor gives it.
        /// </summary>
        public static SToolBarColors ToolBarColorsGet()
        {
            System.Type callerType = typeof(CColorProvider);
            string callerName = "ToolBarColorsGet()";

            SToolBarColors result = null;

            System.Exception localException = null;

            GalroRio.CException internalException = null;
            GalroRio.CException localCException = null;

            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                    null,
                    callerType, callerName, ref internalException);

                result = new SToolBarColors();

                // The foreground is 0xffffffff in every state, so the toolbar shows no foreground
                // change between states.
                result.ButtonColors.Normal.Foreground = 0xffffffff;
                result.ButtonColors.Pressed.Foreground = 0xffffffff;
                result.ButtonColors.Hot.Foreground = 0xffffffff;
                result.ButtonColors.HotPressed.Foreground = 0xffffffff;
                result.ButtonColors.Disabled.Foreground = 0xffffffff;

                result.ButtonColors.Normal.Background = 0xffffff;
                result.ButtonColors.Pressed.Background = 0xffffff;
                result.ButtonColors.Hot.Background = 0xffffff;
                result.ButtonColors.HotPressed.Background = 0xffffff;
                result.ButtonColors.Disabled.Background = 0xffffff;
            }
            catch (System.Exception callerException)
            {
                localException = callerException;
            }

            // Same Throw mode as the before call above; nothing else runs between the catch and
            // the return.
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Throw,
                null,
                localException, internalException, null, localCException);

            // A new SToolBarColors on each call, or null if its constructor threw and
            // AfterBodyProcess returns.
            return (result);
        }
    }
}
