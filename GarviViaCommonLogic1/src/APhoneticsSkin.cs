/*
 * Abstract base for phonetics skins: a container that shows a phonetics text, plays a show
 * animation and reports sizing through IControlSizeLogic. The end of the animation goes out
 * through OnShowAnimationFinish. Subclasses raise that event through the protected helper, which
 * checks for subscribers and runs them inside the CExceptionService wrappers.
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
  public abstract class APhoneticsSkin : CContainer, IControlSizeLogic
  {
    public delegate void ShowAnimationFinishDelegate(APhoneticsSkin iSender);

    public event ShowAnimationFinishDelegate OnShowAnimationFinish;

    public abstract double MinWidthGet();

    public abstract double FixedHeightGet(double iWidth);

    /// <summary>
    /// iIsLongText is passed in by the caller, not worked out here, so the skin can lay out long
    /// text differently.
    /// </summary>
    public abstract void PhoneticsTextSet(string iPhoneticsText, bool iIsLongText);

    public abstract void AnimatedShow();

    /// <summary>
    /// Passes this skin as the sender. Has no arguments, so the wrapper gets no name/value table;
    /// an unsubscribed event is skipped.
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

    public abstract bool IsFixedWidth();

    public abstract bool IsFixedHeight();

    public abstract double FixedWidthGet();

    public abstract double MinHeightGet(double iWidth);
  }
}
