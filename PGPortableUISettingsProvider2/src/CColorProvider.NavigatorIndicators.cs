/*
 * Builds fixed color tables for a navigator's item indicators, for a highlight border and for
 * message boxes, as static methods of the partial CColorProvider class. The main table is keyed
 * first by button state, then by navigator item state. It is first filled with a default entry for
 * every enum pair, and then selected pairs receive packed 32-bit color values. Every method uses
 * the same wrapper: it records its type and a method-name string, calls
 * CExceptionService.BeforeBodyProcess, runs its body in a try block, stores any caught exception,
 * passes it to AfterBodyProcess and returns its result. No state is kept between calls, and each
 * call builds new objects.
 */
using System;
using System.Collections.Generic;

using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

using GarviViaCommonLogicDecl1;

namespace PGPortableUISettingsProvider2
    {
    public static partial class CColorProvider
        {
        /// <summary>
        /// Returns a new two-level table of indicator colors for each pair of button state and
        /// navigator item state. iUseAlternativeColors changes only the values for Specialty and
        /// Food. Pairs not written below keep whatever a fresh SNavigatorIndicatorColors holds: for
        /// example, Crumbs has values only under Normal, and TochkaViborWithCity never gets an Arc.
        /// </summary>
        public static Dictionary<ButtonStatesEnum, Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>> NavigatorIndicatorColorsGet ( bool iUseAlternativeColors )
            {
            // Stays null and is passed unchanged to both CExceptionService calls.
            IExceptionHandle _ExceptionHandle = null;
            // One name/value row per parameter, here only the flag. It is handed to
            // AfterBodyProcess and not to BeforeBodyProcess.
            object [, ] _CallerParameters =
                {
                { nameof ( iUseAlternativeColors ), iUseAlternativeColors }
                };
            Type _RealType = typeof ( CColorProvider );
            // Written by hand with the parameter type, so it must be edited if the signature
            // changes. It is passed only to BeforeBodyProcess.
            String _MethodName = "NavigatorIndicatorColorsGet(System.Boolean)";
            // Stays null if anything throws before the outer dictionary is created. After that
            // point a throw leaves it partly filled, and that partial table is what gets returned
            // if AfterBodyProcess returns normally.
            Dictionary<ButtonStatesEnum, Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>> _Result = null;
            Exception _InnerException = null;
            // Never assigned, so AfterBodyProcess always receives null for it.
            CException _OuterException = null;
            // Passed by ref to BeforeBodyProcess, which may set it, and then forwarded to
            // AfterBodyProcess.
            CException _Exception = null;

            try
                {
                // Sits inside the try, so an exception thrown by BeforeBodyProcess itself is also
                // caught and stored in _InnerException.
                CExceptionService . BeforeBodyProcess ( MethodErrorHandleTypesEnum . Alert, _ExceptionHandle, _RealType, _MethodName, ref _Exception );
                
                _Result = new Dictionary<ButtonStatesEnum, Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors>> ();

                // Enum.GetValues yields every declared member, so each button state gets an inner
                // dictionary. Indexer assignment is used instead of Add, so two members sharing
                // one numeric value overwrite a single entry instead of throwing.
                foreach ( ButtonStatesEnum _ItemStatesEnum in Enum . GetValues ( typeof ( ButtonStatesEnum ) ) )
                    {
                    Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors> _ItemColors = new Dictionary<NavigatorItemStatesEnum, SNavigatorIndicatorColors> ();
                                        
                    // Prefilling every item state means every later indexer read finds its key.
                    // Without it, the writes below would throw KeyNotFoundException for any pair
                    // not created here. The @ before _ItemColors is only a verbatim-identifier
                    // prefix and changes nothing.
                    foreach ( NavigatorItemStatesEnum _NavigatorItemStatesEnum in Enum . GetValues ( typeof ( NavigatorItemStatesEnum ) ) )
                        @_ItemColors [ _NavigatorItemStatesEnum ] = new SNavigatorIndicatorColors ();
                    
                    // Each button state gets its own inner dictionary and its own
                    // SNavigatorIndicatorColors objects, so a write to one pair never shows up in
                    // another.
                    _Result [ _ItemStatesEnum ] = _ItemColors;
                    }
                
                // Each statement reads the entry through both indexers and writes into the object
                // already stored there; nothing is stored back. FacultetWithKafedra gets the same
                // four values in all four listed button states, so the button state makes no
                // difference to it.
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Color . Foreground = 0xFFFFFFFF;
                // Arc is set on the entry itself, not on its Color member, so it is a separate
                // field beside the three Color values.
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Arc = 0xFF0054AF;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Arc = 0xFF0054AF;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Arc = 0xFF0054AF;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithKafedra ] . Arc = 0xFF0054AF;
                
                // FacultetWithoutKafedra receives exactly the values of FacultetWithKafedra, and
                // the two blocks must be edited together to keep them equal.
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Background = 0xFF0078D3;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Arc = 0xFF0054AF;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Arc = 0xFF0054AF;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Arc = 0xFF0054AF;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.FacultetWithoutKafedra ] . Arc = 0xFF0054AF;

                // Gets Background, Border and Foreground but no Arc, so its Arc stays at the
                // default of a new SNavigatorIndicatorColors in every button state.
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Background = 0xFF969696;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Background = 0xFF969696;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Background = 0xFF969696;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Background = 0xFF969696;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Foreground = 0xFFFFFFFF;
                _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.TochkaViborWithCity ] . Color . Foreground = 0xFFFFFFFF;

                // Set only under Normal. For MouseOver, MouseDown and Disabled the Crumbs entries
                // still exist from the prefill but hold default values, so a lookup finds an unset
                // entry rather than a missing key.
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Crumbs ] . Color . Background = 0xFFFFCE56;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Crumbs ] . Color . Border = 0xFFB2B2B2;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Crumbs ] . Color . Foreground = 0xFF000000;
                _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Crumbs ] . Arc = 0xFFEC5A26;
                // The course app's own item states (courses, lessons, exam, cabinet messages) in every button state:
                // open ones as the faculty kinds, finished ones green, locked ones grey.
                foreach ( ButtonStatesEnum _ItemStatesEnum in Enum . GetValues ( typeof ( ButtonStatesEnum ) ) )
                    {
                    // The array names eight item states explicitly, so a new
                    // NavigatorItemStatesEnum member gets nothing from this loop until it is
                    // listed here. Because the loop runs after the blocks above, it would
                    // overwrite any of these eight that had been set there.
                    foreach ( NavigatorItemStatesEnum _NavigatorItemStatesEnum in new [ ] { NavigatorItemStatesEnum.Enable, NavigatorItemStatesEnum.Available, NavigatorItemStatesEnum.InProcess, NavigatorItemStatesEnum.Finish, NavigatorItemStatesEnum.Unavailable, NavigatorItemStatesEnum.LockedForInternalCurrency, NavigatorItemStatesEnum.IsNew, NavigatorItemStatesEnum.UnavailableButExpandableNow } )
                        {
                        // _Colors refers to the same object that sits in the dictionary, so the
                        // writes below change the table directly and _Colors is never stored back.
                        SNavigatorIndicatorColors _Colors = _Result [ _ItemStatesEnum ] [ _NavigatorItemStatesEnum ];
                        // Nested conditional: Finish takes 0xFF5BB14B. Unavailable and
                        // LockedForInternalCurrency take 0xFF969696, the TochkaViborWithCity
                        // background. The other five states, UnavailableButExpandableNow included,
                        // fall through to 0xFF0078D3, the faculty background. The u suffixes give
                        // every branch the type uint.
                        _Colors . Color . Background = _NavigatorItemStatesEnum == NavigatorItemStatesEnum.Finish ? 0xFF5BB14Bu : ( _NavigatorItemStatesEnum == NavigatorItemStatesEnum.Unavailable || _NavigatorItemStatesEnum == NavigatorItemStatesEnum.LockedForInternalCurrency ) ? 0xFF969696u : 0xFF0078D3u;
                        // Border and Foreground do not depend on the item state and match the
                        // values used by the faculty entries.
                        _Colors . Color . Border = 0xFFB2B2B2;
                        _Colors . Color . Foreground = 0xFFFFFFFF;
                        // Arc has only two outcomes. Finish gets 0xFF3C8A2E, and every other
                        // listed state, including Unavailable and LockedForInternalCurrency, gets
                        // 0xFF0054AF, the same Arc as the faculty entries.
                        _Colors . Arc = _NavigatorItemStatesEnum == NavigatorItemStatesEnum.Finish ? 0xFF3C8A2Eu : 0xFF0054AFu;
                        }
                    }

                // The flag picks one of two value sets for Specialty and Food and touches no other
                // item state. For example, true gives Specialty a Background of 0xFFEE433F and an
                // Arc of 0xFFAD2D2D, while false gives 0xFF04A863 and 0xFF007F42. Border and
                // Foreground are the same in both branches.
                if ( iUseAlternativeColors )
                    {
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFFAD2D2D;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFFAD2D2D;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFFAD2D2D;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFFAD2D2D;
                        
                    // In this branch Food copies Specialty's four values exactly.
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFFEE433F;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFFAD2D2D;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFFAD2D2D;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFFAD2D2D;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFFAD2D2D;
                    }
                else
                    {
                    // With the flag false, Specialty and Food again share a single value set,
                    // differing from the true branch only in Background and Arc.
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFF007F42;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFF007F42;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFF007F42;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Specialty ] . Arc = 0xFF007F42;

                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Color . Background = 0xFF04A863;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Color . Border = 0xFFB2B2B2;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Color . Foreground = 0xFFFFFFFF;
                    _Result [ ButtonStatesEnum.Normal ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFF007F42;
                    _Result [ ButtonStatesEnum.MouseOver ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFF007F42;
                    _Result [ ButtonStatesEnum.MouseDown ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFF007F42;
                    _Result [ ButtonStatesEnum.Disabled ] [ NavigatorItemStatesEnum.Food ] . Arc = 0xFF007F42;
                    }
                }
            catch ( Exception _Error )
                {
                // The exception is only stored here, not rethrown, and what happens to it next is
                // decided by AfterBodyProcess.
                _InnerException = _Error;
                }
            // Called after the try/catch rather than in a finally, so it runs on both the success
            // and the failure path and gets the stored exception, or null when none was caught.
            CExceptionService . AfterBodyProcess ( MethodErrorHandleTypesEnum . Alert, _ExceptionHandle, _InnerException, _Exception, _CallerParameters, _OuterException );

            // May be null or partly filled when the body failed, so a caller cannot count on every
            // pair holding set colors in that case.
            return _Result;
            }

        /// <summary>
        /// Returns a new SColorSettings in which only Border is assigned, as 0xFFD2D2D2. Every
        /// other member keeps what the constructor gives it. It uses the same exception wrapper as
        /// the method above.
        /// </summary>
        public static SColorSettings HighlightColorsGet ()
            {
            IExceptionHandle _ExceptionHandle = null;
            // The method takes no arguments, so null is passed to AfterBodyProcess as the
            // caller-parameter table.
            object [, ] _CallerParameters = null;
            Type _RealType = typeof ( CColorProvider );
            String _MethodName = "HighlightColorsGet()";
            // Returned as null if construction throws and AfterBodyProcess returns normally.
            SColorSettings _Result = null;
            Exception _InnerException = null;
            CException _OuterException = null;
            CException _Exception = null;

            try
                {
                // Inside the try, so a throw here is caught and handed to AfterBodyProcess like
                // any failure in the body.
                CExceptionService . BeforeBodyProcess ( MethodErrorHandleTypesEnum . Alert, _ExceptionHandle, _RealType, _MethodName, ref _Exception );

                _Result = new SColorSettings ();

                _Result . Border = 0xFFD2D2D2;
                }
            catch ( Exception _Error )
                {
                // Stored for AfterBodyProcess and not rethrown here.
                _InnerException = _Error;
                }
            // Runs on both paths, with _InnerException null when nothing was caught.
            CExceptionService . AfterBodyProcess ( MethodErrorHandleTypesEnum . Alert, _ExceptionHandle, _InnerException, _Exception, _CallerParameters, _OuterException );

            return _Result;
            }

        /// <summary>
        /// Returns a new SMessageBoxColors whose info, warning and error members are each filled by
        /// a separate call to MessageBoxTypeColorsGet. That method takes no argument, so nothing
        /// here tells it which kind it is filling, and any difference between the three has to come
        /// from MessageBoxTypeColorsGet itself.
        /// </summary>
        public static SMessageBoxColors MessageBoxColorsGet ()
            {
            IExceptionHandle _ExceptionHandle = null;
            // No arguments, so no caller-parameter table is built.
            object [, ] _CallerParameters = null;
            Type _RealType = typeof ( CColorProvider );
            String _MethodName = "MessageBoxColorsGet()";
            SMessageBoxColors _Result = null;
            Exception _InnerException = null;
            CException _OuterException = null;
            CException _Exception = null;

            try
                {
                CExceptionService . BeforeBodyProcess ( MethodErrorHandleTypesEnum . Alert, _ExceptionHandle, _RealType, _MethodName, ref _Exception );

                _Result = new SMessageBoxColors ();

                // The three calls run in order. If one throws, the members after it stay unset,
                // and that partly filled object is returned once AfterBodyProcess returns.
                _Result . InfoColors = MessageBoxTypeColorsGet ();
                _Result . WarningColors = MessageBoxTypeColorsGet ();
                _Result . ErrorColors = MessageBoxTypeColorsGet ();
                }
            catch ( Exception _Error )
                {
                // Kept for AfterBodyProcess, which receives it together with the null handle and
                // the null outer exception.
                _InnerException = _Error;
                }
            CExceptionService . AfterBodyProcess ( MethodErrorHandleTypesEnum . Alert, _ExceptionHandle, _InnerException, _Exception, _CallerParameters, _OuterException );

            // Null only if the SMessageBoxColors constructor or an earlier step failed; otherwise
            // it is the object built above, possibly with some members unset.
            return _Result;
            }
        }
    }
