/*
 * Abstract base for activity indicator skins, derived from ABaseComponent rather than CContainer.
 * A concrete skin switches its indicator on or off through IsActiveSet and reports a minimum width
 * and a minimum height.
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
  public abstract class AActivityIndicatorSkin : ABaseComponent
  {
    public abstract void IsActiveSet(bool iNewState);

    public abstract double MinWidthGet();

    /// <summary>
    /// Unlike the IControlSizeLogic skins, the minimum height here takes no width argument, so it
    /// cannot depend on the space offered.
    /// </summary>
    public abstract double MinHeightGet();
  }
}
