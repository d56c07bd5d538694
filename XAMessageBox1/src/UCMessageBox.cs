/*
 * Builds a message box control from SMessageBoxSettings. SettingsApply creates a skin manager from
 * an assembly name and a class name, then creates one tap button per button entry in ascending
 * Position order, captioned from localization constants. It then hands the caption, message and
 * buttons to a skin obtained from the manager. The skin manager and skin are created on the first
 * call and reused, while the buttons are rebuilt on every call. A button tap is mapped back to its
 * settings entry and raised as OnButtonPressed. Child errors go through Handler_OnErrorOccurred.
 * SettingsApply must run before Resize, because Resize uses the skin.
 */
#region Using Directives

using GalroRio;

using AIPortableService2;

using PGLocalizationConstManager1;

using System;
using System.Collections.Generic;

using XAButton1;

#endregion//Using Directives

namespace XAMessageBox1
{
public class UCMessageBox : CContainer, IChildObjectsDisposeMethod
{
#region Delegates and Events
// OnButtonPressed

//--------------------------------------------------------------------
public delegate void OnButtonPressedDelegate(UCMessageBox iSender, SMessageBoxButtonSettings iButton);
/// <summary>
/// Handlers get the settings entry that the tapped button was built from, not the UCButton itself.
/// </summary>
public event OnButtonPressedDelegate OnButtonPressed;

#endregion//Delegates and Events
#region Fields

/// <summary>
/// Settings from the latest SettingsApply; DefaultButtonGet and CancelButtonGet read their results
/// from here.
/// </summary>
private AIPortableApplicationService1.SMessageBoxSettings mclsSettings;
/// <summary>
/// Created once, so the type is fixed by the assembly and class names of the first SettingsApply;
/// later calls only reapply its Settings.
/// </summary>
private AMessageBoxSkinManager mclsSkinManager;
private AMessageBoxSkin mclsSkin;
/// <summary>
/// Maps each button built by the latest SettingsApply to its settings entry, so a tap can be turned
/// into the entry passed to OnButtonPressed.
/// </summary>
private Dictionary<UCButton, SMessageBoxButtonSettings> mdicButtons;

#endregion//Fields
#region Properties



#endregion//Properties
#region Methods

//--------------------------------------------------------------------
public UCMessageBox() : base(new object[0])
{
}//UCMessageBox

//====================================================================
public void SettingsApply(AIPortableApplicationService1.SMessageBoxSettings iSettings)
{
object[,] CParameters = new object[1, 2]; CParameters[0, 0] = "iSettings"; CParameters[0, 1] = iSettings;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "SettingsApply(AIPortableService2.SMessageBoxSettings)";
// Declared outside the try so the finally block can dispose the most recently created button when
// the body fails.
XAButton1.UCButton clsButton = null;
Exception CExceptionInner = null;
CException CException = null;
CException CExceptionParent = null;
try
{
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
CExceptionService.ObjectDispose(mdicButtons, false);
// A fresh map on every call; the previous one was passed to ObjectDispose just above, so buttons
// from an earlier call are not reused.
mdicButtons = new Dictionary<UCButton, SMessageBoxButtonSettings>();
//Settings
mclsSettings = iSettings;
// Both names are needed by CActivator, so a missing one is reported before any object is created.
if(mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null) CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
if(mclsSkinManager == null)
{
mclsSkinManager = CActivator.ObjectCreate<AMessageBoxSkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
// Subscribed only when the manager is created, which keeps repeated SettingsApply calls from
// adding the same handler again.
mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
}//if
// Runs on every call, so new manager settings take effect even though the manager object is
// reused.
mclsSkinManager.SettingsApply(mclsSettings.SkinManager.Settings);
//Buttons
mclsSettings.Buttons.Sort((iSettings1, iSettings2) => { return iSettings1.Position.CompareTo(iSettings2.Position); });
//Buttons
int intIndex = 0;
// The list was sorted by Position just above, so buttons are created in ascending Position; for
// example, positions 2, 0, 1 give entries in the order 0, 1, 2.
foreach(SMessageBoxButtonSettings clsButtonSettings in mclsSettings.Buttons)
{
XAButton1.SButtonSettings structSettings = new SButtonSettings();
string strCaption = null;
// Each known button type gets its caption from CConstManager.Messagebox; any other value goes to
// SystemExceptionThrow together with the offending value.
switch(clsButtonSettings.ButtonType)
{
case MessageBoxButtonsEnum.OK:
strCaption = CConstManager.Messagebox.BUTTON_OK_CAPTION;
break;
case MessageBoxButtonsEnum.Cancel:
strCaption = CConstManager.Messagebox.BUTTON_CANCEL_CAPTION;
break;
case MessageBoxButtonsEnum.Buy:
strCaption = CConstManager.Messagebox.BUTTON_BUY_CAPTION;
break;
case MessageBoxButtonsEnum.Update:
strCaption = CConstManager.Messagebox.BUTTON_UPDATE_CAPTION;
break;
case MessageBoxButtonsEnum.DoNotAskMe:
strCaption = CConstManager.Messagebox.BUTTON_DONOTASKME_CAPTION;
break;
case MessageBoxButtonsEnum.WriteReview:
strCaption = CConstManager.Messagebox.BUTTON_WRITEREVIEW_CAPTION;
break;
case MessageBoxButtonsEnum.RememberLater:
strCaption = CConstManager.Messagebox.BUTTON_REMEMBERLATER_CAPTION;
break;
case MessageBoxButtonsEnum.Delete:
strCaption = CConstManager.Messagebox.BUTTON_DELETE_CAPTION;
break;
case MessageBoxButtonsEnum.Lesson:
strCaption = CConstManager.Messagebox.BUTTON_LESSON_CAPTION;
break;
case MessageBoxButtonsEnum.Premium:
strCaption = CConstManager.Messagebox.BUTTON_PREMIUM_CAPTION;
break;
default:
CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора типа кнопки.", "Значение нумератора", clsButtonSettings.ButtonType);
break;
}//switch
// The default and cancel flags are true only for the entry that compares equal with == to
// DefaultButton or CancelButton in the same settings.
structSettings.SkinManager = mclsSkinManager.ButtonSkinManagerGet(mclsSettings.MessageBoxType, strCaption, clsButtonSettings == mclsSettings.DefaultButton, clsButtonSettings == mclsSettings.CancelButton);
// Every button is a plain enabled tap button, not a toggle and not repeating.
structSettings.ButtonType = ButtonTypesEnum.Tap;
structSettings.IsEnabled = true;
structSettings.IsManualToggling = false;
structSettings.IsRepeatableButton = false;
structSettings.IsToggleButton = false;
structSettings.IsToggled = false;
intIndex++;
clsButton = new UCButton();
// Both handlers are attached before clsButton.SettingsApply, so any error event raised while
// applying the settings reaches this box.
clsButton.OnErrorOccurred += Handler_OnErrorOccurred;
clsButton.OnButtonTap += clsButton_OnButtonTap;
clsButton.SettingsApply(structSettings);
// Each key is a newly created button, so Add never meets a duplicate key.
mdicButtons.Add(clsButton, clsButtonSettings);
}//foreach
if(mclsSkin == null)
{
// The skin is fetched and appended as a child only once; later calls only reapply settings to the
// same skin.
mclsSkin = mclsSkinManager.MesageBoxSkinGet();
ChildAppend(mclsSkin);
}//if
// The parameters of a rich (HTML) message fill that content, which this box does not show; they are not for Message.
mclsSkin.SettingsApply(mclsSettings.Caption, mclsSettings.Message, mdicButtons.Keys, mclsSettings.MessageBoxType, mclsSettings.RichMessage == null ? mclsSettings.Parameters : null);
}//try
catch(Exception Exception)
{
// Wrapped here and kept in CException so the finally block can tell a failed body from a
// successful one.
CException = CExceptionService.MethodExceptionCreate(this, Exception);
}//catch(Exception Exception)
}//try
finally
{
try
{
// Errors from the cleanup below are collected in this composite exception rather than escaping the
// finally block.
CExceptionParent = CExceptionService.CompositeExceptionOpen();
try
{
if(CException != null)
{
// On failure only the last created button is disposed; it may have failed before being added to
// mdicButtons.
CExceptionService.ObjectDispose(clsButton, true);
}//if
}//try
catch(Exception Exception)
{
CExceptionService.CompositeExceptionElementAdd(CExceptionParent, Exception);
}//catch(Exception Exception)
}//try
catch(Exception Exception)
{
// Covers a failure of opening the composite exception itself.
CExceptionInner = Exception;
}//catch(Exception Exception)
// Receives the body's exception, the cleanup composite and the inner failure together with the
// call parameters.
CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Method, this, CException, CExceptionParent, CExceptionInner, CParameters);
}//finally
}//SettingsApply

