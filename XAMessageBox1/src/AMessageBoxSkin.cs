/*
 * Base for a message box skin: a container that receives the caption, message, buttons, box type
 * and optional parameters through SettingsApply, which each concrete skin implements.
 */
#region Using Directives

using AIPortableService2;

using System.Collections.Generic;

using XAButton1;

#endregion//Using Directives

namespace XAMessageBox1
{

public abstract class AMessageBoxSkin : CContainer
{
#region Methods

//--------------------------------------------------------------------
protected AMessageBoxSkin() : base(new object[0])
{
}//AMessageBoxSkin

public virtual void SettingsApply(string iCaption, string iMessage, IEnumerable<UCButton> iButtons, MessageBoxTypesEnum iMessageBoxType)
{
// Forwards with null parameters, so implementations of the abstract overload must accept a null
// list.
SettingsApply(iCaption, iMessage, iButtons, iMessageBoxType, null);
}//SettingsApply
#endregion//Methods
#region Abstract methods



public abstract void SettingsApply(string iCaption, string iMessage, IEnumerable<UCButton> iButtons, MessageBoxTypesEnum iMessageBoxType, List<SMessageBoxParameter> iParameters);

#endregion//Abstract methods
}//AMessageBoxSkin

}//XAMessageBox1
