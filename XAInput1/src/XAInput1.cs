 using System;

#if NETFX_CORE
#else
#endif


using Xamarin.Forms;

using GalroRio;

using SolneDex;
using AIPortableService2;

namespace XAInput1
{
public class SInputRendererSettings
{
public SStateColors          ColorSettings              ;
public uint?                 PlaceholderForegroundColor ;
public SFontSettings         FontSettings               ;
public bool                  AutoSuggestion             ;
public double                BorderWidth                ;
public double                BorderRadius               ;
public TextAlignment         HorizontalTextAlignment    ;
public TextAlignment         VerticalTextAlignment      ;

}

// Settings
public class SInputSettings
{
public bool                IsPassword                 ;
public Keyboard            Keyboard                   ;
public string              Placeholder                ;
public SStateColors        ColorSettings              ;
public uint?               PlaceholderForegroundColor ;
public SFontSettings       FontSettings               ;
public bool                AutoSuggestion             ;
public double              BorderWidth                ;
public double              BorderRadius               ;
public TextAlignment       HorizontalTextAlignment    ;
public TextAlignment       VerticalTextAlignment      ;

}

// U-Control to place at form.
public class UCInput : CContainer, IChildObjectsDisposeMethod
{
#region Event
#region OnCompleted
public delegate void OnCompletedDelegate(UCInput iSender)                                          ;
public         event OnCompletedDelegate OnCompleted                                               ;
#endregion
#region OnTextChanged
public delegate void OnTextChangedDelegate(UCInput iSender, string iOldValue, string iNewValue)    ;
public         event OnTextChangedDelegate OnTextChanged                                           ;
#endregion
#endregion

 UCInputWrapper             mclsControl    ;
 SInputSettings             mclsSettings   ;

#region Constructor
public UCInput()
{
IExceptionHandle lclsThis       = this  ;
Exception        lclsError      = null  ;
CException       lclsComposite  = null  ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.ConstructorWithHandleExceptionsOwn                                     ,
lclsThis                                                                                          ,
typeof(UCInput)                                                                                   ,
"UCInput()"                                                                                       ,
ref lclsComposite                                                                                );
}
catch (Exception lclsException)
{
lclsError = lclsException;
}

CExceptionService.AfterBodyProcess(
MethodErrorHandleTypesEnum.ConstructorWithHandleExceptionsOwn   ,
lclsThis                                                        ,
lclsError                                                       ,
lclsComposite                                                   ,
null                                                            ,
null                                                            );
}
#endregion

public void SettingsApply(SInputSettings iSettings)
{
IExceptionHandle lclsThis       = this                                      ;
object[,]        lobjParams     = new object[,]{{"iSettings",iSettings}}    ;
Exception        lclsError      = null                                      ;
CException       lclsComposite  = null                                      ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "SettingsApply(XAInput1.SInputSettings)", ref lclsComposite);

mclsSettings = iSettings  ;

if (mclsControl == null)
{
mclsControl = new UCInputWrapper()                                     ;
mclsControl.OnErrorOccurred += Handler_OnErrorOccurred                 ;
mclsControl.Completed       += mclsControl_Completed                   ;
mclsControl.TextChanged     += mclsControl_TextChanged                 ;
ChildAppend((object)mclsControl)                                       ;
}

SInputRendererSettings lclsSettings = new SInputRendererSettings()          ;
lclsSettings.ColorSettings              = mclsSettings.ColorSettings        ;
lclsSettings.PlaceholderForegroundColor = mclsSettings.PlaceholderForegroundColor   ;
lclsSettings.FontSettings               = mclsSettings.FontSettings         ;
lclsSettings.AutoSuggestion             = mclsSettings.AutoSuggestion       ;
lclsSettings.BorderWidth                = mclsSettings.BorderWidth          ;
lclsSettings.BorderRadius               = mclsSettings.BorderRadius         ;
lclsSettings.HorizontalTextAlignment    = mclsSettings.HorizontalTextAlignment     ;
lclsSettings.VerticalTextAlignment      = mclsSettings.VerticalTextAlignment       ;

mclsControl.SettingsApply(lclsSettings)                                      ;

mclsControl.IsPassword                  = mclsSettings.IsPassword       ;
mclsControl.Keyboard                    = mclsSettings.Keyboard         ;
mclsControl.Placeholder                 = mclsSettings.Placeholder      ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
}

public SInputSettings SettingsGet()
{
IExceptionHandle    lclsThis        = this  ;
SInputSettings      lobjResult      = null  ;
Exception           lclsError       = null  ;
CException          lclsComposite   = null  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "SettingsGet()", ref lclsComposite);