//--------------------------------------------------------------------
private void clsButton_OnButtonTap(UCButton iSender)
{
// The tapped button is looked up in mdicButtons with the indexer, so it must be a key in the
// current map.
object[,] CParameters = new object[1, 2]; CParameters[0, 0] = "iSender"; CParameters[0, 1] = iSender;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "clsButton_OnButtonTap(XAButton1.UCButton)";
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
OnButtonPressedInvoke(mdicButtons[iSender]);
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, CException, CExceptionParent, CParameters, CExceptionInner);
}//clsButton_OnButtonTap

//--------------------------------------------------------------------
public override void Resize(double iWidth, double iHeight)
{
object[,] CParameters = new object[2, 2]; CParameters[0, 0] = "iWidth"; CParameters[0, 1] = iWidth; CParameters[1, 0] = "iHeight"; CParameters[1, 1] = iHeight;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "Resize(System.Double, System.Double)";
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
mclsSkin.SizeAndPositionSet(0, 0, iWidth, iHeight);
// The skin is first placed at the origin with the full size, and only then asked to lay itself out
// at that size.
mclsSkin.Resize(iWidth, iHeight);
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, CException, CExceptionParent, CParameters, CExceptionInner);
}//Resize

//--------------------------------------------------------------------
public SMessageBoxButtonSettings DefaultButtonGet()
{
object[,] CParameters = null;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "DefaultButtonGet()";
SMessageBoxButtonSettings structButton = null;
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
structButton = mclsSettings.DefaultButton;
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, CException, CExceptionParent, CParameters, CExceptionInner);
return(structButton);
}//DefaultButtonGet

