/*
 * Abstract base for answer skins: a container that takes SAnswerSkinData through DataRefresh and
 * answers IControlSizeLogic size queries. It declares no events and no shared code.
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
  public abstract class AAnswerSkin : CContainer, IControlSizeLogic
  {
    public abstract void DataRefresh(SAnswerSkinData iData);

    public abstract bool IsFixedWidth();

    public abstract bool IsFixedHeight();

    public abstract double FixedWidthGet();

    /// <summary>
    /// The fixed and minimum height getters take the width, so the reported height can follow the
    /// width.
    /// </summary>
    public abstract double FixedHeightGet(double iWidth);

    public abstract double MinWidthGet();

    public abstract double MinHeightGet(double iWidth);
  }
}