lobjResult = mclsSettings                                                                  ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, null, null);
return lobjResult;
}

#region Enabled
public new bool Enabled
{
get
{
IExceptionHandle    lclsThis        = this  ;
bool                lobjResult      = false ;
Exception           lclsError       = null  ;
CException          lclsComposite   = null  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "get_Enabled()", ref lclsComposite);

lobjResult = base.Enabled  ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, null, null);
return lobjResult;
}
set
{
IExceptionHandle lclsThis       = this                                  ;
object[,]        lobjParams     = new object[,]{{"value",value}}        ;
Exception        lclsError      = null                                  ;
CException       lclsComposite  = null                                  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "set_Enabled(System.Boolean)", ref lclsComposite);

base.Enabled                       = value  ;
mclsControl.IsEnabled             = value  ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
}
}
#endregion

private void mclsControl_Completed(object iSender, EventArgs iArgs)
{
IExceptionHandle lclsThis       = this                                                      ;
object[,]        lobjParams     = new object[,]{{"iSender",iSender},{"iArgs",iArgs}}        ;
Exception        lclsError      = null                                                      ;
CException       lclsComposite  = null                                                      ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn        ,
lclsThis                                                              ,
typeof(UCInput)                                                       ,
"mclsControl_Completed(System.Object, System.EventArgs)"              ,
ref lclsComposite);

OnCompletedInvoke();
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null); 
}

private void mclsControl_TextChanged(object iSender, TextChangedEventArgs iArgs)
{
IExceptionHandle lclsThis       = this                                                      ;
object[,]        lobjParams     = new object[,]{{"iSender",iSender},{"iArgs",iArgs}}        ;
Exception        lclsError      = null                                                      ;
CException       lclsComposite  = null                                                      ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn                                            ,
lclsThis                                                                                                  ,
typeof(UCInput)                                                                                           ,
"mclsControl_TextChanged(System.Object, Xamarin.Forms.TextChangedEventArgs)"                             ,
ref lclsComposite);

OnTextChangedInvoke(iArgs.OldTextValue, iArgs.NewTextValue);
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null); 
}

public override void Resize(double iWidth, double iHeight)
{
IExceptionHandle lclsThis       = this                                                          ;
object[,]        lobjParams     = new object[,]{{"iWidth",iWidth},{"iHeight",iHeight}}          ;
Exception        lclsError      = null                                                          ;
CException       lclsComposite  = null                                                          ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn                                  ,
lclsThis                                                                                  ,
typeof(UCInput)                                                                           ,
"Resize(System.Double, System.Double)"                                                    ,
ref lclsComposite);

mclsControl.SizeSet(new SSize(iWidth, iHeight));

SolneDex.CExtensions.SizeAndPositionSet(mclsControl,0,0,iWidth,iHeight);
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}

public bool IsFocused
{
get
{
IExceptionHandle    lclsThis        = this  ;
bool                lobjResult      = false ;
Exception           lclsError       = null  ;
CException          lclsComposite   = null  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "get_IsFocused()", ref lclsComposite);

lobjResult = mclsControl.IsFocused ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, null, null);
return lobjResult;
}
}

public void FocusUnset()
{
mclsControl.RendererUnfocus();
}

public string Text
{
get
{
IExceptionHandle    lclsThis        = this  ;
string              lobjResult      = null  ;
Exception           lclsError       = null  ;
CException          lclsComposite   = null  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "get_Text()", ref lclsComposite);

lobjResult = mclsControl.Text ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, null, null);
return lobjResult;
}
set
{
IExceptionHandle lclsThis       = this                                  ;
object[,]        lobjParams     = new object[,]{{"value",value}}        ;
Exception        lclsError      = null                                  ;
CException       lclsComposite  = null                                  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "set_Text(System.String)", ref lclsComposite);

mclsControl.Text = value  ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}
}

#region EventInvocations
private void OnCompletedInvoke()
{
IExceptionHandle lclsThis       = this  ;
Exception        lclsError      = null  ;
CException       lclsComposite  = null  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnFireEventWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "OnCompletedInvoke()", ref lclsComposite);

CExceptionService.CodeInCompositeErrorExecute(
delegate()
{if (OnCompleted != null) OnCompleted.Invoke(this);});
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnFireEventWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, null, null);
return;
}

