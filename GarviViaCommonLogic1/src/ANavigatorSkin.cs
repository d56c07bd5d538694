/*
 * Abstract base for navigator skins: a container that shows SNavigatorSkinData, takes optional
 * SNavigatorSkinSettings and reports sizing through IControlSizeLogic. A selected item is reported
 * through OnClick, which subclasses raise through OnClickInvoke. That helper skips the call when
 * nothing is subscribed and otherwise runs the handlers inside the CExceptionService wrappers.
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
  public abstract class ANavigatorSkin : CContainer, IControlSizeLogic
  {
    public delegate void ClickDelegate(SNavigatorSkinItemData iItem);

    public event ClickDelegate OnClick;

    public abstract bool IsFixedWidth();

    public abstract bool IsFixedHeight();

    public abstract double FixedWidthGet();

    public abstract double FixedHeightGet(double iWidth);

    public abstract double MinWidthGet();

    public abstract double MinHeightGet(double iWidth);

    public abstract void DataRefresh(SNavigatorSkinData iData);

    /// <summary>
    /// The default body only calls BaseExceptionHandleMethodProcess with a description and
    /// iSettings, so a skin without settings need not override it.
    /// </summary>
    public virtual void SettingsApply(SNavigatorSkinSettings iSettings)
    {
      BaseExceptionHandleMethodProcess
      (
        "Apply skin settings.",
        new object[,] { { "iSettings", iSettings } }
      );
    }

    /// <summary>
    /// Raises OnClick for iItem and passes iItem to the outer wrapper as a name/value pair. The
    /// null check keeps an unsubscribed event from throwing.
    /// </summary>
    protected void OnClickInvoke(SNavigatorSkinItemData iItem)
    {
      BaseExceptionHandleMethodProcessMethod(
        delegate () {
          if(OnClick != null)
          {
            CodeInCompositeErrorExecute(
              delegate () {
                OnClick(iItem);
              }
            );
          }
        },
        new object[,]
        {
          {"iItem", iItem},
        }
      );
    }
  }
}
