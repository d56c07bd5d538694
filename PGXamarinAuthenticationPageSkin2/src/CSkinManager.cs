using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using PGAuthenticationPage1;
using PGPortableUISettingsProvider2;
using PGXamarinAuthenticationPageSkin1;
using XAActivityIndicator1;

namespace PGXamarinAuthenticationPageSkin2
{
// The skin manager class of the authentication page (the v3/4 family; the page takes the
// background, caption, toolbar and activity indicator from the skin service).
public class CSkinManager : ASkinManager
{
// Public methods.

// Applies settings.
public override void SettingsApply(object iSettings)
{
#region
const string MethodName = "SettingsApply(System.Object)";

object[,] aArguments =
{
{"iSettings",iSettings}
};
#endregion
// The body is empty, so any settings object, including null, is accepted and has no effect.
this.ProcessPublicMethod(MethodName,aArguments,() =>
{
});
}

// Gets the navigator skin: the provider list of the authentication skins.
public override ANavigatorSkin2 NavigatorSkinGet()
{
const string MethodName =
#region
"NavigatorSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new CNavigatorSkin2Adapter(new UCProviderListSkin());
});
}

// Gets the activity indicator skin settings.
public override object ActivityIndicatorSkinSettingsGet()
{
const string MethodName =
#region
"ActivityIndicatorSkinSettingsGet()";
#endregion
return this.ProcessPublicMethodWithResult<object>(MethodName,() =>
{
SActivityIndicatorSkinSettings aSettings =
new SActivityIndicatorSkinSettings();

aSettings.Color = CColorProvider.AuthenticationPageColorsGet().ProgressRing;

return new SDynamicReference(
"PGXamarinActivityIndicatorSkin1",
"PGXamarinActivityIndicatorSkin1.CSkinManager",aSettings);
});
}

// Gets the offsets.
public override SOffsets OffsetsGet()
{
const string MethodName =
#region
"OffsetsGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
SAuthenticationPageSkinSizes aSkinSizes =
CSizeProvider.AuthenticationPageSkinSizes2Get();

SOffsets rResult = new SOffsets();

rResult.MaxContentWidth = aSkinSizes.MaxWidth;
rResult.MaxContentHeight = aSkinSizes.MaxHeight;
rResult.BackgroundOffsets = aSkinSizes.BackgroundOffsets;
rResult.PageCaptionOffsets = aSkinSizes.PageCaptionOffsets;
rResult.LeftToolbarOffsets = aSkinSizes.LeftToolbarOffsets;
rResult.CenterToolbarOffsets = aSkinSizes.CenterToolbarOffsets;
rResult.RightToolbarOffsets = aSkinSizes.RightToolbarOffsets;
rResult.NavigatorOffsets = aSkinSizes.NavigatorOffsets;

return rResult;
});
}
}
}
