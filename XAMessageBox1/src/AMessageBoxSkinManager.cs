/*
 * Base for a message box skin manager, created by type name and configured through SettingsApply.
 * It supplies the box's skin and, for each button, a button skin manager chosen from the box type,
 * caption and default or cancel role. Construction, finalization and disposal are routed through
 * CExceptionService. The IExceptionHandle members let that service raise the OnErrorOccurred event
 * and subscribe or unsubscribe handlers on it.
 */
#region Using Directives

using GalroRio;

using AIPortableService2;

using System;

using XAButton1;

#endregion//Using Directives

namespace XAMessageBox1
{

public abstract class AMessageBoxSkinManager : IExceptionHandle, IDisposable
{
#region Methods

public AMessageBoxSkinManager()
{
object[,] CParameters = null;
Type TypeHandle = typeof(AMessageBoxSkinManager);
string MethodHandle = "AMessageBoxSkinManager()";
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, (IExceptionHandle)this, TypeHandle, MethodHandle, ref CExceptionParent);
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
// An exception from BeforeBodyProcess is caught above and passed here with the rest of the call
// context, instead of leaving the constructor directly.
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, (IExceptionHandle)this, CException, CExceptionParent, CParameters, CExceptionInner);
}//AMessageBoxSkinManager

//--------------------------------------------------------------------
~AMessageBoxSkinManager()
{
CExceptionService.DestructorProcess((IExceptionHandle)this);
}//Destructor

//--------------------------------------------------------------------
public void Dispose()
{
// Does nothing unless IsInitialized is true; this class reads that auto-property but never assigns
// it.
if(IsInitialized) CExceptionService.DisposeProcess((IExceptionHandle)this, null);
}//Dispose
#endregion//Methods
#region Abstract methods



public abstract void SettingsApply(object iSettings);

public abstract AMessageBoxSkin MesageBoxSkinGet();

/// <summary>
/// UCMessageBox calls this once per button, passing the localized caption and flags telling whether
/// that button is the box's default or cancel button.
/// </summary>
public abstract SDynamicReference ButtonSkinManagerGet(MessageBoxTypesEnum iMessageBoxType, string iCaption, bool iIsDefault, bool iIsCancel);







#endregion//Abstract methods
#region Error processing

public event OnErrorOccurredDelegate OnErrorOccurred;

public bool IsInitialized { get; set; }

//--------------------------------------------------------------------
void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
{
OnErrorOccurred(this, iException);
}//OnErrorOccuredInvoke

//--------------------------------------------------------------------
OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
{
return(OnErrorOccurred);
}//OnErrorOccurredDelegateGet

//--------------------------------------------------------------------
void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
{
OnErrorOccurred += iOnErrorOccurredHandler;
}//OnErrorOccurredSubscribe

//--------------------------------------------------------------------
void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
{
OnErrorOccurred -= iOnErrorOccurredHandler;
}//OnErrorOccurredUnSubscribe

#endregion//Error processing
}//AMessageBoxSkinManager

}//XAMessageBox1
