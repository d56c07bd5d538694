/*
 * Supplies the purchase page's button skin. Each ButtonSkinGet call builds a new UCButtonSkin
 * inside the shared exception-handling block, and Free is called on that block before the object
 * is returned.
 */
using System.Reflection;

using GalroRio;
using AIPortableService2;
using XAButton1;



namespace PGXamarinPurchasePageSkin2
{
	public class
	CButtonSkinManager : AButtonSkinManager
	{
	  public override AButtonSkin
	  ButtonSkinGet()
	  {
	    AButtonSkin
        oResult = null;
      var
      vMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        oResult = new UCButtonSkin();
        vMethodExceptionHandlingBlock.ExceptionCatch();

      vMethodExceptionHandlingBlock.Free();
      return  oResult;
	  }
  }
}
