/*
 * Abstract container skin for the toolbar: the toolbar hands it its buttons through SettingsApply
 * and asks it for a fixed height and a minimum width.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using XAButton1;

namespace XAToolBar1
{
    /// <summary>
    /// Скин панели инструментов.
    /// </summary>
    public abstract class AToolBarSkin : CContainer
    {
        public abstract void SettingsApply(IEnumerable<UCButton> iButtons);
        public abstract Double FixedHeightGet();
        public abstract Double MinWidthGet();

        #region Constructors

        protected AToolBarSkin() : base()
        {
        }

        #endregion
    }
}
