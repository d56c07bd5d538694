/*
 * Abstract base for the answer result skin: a container that shows SAnswerResultSkinData, plays a
 * show animation and reports its sizing through IControlSizeLogic. Three events carry its outputs:
 * requests to say the answer, requests to go to the next question, and the end of the show
 * animation. Subclasses raise them through the protected Invoke helpers, which skip the call when
 * nothing is subscribed and otherwise run the handlers inside the CExceptionService wrappers.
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
  public abstract class AAnswerResultSkin : CContainer, IControlSizeLogic
  {
    public delegate void GotoNextQuestionClickDelegate();
    public delegate void SayAnswerClickDelegate();
    public delegate void ShowAnimationFinishDelegate(AAnswerResultSkin iSender);

    /// <summary>
    /// Sets the content to display. Showing it with animation is a separate call to AnimatedShow.
    /// </summary>
    public abstract void DataRefresh(SAnswerResultSkinData iData);

    /// <summary>
    /// A skin reports the end of this animation through OnShowAnimationFinishInvoke.
    /// </summary>
    public abstract void AnimatedShow();

    public event SayAnswerClickDelegate OnSayAnswerClick;
    public event GotoNextQuestionClickDelegate OnGotoNextQuestionClick;
    public event ShowAnimationFinishDelegate OnShowAnimationFinish;

    public abstract bool IsFixedWidth();

    public abstract bool IsFixedHeight();

    public abstract double FixedWidthGet();

    public abstract double FixedHeightGet(double iWidth);

    public abstract double MinWidthGet();

    public abstract double MinHeightGet(double iWidth);

    /// <summary>
    /// Has no parameters, so the wrapper gets no name/value table. A null check keeps an
    /// unsubscribed event from throwing.
    /// </summary>
    protected void OnSayAnswerClickInvoke()
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnSayAnswerClick != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnSayAnswerClick();
              }
            );
          }
        }
      );
    }

    /// <summary>
    /// Same pattern as OnSayAnswerClickInvoke, for the go-to-next-question request.
    /// </summary>
    protected void OnGotoNextQuestionClickInvoke()
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnGotoNextQuestionClick != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnGotoNextQuestionClick();
              }
            );
          }
        }
      );
    }

    /// <summary>
    /// Passes this skin as the sender, so a handler can tell which skin finished its show
    /// animation.
    /// </summary>
    protected void OnShowAnimationFinishInvoke()
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnShowAnimationFinish != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnShowAnimationFinish(this);
              }
            );
          }
        }
      );
    }
  }
}
