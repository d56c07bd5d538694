/*
 * Abstract base for ad banner skins: a container that implements IControlSizeLogic, so callers can
 * ask whether its width or height is fixed and get its fixed or minimum size. Concrete skins also
 * supply Pause, Resume and the handling of SAdBannerSkinSettings.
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
  public abstract class AAdBannerSkin : CContainer, IControlSizeLogic
  {
    public abstract void Pause();

    public abstract void Resume();

    public abstract void SettingsApply(SAdBannerSkinSettings iSettings);

    public abstract bool IsFixedWidth();

    public abstract bool IsFixedHeight();

    public abstract double FixedWidthGet();

    /// <summary>
    /// Height methods take a width, so a skin can report a height that depends on how wide it is
    /// laid out.
    /// </summary>
    public abstract double FixedHeightGet(double iWidth);

    public abstract double MinHeightGet(double iWidth);

    public abstract double MinWidthGet();
  }
}
