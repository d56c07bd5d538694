/*
 * A transparent Xamarin.Forms content view that takes pointer callbacks (press, release, move,
 * taps, drags, hover and right-button events) and forwards each one unchanged to a parent consumer
 * stored by ParentControlSet. While no parent is stored, the callback bodies do nothing, except
 * that a press is still registered with CActivityTrackingManager as a tap interaction. Every
 * method body sits inside the same wrapper: CExceptionService.BeforeBodyProcess runs first with
 * the type and the method's signature string, any exception from the body is caught and kept, and
 * AfterBodyProcess then receives it with a table of the arguments. Errors raised by a renderer
 * reach this view through RendererAttached, which subscribes Handler_OnErrorOccurred, and that
 * handler passes them on to CExceptionService.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using Xamarin.Forms;
using ExceptionParameter = GalroRio.SExceptionParameter;

namespace SolneDex
{
  /// <summary>
  /// Pointer consumer that acts only as a relay: every IPointerEventsConsumer member is an explicit
  /// interface implementation, so callers reach it through an IPointerEventsConsumer reference, and
  /// its own behaviour is limited to the transparent background and the tap registration on press.
  /// </summary>
  public class CPointerEventsConsumerContentView: UCContentView,IPointerEventsConsumer,IRendererClient,IExceptionHandle,IDisposable,IExceptionParametersProvider
  {
    /// <summary>
    /// Nothing in this class sets this flag, so it stays false until assigned through this setter;
    /// Dispose checks it to decide whether to call CExceptionService.DisposeProcess.
    /// </summary>
    public bool IsInitialized
    {
      get
      {
        return mblnIsInitialized;
      }
      set
      {
        mblnIsInitialized=value;
      }
    }
    bool mblnIsInitialized;
    /// <summary>
    /// Target of every forwarded pointer callback and of SettingsGet; null until ParentControlSet
    /// is called, and each forwarding method checks it for null before calling through.
    /// </summary>
    IPointerEventsConsumer mclsParentControl;
    /// <summary>
    /// Last non-null renderer given to RendererAttached, kept so that a later call with null knows
    /// which renderer to unsubscribe Handler_OnErrorOccurred from; it keeps its value after that
    /// unsubscription.
    /// </summary>
    IExceptionHandle mclsRenderer;
    #region errors region
    /// <summary>
    /// Raised through IExceptionHandle.OnErrorOccuredInvoke with this view as the sender; handlers
    /// are added and removed through the explicit IExceptionHandle members below.
    /// </summary>
    public event OnErrorOccurredDelegate OnErrorOccurred;
    /// <summary>
    /// Explicit interface member, so it can be called only through an IExceptionHandle reference
    /// such as the lclsThis local every method hands to CExceptionService.
    /// </summary>
    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
    {
      OnErrorOccurred.Invoke(this,iException);
    }
    /// <summary>
    /// Returns the current delegate chain of OnErrorOccurred, which is null while no handler is
    /// subscribed.
    /// </summary>
    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
    {
      return OnErrorOccurred;
    }
    /// <summary>
    /// Adds a handler to OnErrorOccurred; subscribing the same handler twice makes it run twice per
    /// invocation, as with any C# delegate chain.
    /// </summary>
    void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      OnErrorOccurred+=iOnErrorOccurredHandler;
    }
    /// <summary>
    /// Removes one occurrence of the handler; removing a handler that was never added leaves the
    /// chain unchanged.
    /// </summary>
    void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      OnErrorOccurred-=iOnErrorOccurredHandler;
    }
    /// <summary>
    /// Hands this view to CExceptionService.DisposeProcess, with null as the second argument, only
    /// when IsInitialized is true; otherwise the call does nothing.
    /// </summary>
    public void Dispose()
    {
      if(mblnIsInitialized)
      {
        CExceptionService.DisposeProcess(this,null); 
      }
    }

    /// <summary>
    /// Finalizer run by the garbage collector; unlike Dispose it does not check IsInitialized and
    /// always passes this view to CExceptionService.DestructorProcess.
    /// </summary>
    ~CPointerEventsConsumerContentView()
    {
      CExceptionService.DestructorProcess(this);
    }
    #endregion errors region
    /// <summary>
    /// Constructor that only makes the background transparent; it is the one method here that
    /// reports under the InitiatingPerformanceCreation kind rather than FunctionalDataProcessing.
    /// </summary>
    public CPointerEventsConsumerContentView()
    {
      #region process errors
      // The wrapper calls take the view as an IExceptionHandle, so the explicit interface members
      // above are reachable from CExceptionService.
      IExceptionHandle lclsThis=this;
      // The constructor takes no arguments, so there is no parameter table to report and null is
      // passed instead.
      object[,] larrInputParameters=null;
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      // Signature text that names this method to CExceptionService; it has to be kept in step by
      // hand if the signature changes, since nothing derives it.
      string lstrCurrentMethodName=
        "CPointerEventsConsumerContentView()";
      // These three locals carry state from the try block to AfterBodyProcess: the caught
      // exception, an error that nothing in this class assigns so it stays null, and whatever
      // BeforeBodyProcess returns through its ref argument.
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        // Called inside the try so that an exception it throws is caught like a body exception; it
        // may set lclsMainException through the ref argument, and that value is handed to
        // AfterBodyProcess below.
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.InitiatingPerformanceCreation,
          lclsThis,lclsCurrentType,lstrCurrentMethodName,ref lclsMainException);
        #endregion process errors
        #region body
        // A transparent background lets whatever lies behind the view show through while it still
        // takes part in pointer handling.
        BackgroundColor=Color.Transparent;
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        // The exception is kept rather than rethrown here; what happens to it is left to
        // AfterBodyProcess.
        lclsProcessingException=lclsException;
      }

      // Placed after the try/catch so it runs whether the body finished or threw, receiving a null
      // lclsProcessingException on success.
      CExceptionService.AfterBodyProcess(
        MethodErrorHandleTypesEnum.InitiatingPerformanceCreation,
        lclsThis,lclsProcessingException,lclsMainException,
        larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Stores the consumer that every later callback is forwarded to; passing null turns forwarding
    /// off, and a new call replaces the previous parent.
    /// </summary>
    public void ParentControlSet(IPointerEventsConsumer iParentControl)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      // Two-column table of name and value, one row per argument, e.g. {{"iParentControl",
      // parent}}; it is built before the try so AfterBodyProcess can always report the inputs.
      object[,] larrInputParameters=
        new object[,]{{"iParentControl",iParentControl}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "ParentControlSet(SolneDex.IPointerEventsConsumer)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,lclsCurrentType,lstrCurrentMethodName,ref lclsMainException);
        #endregion process errors
        #region body
        mclsParentControl=iParentControl;
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(
        MethodErrorHandleTypesEnum.FunctionalDataProcessing,
        lclsThis,lclsProcessingException,lclsMainException,
        larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Asks the parent for its pointer handler settings and returns them as they are; this view has
    /// no settings of its own.
    /// </summary>
    SPointerHandlerSettings IPointerEventsConsumer.SettingsGet()
    {
      // Starts as null, so the method returns null when no parent is set or when the parent's
      // SettingsGet throws before the assignment.
      SPointerHandlerSettings lclsResult=null;
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=null;
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.SettingsGet()";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,lclsCurrentType,lstrCurrentMethodName,ref lclsMainException);
        #endregion process errors
        #region body
        // Without a parent the body is skipped and the null from above is returned.
        if(mclsParentControl!=null)
        {
          lclsResult=mclsParentControl.SettingsGet();
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(
        MethodErrorHandleTypesEnum.FunctionalDataProcessing,
        lclsThis,lclsProcessingException,lclsMainException,
        larrInputParameters,lclsProcessingError);

      #endregion process errors
      // Returned only after AfterBodyProcess, so a call whose body failed still comes back with
      // null, provided AfterBodyProcess itself returns.
      return lclsResult;
    }
    /// <summary>
    /// Forwards the press to the parent and then records a Tapped interaction; both sender and
    /// arguments are passed on unchanged.
    /// </summary>
    void IPointerEventsConsumer.OnPointerPressed(
      View iSender,SPointerEventArgs iArgs)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      // Rows are name/value pairs in argument order, here {{"iSender", sender}, {"iArgs", args}}.
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer."+
        "OnPointerPressed(Xamarin.Forms.View, "+
        "SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        // The parent is called first; if it throws, control jumps to the catch and the interaction
        // below is not registered for this press.
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnPointerPressed(iSender,iArgs);
        }
        // Runs even when no parent is set, so every press that gets this far is counted as a
        // Tapped interaction, whereas OnTap and OnRepeatTap record nothing.
        CActivityTrackingManager.InteractionRegister(
          InteractionTypesEnum.Tapped);
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards a repeated tap to the parent; only the sender is passed, as the interface gives no
    /// event arguments for this callback.
    /// </summary>
    void IPointerEventsConsumer.OnRepeatTap(View iSender)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=new object[,]{{"iSender",iSender}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnRepeatTap(Xamarin.Forms.View)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnRepeatTap(iSender);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards a tap to the parent unchanged; unlike OnPointerPressed it does not call
    /// CActivityTrackingManager.
    /// </summary>
    void IPointerEventsConsumer.OnTap(View iSender)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=new object[,]{{"iSender",iSender}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnTap(Xamarin.Forms.View)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnTap(iSender);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards the release of the pointer to the parent with the same sender and arguments.
    /// </summary>
    void IPointerEventsConsumer.OnPointerReleased(View iSender,SPointerEventArgs iArgs)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnPointerReleased("+
        "Xamarin.Forms.View, SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnPointerReleased(iSender,iArgs);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards a double tap to the parent with the same sender and arguments.
    /// </summary>
    void IPointerEventsConsumer.OnDoubleTap(View iSender,SPointerEventArgs iArgs)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnDoubleTap("+
        "Xamarin.Forms.View, SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnDoubleTap(iSender,iArgs);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards the start of a drag; the drag info object goes to the parent as received and is
    /// also listed as a third row of the parameter table.
    /// </summary>
    void IPointerEventsConsumer.OnDragStart(
      Xamarin.Forms.View iSender,
      SPointerEventArgs iArgs,
      SDragInfo iDragInfo)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs},{"iDragInfo",iDragInfo}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer."+
        "OnDragStart(Xamarin.Forms.View, "+
        "SolneDex.SPointerEventArgs, "+
        "SolneDex.SDragInfo)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnDragStart(iSender,iArgs,iDragInfo);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards each drag step to the parent with its pointer arguments and drag info, unchanged.
    /// </summary>
    void IPointerEventsConsumer.OnDrag(Xamarin.Forms.View iSender,SPointerEventArgs iArgs,SDragInfo iDragInfo)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs},{"iDragInfo",iDragInfo}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnDrag("+
        "Xamarin.Forms.View, SolneDex.SPointerEventArgs, "+
        "SolneDex.SDragInfo)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnDrag(iSender,iArgs,iDragInfo);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards the end of a drag to the parent; this view keeps no drag state of its own between
    /// OnDragStart, OnDrag and OnDragEnd.
    /// </summary>
    void IPointerEventsConsumer.OnDragEnd(Xamarin.Forms.View iSender,SPointerEventArgs iArgs,SDragInfo iDragInfo)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs},{"iDragInfo",iDragInfo}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnDragEnd("+
        "Xamarin.Forms.View, SolneDex.SPointerEventArgs, "+
        "SolneDex.SDragInfo)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnDragEnd(iSender,iArgs,iDragInfo);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards a hover change; the bool state is boxed into the object table, e.g. {"iHoverState",
    /// true} when the pointer enters.
    /// </summary>
    void IPointerEventsConsumer.OnHoverStateChange(View iSender,bool iHoverState,SPointerEventArgs iArgs)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iHoverState",iHoverState},{"iArgs",iArgs}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnHoverStateChange("+
        "Xamarin.Forms.View, System.Boolean, "+
        "SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnHoverStateChange(iSender,iHoverState,iArgs);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards a right-button press to the parent; unlike the primary press it does not register
    /// an interaction.
    /// </summary>
    void IPointerEventsConsumer.OnPointerRightButtonPressed(View iSender,SPointerEventArgs iArgs)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnPointerRightButtonPressed("+
        "Xamarin.Forms.View, "+
        "SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnPointerRightButtonPressed(iSender,iArgs);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards a right-button release to the parent with the same sender and arguments.
    /// </summary>
    void IPointerEventsConsumer.OnPointerRightButtonReleased(
      View iSender,SPointerEventArgs iArgs)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnPointerRightButtonReleased("+
        "Xamarin.Forms.View, "+
        "SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnPointerRightButtonReleased(iSender,iArgs);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Forwards pointer movement to the parent; it runs the full wrapper with a new parameter table
    /// on every call.
    /// </summary>
    void IPointerEventsConsumer.OnPointerMove(
      View iSender,SPointerEventArgs iArgs)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{{"iSender",iSender},{"iArgs",iArgs}};
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IPointerEventsConsumer.OnPointerMove("+
        "Xamarin.Forms.View, "+
        "SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion process errors
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion process errors
        #region body
        if(mclsParentControl!=null)
        {
          mclsParentControl.OnPointerMove(iSender,iArgs);
        }
        #endregion body
        #region process errors
      }
      catch(Exception lclsException)
      {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);

      #endregion process errors
    }
    /// <summary>
    /// Supplies extra parameters for error reports; this view contributes none, so each call
    /// returns a new empty list and is not wrapped in the error pattern.
    /// </summary>
    List<ExceptionParameter>
      IExceptionParametersProvider.ParametersGet()
    {
      var lresult=
        new List<ExceptionParameter>();
      return lresult;
    }
    /// <summary>
    /// With a renderer, subscribes Handler_OnErrorOccurred to its errors and remembers it; with
    /// null, unsubscribes from the remembered one. For example, attaching R and then passing null
    /// leaves R with no handler from this view.
    /// </summary>
    void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      object[,] larrInputParameters=
        new object[,]{
          {"iRenderer",iRenderer}
        };
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "IRendererClient.RendererAttached(GalroRio.IExceptionHandle)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.FunctionalDataProcessing,
          lclsThis,
          lclsCurrentType,
          lstrCurrentMethodName,
          ref lclsMainException);
        #endregion
        #region body
        if(iRenderer!=null)
        {
          // The subscription is made before the field is set, so if it throws the old renderer
          // stays stored.
          iRenderer.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
          mclsRenderer=iRenderer;
        }
        else if(mclsRenderer!=null)
        {
          mclsRenderer.OnErrorOccurredUnSubscribe(Handler_OnErrorOccurred);
        }
        #endregion
        #region process errors
      }
      catch(Exception exception)
      {
        lclsProcessingException=exception;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         FunctionalDataProcessing,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);
      #endregion
    }
    /// <summary>
    /// Receives errors raised by the attached renderer and passes them on as errors of this view,
    /// under the AppendingExternalErrorInformation kind instead of FunctionalDataProcessing.
    /// </summary>
    void Handler_OnErrorOccurred(IExceptionHandle iSender,CException iException)
    {
      #region process errors
      IExceptionHandle lclsThis=this;
      // The renderer that raised the error appears only in this table; the body below passes this
      // view, not iSender, to CExceptionService.
      object[,] larrInputParameters=
        new object[,]{
          {"iSender",iSender},
          {"iException",iException}
        };
      Type lclsCurrentType=typeof(CPointerEventsConsumerContentView);
      string lstrCurrentMethodName=
        "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, "+
        "GalroRio.CException)";
      Exception lclsProcessingException=null;
      CException lclsProcessingError=null;
      CException lclsMainException=null;
      #endregion
      try
      {
        #region process errors
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.AppendingExternalErrorInformation, 
          lclsThis,lclsCurrentType,lstrCurrentMethodName,
          ref lclsMainException);
        #endregion
        #region body
        // Hands the renderer's exception to CExceptionService with this view as the owner, so the
        // error is attributed to the view rather than to the renderer.
        CExceptionService.OnErrorOccurredNotIsolationHandle(this,iException);
        #endregion
        #region process errors
      }
      catch(Exception exception)
      {
        lclsProcessingException=exception;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.
         AppendingExternalErrorInformation,lclsThis,lclsProcessingException,
        lclsMainException,larrInputParameters,lclsProcessingError);
      #endregion
    }
  }
}
