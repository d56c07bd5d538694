/*
 * Abstract base for answer buttons skins: a concrete skin draws buttons from SAnswerButtonsData,
 * animates refreshes and hiding, highlights a button and reports its sizing through
 * IControlSizeLogic. Button clicks, presses, releases and finished animations flow back out
 * through six events. C# lets only the declaring class raise an event, so subclasses must go
 * through the protected Invoke helpers. Each helper does nothing when no handler is subscribed;
 * otherwise it calls the handlers inside CodeInCompositeErrorExecute, nested in
 * BaseExceptionHandleMethodProcessMethod.
 */
using GalroRio;
using static GalroRio.CExceptionService;

using AIPortableApplicationService1;

using AIPortableService2;

using PGContentDataDecl1;

using ELDecl1;

using ELMetadataDecl1;

using GarviViaCommonLogicDecl1;

using GarviViaMetadataDecl2;

using PGPurchasePageDecl1;

using PGUserDataDecl1;

using AIPortableTextToSpeech1;

using AIThreadingManager1;

using PGLocalizationConstManager1;



namespace GarviViaCommonLogic1
{
  public abstract class AAnswerButtonsSkin : CContainer, IControlSizeLogic
  {
    /// <summary>
    /// The four per-button delegates receive the button's data, while the two skin-wide ones
    /// receive the skin itself as sender.
    /// </summary>
    public delegate void ButtonAnimationFinishDelegate(SAnswerButtonData iButton);
    public delegate void ButtonClickDelegate(SAnswerButtonData iButton);
    public delegate void ButtonPressDelegate(SAnswerButtonData iButton);
    public delegate void ButtonReleaseDelegate(SAnswerButtonData iButton);
    public delegate void DataRefreshAnimationFinishDelegate(AAnswerButtonsSkin iSender);
    public delegate void HideAnimationFinishDelegate(AAnswerButtonsSkin iSender);

    /// <summary>
    /// iWithAnimation lets the caller ask for an animated update. DataRefreshAnimate is a separate
    /// entry point for that animation, and its end is reported through
    /// OnDataRefreshAnimationFinishInvoke.
    /// </summary>
    public abstract void DataRefresh(SAnswerButtonsData iData, bool iWithAnimation);

    public abstract void DataRefreshAnimate();

    /// <summary>
    /// A skin reports the end of this animation by calling OnHideAnimationFinishInvoke, which
    /// raises OnHideAnimationFinish.
    /// </summary>
    public abstract void AnimatedHide();

    public abstract void ButtonHighlight(SAnswerButtonData iButton);

    /// <summary>
    /// These events are raised through the matching protected Invoke helper below.
    /// </summary>
    public event ButtonClickDelegate OnButtonClick;
    public event ButtonPressDelegate OnButtonPress;
    public event ButtonReleaseDelegate OnButtonRelease;
    public event ButtonAnimationFinishDelegate OnButtonAnimationFinish;
    public event DataRefreshAnimationFinishDelegate OnDataRefreshAnimationFinish;
    public event HideAnimationFinishDelegate OnHideAnimationFinish;

    public abstract bool IsFixedWidth();

    public abstract bool IsFixedHeight();

    public abstract double FixedWidthGet();

    /// <summary>
    /// The fixed and minimum height getters take the width, so a skin can report a taller height
    /// when it is narrower.
    /// </summary>
    public abstract double FixedHeightGet(double iWidth);

    public abstract double MinWidthGet();

    public abstract double MinHeightGet(double iWidth);

    /// <summary>
    /// Raises OnButtonClick for iButton. iButton is also passed to the outer wrapper as a
    /// name/value pair alongside the delegate.
    /// </summary>
    protected void OnButtonClickInvoke(SAnswerButtonData iButton)
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          // With no subscribers the event field is null, so the call is skipped; invoking a null
          // delegate would throw NullReferenceException.
          if(OnButtonClick != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnButtonClick(iButton);
              }
            );
          }
        },
        new object[,]
        {
          {"iButton", iButton},
        }
      );
    }

    /// <summary>
    /// Works like OnButtonClickInvoke, but raises OnButtonPress.
    /// </summary>
    protected void OnButtonPressInvoke(SAnswerButtonData iButton)
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnButtonPress != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnButtonPress(iButton);
              }
            );
          }
        },
        new object[,]
        {
          {"iButton", iButton},
        }
      );
    }

    /// <summary>
    /// Works like OnButtonClickInvoke, but raises OnButtonRelease.
    /// </summary>
    protected void OnButtonReleaseInvoke(SAnswerButtonData iButton)
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnButtonRelease != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnButtonRelease(iButton);
              }
            );
          }
        },
        new object[,]
        {
          {"iButton", iButton},
        }
      );
    }

    /// <summary>
    /// Raises OnButtonAnimationFinish for the button whose animation ended, with the same null
    /// check and wrappers as the other helpers.
    /// </summary>
    protected void OnButtonAnimationFinishInvoke(SAnswerButtonData iButton)
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnButtonAnimationFinish != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnButtonAnimationFinish(iButton);
              }
            );
          }
        },
        new object[,]
        {
          {"iButton", iButton},
        }
      );
    }

    /// <summary>
    /// Passes this skin as the sender. Because the helper has no parameters, it gives the wrapper
    /// no name/value table.
    /// </summary>
    protected void OnDataRefreshAnimationFinishInvoke()
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnDataRefreshAnimationFinish != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnDataRefreshAnimationFinish(this);
              }
            );
          }
        }
      );
    }

    /// <summary>
    /// Raises OnHideAnimationFinish with this skin as the sender, following the same pattern as
    /// OnDataRefreshAnimationFinishInvoke.
    /// </summary>
    protected void OnHideAnimationFinishInvoke()
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnHideAnimationFinish != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnHideAnimationFinish(this);
              }
            );
          }
        }
      );
    }
  }
}
