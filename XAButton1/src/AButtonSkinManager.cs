/*
 * Abstract source of button skins that takes part in the shared exception service. Construction
 * and finalization go through that service. Errors are raised through OnErrorOccurred, which the
 * interface methods fire, subscribe and unsubscribe. Disposal depends on the initialization flag.
 */
using AIPortableService2;
using GalroRio;
using AIPortableApplicationService1;

namespace XAButton1
{
  public abstract class AButtonSkinManager : IExceptionHandle,System.IDisposable
  { private bool mblnIsInitialized;
    public bool IsInitialized
    { get
      { return this.mblnIsInitialized;
      }
      set
      { this.mblnIsInitialized=value;
      }
    }

    public abstract AButtonSkin ButtonSkinGet();

    
    #region IExceptionHandle Members
    public event OnErrorOccurredDelegate OnErrorOccurred;
    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
    { this.OnErrorOccurred (this,iException);
    }
    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
    { return this.OnErrorOccurred;
    }
    void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    { this.OnErrorOccurred+=iOnErrorOccurredHandler;
    }
    void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    { this.OnErrorOccurred-=iOnErrorOccurredHandler;
    }
    #endregion

    #region IDisposable Members
    /// <summary>
    /// Skips the dispose step while the flag is false, so disposing an uninitialized manager has no
    /// effect.
    /// </summary>
    public void Dispose()
    { if (this.mblnIsInitialized)
      { CExceptionService.DisposeProcess(this,null);
      }
    }
    #endregion

    #region IDestructor Members

    /// <summary>
    /// Unlike Dispose, the finalizer runs the destructor step whether or not the flag is set.
    /// </summary>
    ~AButtonSkinManager()
    { CExceptionService.DestructorProcess(this);
    }
    #endregion

    /// <summary>
    /// Does no setup: an exception from the before-body step is captured and passed on to the
    /// after-body step.
    /// </summary>
    public AButtonSkinManager()
    { IExceptionHandle tmpoMethodExceptionHandle=this;object[,] tmpoaMethodParameterNames=null;System.Type tmpoType=typeof(AButtonSkinManager);string tmpstrMethodName="AButtonSkinManager()";System.Exception tmpoException=null;CException tmpoContentException=null;CException tmpoLastAfterEventException=null;
      try
      { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicConstructor,tmpoMethodExceptionHandle,tmpoType,tmpstrMethodName,ref tmpoLastAfterEventException);
      }
      catch (System.Exception exceptionObject)
      { tmpoException=exceptionObject;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicConstructor,tmpoMethodExceptionHandle,tmpoException,tmpoLastAfterEventException,tmpoaMethodParameterNames,tmpoContentException);
    }

  
  }
}