void OnTextChangedInvoke(string iOldValue, string iNewValue)
{
IExceptionHandle lclsThis       = this                                                              ;
object[,]        lobjParams     = new object[,]{{"iOldValue",iOldValue},{"iNewValue",iNewValue}}    ;
Exception        lclsError      = null                                                              ;
CException       lclsComposite  = null                                                              ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnFireEventWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "OnTextChangedInvoke(System.String, System.String)", ref lclsComposite);

CExceptionService.CodeInCompositeErrorExecute(
delegate()
{if (OnTextChanged != null) OnTextChanged.Invoke(this, iOldValue, iNewValue);});
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnFireEventWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}
#endregion

private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
{
IExceptionHandle lclsThis       = this                                                                  ;
object[,]        lobjParams     = new object[,]{{"iSender",iSender},{"iException",iException}}          ;
Exception        lclsError      = null                                                                  ;
CException       lclsComposite  = null                                                                  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref lclsComposite);

CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}

void IChildObjectsDisposeMethod.ChildObjectsDispose()
{
IExceptionHandle lclsThis       = this  ;
Exception        lclsError      = null  ;
CException       lclsComposite  = null  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethodWithHandleExceptionsOwn, lclsThis, typeof(UCInput), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lclsComposite);

try
{
if (mclsControl != null)
{
mclsControl.Completed         -= mclsControl_Completed                ;
mclsControl.TextChanged       -= mclsControl_TextChanged              ;
}
}
catch(Exception lclsException)
{
CExceptionService.CompositeExceptionElementAdd(lclsComposite, lclsException);
}

CExceptionService.ObjectDispose(mclsControl, true)                    ;
mclsControl               = null                        ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethodWithHandleExceptionsOwn
, lclsThis, lclsError, lclsComposite, null, null);
return;
}
}

public interface IEntryRenderer
{
void         SettingsApply(SInputRendererSettings iSettings)    ;
void         SizeSet(SSize iSize)                               ;
bool         Unfocus()                                          ;
}

// Wrapper for entry.
// Contain IEntryRenderer and deliver all commands from CXXXX1 to IEntryRenderer.
// The reason of using this class is :
//  1) long settings list of CXXXX1 but IEntryRenderer get it from this class
//     and renderer will be work without CXXXXError object
//  2) When CXXXX1 will be disposed then this class (automatically through Visual Element tree)
//     will be disposed too.
//  3) mclsControl.Parent is in incorrect state until any modification of Parent property occurred                     
//  4) We can hand of errors in this USControl and renderer independently each other.
// CXXXX1 wiil be called methods of this class only
public class UCInputWrapper : Entry, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
{
#region IsInitialized
bool mblnIsInitialized ;
public bool IsInitialized
{
get
{
return mblnIsInitialized ;
}
set
{
mblnIsInitialized = value ;
}
}
#endregion

#region From IExceptionHandle
#region OnErrorOccurred handling
public event OnErrorOccurredDelegate OnErrorOccurred;

void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
{
OnErrorOccurred(this, iException);
}
OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
{
return OnErrorOccurred;
}
void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
{
OnErrorOccurred += iOnErrorOccurredHandler;
}
void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
{
OnErrorOccurred -= iOnErrorOccurredHandler;
}
#endregion  

#region Dispose and Destructor
#region IDisposable Members
public void Dispose()
{
if (mblnIsInitialized)
{
CExceptionService.DisposeProcess(
this,                                    // iObjectInProcess
null);                                   // iBaseDisposeMethod
}
}
#endregion IDisposable Members

#region Destructor
~UCInputWrapper()
{
CExceptionService.DestructorProcess(this);
}
#endregion
#endregion
#endregion

internal UCInputWrapper()
{
IExceptionHandle lclsThis       = this  ;
Exception        lclsError      = null  ;
CException       lclsComposite  = null  ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.ConstructorWithHandleExceptionsOwn                                     ,
lclsThis                                                                                          ,
typeof(UCInputWrapper)                                                                            ,
"UCInputWrapper()"                                                                                ,
ref lclsComposite                                                                                );
}
catch (Exception lclsException)
{
lclsError = lclsException;
}

CExceptionService.AfterBodyProcess(
MethodErrorHandleTypesEnum.ConstructorWithHandleExceptionsOwn   ,
lclsThis                                                        ,
lclsError                                                       ,
lclsComposite                                                   ,
null                                                            ,
null                                                            );
}

 IEntryRenderer           mclsRenderer    ;
 SInputRendererSettings   mclsSettings    ;
 SSize                    mclsSize        ;

