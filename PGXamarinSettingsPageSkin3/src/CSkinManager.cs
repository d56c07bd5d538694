/*
 * Supplies the settings page with its skin parts. Each getter builds either a new control or an
 * SDynamicReference, which pairs an assembly name and a full type name with a settings object.
 * Colors come from CColorProvider and sizes from CSizeProvider on every call, so each returned
 * skin uses the providers' current values. Each body runs as a lambda handed to
 * ProcessPublicMethodWithResult or a sibling wrapper, along with the method name and, where there
 * are parameters, a name–value argument array. NavigatorSkinGet relies on the private
 * ScrollViewerSkinManagerGet for its scroll container settings.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGSettingsPage1;
using System;
using PGXamarinCommonSkin1;
using Xamarin.Forms;
using PGXamarinNavigatorSkin4;
using PGXamarinScrollViewerSkin1;
using GarviViaCommonLogicDecl1;
using PGXamarinToolbarSkin4;
using XAActivityIndicator1;

namespace PGXamarinSettingsPageSkin3
{
// The skin manager class.
public class CSkinManager : ASkinManager
{
// Public methods.

// Gets the background skin.
public override ABackgroundSkin BackgroundSkinGet()
{
const string MethodName =
#region
"BackgroundSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new UCBackgroundSkin();
});
}

// Gets the activity indicator skin.
public override AActivityIndicatorSkin ActivityIndicatorSkinGet()
{
const string MethodName =
#region
"ActivityIndicatorSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
// The progress ring color is read from the authentication page palette rather than from
// SettingsPageColors2Get.
SAuthenticationPageColors aColors =
CColorProvider.AuthenticationPageColorsGet();

SActivityIndicatorSkinSettings aSettings =
new SActivityIndicatorSkinSettings();

aSettings.Color = aColors.ProgressRing;

// The indicator gets this reference through SettingsApply instead of the bare settings struct, so
// the assembly, the skin manager type and the color travel together.
SDynamicReference aActivityIndicatorSettings =
new SDynamicReference(
"PGXamarinActivityIndicatorSkin1",
"PGXamarinActivityIndicatorSkin1.CSkinManager",aSettings);

// This is created as the concrete type, so the cast on the next line always succeeds.
AActivityIndicatorSkin rResult = new UCActivityIndicatorSkin();

(rResult as UCActivityIndicatorSkin).SettingsApply(aActivityIndicatorSettings);

return rResult;
});
}

// Gets the activity indicator skin settings.
public override object ActivityIndicatorSkinSettingsGet()
{
const string MethodName =
#region
"ActivityIndicatorSkinSettingsGet()";
#endregion
// The same reference ActivityIndicatorSkinGet hands its indicator, for a page that takes the indicator from
// the skin service.
return this.ProcessPublicMethodWithResult<object>(MethodName,() =>
{
// A new settings value and reference are built on each call, so the caller never shares an
// instance with the indicator made by ActivityIndicatorSkinGet.
SActivityIndicatorSkinSettings aSettings =
new SActivityIndicatorSkinSettings();

aSettings.Color = CColorProvider.AuthenticationPageColorsGet().ProgressRing;

return new SDynamicReference(
"PGXamarinActivityIndicatorSkin1",
"PGXamarinActivityIndicatorSkin1.CSkinManager",aSettings);
});
}

// Gets the page caption skin.
public override APageCaptionSkin PageCaptionSkinGet()
{
const string MethodName =
#region
"PageCaptionSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new UCPageCaptionSkin2();
});
}

// Gets the purchase page skin.
public override SDynamicReference PurchasePageSkinGet(long iPurchasesCount)
{
const string MethodName =
#region
"PurchasePageSkinGet(System.Int64)";

// iPurchasesCount only reaches the argument array. The returned reference is the same for any
// count and carries null settings.
object[,] aArguments =
{
{"iPurchasesCount",iPurchasesCount}
};
#endregion
return this.ProcessPublicMethodWithResult(MethodName,aArguments,() =>
{
return new SDynamicReference(
"PGXamarinPurchasePageSkin4",
"PGXamarinPurchasePageSkin4.CSkinManager",
null);
});
}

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
// The body is empty, so the incoming settings pass only through the wrapper with their argument
// array and change nothing here.
this.ProcessPublicMethod(MethodName,aArguments,() =>
{
});
}

// Shows or hides the purchase button.
public override void PurchaseButtonVisibilitySet(bool iIsVisible)
{
#region
const string MethodName = "PurchaseButtonVisibilitySet(System.Boolean)";

object[,] aArguments =
{
{"iIsVisible",iIsVisible}
};
#endregion
// Nothing in this skin is laid out around the purchase button, so the buy control alone shows or hides it.
this.ProcessPublicMethod(MethodName,aArguments,() =>
{
});
}

// Gets the navigator skin.
public override ANavigatorSkin2 NavigatorSkinGet()
{
const string MethodName =
#region
"NavigatorSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
// UCNavigatorSkin is wrapped in CNavigatorSkin2Adapter so it can be returned as ANavigatorSkin2,
// and its settings are applied through the adapter.
ANavigatorSkin2 rResult = new CNavigatorSkin2Adapter(new UCNavigatorSkin());

SNavigatorSkinSettings aSettings =
new SNavigatorSkinSettings();

// The scroll container is passed on as a dynamic reference built by ScrollViewerSkinManagerGet,
// not as a control.
aSettings.ScrollContainerSkinSettings =
ScrollViewerSkinManagerGet();

rResult.SettingsApply(aSettings);

return rResult;
});
}
// Private methods.

// Gets the scroll container skin manager.
private SDynamicReference ScrollViewerSkinManagerGet()
{
const string MethodName =
#region
"ScrollViewerSkinManagerGet()";
#endregion
return this.ProcessPrivateMethodWithResult(MethodName,() =>
{
SBackgroundPageColors aBackgroundPageColors =
CColorProvider.BackgroundPageColorsGet();

SScrollViewerSkinManagerSettings aSettings =
new SScrollViewerSkinManagerSettings();

// Color.FromUint reads the palette value as packed ARGB, so 0xFF000000 gives opaque black.
aSettings.Background =
Color.FromUint(aBackgroundPageColors.Background);

return new SDynamicReference(
"PGXamarinScrollViewerSkin1",
"PGXamarinScrollViewerSkin1.CSkinManager",
aSettings);
});
}

// Gets the message box skin manager.
public override SDynamicReference MessageBoxSkinGet()
{
const string MethodName =
#region
"MessageBoxSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
// The reference names only the assembly and the type, and it carries no settings.
SDynamicReference rResult =
new SDynamicReference(
"PGXamarinMessageBoxSkin3",
"PGXamarinMessageBoxSkin3.CMessageBoxSkinManager",
null);

return rResult;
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
// Content limits and part offsets come from the settings page sizes, but ScrollbarWidth comes from
// the navigator sizes, so both providers are read on each call.
SSettingsPageSkinSizes aSkinSizes =
CSizeProvider.SettingsPageSkinSizes2Get();

SNavigatorSkinSizes aNavigatorSkinSizes =
CSizeProvider.NavigatorSkinSizes2Get();

SOffsets rResult = new SOffsets();

rResult.MaxContentWidth = aSkinSizes.MaxWidth;
rResult.MaxContentHeight = aSkinSizes.MaxHeight;

rResult = new SOffsets();

rResult.MaxContentWidth = aSkinSizes.MaxWidth;
rResult.MaxContentHeight = aSkinSizes.MaxHeight;
rResult.BackgroundOffsets = aSkinSizes.BackgroundOffsets;
rResult.PageCaptionOffsets = aSkinSizes.PageCaptionOffsets;
rResult.LeftToolbarOffsets = aSkinSizes.LeftToolbarOffsets;
rResult.ReviewOffsets = aSkinSizes.ReviewOffsets;
rResult.NavigatorOffsets = aSkinSizes.NavigatorOffsets;
rResult.BuyControlOffsets = aSkinSizes.BuyControlOffsets;
rResult.ScrollbarWidth = aNavigatorSkinSizes.ScrollbarWidth;

return rResult;
});
}

// Gets the toolbar skin.
public override AToolbarSkin ToolbarSkinGet()
{
const string MethodName =
#region
"ToolbarSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
AToolbarSkin rResult = new UCToolbarSkin();

return rResult;
});
}

// Gets the info skin.
public override AInfoSkin InfoSkinGet()
{
const string MethodName =
#region
"InfoSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new UCInfoSkin();
});
}

// Gets the review skin.
public override AReviewSkin ReviewSkinGet()
{
const string MethodName =
#region
"ReviewSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new UCReviewSkin();
});
}

// Gets the buy control skin.
public override ABuyControlSkin BuyControlSkinGet()
{
const string MethodName =
#region
"BuyControlSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new UCBuyControlSkin();
});
}
}
}
