/*
 * Abstract base for background skins, derived from ABaseComponent and implementing
 * IControlSizeLogic. Border, highlight and highlight-stop are virtual with default bodies, so a
 * skin may leave any of them out. The six sizing methods are abstract and must be supplied.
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
  public abstract class ABackgroundSkin : ABaseComponent, IControlSizeLogic
  {
    /// <summary>
    /// The default body only calls BaseExceptionHandleMethodProcess with a description and iState
    /// as a name/value pair; the visible border change comes from an override.
    /// </summary>
    public virtual void BorderSet(BackgroundHighlightStatesEnum iState)
    {
      BaseExceptionHandleMethodProcess(
        "Touch set border.",
        new object[,]
        {
          {"iState", iState},
        }
      );
    }

    /// <summary>
    /// Same default pattern as BorderSet: a description plus iState is handed to
    /// BaseExceptionHandleMethodProcess.
    /// </summary>
    public virtual void Highlight(BackgroundHighlightStatesEnum iState)
    {
      BaseExceptionHandleMethodProcess(
        "Highlight border.",
        new object[,]
        {
          {"iState", iState},
        }
      );
    }

    /// <summary>
    /// Takes no state, so only the description string is passed to
    /// BaseExceptionHandleMethodProcess.
    /// </summary>
    public virtual void HighlightStop()
    {
      BaseExceptionHandleMethodProcess("Stop highlight border.");
    }

    public abstract double FixedHeightGet(double iWidth);

    public abstract double FixedWidthGet();

    public abstract bool IsFixedHeight();

    public abstract bool IsFixedWidth();

    public abstract double MinHeightGet(double iWidth);

    public abstract double MinWidthGet();
  }
}
