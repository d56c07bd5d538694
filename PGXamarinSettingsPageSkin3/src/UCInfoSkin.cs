/*
 * Shows the info section of the settings page as a single label whose text lists each item's
 * caption and value. The constructor creates the label, colors it and adds it as a child.
 * DataRefresh replaces the label's text, FixedHeightGet measures it and Resize fits it to the
 * given box. Both FixedHeightGet and Resize apply the info font first, so measuring and layout use
 * the same font whichever runs first.
 */
using GalroRio;
using PGSettingsPage1;
using PGPortableUISettingsProvider2;
using SolneDex;
using XALabel1;
using System;
using Xamarin.Forms;

namespace PGXamarinSettingsPageSkin3
{
// The info skin.
public class UCInfoSkin : AInfoSkin,IChildObjectsDisposeMethod
{
// Represents the text.
private UCLabel mclsText;

// The constructor.
public UCInfoSkin()
{
#region
const string MethodName = "UCInfoSkin()";
#endregion
this.ProcessConstructor(MethodName,() =>
{
SSettingsPageColors aColors =
CColorProvider.SettingsPageColors2Get();

// The factory result is cast to UCLabel because the field needs TextHeightGet and
// SizeAndPositionSet.
mclsText = (UCLabel)CUserInterface.TextBlockCreate();
#region
mclsText.OnErrorOccurred += this.Handler_OnErrorOccurred;
#endregion
mclsText.VerticalTextAlignment = TextAlignment.Start;

CColorManager.ColorSettingsApply(mclsText,aColors.ListItemCaption.Normal);

ChildAppend(mclsText);
});
}

// Public methods.

// Gets the minimal width.
public override double MinWidthGet()
{
const string MethodName =
#region
"MinWidthGet()";
#endregion
return this.ProcessPublicMethodWithResult(MethodName,() =>
{
// Zero sets no lower bound on width.
return 0;
});
}

// Resizes skin.
public override void Resize(double iWidth,double iHeight)
{
#region
const string MethodName = "Resize(System.Double, System.Double)";

object[,] aArguments =
{
{"iWidth",iWidth},{"iHeight",iHeight}
};
#endregion
this.ProcessPublicMethod(MethodName,aArguments,() =>
{
SSettingsPageFonts aFonts =
CFontProvider.SettingsPageFonts2Get();

CFontManager.FontSettingsApply(mclsText,aFonts.InfoItemCaptionFont);

mclsText.SizeAndPositionSet(0,0,iWidth,iHeight);
});
}

// Gets the fixed height.
public override double FixedHeightGet(double iWidth)
{
#region
const string MethodName = "FixedHeightGet(System.Double)";

object[,] aArguments =
{
{"iWidth",iWidth}
};
#endregion
return this.ProcessPublicMethodWithResult(MethodName,aArguments,() =>
{
SSettingsPageFonts aFonts =
CFontProvider.SettingsPageFonts2Get();

CFontManager.FontSettingsApply(mclsText,aFonts.InfoItemCaptionFont);

// The height is measured for the width passed in, so a narrower width can give a taller result.
return mclsText.TextHeightGet(iWidth);
});
}

// Refreshes the fields.
public override void DataRefresh(SInfoData iData)
{
#region
const string MethodName = "DataRefresh(PGSettingsPage1.SInfoData)";

object[,] aArguments =
{
{"iData",iData}
};
#endregion
this.ProcessPublicMethod(MethodName,aArguments,() =>
{
// Sorts the items.
iData.Items.Sort(
(iFirstValue,iSecondValue) =>
{
return iFirstValue.Position.CompareTo(iSecondValue.Position);
});

// Builds the text.
String aText = String.Empty;

// Each item adds a blank line, then its caption with a colon, then its value indented two spaces.
// For example, Caption "Version" and Value "2" give NewLine + "Version:" + NewLine + "  2" +
// NewLine. With no items, the text stays empty.
foreach(SInfoItemData aItem in iData.Items)
{
aText = aText + Environment.NewLine;
aText = aText + aItem.Caption + ":" + Environment.NewLine;
aText = aText + "  " + aItem.Value + Environment.NewLine;
}

// Updates the text.
mclsText.Text = aText;
});
}

// Handlers.

// Occurs if an error has occurred.
private void Handler_OnErrorOccurred(
IExceptionHandle iSender,CException iException)
{
const string MethodName =
#region
"Handler_OnErrorOccurred(GalroRio.IExceptionHandle, "+
"GalroRio.CException)";

object[,] aArguments =
{
{"iSender",iSender},{"iException",iException},
};
#endregion
this.ProcessEventHandler(MethodName,aArguments,() =>
{
// This skin, not the label, is reported as the source of the error.
CExceptionService.OnErrorOccurredNotIsolationHandle(this,iException);
});
}

#region

void IChildObjectsDisposeMethod.ChildObjectsDispose()
{
#region
const string MethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
#endregion
this.ProcessDestructorMethod(MethodName,() =>
{
CExceptionService.ObjectDispose(mclsText,true);

mclsText = null;
});
}
#endregion
}
}
