/*
 * Abstract base for buy control skins, derived from ABaseComponent with IControlSizeLogic sizing.
 * A concrete skin shows a caption and an optional discount. It reports a purchase request by
 * calling OnBuyInvoke, which raises OnBuy through the CExceptionService wrappers.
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
  public abstract class ABuyControlSkin : ABaseComponent, IControlSizeLogic
  {
    public delegate void BuyDelegate();

    public event BuyDelegate OnBuy;

    public abstract void CaptionSet(string iCaption);

    /// <summary>
    /// The parameter is nullable, so a caller can pass null as well as a number; what the skin
    /// shows for null is up to the override.
    /// </summary>
    public abstract void DiscountSet(double? iDiscount);

    /// <summary>
    /// Skips the call when OnBuy has no subscribers, since invoking a null delegate would throw.
    /// Has no arguments, so the wrapper gets no name/value table.
    /// </summary>
    protected void OnBuyInvoke()
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnBuy != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnBuy();
              }
            );
          }
        }
      );
    }

    public abstract double FixedHeightGet(double iWidth);

    public abstract double FixedWidthGet();

    public abstract bool IsFixedHeight();

    public abstract bool IsFixedWidth();

    public abstract double MinHeightGet(double iWidth);

    public abstract double MinWidthGet();
  }
}