// Called from CXXXX
internal void SettingsApply(SInputRendererSettings iSettings)
{
IExceptionHandle lclsThis       = this                                      ;
object[,]        lobjParams     = new object[,]{{"iSettings",iSettings}}    ;
Exception        lclsError      = null                                      ;
CException       lclsComposite  = null                                      ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn   ,
lclsThis                                               ,
typeof(UCInputWrapper)                                 ,
"SettingsApply(XAInput1.SInputRendererSettings)"       ,
ref lclsComposite
);

mclsSettings = iSettings;

if (mclsRenderer != null)
mclsRenderer.SettingsApply(mclsSettings)                                    ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}

CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}

// called from CXXXX1
internal bool RendererUnfocus()
{
IExceptionHandle lclsThis       = this                                    ;
bool             lobjResult     = false                                 ;
Exception        lclsError      = null                                  ;
CException       lclsComposite  = null                                  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, typeof(UCInputWrapper), "RendererUnfocus()", ref lclsComposite);

if (mclsRenderer != null)
lobjResult = mclsRenderer.Unfocus();
}
catch (Exception lclsException)
{
lclsError = lclsException;
}

CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, null, null);
return lobjResult;
}

// Called from CXXXX
internal void SizeSet(SSize iSize)
{
IExceptionHandle lclsThis       = this                              ;
object[,]        lobjParams     = new object[,]{{"iSize",iSize}}    ;
Exception        lclsError      = null                              ;
CException       lclsComposite  = null                              ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn   ,
lclsThis                                               ,
typeof(UCInputWrapper)                                 ,
"SizeSet(AIPortableService2.SSize)"                    ,
ref lclsComposite
);

mclsSize = iSize;

if (mclsRenderer != null)
mclsRenderer.SizeSet(mclsSize)                                    ;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}

CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}

public SInputRendererSettings SettingsGet()
{
IExceptionHandle             lclsThis        = this  ;
SInputRendererSettings       lobjResult      = null  ;
Exception                    lclsError       = null  ;
CException                   lclsComposite   = null  ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn   ,
lclsThis                                               ,
typeof(UCInputWrapper)                                 ,
"SettingsGet()"    ,
ref lclsComposite
);

lobjResult = mclsSettings;
}
catch (Exception lclsException)
{
lclsError = lclsException;
}

CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, null, null);
return lobjResult;
}

#region From IRendererClient
void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
{
IExceptionHandle lclsThis       = this                                      ;
object[,]        lobjParams     = new object[,]{{"iRenderer",iRenderer}}    ;
Exception        lclsError      = null                                      ;
CException       lclsComposite  = null                                      ;

try
{
CExceptionService.BeforeBodyProcess(
MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn   ,
lclsThis                                               ,
typeof(UCInputWrapper)                                 ,
"IRendererClient.RendererAttached(GalroRio.IExceptionHandle)"       ,
ref lclsComposite
);

if (iRenderer != null)
{
iRenderer.OnErrorOccurredSubscribe
(Handler_OnErrorOccurred);

mclsRenderer = (IEntryRenderer)iRenderer;

if (mclsSettings != null)
{
mclsRenderer.SettingsApply(mclsSettings);
mclsRenderer.SizeSet(mclsSize);
}
}
else
{
((IExceptionHandle)mclsRenderer).OnErrorOccurredUnSubscribe
(Handler_OnErrorOccurred);

mclsRenderer = null;
}
}
catch (Exception lclsException)
{
lclsError = lclsException;
}

CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}
#endregion

private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
{
IExceptionHandle lclsThis       = this                                                                  ;
object[,]        lobjParams     = new object[,]{{"iSender",iSender},{"iException",iException}}          ;
Exception        lclsError      = null                                                                  ;
CException       lclsComposite  = null                                                                  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn
, lclsThis, typeof(UCInputWrapper), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref lclsComposite
);

CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerWithHandleExceptionsOwn, lclsThis, lclsError, lclsComposite, lobjParams, null);
return;
}

void IChildObjectsDisposeMethod.ChildObjectsDispose()
{
IExceptionHandle lclsThis       = this  ;
Exception        lclsError      = null  ;
CException       lclsComposite  = null  ;

try
{
CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethodWithHandleExceptionsOwn
, lclsThis, typeof(UCInputWrapper), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lclsComposite);

try
{
CXamarinUserControlLogic.FromParentRemove(this);
}
catch(Exception lclsException)
{
CExceptionService.CompositeExceptionElementAdd(lclsComposite, lclsException);
}

}
catch (Exception lclsException)
{
lclsError = lclsException;
}
CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethodWithHandleExceptionsOwn
, lclsThis, lclsError, lclsComposite, null, null);
return;
}
}
}
