/*
 * Declares MessageBoxCloseReactionsEnum, with five values from None (0) to SettingsUpdate (4) and
 * two alias names that reuse existing values.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;

namespace GarviViaCommonLogicDecl1
{
    #region Enum type definition

    public enum MessageBoxCloseReactionsEnum
    {
        None,

        StayOnThisPage,

        GoTo1PageBack,

        GoTo2PageBack,

        SettingsUpdate,

        // Names used by the dictionary page.
        OnlyClose = StayOnThisPage,
        /// <summary>
        /// An alias has the same value as its target, so a switch cannot list both as separate
        /// cases, and ToString may give either name.
        /// </summary>
        CloseAndExitFromPage = GoTo1PageBack
    }

    #endregion Enum type definition
}
