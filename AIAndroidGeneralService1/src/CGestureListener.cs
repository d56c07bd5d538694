using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using GalroRio;
using AIPortableService2;
using AIPortableTimer1;
using SolneDex;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Rect = Android.Graphics.Rect;

namespace AIAndroidGeneralService1 {
  internal class CGestureListener : GestureDetector.SimpleOnGestureListener, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod, IExceptionParametersProvider {
    private bool mblnIsInitialized = false;

    private const bool DEBUG = false;

    private readonly object mclsObject = new object();

    private IPointerEventsConsumer mclsConsumer = null;

    private Android.Views.View mclsNativeControl = null;

    private SPointerHandlerSettings mclsSettings = null;

    private bool mblnDoubleTap = false;

    private bool mblnPointerDown = false;

    private bool mblnDraggingEvents = false;

    private bool mblnDragging = false;

    private SDragInfo mclsDragInfo = null;

    private CPortableTimer mclsTimer = null;

    private bool mblnIsEnabled = false;

    private SPoint mclsLastPosition = default(SPoint);

    public bool IsInitialized {
      get {
        return this.mblnIsInitialized;
      }
      set {
        this.mblnIsInitialized = value;
      }
    }

    public event OnErrorOccurredDelegate OnErrorOccurred;

    void IExceptionHandle.OnErrorOccuredInvoke(CException iException) {
      this.OnErrorOccurred(this, iException);
    }

    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() {
      return this.OnErrorOccurred;
    }

    void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) {
      this.OnErrorOccurred += iOnErrorOccurredHandler;
    }

