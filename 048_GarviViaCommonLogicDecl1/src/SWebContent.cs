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
        CloseAndExitFromPage = GoTo1PageBack
    }

    #endregion Enum type definition

    #region Common type definition

    public class SWebContent
    {
        #region Construction

        /// <summary>
        /// RelatedFiles starts empty, never null, so callers can add entries without a null check.
        /// </summary>
        public SWebContent()
        {
            RelatedFiles = new Dictionary<string,byte[]>();
        } // Void constructor

        #endregion Construction

        #region Variables section

        public string StartPage;

        /// <summary>
        /// Keys use ordinal, case-sensitive comparison, so names differing only in case are
        /// separate entries.
        /// </summary>
        public Dictionary<string, byte[]> RelatedFiles;

        public SPoint ScrollPosition;

        #endregion Variables section
    }

    #endregion Common type definition
}
