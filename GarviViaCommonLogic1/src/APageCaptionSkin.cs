/*
 * Abstract base for page caption skins, derived from ABaseComponent: a concrete skin shows a
 * caption string and answers IControlSizeLogic size queries.
 */
using GalroRio;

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
  public abstract class APageCaptionSkin : ABaseComponent, IControlSizeLogic
  {
    public abstract void CaptionSet(string iCaption);

    public abstract double FixedHeightGet(double iWidth);

    public abstract double FixedWidthGet();

    public abstract bool IsFixedHeight();

    public abstract bool IsFixedWidth();

    public abstract double MinHeightGet(double iWidth);

    public abstract double MinWidthGet();
  }
}
