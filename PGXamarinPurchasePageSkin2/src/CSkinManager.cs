/*
 * Acts as the purchase page's skin factory: each getter builds a fresh skin object or value on
 * every call and returns it through the base ASkinManager type. Every method follows the same
 * sequence: create an exception-handling block for the current method, call ExceptionCatch with a
 * method-call record, run the body, call ExceptionCatch again, then Free the block before
 * returning. The visible parts come from the UC* skin classes and the layout numbers from
 * CSizeProvider. The message box skin is named by assembly and type strings instead of being built
 * here.
 */
using System.Reflection;

using PGPurchasePage1;
using PGPortableUISettingsProvider2;
using AIPortableService2;
using GarviViaCommonLogic1;
using PGXamarinCommonSkin1;
using PGXamarinToolbarSkin3;
using GalroRio;



namespace PGXamarinPurchasePageSkin2
{
	public class
	CSkinManager : ASkinManager
	{
    #region ASkinManager

	  public override void
	  SettingsApply( object  iSettings )
	  {
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        // iSettings is not read; the method only opens and closes the exception-handling block.
        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
	  }

    public override ABackgroundSkin
    BackgroundSkinGet()
    {
      ABackgroundSkin
      oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        oResult = new UCBackgroundSkin();
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    public override PGPurchasePage1.AContentSkin
    ContentSkinGet()
    {
      PGPurchasePage1.AContentSkin
      oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        oResult = new UCContentSkin();
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    public override APageCaptionSkin
    PageCaptionSkinGet()
    {
      APageCaptionSkin
      oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        oResult = new UCPageCaptionSkin();
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    public override AToolbarSkin
    ToolbarSkinGet()
    {
      AToolbarSkin
      oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        oResult = new UCToolbarSkin();
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    public override SDynamicReference
    MessageBoxSkinGet()
    {
      SDynamicReference
      oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        // Unlike the other getters, no skin instance is created here; the result only carries an
        // assembly name and a full type name for the message box skin manager.
        oResult = new SDynamicReference( "PGXamarinMessageBoxSkin2",  "PGXamarinMessageBoxSkin2.CMessageBoxSkinManager" );
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    public override SOffsets
    OffsetsGet()
    {
      SOffsets
      oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        // A new SOffsets is built on each call and filled from the purchase-page size table
        // returned by CSizeProvider.
        oResult = new SOffsets();
        var
        vSizes = CSizeProvider.PurchasePageSkinSizesGet();
        // MaxWidth and MaxHeight become the content size limits; the four offset fields below are
        // copied one-to-one under the same names.
        oResult.MaxContentWidth       = vSizes.MaxWidth;
        oResult.MaxContentHeight      = vSizes.MaxHeight;

        oResult.BackgroundOffsets     = vSizes.BackgroundOffsets;
        oResult.PageCaptionOffsets    = vSizes.PageCaptionOffsets;
        oResult.LeftToolbarOffsets    = vSizes.LeftToolbarOffsets;
        oResult.ContentOffsets        = vSizes.ContentOffsets;
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    public override APageCaptionSkin
    PageCaptionPromoActionSkinGet()
    {
      APageCaptionSkin
      oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        // Nothing is assigned between the two ExceptionCatch calls, so this getter returns null.
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
    }
    #endregion
	}
}
