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

        SettingsUpdate
    }

    #endregion Enum type definition
}
