using System;

namespace PGXamarinMessageBoxSkin3
{
    /// <summary>
    /// Entry point of the message box skin of the v3/4 family (the family's skins name
    /// "PGXamarinMessageBoxSkin3.CMessageBoxSkinManager"). The family has no dialog or buttons of its
    /// own: it creates those of PGXamarinMessageBoxSkin2, whose manager does all the work.
    /// </summary>
    public class CMessageBoxSkinManager : PGXamarinMessageBoxSkin2.CMessageBoxSkinManager
    {
        #region Конструкторы
        public CMessageBoxSkinManager()
        {
        }
        #endregion
    }
}
