using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using GalroRio;
using PGPortableUISettingsProvider2;
using PGRootPage1;
using PGXamarinNavigatorSkin4;
using PGXamarinScrollViewerSkin1;
using Xamarin.Forms;

namespace PGXamarinRootPageSkin1
{
// The skin manager class of the root page (the course tree). The background, caption and toolbars
// come from the skin service; this class gives the navigator, the offsets and the skins of the
// pages the root page opens.
public class CSkinManager : ASkinManager
{
// Public methods.

// Gets the navigator skin.
public override ANavigatorSkin2 NavigatorSkinGet()
{
const string MethodName =
#region
"NavigatorSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
ANavigatorSkin2 rResult = new CNavigatorSkin2Adapter(new UCNavigatorSkin());

SNavigatorSkinSettings aSettings =
new SNavigatorSkinSettings();

// The course list scrolls in a container that takes its background from the background page palette.
aSettings.ScrollContainerSkinSettings =
ScrollViewerSkinManagerGet();

rResult.SettingsApply(aSettings);

return rResult;
});
}

// Gets the achievement page skin.
public override SDynamicReference AchievementPageSkinGet()
{
const string MethodName =
#region
"AchievementPageSkinGet()";
#endregion
// No part holds an achievement page, so there is no skin to name.
return this.ProcessPublicMethodWithResult<SDynamicReference>(MethodName,() =>
{
return null;
});
}

// Gets the exam page skin.
public override SDynamicReference ExamPageSkinGet()
{
const string MethodName =
#region
"ExamPageSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new SDynamicReference(
"PGXamarinExamPageSkin3",
"PGXamarinExamPageSkin3.CSkinManager",
null);
});
}

// Gets the lesson list page skin.
public override SDynamicReference MainPageSkinGet()
{
const string MethodName =
#region
"MainPageSkinGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
return new SDynamicReference(
"PGXamarinLessonListPageSkin3",
"PGXamarinLessonListPageSkin3.CSkinManager",
null);
});
}

// Gets the purchase page skin.
public override SDynamicReference PurchasePageSkinGet(long iPurchasesCount)
{
const string MethodName =
#region
"PurchasePageSkinGet(System.Int64)";

object[,] aArguments =
{
{"iPurchasesCount",iPurchasesCount}
};
#endregion
// One purchase page skin serves every product count.
return this.ProcessPublicMethodWithResult(MethodName,aArguments,() =>
{
return new SDynamicReference(
"PGXamarinPurchasePageSkin4",
"PGXamarinPurchasePageSkin4.CSkinManager",
null);
});
}

// Gets the offsets.
public override SRootPageOffsets OffsetsGet()
{
const string MethodName =
#region
"OffsetsGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
SRootPageSkinSizes2 aSkinSizes =
CSkin03SizeProvider.RootPageSkinSizesGet();

SNavigatorSkinSizes aNavigatorSkinSizes =
CSizeProvider.NavigatorSkinSizes2Get();

SRootPageOffsets rResult = new SRootPageOffsets();

rResult.MaxContentWidth = aSkinSizes.MaxWidth;
rResult.MaxContentHeight = aSkinSizes.MaxHeight;
rResult.BackgroundOffsets = aSkinSizes.BackgroundOffsets;
rResult.PageCaptionOffsets = aSkinSizes.PageCaptionOffsets;
rResult.LeftToolbarOffsets = aSkinSizes.LeftToolbarOffsets;
rResult.RightToolbarOffsets = aSkinSizes.RightToolbarOffsets;
rResult.NavigatorOffsets = aSkinSizes.NavigatorOffsets;
// The scrollbar width comes from the navigator sizes, so it stays in step with the navigator's scroll viewer.
rResult.ScrollbarWidth = aNavigatorSkinSizes.ScrollbarWidth;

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

aSettings.Background =
Color.FromUint(aBackgroundPageColors.Background);

return new SDynamicReference(
"PGXamarinScrollViewerSkin1",
"PGXamarinScrollViewerSkin1.CSkinManager",
aSettings);
});
}
}
}
