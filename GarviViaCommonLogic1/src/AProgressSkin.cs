/*
 * Abstract base for progress skins with IControlSizeLogic sizing. A concrete skin must show a
 * plain double progress value. The virtual SProgressSkinData overload by default extracts
 * ProgressValue and forwards it to that method, so skins that need only the number override one
 * method.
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
  public abstract class AProgressSkin : CContainer, IControlSizeLogic
  {
    public abstract double FixedHeightGet(double iWidth);

    public abstract double FixedWidthGet();

    public abstract bool IsFixedHeight();

    public abstract bool IsFixedWidth();

    public abstract double MinHeightGet(double iWidth);

    public abstract double MinWidthGet();

    /// <summary>
    /// The range and scale of iProgressValue are not checked here; the concrete skin interprets
    /// them.
    /// </summary>
    public abstract void ProgressValueSet(double iProgressValue);

    /// <summary>
    /// Shows the progress value of iProgressData through ProgressValueSet(double).
    /// </summary>
    public virtual void ProgressValueSet(SProgressSkinData iProgressData)
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          // Runs inside BaseExceptionHandleMethodProcessMethod with iProgressData as a name/value
          // pair. An override of this overload replaces the forwarding, so other fields can be
          // used.
          ProgressValueSet(iProgressData.ProgressValue);
        },
        new object[,]
        {
          {"iProgressData", iProgressData},
        }
      );
    }
  }
}
