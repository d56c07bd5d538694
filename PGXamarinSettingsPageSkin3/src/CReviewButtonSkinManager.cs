using PGXamarinCommonSkin1;
using Xamarin.Forms;
using GalroRio;
using GarviViaCommonLogicDecl1;
using XAButton1;
using PGPortableUISettingsProvider2;

namespace PGXamarinSettingsPageSkin3
{
// The review button skin manager.
public class CReviewButtonSkinManager : AButtonSkinManager
{
// Public methods.

// Gets the button skin.
public override AButtonSkin ButtonSkinGet()
{
const string MethodName =
#region
"ButtonSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
// Every call returns a fresh review button skin, so each review button owns its own skin object.
return new UCReviewButtonSkin();
});
}
}
}
