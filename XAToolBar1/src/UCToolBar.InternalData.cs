using System;
using System.Collections.Generic;
using GalroRio;
using XAButton1;

namespace XAToolBar1
{
    /// <summary>
    /// Панель инструментов.
    /// </summary>
    public partial class UCToolBar
    {
        /// <summary>
        /// Справочник кнопок панели инструментов.
        /// </summary>
        private Dictionary<UCButton, Int64> mdicButtons;
        /// <summary>
        /// Справочник кнопок по номеру позиции на панеле.
        /// </summary>
        private Dictionary<Int64, UCButton> mdicButtonPositions;
    }
}