    void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) {
      this.OnErrorOccurred -= iOnErrorOccurredHandler;
    }

    public void Dispose() {
      if (this.mblnIsInitialized) {
        CExceptionService.DisposeProcess(this, this.BaseDispose);
      }
    }

    private void BaseDispose() {
      base.Dispose();
    }

    ~CGestureListener() {
      if (this.mblnIsInitialized) {
        CExceptionService.DisposeProcess(this, delegate {
          base.Dispose(false);
        });
      }
      CExceptionService.DestructorProcess(this);
    }

    protected override void Dispose(bool iDisposing) {
      if (this.mblnIsInitialized) {
        CExceptionService.DisposeProcess(this, delegate {
          base.Dispose(iDisposing);
        });
      }
    }

    public CGestureListener() {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = null;
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "CGestureListener()";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsThis, lclsType, lstrMethodName, ref lclsException);
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }
        
    public CGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"javaReference", javaReference}, { "transfer", transfer}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "CGestureListener(System.IntPtr, Android.Runtime.JniHandleOwnership)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsThis, lclsType, lstrMethodName, ref lclsException);
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }
        
    public CGestureListener(Xamarin.Forms.View iControl, Android.Views.View iNativeControl) : this() {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iControl", iControl}, { "iNativeControl", iNativeControl}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "CGestureListener(Xamarin.Forms.View, Android.Views.View)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mblnPointerDown = false;
          mblnDoubleTap = false;
          mblnDraggingEvents = false;
          mblnDragging = false;
          
          mclsNativeControl = iNativeControl;
          mclsConsumer = iControl as IPointerEventsConsumer;
          mblnIsEnabled = IsControlEnabled();
          
          mclsSettings = mclsConsumer.SettingsGet();
          
          if(mclsSettings != null && mclsSettings.CanRaiseRepeatTapEvents == true) {
            mclsTimer = new CPortableTimer(TimeSpan.Zero, false, PortableTimerEventThreadingTypesEnum.UIThread, false, true);
            mclsTimer.OnErrorOccurred += this.Handler_OnErrorOccurred;
            
            mclsTimer.OnTimeoutElapsed += this.Timer_OnTimeoutElapsed;
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }
        
    public override void OnLongPress(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnLongPress(Android.Views.MotionEvent)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            PointerUpDownCheck(iArgs);
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }
        
    public override bool OnDoubleTap(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnDoubleTap(Android.Views.MotionEvent)";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            mblnDoubleTap = true;
				    PointerUpDownCheck(iArgs);
			      
			      lblnResult = true;
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }
        
    public override bool OnDoubleTapEvent(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnDoubleTapEvent(Android.Views.MotionEvent)";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            mblnDoubleTap = true;
				    PointerUpDownCheck(iArgs);
			      
			      lblnResult = true;
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }
        
    public override bool OnDown(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnDown(Android.Views.MotionEvent)";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            PointerUpDownCheck(iArgs);
			      
			      lblnResult = true;
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }
        
    public override bool OnSingleTapUp(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnSingleTapUp(Android.Views.MotionEvent)";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            PointerUpDownCheck(iArgs);
			      
			      lblnResult = true;
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }
        
    public override bool OnFling(MotionEvent iArgs1, MotionEvent iArgs2, float iVelocityX, float iVelocityY) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs1", iArgs1}, { "iArgs2", iArgs2}, { "iVelocityX", iVelocityX}, { "iVelocityY", iVelocityY}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnFling(Android.Views.MotionEvent, Android.Views.MotionEvent, System.Single, System.Single)";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs2.RawX, iArgs2.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            PointerUpDownCheck(iArgs2);
			      
			      lblnResult = true;
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }
        
    public override bool OnScroll(MotionEvent iArgs1, MotionEvent iArgs2, float iDistanceX, float iDistanceY) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs1", iArgs1}, { "iArgs2", iArgs2}, { "iDistanceX", iDistanceX}, { "iDistanceY", iDistanceY}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnScroll(Android.Views.MotionEvent, Android.Views.MotionEvent, System.Single, System.Single)";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs2.RawX, iArgs2.RawY);
          
          CheckIfEnabled();

          if(mblnIsEnabled == true) {
            SPointerEventArgs lclsArgs = EventArgumentConvert(iArgs2); 
            mblnDragging = true;
            
            if(mclsSettings != null && mclsSettings.CanRaiseDragEvents == true && mclsDragInfo != null) {
              mclsDragInfo.PointerOffset = new SPoint(iArgs2.RawX - mclsDragInfo.AbsoluteStartPointerPosition.X, iArgs2.RawY - mclsDragInfo.AbsoluteStartPointerPosition.Y);

              if (mblnDraggingEvents == false) {
                OnDragStartInvoke(lclsArgs, mclsDragInfo);
                mblnDraggingEvents = true;
              }
              else {
                 OnDragInvoke(lclsArgs, mclsDragInfo);
              }
            }

            PointerUpDownCheck(iArgs2);
            
            lblnResult = true;
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }
        
    public override void OnShowPress(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnShowPress(Android.Views.MotionEvent)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            PointerUpDownCheck(iArgs);
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }
        
    public override bool OnSingleTapConfirmed(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnSingleTapConfirmed(Android.Views.MotionEvent)";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
			      lblnResult = true;
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }
        
    public void OnTouchUp(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnTouchUp(Android.Views.MotionEvent)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsType, lstrMethodName, ref lclsException);
          mclsLastPosition = new SPoint(iArgs.RawX, iArgs.RawY);

			    CheckIfEnabled();
		      
			    if(mblnIsEnabled == true) {
            PointerUpDownCheck(iArgs);
			    }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }
        
    private void Timer_OnTimeoutElapsed(CPortableTimer iSender) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iSender", iSender}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "Timer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          CheckIfEnabled();

		      if(mblnIsEnabled == true) {
			      mclsTimer.IntervalSet(mclsSettings.RepeatTapsInterval);

			      SPointerEventArgs lclsArgs = this.EventArgumentConvert((float)mclsLastPosition.X, (float)mclsLastPosition.Y);

			      if(lclsArgs.Position.X >= 0 && lclsArgs.Position.X <= mclsNativeControl.Width && lclsArgs.Position.Y >= 0 && lclsArgs.Position.Y <= mclsNativeControl.Height) {
              this.OnRepeatTapInvoke();
            }
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }
        
    private SPointerEventArgs EventArgumentConvert(float iX, float iY) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iX", iX}, { "iY", iY}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "EventArgumentConvert(System.Single, System.Single)";
      SPointerEventArgs lclsResult = null;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          Rect lclsPortRect = new Rect();
          
          bool lblnVisible = false;
          VisualElementRenderer<VisualElement> element = (VisualElementRenderer<VisualElement>)mclsNativeControl;
          
          if(element.Element != null) {
            lblnVisible = mclsNativeControl.GetGlobalVisibleRect(lclsPortRect);
          }

          if(lblnVisible == true) {
            lclsResult = new SPointerEventArgs();
            lclsResult.Position = new SPoint(iX - lclsPortRect.Left, iY - lclsPortRect.Top);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lclsResult;
    }

    private SPointerEventArgs EventArgumentConvert(MotionEvent iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "EventArgumentConvert(Android.Views.MotionEvent)";
      SPointerEventArgs lclsResult = null;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          lclsResult = this.EventArgumentConvert(iArgs.RawX, iArgs.RawY);
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

    
      return lclsResult;
    }

    private void PointerUpDownCheck(MotionEvent iEvent) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iEvent", iEvent}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "PointerUpDownCheck(Android.Views.MotionEvent)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          SPointerEventArgs lclsArgs = EventArgumentConvert(iEvent);

          if(iEvent.Action == MotionEventActions.Down) {
            if(mblnPointerDown == false) {
              mblnPointerDown = true;

              if(mblnDoubleTap == false || (mclsSettings != null && mclsSettings.RaisePressedOnDoubleTapEvent == true)) {
                if(iEvent.PointerCount == 1 && CApplication.HapticFeedback == true) {
                  mclsNativeControl.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                }

                Log("OnPointerPressedInvoke.1");
                OnPointerPressedInvoke(lclsArgs);
                Log("OnPointerPressedInvoke.2");
              }

              if(mclsTimer != null) {
                mclsTimer.IntervalSet(mclsSettings.RepeatTapsFirstInterval);
                mclsTimer.Start();
              }

              if(mclsSettings != null && mclsSettings.CanRaiseDragEvents == true) {
                Rect lclsPortRect = new Rect();
                mclsNativeControl.GetGlobalVisibleRect(lclsPortRect);

                mclsDragInfo = new SDragInfo();
                mblnDraggingEvents = false;
                mclsDragInfo.StartElementPosition = new SPoint(mclsNativeControl.Left, mclsNativeControl.Top);
                mclsDragInfo.StartPointerPosition = lclsArgs.Position;
                mclsDragInfo.AbsoluteStartElementPosition = new SPoint(lclsPortRect.Left, lclsPortRect.Top);
                mclsDragInfo.AbsoluteStartPointerPosition = new SPoint(iEvent.RawX, iEvent.RawY);
              }
            }
          }
          else if(iEvent.Action == MotionEventActions.Up || iEvent.Action == MotionEventActions.Cancel) {
            if(mblnPointerDown == true) {
              mblnPointerDown = false;

              if(mclsTimer != null) mclsTimer.Stop();

              Log("OnPointerReleasedInvoke.1");
              OnPointerReleasedInvoke(lclsArgs);
              Log("OnPointerReleasedInvoke.2");

              if(mclsSettings != null && mclsSettings.CanRaiseDragEvents == true && mblnDragging == true) {
                DragEnd(iEvent);
              }
              else if(lclsArgs.Position.X >= 0 && lclsArgs.Position.X <= mclsNativeControl.Width && lclsArgs.Position.Y >= 0 && lclsArgs.Position.Y <= mclsNativeControl.Height && iEvent.Action != MotionEventActions.Cancel) {
                if(mblnDoubleTap == true) {
                  Log("OnDoubleTapInvoke.1");
                  OnDoubleTapInvoke(lclsArgs);
                  Log("OnDoubleTapInvoke.2");
                }
                else {
                  Log("OnTapInvoke.1");
                  OnTapInvoke();
                  Log("OnTapInvoke.2");
                }
              }

              mblnDoubleTap = false;
            }
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void DragEnd(MotionEvent iEvent) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iEvent", iEvent}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "DragEnd(Android.Views.MotionEvent)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          DragEnd(iEvent.RawX, iEvent.RawY, iEvent.Action);
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void DragEnd(float iX, float iY, MotionEventActions iAction) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iX", iX}, { "iY", iY}, { "iAction", iAction}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "DragEnd(System.Single, System.Single, Android.Views.MotionEventActions)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(mclsSettings != null && mclsSettings.CanRaiseDragEvents == true && mclsDragInfo != null && mblnDraggingEvents == true) {
		        SPointerEventArgs lclsArgs = EventArgumentConvert(iX, iY);

		        mclsDragInfo.PointerOffset = new SPoint(iX - mclsDragInfo.AbsoluteStartPointerPosition.X, iY - mclsDragInfo.AbsoluteStartPointerPosition.Y);

		        OnDragEndInvoke(lclsArgs, mclsDragInfo);
		      }
		      
		      mclsDragInfo = null;
          mblnDraggingEvents = false;
		      mblnDragging = false;
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void CheckIfEnabled() {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = null;
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "CheckIfEnabled()";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          bool lblnControlEnabled = IsControlEnabled();

          if(lblnControlEnabled == false && mblnIsEnabled == true && mblnPointerDown == true) {
		        SPointerEventArgs lclsArgs = new SPointerEventArgs();
		        lclsArgs.Position = mclsLastPosition;

            mblnPointerDown = false;

            if(mclsTimer != null) mclsTimer.Stop();

            OnPointerReleasedInvoke(lclsArgs);

		        DragEnd((float)mclsLastPosition.X, (float)mclsLastPosition.Y, MotionEventActions.Cancel);
            mblnDoubleTap = false;
		      }

		      mblnIsEnabled = lblnControlEnabled;
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private bool IsControlEnabled() {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = null;
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "IsControlEnabled()";
      bool lblnResult = false;
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          lblnResult = true;
	
	        Element lclsElement = (Element)mclsConsumer;

	        while(lblnResult == true && lclsElement != null) {
	          if(lclsElement is VisualElement) {
			        lblnResult = (lclsElement as VisualElement).IsEnabled;
			      }
            lclsElement = lclsElement.Parent;
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    

      return lblnResult;
    }

    private void OnPointerPressedInvoke(SPointerEventArgs iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnPointerPressedInvoke(SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnPointerPressed((Xamarin.Forms.View)mclsConsumer, iArgs);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void OnPointerReleasedInvoke(SPointerEventArgs iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnPointerReleasedInvoke(SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnPointerReleased((Xamarin.Forms.View)mclsConsumer, iArgs);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void OnDoubleTapInvoke(SPointerEventArgs iArgs) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnDoubleTapInvoke(SolneDex.SPointerEventArgs)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnDoubleTap((Xamarin.Forms.View)mclsConsumer, iArgs);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void OnRepeatTapInvoke() {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = null;
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnRepeatTapInvoke()";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnRepeatTap((Xamarin.Forms.View)mclsConsumer);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void OnTapInvoke() {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = null;
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnTapInvoke()";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnTap((Xamarin.Forms.View)mclsConsumer);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void OnDragStartInvoke(SPointerEventArgs iArgs, SDragInfo iDragInfo) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}, { "iDragInfo", iDragInfo}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnDragStartInvoke(SolneDex.SPointerEventArgs, SolneDex.SDragInfo)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnDragStart((Xamarin.Forms.View)mclsConsumer, iArgs, iDragInfo);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void OnDragInvoke(SPointerEventArgs iArgs, SDragInfo iDragInfo) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}, { "iDragInfo", iDragInfo}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnDragInvoke(SolneDex.SPointerEventArgs, SolneDex.SDragInfo)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnDrag((Xamarin.Forms.View)mclsConsumer, iArgs, iDragInfo);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void OnDragEndInvoke(SPointerEventArgs iArgs, SDragInfo iDragInfo) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iArgs", iArgs}, { "iDragInfo", iDragInfo}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "OnDragEndInvoke(SolneDex.SPointerEventArgs, SolneDex.SDragInfo)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsType, lstrMethodName, ref lclsException);
          if(IsInitialized == true) {
            mclsConsumer.OnDragEnd((Xamarin.Forms.View)mclsConsumer, iArgs, iDragInfo);
          }
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);    
    }

    private void Log(String iMessage) {
  #if DEBUG
        System.Diagnostics.Debug.WriteLine(iMessage);
  #endif
    }

  #region EqualityComparison

    public override int GetHashCode() {
      return mclsObject.GetHashCode();
    }

    public override bool Equals(Java.Lang.Object iObject) {
      if(iObject == null) return false;

      CGestureListener lclsObject = iObject as CGestureListener;
      
      if((object)lclsObject == null) return false;

      return this.mclsObject.Equals(lclsObject.mclsObject);
    }

    public override bool Equals(object iObject) {
      if(iObject == null) return false;
    
      CGestureListener lclsObject = iObject as CGestureListener;
      
      if((object)lclsObject == null) return false;

      return this.mclsObject.Equals(lclsObject.mclsObject);
    }
    
    public bool Equals(CGestureListener iObject) {
      if((object)iObject == null) return false;

      return this.mclsObject.Equals(iObject.mclsObject);
    }

    public static bool operator == (CGestureListener iObject1, CGestureListener iObject2) { 
      if((object)iObject1 == (object)iObject2) return true; 
      if((object)iObject1 == null || (object)iObject2 == null) return false;

      return iObject1.mclsObject == iObject2.mclsObject;
    }
  
    public static bool operator != (CGestureListener iObject1, CGestureListener iObject2) { 
      return !(iObject1 == iObject2); 
    }
  #endregion

    public override String ToString()=> "AIAndroidGeneralService1.CGestureListener";

    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException) {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = new Object[,] {{"iSender", iSender}, { "iException", iException}};
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsType, lstrMethodName, ref lclsException);
          CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);
    }

  #region ExceptionHandleMethods
        
    void IChildObjectsDisposeMethod.ChildObjectsDispose() {
      IExceptionHandle lclsThis = this;
      Object[,] lstrParameters = null;
      Type lclsType = typeof(CGestureListener);
      String lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
      Exception lclsProcessingException = null;
      CException lclsProcessingError = null;
      CException lclsException = null;
      
      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Disposing, lclsThis, lclsType, lstrMethodName, ref lclsException);
          CExceptionService.ObjectDispose(mclsTimer, true);
          mclsTimer = null;
      }
      catch(Exception lclsProcessingExceptionLocal) {
        lclsProcessingException = lclsProcessingExceptionLocal;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Disposing, lclsThis, lclsProcessingException, lclsException, lstrParameters, lclsProcessingError);         
    }
    
    List<SExceptionParameter> IExceptionParametersProvider.ParametersGet() {
      return new List<SExceptionParameter>();
    }    
  #endregion
  }
}