//--------------------------------------------------------------------
public SMessageBoxButtonSettings CancelButtonGet()
{
object[,] CParameters = null;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "CancelButtonGet()";
SMessageBoxButtonSettings structButton = null;
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
structButton = mclsSettings.CancelButton;
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, CException, CExceptionParent, CParameters, CExceptionInner);
return(structButton);
}//CancelButtonGet

//--------------------------------------------------------------------
private void OnButtonPressedInvoke(SMessageBoxButtonSettings iButton)
{
object[,] CParameters = new object[1, 2]; CParameters[0, 0] = "iButton"; CParameters[0, 1] = iButton;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "OnButtonPressedInvoke(AIPortableService2.SMessageBoxButtonSettings)";
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Delegat, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
if(OnButtonPressed != null)
{
// The null check skips raising the event when nothing is subscribed; subscribers run inside
// CodeInCompositeErrorExecute.
CExceptionService.CodeInCompositeErrorExecute(() => OnButtonPressed(this, iButton));
}//if
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Delegat, this, CException, CExceptionParent, CParameters, CExceptionInner);
}//OnButtonPressedInvoke

//--------------------------------------------------------------------
private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
{
object[,] CParameters = new object[2, 2]; CParameters[0, 0] = "iSender"; CParameters[0, 1] = iSender; CParameters[1, 0] = "iException"; CParameters[1, 1] = iException;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, CException, CExceptionParent, CParameters, CExceptionInner);
}//Handler_OnErrorOccurred
#endregion//Methods
#region Events handlers

#endregion//Events handlers
#region Methods of IChildObjectsDisposeMethod

//--------------------------------------------------------------------
void IChildObjectsDisposeMethod.ChildObjectsDispose()
{
object[,] CParameters = null;
Type TypeHandle = typeof(UCMessageBox);
string MethodHandle = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
Exception CException = null;
GalroRio.CException CExceptionInner = null;
GalroRio.CException CExceptionParent = null;
try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Destructor, this, TypeHandle, MethodHandle, ref CExceptionParent);
//Body
CExceptionService.ObjectDispose(mdicButtons, true); mdicButtons = null;
CExceptionService.ObjectDispose(mclsSkinManager, true); mclsSkinManager = null;
CExceptionService.ObjectDispose(mclsSkin, true); mclsSkin = null;
}//try
catch(Exception Exception)
{
CException = Exception;
}//catch(Exception Exception)
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Destructor, this, CException, CExceptionParent, CParameters, CExceptionInner);
}//IChildObjectsDisposeMethod.ChildObjectsDispose
#endregion//Methods of IChildObjectsDisposeMethod

}//UCMessageBox

}//namespace XAMessageBox1
