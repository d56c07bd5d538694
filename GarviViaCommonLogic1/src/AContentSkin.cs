/*
 * Abstract base for skins that display SWebContent inside a container. Callers hand content to
 * DataRefresh and can read the scroll position back as an SPoint. The skin signals completion
 * through OnContentLoaded, raised only through the protected helper because C# lets only the
 * declaring class raise its events.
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
  public abstract class AContentSkin : CContainer, IControlSizeLogic
  {
    public delegate void ContentLoadedDelegate();

    public event ContentLoadedDelegate OnContentLoaded;

    /// <summary>
    /// The load may end after this call returns; the end is reported through OnContentLoaded.
    /// </summary>
    public abstract void DataRefresh(SWebContent iContent);

    /// <summary>
    /// Returns the current scroll offset as an SPoint; its units and origin are set by the concrete
    /// skin.
    /// </summary>
    public abstract SPoint ScrollPositionGet();

    public abstract bool IsFixedWidth();

    public abstract bool IsFixedHeight();

    public abstract double FixedWidthGet();

    public abstract double FixedHeightGet(double iWidth);

    public abstract double MinHeightGet(double iWidth);

    public abstract double MinWidthGet();

    /// <summary>
    /// Raised by the skin once the content it shows has loaded.
    /// </summary>
    protected void OnContentLoadedInvoke()
    {
      // Takes no arguments, so there is no name/value table. With no subscribers the event is null
      // and the call is skipped.
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnContentLoaded != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnContentLoaded();
              }
            );
          }
        }
      );
    }
  }
}
