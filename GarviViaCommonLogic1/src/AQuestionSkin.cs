/*
 * Abstract base for question skins: a container that displays question text and answers
 * IControlSizeLogic size queries, with no events or shared code.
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
  public abstract class AQuestionSkin : CContainer, IControlSizeLogic
  {
    public abstract double FixedHeightGet(double iWidth);

    public abstract double FixedWidthGet();

    public abstract bool IsFixedHeight();

    public abstract bool IsFixedWidth();

    public abstract double MinHeightGet(double iWidth);

    public abstract double MinWidthGet();

    /// <summary>
    /// iIsLongText comes from the caller, not from measuring iQuestionText here, so the skin can
    /// choose a layout for long text.
    /// </summary>
    public abstract void QuestionTextSet(string iQuestionText, bool iIsLongText);
  }
}
