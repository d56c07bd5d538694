/*
 * Abstract button skin drawn as a container: subclasses report a fixed height and a minimum width,
 * redraw on each change of state and toggle, and exchange their settings as an untyped object that
 * each subclass interprets.
 */
using AIPortableService2;
using GalroRio;
using AIPortableApplicationService1;

namespace XAButton1
{
  public abstract class AButtonSkin : CContainer
  {
    public abstract double FixedHeightGet();
    public abstract double MinWidthGet();
    public abstract void StateChange (ButtonStatesEnum iState,bool iIsToggled);
    public abstract void SettingsApply (object iSkinSettings);
    public abstract object SettingsGet();

    /// <summary>
    /// Does no drawing by default: any exception from the before-body step is caught and handed to
    /// the after-body step, which always runs.
    /// </summary>
    public virtual void Highlight()
    { IExceptionHandle tmpoMethodExceptionHandle=this;object[,] tmpoaMethodParameterNames=null;System.Type tmpoType=typeof(AButtonSkin);string tmpstrMethodName="Highlight()";System.Exception tmpoException=null;CException tmpoContentException=null;CException tmpoLastAfterEventException=null;
      try
      { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod,tmpoMethodExceptionHandle,tmpoType,tmpstrMethodName,ref tmpoLastAfterEventException);
      }
      catch (System.Exception exceptionObject)
      { tmpoException=exceptionObject;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod,tmpoMethodExceptionHandle,tmpoException,tmpoLastAfterEventException,tmpoaMethodParameterNames,tmpoContentException);
    }
  }
}
